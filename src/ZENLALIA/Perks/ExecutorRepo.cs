/*
 * Keeps one executor per effect type string. Each is created on first request through
 * ExecutorFactory and reused afterwards, so executor state persists across calls. The two Handle
 * methods forward starts to every executor created so far.
 */
using System.Collections.Generic;

namespace ZENLALIA.Perks {
	public class ExecutorRepo : IExecutorRepo
	{
		private IDictionary<string, IEffectExecutor> m_effectExecutors;

		public ExecutorRepo()
		{
			this.m_effectExecutors = new Dictionary<string, IEffectExecutor>();
		}

		public IEffectExecutor GetExecutorForEffect(AbstractPerkEffect _effect)
		{
			IEffectExecutor executor;
		    // Keyed by EffectType, not by class, so the two in-game score traits each get their
		    // own InGameScoreExecutor instance.
		    if (!m_effectExecutors.TryGetValue(_effect.EffectType, out executor))
			{
				executor = ExecutorFactory.CreateExecutor(_effect);
				m_effectExecutors.Add(_effect.EffectType, executor);
			}
			
			return executor;
		}
		
		public void HandleMinigameStart()
		{
			foreach (var executor in m_effectExecutors.Values)
			{
				executor.HandleNewMinigame();
			}			
		}
		
		public void HandlePlaySessionStart()
		{
			foreach (var executor in m_effectExecutors.Values)
			{
				executor.HandleNewPlaySession();
			}			
		}
    }
}
