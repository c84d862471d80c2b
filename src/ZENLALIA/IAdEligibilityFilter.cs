/*
 * Lets a filter decide whether an ad may show, given the play session's mode and state.
 */
using UnityEngine;

namespace ZENLALIA
{
	public interface IAdEligibilityFilter 
	{
		bool AllowAd(PlaySessionMode _mode, PlaySessionState _state);
	}
}
