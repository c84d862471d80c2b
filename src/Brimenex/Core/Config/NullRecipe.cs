using System.Collections.Generic;

namespace Brimenex.Core.Config
{
	/// <summary>
	/// Use this recipe to register creators returning <c>null</c> for the given keys, which disables 
	/// the corresponding components of the <see cref="DefaultConfig"/>.
	/// </summary>
	public class NullRecipe : AbstractConfigRecipe
	{
		/// <summary>
		/// One shared creator that always yields null; registering it over an existing key disables
		/// that component.
		/// </summary>
		private ComposableConfigContainer.Creator m_lazyNull = new ComposableConfigContainer.Creator ((c, p) => null);

		public NullRecipe (IEnumerable<string> _keys)
		{
			// An empty key list registers nothing and leaves the container unchanged.
			foreach (string key in _keys) {
				m_container[key] = m_lazyNull;
			}
		}
	}
}
