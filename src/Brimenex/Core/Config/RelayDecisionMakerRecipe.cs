using System.Collections.Generic;
using Brimenex.Events;
using ValleRia.Events;

namespace Brimenex.Core.Config
{
	/// <summary>
	/// Configures the component deciding which events from single <see cref="Luminus"/> instances will 
	/// be processed globally (further relayed).
	/// </summary>
	/// \see IRelayDecisionMaker
	/// \see AsIsRelayDecisionMaker
	public class RelayDecisionMakerRecipe : AbstractConfigRecipe
	{
		/// <summary>
		/// Wraps the event id list in a decision maker that relays the listed events unchanged.
		/// </summary>
		public RelayDecisionMakerRecipe (List<string> _eventIds) : this (new AsIsRelayDecisionMaker (_eventIds))
		{
		}

		public RelayDecisionMakerRecipe (IRelayDecisionMaker _relayDecisionMaker)
		{
			// Returns the same decision maker for every lookup, independent of parameters.
			m_container["relay_decision_maker"] = new ComposableConfigContainer.Creator ((container, parameters) => {
				return _relayDecisionMaker;
			});
		}
	}
}
