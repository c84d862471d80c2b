/*
 * GameplayEvaluator turns stats from an IGameplayStatsProvider into a GameEvaluation holding one
 * of three verdicts. Reset must supply the provider before Evaluate, since every stat is read
 * through it.
 */
namespace ZENLALIA 
{
	public class GameEvaluation
	{
		public enum Verdict
		{
			NotAvailable=0,
			DoingPoorly,
			DoingWell
		}
		
		private Verdict m_verdict;

		public GameEvaluation(Verdict _verdict)
		{
			m_verdict = _verdict;
		}

		public Verdict EvaluationVerdict { get { return m_verdict; } }

		public override string ToString()
		{
			return string.Format("[GameEvaluation: EvaluationVerdict={0}]", EvaluationVerdict);
		}
	}

	public class GameplayEvaluator
	{
		private IGameplayStatsProvider m_provider;

		public GameplayEvaluator()
		{}

		public void Reset(IGameplayStatsProvider _provider)
		{
			m_provider = _provider;
		}

		public GameEvaluation Evaluate()
		{
			// With no answers yet, a session over five seconds counts as poor; otherwise there is
			// nothing to judge.
			if (Stats.TotalAnswers == 0)
			{
				if (SessionDurSec > 5)
				{
					return GetPoor();
				}

				return GetNotAvailable();
			}
			
			float accuracy = Accuracy;
			
			// An accuracy of -1 means no wrong answers, which skips both checks. Example: 1
			// correct and 3 wrong gives 0.33, not below 0.3, so only the level-time check remains.
			if (Stats.TotalAnswers >= 4 && accuracy > -1.0f && accuracy < 0.3f) 
			{
				return GetPoor();
			}

			if (Stats.TotalAnswers >= 8 && accuracy > -1.0f && accuracy < 0.6f)
			{
				return GetPoor();
			}
			
			// A level running past twelve seconds counts as poor whatever the accuracy.
			if (LevelDurSec > 12)
			{
				return GetPoor();
			}

			return GetWell();
		}

		private IImmutableGameStats Stats
		{ 
			get { return m_provider.Stats; } 
		}

		private double SessionDurSec
		{
			get { return m_provider.SessionDuration.TotalSeconds; }
		}

		private double LevelDurSec
		{ 
			get { return m_provider.CurrentLevelDuration.TotalSeconds; } 
		}

		private float Accuracy
		{
			get
			{ 
				// A ratio of correct to wrong answers, not a share of all answers: 6 correct and 2
				// wrong gives 3.0.
				return (Stats.WrongAnswers > 0) ? Stats.CorrectAnswers / (float)Stats.WrongAnswers : -1.0f;
			}
		}

		private GameEvaluation GetNotAvailable()
		{
			return new GameEvaluation(GameEvaluation.Verdict.NotAvailable);
		}

		private GameEvaluation GetPoor()
		{
			return new GameEvaluation(GameEvaluation.Verdict.DoingPoorly);
		}

		private GameEvaluation GetWell()
		{
			return new GameEvaluation(GameEvaluation.Verdict.DoingWell);
		}
	}
}
