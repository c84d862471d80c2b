/*
 * Moves each mini game roller to the game name at the same index in the given list and finishes at
 * once. The list needs at least as many entries as there are rollers, and the action cannot be
 * aborted while it executes.
 */
using System.Collections.Generic;
using ValleRia.Actions;

namespace ZENLALIA.Flow.DailyBoost
{
	public class SetMinigameCurrentState : AbstractAction
	{
		private MiniGameRoller[] m_miniGameRollers;
		private IList<string> m_games;

		public SetMinigameCurrentState(MiniGameRoller[] _miniGameRollers, IList<string> _games)
		{
			m_miniGameRollers = _miniGameRollers;
			m_games = _games;
		}

		protected override void ExecuteNow()
		{
			SetState();
			Finish();
		}

		private void SetState()
		{
			for (var i = 0; i < m_miniGameRollers.Length; i++)
			{
				m_miniGameRollers[i].GoTo(m_games[i]);
			}
		}

		public override bool CanAbortWhileExecuting
		{
			get
			{
				return false;
			}
		}
	}
}
