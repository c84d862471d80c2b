namespace ZENLALIA.Model.Events
{
	/// <summary>
	/// The state of the current level as the minigame decides it.
	/// </summary>
	public enum GameplayState
	{
		KeepPlaying,
		Won,
		Lost,
		LostAndBacktrack,
		LostInsaneRound,
		GameOver
	}
}
