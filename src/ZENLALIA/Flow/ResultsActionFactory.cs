/*
 * Builds the actions that animate a results screen: rolling number displays, XP bar updates, a
 * best-score fade-in with sound, a percentile dial, skill sliders and difficulty-rank displays.
 * Public methods nest smaller actions inside sequential and concurrent composite actions and
 * return the tree to the caller to run. Every numeric roll goes through CreateRollerPanel, which
 * pairs an AccelNumberRoller with a RollNumberAction over the same display. Skill indices arrive
 * as integers and are divided by 1000 to get slider factors. The XP helpers reach the shared
 * status panel through StatusPanelManager and do nothing when it is null.
 */
using System;
using System.Collections.Generic;
using ZENLALIA;
using ZENLALIA.Competition;
using ZENLALIA.Flow.Results;
using ValleRia;
using ValleRia.Actions;
using ValleRia.Application;
using ValleRia.Logging;
using ValleRia.Games;

namespace ZENLALIA.Flow
{
    public class ResultsActionFactory
    {

        const string SND_SKILL_GAUGE_UP = "SND_SKILL_GAUGE_UP";
        const string SND_SKILL_GAUGE_DOWN = "SND_SKILL_GAUGE_DOWN";
        /// <summary>
        /// Played alongside the best-score fade-in in CreateBestScoreAction.
        /// </summary>
        const string SND_NEW_BEST_SCORE = "SND_NEW_BEST_SCORE";
        // new XP score action
        public IAction CreateSetXPBar(int _xp)
        {
            // The XP value is bound now but handed to SetXPBar only when the action runs, so the
            // status panel present at that moment is the one updated.
            return new DelegateAction<int>(SetXPBar, _xp);
        }

        // score action
        public RollNumberAction CreateRollScore(INumericDisplay _panel, int _score)
        {
            // The two floats become the AccelNumberRoller's step and acceleration; score uses the
            // largest step of the rollers built here.
            return CreateRollerPanel(_panel, _score, 4.5f, 1.1f);
        }
        // precision action
        public RollNumberAction CreateRollAccuracy(INumericDisplay _panel, float _accuracy)
        {
            // The float accuracy is widened to double, so the roll target can be fractional.
            return CreateRollerPanel(_panel, _accuracy, 1.4f, 1.02f);
        }
        // XP action
        public IAction CreateRollXP(INumericDisplay _panel, int _xp)
        {
            // The XP number rolls while FillXPBar fills the status panel's level bar at the same
            // time.
            return new ConcurrentCompositeAction(
                CreateRollerPanel(_panel, _xp, 2f, 1.05f),
                new DelegateAction(FillXPBar));
        }
        // tokens action
        public RollNumberAction CreateRollTokens(INumericDisplay _panel, int _tokens)
        {
            return CreateRollerPanel(_panel, _tokens, 1f, 1.08f);
        }
        // new record action
        public IAction CreateBestScoreAction(UIWidget[] _newBestWidgets, float _time, float _delay)
        {
            SequencialCompositeAction result = new SequencialCompositeAction();

            // The delay comes first, so the widgets fade in and the sound starts together only
            // after _delay seconds.
            result.Add(new Delay(TimeSpan.FromSeconds(_delay)));
            result.Add(new ConcurrentCompositeAction(
                new FadeInAction(_newBestWidgets, _time),
                ActionFactory.CreatePlaySound(SND_NEW_BEST_SCORE, false)));

            return result;
        }
        // percentile action
        public IAction CreateShowPercentile(INumericDisplay _roller, UISprite _fill, string _gameID, int _score)
        {
            // The percentile is looked up when the action is built, not when it runs.
            PercentileInfo info = ServicesByType.GetService<ICompetitionStatsProvider>().GetMinigameScorePercentile(_gameID, _score);
            float percent = info.Value;
            // Maps 0–100 percent onto 0 to -180 degrees; for example 75 gives -(180 × 0.75) =
            // -135, applied to the fill sprite's GameObject over 0.5 seconds.
            float rotate = -(180f * (0.01f * percent));
            // The rolled number is the truncated percent (75.9 rolls to 75) while the dial
            // rotation uses the unrounded value.
            IAction result = new ConcurrentCompositeAction(
                CreateRollerPanel(_roller, (int)percent, 2f, 1.04f),
                new RotateBy(rotate, 0.5f, _fill.gameObject));
            return result;
        }
        // heart action
        public IAction CreateResultsHeartPanelAction(ResultsHeartPanel _panel, string _minigame)
        {
            return new ShowResultsHeartAction(_panel, _minigame);
        }

