/*
 * Holds a token's unique ID, creation time, counts of transactions, IAPs and devices, and a
 * device-owner flag, all exposed read-only. The two short constructors stamp the creation time
 * with DateTime.Now, which is local time, and set all three counts to zero. ToString returns only
 * the unique ID, so logging a token shows none of the counts.
 */
using System;

namespace Brimenex.Authentication
{
	public class Token
	{
		private readonly string		m_uniqueId;
		private readonly DateTime	m_created;
		private readonly int			m_transactions;
		private readonly int			m_iaps;
		private readonly int			m_devices;
		private bool			m_deviceOwner;

		// Constructors
		public Token(string _uniqueId) : this(_uniqueId, DateTime.Now, 0, 0, 0, false) {}
		public Token(string _uniqueId, bool _deviceOwner) : this(_uniqueId, DateTime.Now, 0, 0, 0, _deviceOwner) {}
		public Token(string _uniqueId, DateTime _created, int _transactions, int _iaps, int _devices, bool _deviceOwner)
		{
			m_uniqueId		= _uniqueId;
			m_created		= _created;
			m_transactions	= _transactions;
			m_iaps			= _iaps;
			m_devices		= _devices;
			m_deviceOwner	= _deviceOwner;
		}

		// Read-only properties.
		public string UniqueId
		{
			get { return m_uniqueId; }
		}
		public DateTime Created
		{
			get { return m_created; }
		}
		public int Transactions
		{
			get { return m_transactions; }
		}
		public int IAPs
		{
			get { return m_iaps; }
		}
		public int Devices
		{
			get { return m_devices; }
		}
		public bool IsDeviceOwner
		{
			get { return m_deviceOwner; }
		}

		public override string ToString()
		{
			return UniqueId;
		}
	}
}
