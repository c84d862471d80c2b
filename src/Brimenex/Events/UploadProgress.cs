/*
 * Event reporting how much has been sent against a total. The long overloads narrow their values
 * to int before they are stored.
 */
using System;
using ValleRia.Events;

namespace Brimenex.Events
{
	public class UploadProgress : Event
	{
		public const string EVENT_ID = "UploadProgress";

		public UploadProgress (long _sent, long _total) : this( (int)_sent, (int)_total )
		{
		}
		
		public UploadProgress (int _sent, long _total) : this( _sent, (int)_total )
		{	
		}
		
		public UploadProgress (long _sent, int _total) : this( (int)_sent, _total )
		{	
		}
		
		public UploadProgress (int _sent, int _total) : base("UploadProgress")
		{
			m_sent = _sent;
			m_total = _total;
		}

		public int m_sent;
		public int m_total;
				
		public int Sent { get { return m_sent; } }		
		public int Total { get { return m_total; } }
		/// <summary>
		/// Sent is divided as a double so the result is fractional. For example, 512 of 2048 gives
		/// 0.25.
		/// </summary>
		public double Progress { get { return m_sent / (double)m_total; } }
	}
}