        // skill action
        public IAction CreateInstantSlideActions(IList<string> _skills, SkillSlider[] _skillSliders, IDictionary<string, int> _previousCategoryIndices)
        {
            // Each slider is set straight to its previous factor with zero diff and zero time.
            // Sliders pair with skills by position, and every skill must be a key in
            // _previousCategoryIndices or the indexer throws KeyNotFoundException.
            ConcurrentCompositeAction result = new ConcurrentCompositeAction();
            for (int i = 0; i < _skills.Count; ++i)
            {
                string skill = _skills[i];
                float indexFactor = GetPreviousSkillIndexFactor(_previousCategoryIndices[skill]);
                result.Add(CreateSlideSkill(_skillSliders[i], indexFactor, 0, 0, Interpolation.type.QuadIn));
            }
            return result;
        }

        /// <summary>
        /// Example: current index 1250, previous 1200 gives factor 1.25, diff 50 and sign "+";
        /// digit 3 of the roller shows the sign, the roller rolls to 50 and the slider moves to
        /// 1.25, then the delay follows.
        /// </summary>
        public IAction CreateSingleRollSkillAction(string _skill, RollerPanel _skillRoller, SkillSlider _skillSlider, IProgressStatsProvider _progressStatsProvider, IDictionary<string, int> _previousCategoryIndices, float _time, float _delay)
        {
            SequencialCompositeAction result = new SequencialCompositeAction();
            string skill = _skill;
            int skillIndex = _progressStatsProvider.GetCategorySkillIndex(skill);
            float indexFactor = skillIndex / 1000.0f;
            int previousIndex = _previousCategoryIndices[skill];
            int indexDiff = skillIndex - previousIndex;
            result.Add(new SetRollerDigitAction(_skillRoller, 3, GetRollerSign(indexDiff)));
            result.Add(CreateRollerAndSkill(_skillRoller, _skillSlider, indexFactor, indexDiff, _time));
            result.Add(new Delay(TimeSpan.FromSeconds(_delay)));

            return result;
        }

        /// <summary>
        /// Repeats the single-skill steps for each skill in order, but only for skills that are the
        /// primary skill of some played game; the others add a NullAction instead of the three
        /// steps.
        /// </summary>
        public IAction CreateSequentialRollAndSkillAction(IList<string> _skills, RollerPanel[] _skillRollers, SkillSlider[] _skillSliders, IList<GameResultInfo> _allResults, IProgressStatsProvider _progressStatsProvider, IDictionary<string, int> _previousCategoryIndices, float _time, float _delay)
        {
            SequencialCompositeAction result = new SequencialCompositeAction();
            for (int i = 0; i < _skills.Count; ++i)
            {
                string skill = _skills[i];
                // The index and diff are computed for every skill, even those later skipped, so
                // each skill still needs an entry in _previousCategoryIndices.
                int skillIndex = _progressStatsProvider.GetCategorySkillIndex(skill);
                float indexFactor = skillIndex / 1000.0f;
                int previousIndex = _previousCategoryIndices[skill];
                int indexDiff = skillIndex - previousIndex;
                if (HasSkillPlayed(_skills[i], _allResults))
                {
                    result.Add(new SetRollerDigitAction(_skillRollers[i], 3, GetRollerSign(indexDiff)));
                    result.Add(CreateRollerAndSkill(_skillRollers[i], _skillSliders[i], indexFactor, indexDiff, _time));
                    result.Add(new Delay(TimeSpan.FromSeconds(_delay)));
                }
                else
                {
                    result.Add(new NullAction());
                }
            }
            return result;
        }

