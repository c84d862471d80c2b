/*
 * Applies the effects of the player's active, ranked perks to in-game and end-of-game values, and
 * records which effects actually made a difference. Each public hook gathers the active effects of
 * one effect type. It runs each effect through its executor together with the random-use result
 * stored by the random use result provider, then writes the executor's new random-use result back.
 * An effect counts as applied only when the value changed, a bonus came back, energy rose or a
 * mistake was captured. Applied effects are stored per minigame and per session, reported to the
 * provider and dispatched as a PerkExecutionEvent. HandleMinigameStart has to run before any hook
 * applies an effect, because m_currentGameID is used as a Dictionary key and a null key makes Add
 * throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZENLALIA.Content;
using Brimenex.Content.Core;
using Brimenex.Core;
using Brimenex.Resources;
using ValleRia;
using ValleRia.Collections;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Utils;
using ValleRia.Utils.Time;
using TinyJSON;
using Application = ValleRia.Application;

namespace ZENLALIA.Perks
{
	public sealed class PerkExecutionHelper : MainThreadEventDispatcher, IPerkEffectExecutionHelper
	{
		#region Instance members

		/// <summary>
		/// Supplies the executor object for each effect through GetExecutor, and is told about
		/// minigame and session starts at the same time as the lists below.
		/// </summary>
		private ExecutorRepo m_executors;

		/// <summary>
		/// Effects applied since the last HandleMinigameStart, in the order they were applied; each
		/// PerkEffectPair object here is also added to the session list.
		/// </summary>
		private IList<PerkEffectPair> m_effectsAppliedInMinigame;
		/// <summary>
		/// Applied effects for the whole play session, keyed by the value of m_currentGameID when
		/// each was applied; lists are created lazily in HandleAppliedEffect and cleared only by
		/// HandlePlaySessionStart.
		/// </summary>
		private IDictionary<string, IList<PerkEffectPair>> m_effectsAppliedInSession;

		// Information about the random use result provider is made available from the helper
		//   because the externally defined providers for perks still need it,
		//   but it is considered private and should not be modified externally, only by this class.
		private IRandomUseResultProvider m_randomUseProvider;

		/// <summary>
		/// Set by HandleMinigameStart. It keys the session dictionary, is passed to every
		/// HandleEffectRandomUseResult call, and is the lookup key for stored random-use results in
		/// the in-game hooks and GiveFreeEnergy; the end-game score, XP and token updates look up
		/// by their _minigame argument instead.
		/// </summary>
		private string m_currentGameID;

		public PerkExecutionHelper()
		{
			m_executors = new ExecutorRepo();
			m_effectsAppliedInMinigame = new List<PerkEffectPair>();
			m_effectsAppliedInSession = new Dictionary<string, IList<PerkEffectPair>>();
			// Resolved once here, so every later call uses this same provider instance.
			m_randomUseProvider = Application.ServicesByType.GetService<IRandomUseResultProvider>();
		}

		/// <summary>
		/// Only the per-minigame list is emptied; the session dictionary keeps entries from earlier
		/// minigames under their own game IDs.
		/// </summary>
		public void HandleMinigameStart(string _gameID)
		{
			m_currentGameID = _gameID;
			m_effectsAppliedInMinigame.Clear();
			m_executors.HandleMinigameStart();
			Logger.Debug("EffectsAppliedInMinigame is now reset.");
		}

		/// <summary>
		/// Leaves m_currentGameID and the per-minigame list untouched, and also clears the
		/// random-use results stored in the provider.
		/// </summary>
		public void HandlePlaySessionStart()
		{
			m_effectsAppliedInSession.Clear();
			m_randomUseProvider.Clear();
			m_executors.HandlePlaySessionStart();
			Logger.Debug("EffectsAppliedInSession is now reset.");
		}

		/// <summary>
		/// Returns the live field, not a copy, so callers see later additions and the clear done by
		/// the next HandleMinigameStart.
		/// </summary>
		public IList<PerkEffectPair> EffectsAppliedInLastMinigame
		{
			get { return m_effectsAppliedInMinigame; }
		}

		public IDictionary<string, IList<PerkEffectPair>> EffectsAppliedInLastSession
		{
			get { return m_effectsAppliedInSession; }
		}

		public IDictionary<string, IList<PerkEffectRandomUse>> EndGameEffectsCalculatedInSession
		{
			get { return m_randomUseProvider.EndGameEffectsCalculatedInSession; }
		}

		/// <summary>
		/// Effects are chained: each one receives the score as left by the previous one, e.g. 100
		/// raised to 120 by the first effect is the input to the second. An effect is counted as
		/// applied only if it changed the score, compared exactly.
		/// </summary>
		public void UpdateLevelScore(IImmutableGameStats _stats, float _speedBonusFactor, ref float _score)
		{
			var effects = this.GetCurrentlyActiveEffects<IInGameScoreEffect>();
			foreach (var Pair in effects)
			{
				float oldScore = _score;
				UpdateLevelScore(Pair.Key, Pair.Value, _stats, _speedBonusFactor, ref _score);
				if (_score != oldScore)
				{
					HandleAppliedEffect(Pair.Key, Pair.Value);
				}
			}
		}

		/// <summary>
		/// Stops at the first effect that captures the mistake, so at most one mistake-save effect
		/// is recorded per call and the remaining effects are not executed at all.
		/// </summary>
		public bool ShouldCaptureMistake(IImmutableGameStats _stats)
		{
			var effects = this.GetCurrentlyActiveEffects<IMistakeSaveEffect>();
			foreach (var Pair in effects)
			{
				bool success = ShouldCaptureMistake(Pair.Key, Pair.Value, _stats);
				if (success)
				{
					HandleAppliedEffect(Pair.Key, Pair.Value);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Each time-extension effect that returns a non-null bonus adds it to the list and is
		/// recorded; the list is empty when none do.
		/// </summary>
		public IList<BonusParams> GetTimeBonus(IReadOnlyCountDown _countdown)
		{
			var ret = new List<BonusParams>();

			var effects = this.GetCurrentlyActiveEffects<ITimeExtensionEffect>();
			foreach (var Pair in effects)
			{
				BonusParams result = GetTimeBonus(Pair.Key, Pair.Value, _countdown);
				if (result != null)
				{
					ret.Add(result);
					HandleAppliedEffect(Pair.Key, Pair.Value);
				}
			}

			return ret;
		}

		/// <summary>
		/// Same pattern as GetTimeBonus, but driven by the current and maximum move counts.
		/// </summary>
		public IList<BonusParams> GetMovesBonus(int _currentMoves, int _maxMoves)
		{
			var ret = new List<BonusParams>();

			var effects = this.GetCurrentlyActiveEffects<IExtraMovesEffect>();
			foreach (var Pair in effects)
			{
				BonusParams result = GetMovesBonus(Pair.Key, Pair.Value, _currentMoves, _maxMoves);
				if (result != null)
				{
					ret.Add(result);
					HandleAppliedEffect(Pair.Key, Pair.Value);
				}
			}

			return ret;
		}

		/// <summary>
		/// XP is chained through the effects in the same way as UpdateLevelScore, and only effects
		/// that changed it are recorded.
		/// </summary>
		public void UpdateMinigameXP(string _minigame, PlaySessionMode _sessionMode, ref int _xp)
		{
			var effects = this.GetCurrentlyActiveEffects<EndGameXPEffect>();
			foreach (var Pair in effects)
			{
				int oldXP = _xp;
				UpdateMinigameXP(_minigame, Pair.Key, Pair.Value, _sessionMode, ref _xp);
				if (_xp != oldXP)
				{
					HandleAppliedEffect(Pair.Key, Pair.Value);
				}
			}
		}

		public void UpdateMinigameScore(string _minigame, PlaySessionMode _sessionMode, ref int _score)
		{
			var effects = this.GetCurrentlyActiveEffects<EndGameScoreEffect>();
			foreach (var Pair in effects)
			{
				int oldScore = _score;
				UpdateMinigameScore(_minigame, Pair.Key, Pair.Value, _sessionMode, ref _score);
				if (_score != oldScore)
				{
					HandleAppliedEffect(Pair.Key, Pair.Value);
				}
			}
		}

		public void UpdateMinigameTokens(string _minigame, PlaySessionMode _sessionMode, ref int _tokens)
		{
			var effects = this.GetCurrentlyActiveEffects<EndGameTokensEffect>();
			foreach (var Pair in effects)
			{
				int oldTokens = _tokens;
				UpdateMinigameTokens(_minigame, Pair.Key, Pair.Value, _sessionMode, ref _tokens);
				if (_tokens != oldTokens)
				{
					HandleAppliedEffect(Pair.Key, Pair.Value);
				}
			}
		}

		#endregion

		#region Add Free Energy

		/// <summary>
		/// Each energy refill effect is judged on its own, so several can be recorded in one call.
		/// </summary>
		public void GiveFreeEnergy(IList<GameResultInfo> _results, PlaySessionMode _mode, IBasicMetrics _metrics)
		{
			var effects = this.GetCurrentlyActiveEffects<EnergyRefillEffect>();
			foreach (var Pair in effects)
			{
				bool success = GiveFreeEnergy(_results, _mode, _metrics, Pair.Key, Pair.Value);
				if (success)
				{
					HandleAppliedEffect(Pair.Key, Pair.Value);
				}
			}
		}

		#endregion

		#region Privates

		/// <summary>
		/// Feeds the current score, speed factor and stats into the executor and applies the effect
		/// with the stored random-use result for this game and perk. It then writes ProcessedScore
		/// back through the ref and records the executor's new random-use result.
		/// </summary>
		private void UpdateLevelScore(string _perkID, AbstractPerkEffect _effect, IImmutableGameStats _stats, float _speedBonusFactor, ref float _score)
		{
			var executor = GetExecutor<InGameScoreExecutor>(_effect);
			executor.SetInitialScore(_score);
			executor.SetSpeedBonusFactor(_speedBonusFactor);
			executor.SetStats(_stats);
			var randomuse = GetStoredRandomUseResult(m_currentGameID, _perkID, _effect);
			executor.Apply(_effect, randomuse);

			float oldScore = _score;
			_score = executor.ProcessedScore;
			LogValueDiff(oldScore, _score, "Level Score", _effect);
			HandleEffectRandomUseResult(_perkID, _effect, executor.RandomUseResult);
		}

		/// <summary>
		/// The executor's CapturedMistake flag is both logged and returned; the random-use result
		/// is recorded whether or not a mistake was captured.
		/// </summary>
		private bool ShouldCaptureMistake(string _perkID, AbstractPerkEffect _effect, IImmutableGameStats _stats)
		{
			var executor = GetExecutor<MistakeSaveExecutor>(_effect);
			executor.SetStats(_stats);
			var randomuse = GetStoredRandomUseResult(m_currentGameID, _perkID, _effect);
			executor.Apply(_effect, randomuse);

			if (executor.CapturedMistake)
			{
				Logger.Debug("Mistake was captured by " + _effect.EffectType);
			}

			HandleEffectRandomUseResult(_perkID, _effect, executor.RandomUseResult);
			return executor.CapturedMistake;
		}

		/// <summary>
		/// A null TimeBonus means no bonus; the random-use result is recorded either way.
		/// </summary>
		public BonusParams GetTimeBonus(string _perkID, AbstractPerkEffect _effect, IReadOnlyCountDown _countdown)
		{
			var executor = GetExecutor<TimeExtensionExecutor>(_effect);
			executor.SetCountdown(_countdown);
			var randomuse = GetStoredRandomUseResult(m_currentGameID, _perkID, _effect);
			executor.Apply(_effect, randomuse);

			if (executor.TimeBonus != null)
			{
				Logger.Debug("Time bonus earned after " + _effect.EffectType + ": " + executor.TimeBonus);
			}

			HandleEffectRandomUseResult(_perkID, _effect, executor.RandomUseResult);
			return executor.TimeBonus;
		}

		public BonusParams GetMovesBonus(string _perkID, AbstractPerkEffect _effect, int _currentMoves, int _maxMoves)
		{
			var executor = GetExecutor<ExtraMovesEndExecutor>(_effect);
			executor.SetMoves(_currentMoves, _maxMoves);
			var randomuse = GetStoredRandomUseResult(m_currentGameID, _perkID, _effect);
			executor.Apply(_effect, randomuse);

			if (executor.MoveBonus != null)
			{
				// Reads MoveBonus.Reward.MovesBonus, so a non-null MoveBonus is expected to carry
				// a Reward.
				Logger.Debug("Move bonus earned after " + _effect.EffectType + ": " + executor.MoveBonus.Reward.MovesBonus);
			}

			HandleEffectRandomUseResult(_perkID, _effect, executor.RandomUseResult);
			return executor.MoveBonus;
		}

		/// <summary>
		/// The stored random-use result is looked up under _minigame, but the new result is
		/// recorded under m_currentGameID through HandleEffectRandomUseResult.
		/// </summary>
		public void UpdateMinigameScore(string _minigame, string _perkID, AbstractPerkEffect _effect, PlaySessionMode _mode, ref int _score)
		{
			var executor = GetExecutor<EndGameScoreExecutor>(_effect);
			executor.SetCurrentSessionMode(_mode);
			executor.SetInitialValue(_score);
			var randomuse = GetStoredRandomUseResult(_minigame, _perkID, _effect);
			executor.Apply(_effect, randomuse);

			int oldScore = _score;
			_score = executor.ProcessedValue;
			LogValueDiff(oldScore, _score, "Minigame Score", _effect);
			HandleEffectRandomUseResult(_perkID, _effect, executor.RandomUseResult);
		}

		public void UpdateMinigameXP(string _minigame, string _perkID, AbstractPerkEffect _effect, PlaySessionMode _mode, ref int _xp)
		{
			var executor = GetExecutor<EndGameXPExecutor>(_effect);
			executor.SetCurrentSessionMode(_mode);
			executor.SetInitialValue(_xp);
			var randomuse = GetStoredRandomUseResult(_minigame, _perkID, _effect);
			executor.Apply(_effect, randomuse);

			int oldXp = _xp;
			_xp = executor.ProcessedValue;
			LogValueDiff(oldXp, _xp, "XP", _effect);
			HandleEffectRandomUseResult(_perkID, _effect, executor.RandomUseResult);
		}

		public void UpdateMinigameTokens(string _minigame, string _perkID, AbstractPerkEffect _effect, PlaySessionMode _mode, ref int _tokens)
		{
			var executor = GetExecutor<EndGameTokensExecutor>(_effect);
			executor.SetCurrentSessionMode(_mode);
			executor.SetInitialValue(_tokens);
			var randomuse = GetStoredRandomUseResult(_minigame, _perkID, _effect);
			executor.Apply(_effect, randomuse);

			int oldTokens = _tokens;
			_tokens = executor.ProcessedValue;
			LogValueDiff(oldTokens, _tokens, "Tokens", _effect);
			HandleEffectRandomUseResult(_perkID, _effect, executor.RandomUseResult);
		}

		/// <summary>
		/// Success is judged by reading IEnergyMgr.Energy before and after Apply rather than from
		/// the executor, so any rise during Apply counts and an unchanged or lower value does not.
		/// </summary>
		public bool GiveFreeEnergy(IList<GameResultInfo> _results, PlaySessionMode _mode, IBasicMetrics _metrics, string _perkID, AbstractPerkEffect _effect)
		{
			var energyMgr = Application.ServicesByType.GetService<IEnergyMgr>();
			int oldEnergy = energyMgr.Energy;

			var executor = GetExecutor<EnergyRefillExecutor>(_effect);
			var randomuse = GetStoredRandomUseResult(m_currentGameID, _perkID, _effect);
			executor.SetCurrentSessionMode(_mode);
			executor.SetInfo(_results, _metrics);
			executor.Apply(_effect, randomuse);

			int newEnergy = energyMgr.Energy;
			LogValueDiff(oldEnergy, newEnergy, "Energy units", _effect);
			HandleEffectRandomUseResult(_perkID, _effect, executor.RandomUseResult);

			return newEnergy > oldEnergy;
		}

		#endregion

		/// <summary>
		/// For non-composite modes, runs every active XP and token end-game effect once more,
		/// starting from 0 with an Unprocessed random-use result. Only the resulting random-use
		/// results and applied-effect records are kept; the processed values are never read.
		/// </summary>
		public void ForceApplyRandomUseForEndGameEffects(PlaySessionMode _mode)
		{
			// Ignored for composite modes because we don't want to lose the rewards earned from minigames in between
			if (ZENLALIAConsts.GetCardinalityByMode(_mode) == PlaySessionCardinality.Composite) { return; }
			this.ForceApplyEndGameEffects<EndGameXPEffect, EndGameXPExecutor>(_mode);
			this.ForceApplyEndGameEffects<EndGameTokensEffect, EndGameTokensExecutor>(_mode);
		}

		private void ForceApplyEndGameEffects<TEffect, TExecutor>(PlaySessionMode _mode)
			where TEffect : AbstractEndGameEffect
			where TExecutor : AbstractEndGameExecutor
		{
			var effects = this.GetCurrentlyActiveEffects<TEffect>();
			foreach (var Pair in effects)
			{
				string id = Pair.Key;
				var effect = Pair.Value;
				var executor = GetExecutor<TExecutor>(effect);
				executor.SetCurrentSessionMode(_mode);
				executor.SetInitialValue(0);

				// Unprocessed is passed in place of the stored result, so the executor produces a
				// fresh random-use outcome.
				executor.Apply(effect, RandomUseCalcResult.Unprocessed);

				HandleEffectRandomUseResult(Pair.Key, effect, executor.RandomUseResult);
				// Unlike the other hooks, an effect is recorded here when its random-use result is
				// Allowed, not when a value changed.
				if (executor.RandomUseResult == RandomUseCalcResult.Allowed)
				{
					HandleAppliedEffect(id, effect);
				}
			}
		}

		/// <summary>
		/// Integer callers are widened to float by this overload; a change smaller than 0.00001 is
		/// treated as none and not logged, e.g. 5 to 7 logs but 100 to 100 does not.
		/// </summary>
		private void LogValueDiff(float _before, float _after, string _type, AbstractPerkEffect _effect)
		{
			if (Math.Abs(_before - _after) > 0.00001)
			{
				Logger.Debug("<b><color=#08b0b0>" + _type + "</color></b> updated after applying <color=#aa1000>" + _effect.EffectType + "</color>. " + _before + " --> <color=#202800><b>" + _after + "</b></color>");
			}
		}

		/// <summary>
		/// Throws NullReferenceException when the repo has no executor for the effect, and the cast
		/// throws InvalidCastException if the executor is not a T.
		/// </summary>
		private T GetExecutor<T>(AbstractPerkEffect _effect) where T : IEffectExecutor
		{
			var ret = m_executors.GetExecutorForEffect(_effect);
			if (ret == null)
			{
				throw new NullReferenceException("Executor returned for effect " + _effect + " is null.");
			}
			return (T) ret;
		}

		#region Currently Active Utilities

		/// <summary>
		/// Returns effects that are T or derive from or implement it, keyed by perk ID. Each perk
		/// can therefore contribute at most one effect of type T per call; a second one makes
		/// Dictionary.Add throw ArgumentException.
		/// </summary>
		private IDictionary<string, AbstractPerkEffect> GetCurrentlyActiveEffects<T>()
		{
			var ret = new Dictionary<string, AbstractPerkEffect>();
			var pairs = CurrentlyActiveEffectCollections;
			foreach (var Pair in pairs)
			{
				var id = Pair.Key;
				foreach (var effect in Pair.Value.Effects)
				{
					if (effect is T)
					{
						ret.Add(id, effect);
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Only perks with an owned rank above 0 are included, each with the effect collection for
		/// exactly that rank.
		/// </summary>
		private IDictionary<string, IPerkEffectCollection> CurrentlyActiveEffectCollections
		{
			get
			{
				var ret = new Dictionary<string, IPerkEffectCollection>();
				var perks = this.CurrentlyActivePerks;
				foreach (var p in perks)
				{
					var rank = this.GetCurrentPerkRank(p.ID);
					if (rank > 0)
					{
						ret.Add(p.ID, p.RankEffects(rank));
					}
				}
				return ret;
			}
		}

		/// <summary>
		/// Flattens the effects of every active perk at its owned rank, with no type filter.
		/// </summary>
		private IList<AbstractPerkEffect> CurrentlyActiveEffectList
		{
			get
			{
				var ret = new List<AbstractPerkEffect>();
				var colls = this.CurrentlyActiveEffectCollections;
				foreach (var Pair in colls)
				{
					foreach (var effect in Pair.Value.Effects)
					{
						ret.Add(effect);
					}
				}
				return ret;
			}
		}

		/// <summary>
		/// Resolved on each access: maps the inventory's active perk names to Perk objects through
		/// the perk info provider.
		/// </summary>
		private IList<Perk> CurrentlyActivePerks
		{
			get
			{
				var perkProvider = Application.ServicesByType.GetService<IPerkInfoProvider>();
				var names = Application.ServicesByType.GetService<IPerkInventory>().ActivePerks;
				return names.ToList().ConvertAll(item => perkProvider.GetItem(item));
			}
		}

		#endregion

		private int GetCurrentPerkRank(string _perkID)
		{
			var p = Application.ServicesByType.GetService<IPerkStateProvider>();
			return p.GetOwnedPerkRank(_perkID);
		}

		#region Register Effect

		/// <summary>
		/// Adds one shared pair to both the minigame list and the session list for m_currentGameID,
		/// creating that list on first use. It then tells the random-use provider the effect was
		/// used and dispatches a PerkExecutionEvent with the perk ID and effect type.
		/// </summary>
		private void HandleAppliedEffect(string _perkID, AbstractPerkEffect _effect)
		{
			var pair = new PerkEffectPair(_perkID, _effect);
			m_effectsAppliedInMinigame.Add(pair);

			IList<PerkEffectPair> applied;
			bool success = m_effectsAppliedInSession.TryGetValue(m_currentGameID, out applied);
			if (!success)
			{
				applied = new List<PerkEffectPair>();
				m_effectsAppliedInSession.Add(m_currentGameID, applied);
			}

			applied.Add(pair);

			Logger.Debug("Added applied perk effect: " + _perkID + ":" + _effect.EffectType + " for minigame: " + m_currentGameID + ". Now effects=" + m_effectsAppliedInMinigame.Dump());
			m_randomUseProvider.HandlePerkEffectUsed(_perkID, _effect);

			this.DispatchEvent(new PerkExecutionEvent(_perkID, _effect.EffectType));
		}

		/// <summary>
		/// Always recorded under m_currentGameID, whatever game ID the lookup used.
		/// </summary>
		private void HandleEffectRandomUseResult(string _perkID, AbstractPerkEffect _effect, RandomUseCalcResult _randomUseResult)
		{
			m_randomUseProvider.HandleEffectRandomUseResult(m_currentGameID, _perkID, _effect, _randomUseResult);
		}

		private RandomUseCalcResult GetStoredRandomUseResult(string _minigame, string _perkID, AbstractPerkEffect _effect)
		{
			return m_randomUseProvider.GetStoredRandomUseResult(_minigame, _perkID, _effect);
		}

		#endregion
	}
}
