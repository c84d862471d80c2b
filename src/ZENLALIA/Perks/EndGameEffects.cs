namespace ZENLALIA.Perks
{
	/// <summary>
	/// EndGameEffect calculating multiplier for the end game score
	/// </summary>
	public class EndGameScoreEffect : AbstractEndGameEffect
	{
		/// <summary>
		/// Creates a new EndGameScoreEffect.
		/// </summary>
		/// <param name="_multi">Multiplier. Should be more than zero.</param>
		public EndGameScoreEffect (float _multi) : base("end-game-score", _multi)
		{
		}
	}

	/// <summary>
	/// EndGameEffect calculating multiplier for the end game xp
	/// </summary>
	public class EndGameXPEffect : AbstractEndGameEffect
	{
		/// <summary>
		/// Creates a new EndGameXPEffect.
		/// </summary>
		/// <param name="_multi">Multiplier. Should be more than zero.</param>
		public EndGameXPEffect (float _multi) : base("end-game-xp", _multi)
		{
		}
	}


	/// <summary>
	/// EndGameEffect calculating multiplier for the end game token reward
	/// </summary>
	public class EndGameTokensEffect : AbstractEndGameEffect
	{
		/// <summary>
		/// Creates a new EndGameTokensEffect.
		/// </summary>
		/// <param name="_multi">Multiplier. Should be more than zero.</param>
		public EndGameTokensEffect (float _multi) : base("end-game-tokens", _multi)
		{
		}
	}
}
