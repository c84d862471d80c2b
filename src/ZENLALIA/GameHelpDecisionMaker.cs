/*
 * Decides whether the pause screen shows game instructions, based on play history and a live
 * gameplay evaluation, each read from services on every call.
 */
using System;


namespace ZENLALIA 
{
	public class GameHelpDecisionMaker : IGameHelpDecisionMaker 
	{
		public GameHelpDecisionMaker()
		{
			
		}

		/// <summary>
		/// Shows for the first eight plays of any minigame and the first three of the current one.
		/// After that it shows unless the evaluator says DoingWell, so NotAvailable and DoingPoorly
		/// both show. Example: 10 total plays with 2 of this game gives true without evaluating.
		/// </summary>
		public bool ShouldShowInstructionsInPause()
		{
			if (MetricsProvider.GetTimesPlayedAnyMinigame() <= 8)
			{
				return true;
			}

		    string currentMinigame = CurrentMinigame;
		    if (currentMinigame != null &&
				MetricsProvider.GetTimesPlayedMinigame(currentMinigame) <= 3)
			{
				return true;
			}

            ValleRia.Logging.Logger.Debug("Evaluation verdict: " + Evaluation, null);
			return !(Evaluation.EvaluationVerdict == GameEvaluation.Verdict.DoingWell);
		}

		public bool ShouldEnableInGameTutorial()
		{
			throw new NotImplementedException("This method should not be used at the moment, it's reserved for future use.");
		}

		public bool ShouldShowInstructionsInGame()
		{
			throw new NotImplementedException("This method should not be used at the moment, it's reserved for future use.");
		}

		private GameEvaluation Evaluation
		{
			get { return ValleRia.Application.ServicesByType.GetService<GameplayEvaluator>().Evaluate(); }
		}

		private IHistoricalMetricsProvider MetricsProvider
		{
			get { return ValleRia.Application.ServicesByType.GetService<IHistoricalMetricsProvider>(); }
		}

		private string CurrentMinigame
		{
			get
			{
				IPlaySessionInfoProvider sessionInfo = ValleRia.Application.ServicesByType.GetService<IPlaySessionInfoProvider>();
				// Null when no session service is registered, which skips the per-game check.
				return (sessionInfo != null) ? sessionInfo.CurrentGame : null;
			}
		}
	}
}
