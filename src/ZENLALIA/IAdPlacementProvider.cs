/*
 * Maps a play session mode to the name of the ad placement it uses.
 */
using UnityEngine;

namespace ZENLALIA 
{
	public interface IAdPlacementProvider
	{
		string GetPlacementBySessionMode(PlaySessionMode _mode);
	}
}
