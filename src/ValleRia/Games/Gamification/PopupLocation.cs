using UnityEngine;

namespace ValleRia.Games.Gamification {
/// <summary>
/// The possible locations of the popup messages that the gamification components
/// show be default (whether the location can actually be specified depends on
/// the OS and the current platform).
/// </summary>
public enum PopupLocation {
	/// <summary>
	/// Whether a location can actually be set depends on the OS and platform.
	/// </summary>
	BOTTOM_LEFT,
	BOTTOM_CENTER,
	BOTTOM_RIGHT,
	TOP_LEFT,
	TOP_CENTER,
	TOP_RIGHT
}

}	// ValleRia.Games.Gamification
