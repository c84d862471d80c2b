/*
 * Version provider returning a fixed bundle version string; the parameterless constructor uses
 * "0.0.0".
 */
namespace ValleRia.Application
{
	public class ConstVersionProvider : IVersionProvider
	{
		private string m_version;


		public ConstVersionProvider() : this("0.0.0")
		{}


		public ConstVersionProvider(string _version)
		{
			m_version = _version;
		}


		public string GetBundleVersion()
		{
			return m_version;
		}
	}
}