        // difficulty increase action
        public IAction CreateCompositeSkillAction(
            SkillRank _skillRankBefore, SkillRank _skillRankAfter,
            UISprite[] _difficultySprites, UISprite[] _difficultyPointerSprites,
            UILabel _difficultyLabel, UISprite _difficultyPointer, UISprite _difficultyGaugeBG,
            float _pointerRotDiff, float _gaugeRotDiff)
        {
            ConcurrentCompositeAction result = new ConcurrentCompositeAction();

            SequencialCompositeAction difficultyRankSequence = null;
            // The rank-name change appears only when the rank differs, after a 0.4 second delay,
            // with both names upper-cased; the gauge action is added in every case and runs
            // concurrently with it.
            if (_skillRankAfter != _skillRankBefore)
            {
                difficultyRankSequence = new SequencialCompositeAction();
                difficultyRankSequence.Add(new Delay(TimeSpan.FromSeconds(0.4f)));
                difficultyRankSequence.Add(new ShowDifficultyAction(_difficultySprites, _difficultyLabel, SkillRankUtils.GetName(_skillRankBefore).ToUpperInvariant(), SkillRankUtils.GetName(_skillRankAfter).ToUpperInvariant(), 0.05f));
                result.Add(difficultyRankSequence);
            }
            IAction gaugeIncrease = new ShowDifficultyGaugeAction(_difficultyPointer, _difficultyGaugeBG, _difficultyPointerSprites, _pointerRotDiff, _gaugeRotDiff, _skillRankBefore, _skillRankAfter);
            result.Add(gaugeIncrease);

            return result;
        }

        // show level-up action
        public IAction CreateShowLevelUp(int _newLevel)
        {
            // Passes null as the second argument of the shared level-up action.
            return ActionFactory.CreateShowLevelUp(_newLevel, null);
        }

        // helpers

        // slider
        private IAction CreateSlideSkill(SkillSlider _skillSlider, float _value, float _diff, float _time, Interpolation.type _easing)
        {
            return new SlideSkillAction(_skillSlider, _value, _diff, _time, _easing);
        }

        // rollers and skills
        private IAction CreateRollerAndSkill(INumericDisplay _roller, SkillSlider _skillSlider, float _value, float _diff, float _time)
        {
            // Logs the factor scaled back to the integer index, so a factor of 1.25 logs 1250.
            Logger.Debug(" Skill index value=" + _value * 1000 + ", diff: " + _diff, null);
            ConcurrentCompositeAction result = new ConcurrentCompositeAction(
                CreateRollerPanel(_roller, Math.Abs(_diff), 2.4f, 1.07f),
                CreateSlideSkill(_skillSlider, _value, _diff, _time, Interpolation.type.CubicOut));
            return result;
        }

        // common roller
        private RollNumberAction CreateRollAction(AbstractNumberRoller _roller, INumericDisplay _display, double _targetVal)
        {
            // Sound is enabled for every roll built through this helper.
            return new RollNumberAction(_roller, _display, _targetVal, _sound: true);
        }

        private float GetCurrentSkillIndexFactor(string _category)
        {
            int index = ServicesByType.GetService<IProgressStatsProvider>().GetCategorySkillIndex(_category);
            // Same /1000 scaling as the other skill factors, but reading the current index from
            // the registered progress stats service.
            return index / 1000.0f;
        }

        private float GetPreviousSkillIndexFactor(int _index)
        {
            return _index / 1000.0f;
        }

        #region INUMERIC_DISPLAYS
        private RollNumberAction CreateRollerPanel(INumericDisplay _panel, double _value, float _step, float _accel)
        {
            // The same display is both the roller's target and the action's display.
            AccelNumberRoller roller = new AccelNumberRoller(_panel, _step, _accel);
            return CreateRollAction(roller, _panel, _value);
        }
        #endregion

        #region XP
        private void FillXPBar()
        {
            // The static panel is read when the action runs, so a panel created after the action
            // was built is still used.
            StatusPanel statusPanel = StatusPanelManager.StatusPanel;
            if (statusPanel != null)
            {
                statusPanel.FillLevelPanel();
            }
        }

        private void SetXPBar(int _xp)
        {
            StatusPanel statusPanel = StatusPanelManager.StatusPanel;
            if (statusPanel != null)
            {
                statusPanel.SetLevelPanel(_xp);
            }
        }
        #endregion

        /// <summary>
        /// A zero diff yields an empty string, so the sign digit shows nothing.
        /// </summary>
        private string GetRollerSign(int _indexDiff)
        {
            if (_indexDiff > 0)
            {
                return "+";
            }
            else if (_indexDiff < 0)
            {
                return "-";
            }
            else
            {
                return string.Empty;
            }
        }

        private bool HasSkillPlayed(string _skill, IList<GameResultInfo> _allResults)
        {
            // Linear scan that returns on the first result whose game's primary skill equals
            // _skill with an exact, case-sensitive comparison; an empty result list returns false.
            for (int i = 0; i < _allResults.Count; ++i)
            {
                string gameSkill = MinigameInfo.GetPrimarySkill(_allResults[i].gameId);
                if (gameSkill.Equals(_skill))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
