/*
 * Puts the daily boost display into the session's current state in one step and finishes at once.
 * StateToSet picks the work: moving the rollers to the session's games, lighting the current
 * game's number sprite, or both. All also runs the label callback, and the default case does both
 * without it.
 */
using Brimenex.Extensions;
using ValleRia.Actions;

namespace ZENLALIA.Flow.DailyBoost
{
	public class SetCurrentState : AbstractAction
	{
		public enum StateToSet
		{
			Rollers,
			LitNumbers,
			All
		}

		private const string SND_DAILY_BOOST_NEXT_GAME = "SND_DAILY_BOOST_NEXT_GAME";
		
		private MiniGameRoller[] m_miniGameRollers;
		private UISprite[] m_litNumberSprites;
		private IPlaySessionInfoProvider m_session;
		private SetCurrentState.StateToSet m_stateToSet;	
		private System.Action m_setMinigameLabelsCallback;

		public SetCurrentState(MiniGameRoller[] _miniGameRollers, UISprite[] _litNumberSprites, IPlaySessionInfoProvider _session, System.Action _setMinigameLabelsCallback, SetCurrentState.StateToSet _stateToSet)
		{
			m_miniGameRollers = _miniGameRollers;
			m_litNumberSprites = _litNumberSprites;
			m_session = _session;
			m_setMinigameLabelsCallback = _setMinigameLabelsCallback;
			m_stateToSet = _stateToSet;
		}

		protected override void ExecuteNow()
		{
			SetState();
			Finish();
		}

		private void SetState()
		{
			switch (m_stateToSet)
			{
			case StateToSet.Rollers:
				SetMiniGameRollers();
				break;
			case StateToSet.LitNumbers:
				SetLitNumberSprites();
				break;
			case StateToSet.All:
				SetMiniGameRollers();
				SetLitNumberSprites();
				m_setMinigameLabelsCallback();
				break;
			default:
				SetMiniGameRollers();
				SetLitNumberSprites();
				break;
			}
		}

		private void SetMiniGameRollers()
		{
			// Roller i is moved to the session game at the same index, so AllGames needs at least
			// as many entries as there are rollers.
			for (var i = 0; i < m_miniGameRollers.Length; i++)
			{
				m_miniGameRollers[i].GoTo(m_session.AllGames[i]);
			}
		}

		private void SetLitNumberSprites()
		{
			var currentGameIndex = m_session.CurrentGameIndex;
			// An index of -1 or less means there is no current game, and nothing is lit.
			if (currentGameIndex > -1)
			{
				var litNumber = m_litNumberSprites[currentGameIndex];
				Anims.Perform(new Anims.ActionEase(new Anims.FadeIn(0.5f), Interpolation.type.SineIn), litNumber);
				// The sound is scheduled on the sprite's game object and plays 0.1 seconds after
				// the half-second fade-in starts.
				Anims.PerformAfterDelay(new Anims.Callback(() =>
				{
					SoundManager.instance.PlaySoundOnce(SND_DAILY_BOOST_NEXT_GAME);
				}), litNumber.gameObject, 0.1f);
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
