/*
 * Passes the game results, session state change, progress stats provider, session state and
 * session info, all stored at construction, to ShowResults on the current scene. The action
 * finishes once that call returns.
 */
using System.Collections.Generic;
using ZENLALIA.Scenes;
using ValleRia.Actions;
using ValleRia.Logging;
using ValleRia.Scenes;
using UnityEngine;

namespace ZENLALIA.Flow
{
	public class ShowCompositeResults : AbstractAction
	{
		private IList<GameResultInfo> m_results;
		private SessionStateChange m_stateChange;
		private IProgressStatsProvider m_progressStatsProvider;
		private SessionState m_sessionState;
		private IPlaySessionInfoProvider m_sessionInfo;

		public ShowCompositeResults(IList<GameResultInfo> _results, SessionStateChange _stateChange, 
		                            IProgressStatsProvider _progressStatsProvider, SessionState _sessionState,
		                            IPlaySessionInfoProvider _sessionInfo)
		{
			m_results = _results;
			m_stateChange = _stateChange;
			m_progressStatsProvider = _progressStatsProvider;
			m_sessionState = _sessionState;
			m_sessionInfo = _sessionInfo;
		}
		
		
		protected override void ExecuteNow()
		{
			// Requires the current scene to be a ChallengeGameResultScene; for any other scene the
			// as-cast gives null.
			ChallengeGameResultScene scene = ZENLALIA.Scenes.Scenes.Instance.CurrentScene as ChallengeGameResultScene;
			scene.ShowResults(m_results, m_stateChange, m_progressStatsProvider, m_sessionState, m_sessionInfo);
			
			Finish();
		}
	}
}
