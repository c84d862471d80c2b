/*
 * Registers an identification info provider, by default the Luminus singleton.
 */
using Brimenex.DeviceInfo;
namespace Brimenex.Core.Config
{
	public class IdentificationInfoProviderRecipe: AbstractConfigRecipe
	{
		public const string IdentificationInfoProviderKey = "identification_provider";

		/// <summary>
		/// Luminus.Instance is read when the recipe is constructed, not when the key is looked up.
		/// </summary>
		public IdentificationInfoProviderRecipe() : this(Luminus.Instance)
		{

		}

		public IdentificationInfoProviderRecipe(IIdentificationInfoProvider _identificationProvider)
		{
			m_container[IdentificationInfoProviderKey] = new ComposableConfigContainer.Creator(delegate (IComposableConfigContainer container, ConfigParameters parameters) {
				return _identificationProvider;
			});
		}
	}
}
