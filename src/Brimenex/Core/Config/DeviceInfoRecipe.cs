/*
 * Registers the given device info provider under DeviceInfoKey, where DeviceIdRecipe reads it to
 * obtain the device id.
 */
using Brimenex.DeviceInfo;

namespace Brimenex.Core.Config
{
	public class DeviceInfoRecipe : AbstractConfigRecipe
	{
		public const string DeviceInfoKey = "device_info";
		
		public DeviceInfoRecipe(ILuminusDeviceInfoProvider _deviceInfo) : base()
		{
			m_container[DeviceInfoKey] = new ComposableConfigContainer.Creator(delegate(IComposableConfigContainer container, ConfigParameters parameters) {
				return _deviceInfo;
			});
		}
	}
}
