using ValleRia.Events;
using ValleRia.PersistentStorage;

namespace Brimenex.Core.Config
{
	/// <summary>
	/// Configures the component used to store simple key-value data.
	/// </summary>
	public class PersistentStorageRecipe : AbstractConfigRecipe
	{
		public PersistentStorageRecipe (IPersistentStorage _storage)
		{
			// Stores the instance itself rather than a creator, so every lookup returns this same
			// object.
			m_container["persistent_storage"] = _storage;
		}
	}
}
