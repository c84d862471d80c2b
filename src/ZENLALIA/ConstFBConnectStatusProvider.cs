/*
 * Reports a fixed connection status, set once at construction and never changed.
 */
namespace ZENLALIA
{
	public class ConstFBConnectStatusProvider : IFBConnectStatusProvider
	{
		private bool m_connected;

		public ConstFBConnectStatusProvider(bool _connected)
		{
			m_connected = _connected;
		}

		public bool IsConnected
		{
			get { return m_connected; }
		}
	}
}
