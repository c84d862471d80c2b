/*
 * Holds the result of a Facebook call. The data and error strings are fixed at construction, while
 * FailureReason can still be changed afterwards. Callbacks such as FacebookSharer's read
 * FailureReason to decide the share outcome.
 */
using System;

namespace ValleRia.Social
{
	public class FBResultInfo : IFBResultInfo
	{
		#region Private Fields

		private string 		m_data;
		private string 		m_error;

		private FailureReason m_failureReason;

		#endregion
		#region Constructor

		public FBResultInfo (string _data, string _error, FailureReason _failReason)
		{
			m_data = _data;
			m_error = _error;
			m_failureReason = _failReason;
		}

		#endregion
		#region IFBResultInfo

		public string Data { get { return m_data; }}
		public string Error { get { return m_error; }}

		public FailureReason FailureReason
		{
			get { return m_failureReason; }
			set { m_failureReason = value; }
		}
		#endregion
		#region Object overwrites

		public override string ToString()
		{
			return string.Format("[FBResultInfo: Data={0}, Error={1}, FailureReason={2}]", Data, Error, FailureReason);
		}

		#endregion
	}
}
