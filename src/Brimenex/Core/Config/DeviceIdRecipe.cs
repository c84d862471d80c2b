/*
 * Derives the device id lazily from the provider under DeviceInfoRecipe.DeviceInfoKey, so that
 * recipe must be composed into the same config.
 */
using ValleRia.DeviceInfo;

namespace Brimenex.Core.Config
{
	public class DeviceIdRecipe : AbstractConfigRecipe
	{
		public DeviceIdRecipe() : base()
		{
			m_container[ComposableConfig.DeviceIdKey] = new ComposableConfigContainer.Creator(delegate(IComposableConfigContainer container, ConfigParameters parameters) {
				return (container[DeviceInfoRecipe.DeviceInfoKey] as IDeviceInfoProvider).DeviceId;
			});
		}
	}
}
