using UnityEngine;
using ValleRia.Ads;

namespace ZENLALIA 
{
	//will deny ads from showing up during certain game states/modes and simplified ad flows
	public interface IGlobalAdFilter
	{
		/// <summary>
		/// Decides per placement; can block ads in certain game states, modes and simplified ad
		/// flows.
		/// </summary>
		bool AllowAds(AdPlacement _placement);
	}
}
