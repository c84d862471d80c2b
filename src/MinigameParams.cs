/// <summary>
/// Base of a minigame's fixed game parameters, keyed by the game id that prefixes its vars.
/// </summary>
public class MinigameParams
{
	private string m_gameID;

	public MinigameParams(string _gameID)
	{
		m_gameID = _gameID;
	}

	public string GameID
	{
		get { return m_gameID; }
	}
}
