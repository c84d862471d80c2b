/*
 * Builds play sessions and connects each one to a results-button action factory. Both methods give
 * the factory the session's Restart, NextGame and Exit methods as button callbacks, then store the
 * factory on the session for its results and abort screens.
 */
using System.Collections.Generic;

namespace ZENLALIA
{
	public static class PlaySessionFactory
	{
		public static IPlaySession CreateSingleGameSession(string _minigame, PlayDifficultyType _type, ZENLALIA.Flow.IResultsButtonActionFactory _btnActionFactory)
		{
            // A single-game session always uses QuickGame mode, whatever the caller wants.
            PlaySession session = new PlaySession(new List<string> { _minigame }, new SessionConfig(_type, PlaySessionMode.QuickGame));
                                                                                
            // The factory gets its config before it is stored on the session, so the buttons
            // already know the session when results are built.
            _btnActionFactory.SetButtonActionConfig(GetFactoryConfig(session));
            session.SetResultBtnActionFactory(_btnActionFactory);

            
			return session;
		}
		
		public static IPlaySession CreateCompositeSession(IList<string> _minigames, PlaySessionMode _mode, PlayDifficultyType _type, ZENLALIA.Flow.IResultsButtonActionFactory _btnActionFactory)
		{
			PlaySession session = new PlaySession(_minigames, new SessionConfig(_type, _mode));
			_btnActionFactory.SetButtonActionConfig(GetFactoryConfig(session));
			session.SetResultBtnActionFactory(_btnActionFactory);
			return session;
		}
		
		private static ZENLALIA.Flow.ButtonActionFactoryConfig GetFactoryConfig(IPlaySession _session)
		{
			// These method-group delegates are bound to this session instance, so each button
			// calls back into the session it was created for.
			return new ZENLALIA.Flow.ButtonActionFactoryConfig(_session, _session.Restart, _session.NextGame, _session.Exit);
		}
	}
}
