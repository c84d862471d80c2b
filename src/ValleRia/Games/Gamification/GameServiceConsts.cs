using UnityEngine;

namespace ValleRia.Games.Gamification {
/// <summary>
/// Lists the IDs of the game services supported for each platform.
/// </summary>
public static class GameServiceConsts {
	/// <summary>
	/// IDs of the game services, one per platform.
	/// </summary>
	public const string APPLE_GAME_CENTER    	= "AppleGameCenter";
	public const string GOOGLE_PLAY_SERVICES 	= "GooglePlayServices";
	public const string GOOGLE_SIGN_IN			= "GoogleSignIn";
	public const string AMAZON_GAME_CIRCLE   	= "AmazonGameCircle";
	public const string WINDOWS_PHONE    		= "WindowsPhone";
}

}	// ValleRia.Games.Gamification
