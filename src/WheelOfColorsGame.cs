using System.Collections.Generic;
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Model.Events;

/// <summary>
/// A spinning wheel of colour segments and up to four rows of colours: the player picks the row
/// that shows the wheel's colours. Each level draws a new wheel; WheelOfColorsParametersPolicy
/// builds the right row (turned, flipped or broken at higher levels) and the wrong rows, and rates
/// the level's difficulty. From "rotation_min_level" on the wheel spins, faster with the level.
/// </summary>
public class WheelOfColorsGame : MiniGame
{
	private const int MAX_ANSWERS = 4;

	private WheelOfColorsParametersManager m_paramManager;
	private WheelOfColorsLevelParams m_levelParams;
	private int m_numUnits;
	private int m_rotationMinLevel;
	private Range m_rotationSpeedRange;
	private bool m_insaneAnnounced;

	public WheelOfColorsGame(IDifficultyConfig _difficultyConfig, PlaySessionMode _sessionMode, IGameCoreVarProvider _varProvider, InsaneActivationPolicyType _insanePolicy)
		: base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy)
	{
	}

	public override string GameID
	{
		get { return "WheelOfColors"; }
	}

	protected override void DoInitializeGame()
	{
		m_numUnits = Vars.i.GetInt("WheelOfColors_number_segments");
		m_rotationMinLevel = Vars.i.GetInt("WheelOfColors_rotation_min_level");
		m_rotationSpeedRange = Vars.i.GetRange("WheelOfColors_rotation_speed_range");
		m_insaneAnnounced = false;

		m_paramManager = new WheelOfColorsParametersManager();
		m_paramManager.SetParam<int>("max_progress", TotalLevelsToReachMaxDifficulty);
		foreach (string name in new string[] {
			"phase_diff_min_level", "flip_min_level", "broken_segments_min_level",
			"less_color_units_min_level", "shuffle_min_level" })
		{
			m_paramManager.SetParam<int>(name, Vars.i.GetInt("WheelOfColors_" + name));
		}
		foreach (string name in new string[] {
			"phase_diff_odds_range", "phase_diff_units_range", "flip_odds_range", "broken_segments_odds_range",
			"shuffle_odds_range", "total_wrong_answers_range", "width_diff_units_range", "extra_color_units_range",
			"less_color_units_range", "total_segments_range", "total_segments_range_factor",
			"total_wrong_answers_range_factor", "width_diff_units_range_factor", "extra_color_units_range_factor",
			"less_color_units_range_factor" })
		{
			m_paramManager.SetParam<Range>(name, Vars.i.GetRange("WheelOfColors_" + name));
		}
		foreach (string name in new string[] { "flip_factor", "broken_segments_factor", "shuffle_segments_factor" })
		{
			m_paramManager.SetParam<float>(name, Vars.i.GetFloat("WheelOfColors_" + name));
		}
		m_paramManager.UpdatePolicy();
	}

	protected override void ResetLevelParams()
	{
		levelState = GameplayState.KeepPlaying;

		// Insane rounds are played at the hardest level.
		int level = GetStats().InsaneRound ? TotalLevelsToReachMaxDifficulty : GetStats().Level;
		if (GetStats().InsaneRound && !m_insaneAnnounced)
		{
			m_insaneAnnounced = true;
			DispatchEvent(new BeforeInsane());
		}

		int segments = Mathf.RoundToInt(m_paramManager.GetInterpolatedByLevel("total_segments_range", level));
		m_paramManager.Level = level;
		m_paramManager.InsaneRound = GetStats().InsaneRound;
		m_paramManager.OriginalColorSequence = ColorSequence.CreateRandom(m_numUnits, segments);

		m_levelParams = (WheelOfColorsLevelParams)m_paramManager.Execute();
		if (m_levelParams.wrong.Count > MAX_ANSWERS - 1)
		{
			m_levelParams.wrong.RemoveRange(MAX_ANSWERS - 1, m_levelParams.wrong.Count - (MAX_ANSWERS - 1));
		}
		m_levelParams.originalColorSequence = m_paramManager.OriginalColorSequence;

		// The right row takes a random one of the rows in use; the wrong rows fill the others.
		List<int> rows = new List<int>();
		for (int i = 0; i <= m_levelParams.wrong.Count; i++)
		{
			rows.Insert(Random.Range(0, rows.Count + 1), i);
		}
		m_levelParams.rightIndex = rows[0];
		m_levelParams.wrongIndices = rows.GetRange(1, rows.Count - 1);

		m_levelParams.isWheelRotating = level >= m_rotationMinLevel;
		m_levelParams.wheelRotationSpeed = m_levelParams.isWheelRotating ? m_rotationSpeedRange.InterpolateRange(TotalLevelsToReachMaxDifficulty, level) : 0f;
		m_levelParams.wheelRotationDirection = Random.Range(0, 2) == 0 ? -1 : 1;

		calculateDifficulty();
	}

	protected override LevelParams GetCurrentLevelParamsCustom()
	{
		return m_levelParams;
	}

	public override int MultipleChoiceFactor
	{
		get { return m_levelParams != null ? m_levelParams.wrong.Count + 1 : MAX_ANSWERS; }
	}

	public override void calculateDifficulty()
	{
		scoreDifficultyParams.levelDifficulty = m_levelParams.difficulty;
		checkAdjustDifficultyForInsaneRound();
	}

	/// <summary>
	/// The row the player picked; the light shows right or wrong before the level ends.
	/// </summary>
	public void AnswerSelected(int _index)
	{
		if (levelState != GameplayState.KeepPlaying)
		{
			return;
		}
		bool correct = _index == m_levelParams.rightIndex;
		DispatchEvent(new SetLight(correct));
		if (correct)
		{
			levelState = GameplayState.Won;
			ManageCorrectTouch();
		}
		else
		{
			if (GetStats().InsaneRound)
			{
				DispatchEvent(new InsaneWrongAnswer(_index));
			}
			levelState = GameplayState.Lost;
			ManageWrongTouch();
		}
	}
}
