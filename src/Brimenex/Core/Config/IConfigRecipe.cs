/*
 * Contract exposing the IComposableConfigContainer that a configuration recipe supplies.
 */
using Brimenex.Core.Config;

namespace Brimenex.Core.Config {
	public interface IConfigRecipe {
		IComposableConfigContainer ConfigContainer { get; }
	}
}
