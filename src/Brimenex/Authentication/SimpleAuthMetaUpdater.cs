/*
 * Copies the serialized data straight into the info's Meta and logs a warning each time.
 */
using ValleRia.Logging;

namespace Brimenex.Authentication
{
	public class SimpleAuthMetaUpdater : IAuthMetaUpdater
	{
		public void UpdateMeta (AuthMethodInfo _info, string _serializedData)
		{
			Logger.Warning (" ======> UpdateMeta for " + _info.Method + " -> " + _serializedData, null);
			
			_info.Meta = _serializedData;
		}
	}
}
