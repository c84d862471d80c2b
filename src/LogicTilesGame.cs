using System.Collections.Generic;
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Model.Events;

/// <summary>
/// A row of tiles, each with a shape, a colour and a number of marks, follows a rule: each of these
/// either stays the same along the row or moves on by a fixed step. The player taps the offered tile
/// that comes next. More attributes change, and more tiles are offered, as the level rises.
/// </summary>
public class LogicTilesGame : MiniGame
{
	public const int ATTRIBUTES = 3;
	// Shapes, colours and counts each have this many values.
	public const int VALUES = 4;

	private Range m_rulesRange;
	private Range m_choicesRange;
	private int m_sequenceLength;

	private LogicTilesLevelParams m_levelParams;

	public LogicTilesGame(IDifficultyConfig _difficultyConfig, PlaySessionMode _sessionMode, IGameCoreVarProvider _varProvider, InsaneActivationPolicyType _insanePolicy)
		: base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy)
	{
	}

	public override string GameID
	{
		get { return "LogicTiles"; }
	}

	protected override void DoInitializeGame()
	{
		m_rulesRange = Vars.i.GetRange("LogicTiles_changing_attributes_range");
		m_choicesRange = Vars.i.GetRange("LogicTiles_choices_range");
		m_sequenceLength = Vars.i.GetInt("LogicTiles_sequence_length");
	}

	protected override void ResetLevelParams()
	{
		levelState = GameplayState.KeepPlaying;
		int level = GetStats().InsaneRound ? TotalLevelsToReachMaxDifficulty : GetStats().Level;
		int changing = Mathf.Clamp(Mathf.RoundToInt(m_rulesRange.InterpolateRange(TotalLevelsToReachMaxDifficulty, level)), 1, ATTRIBUTES);
		int choices = Mathf.Clamp(Mathf.RoundToInt(m_choicesRange.InterpolateRange(TotalLevelsToReachMaxDifficulty, level)), 2, VALUES);
		m_levelParams = BuildLevel(Mathf.Max(2, m_sequenceLength), changing, choices);
		calculateDifficulty();
	}

	public static int TileCode(int _shape, int _color, int _count)
	{
		return (_shape * VALUES + _color) * VALUES + _count;
	}

	/// <summary>
	/// Attribute _attribute (0 shape, 1 colour, 2 count) of a tile code.
	/// </summary>
	public static int Attribute(int _code, int _attribute)
	{
		for (int i = ATTRIBUTES - 1; i > _attribute; i--)
		{
			_code /= VALUES;
		}
		return _code % VALUES;
	}

	/// <summary>
	/// A row of _length tiles where _changing attributes move on by a step (1 to VALUES - 1) and
	/// the others stay, and _choices tiles offered: the next one of the row and tiles that differ
	/// from it in one changing attribute.
	/// </summary>
	public static LogicTilesLevelParams BuildLevel(int _length, int _changing, int _choices)
	{
		int[] start = new int[ATTRIBUTES];
		int[] step = new int[ATTRIBUTES];
		List<int> attributes = new List<int>();
		for (int a = 0; a < ATTRIBUTES; a++)
		{
			start[a] = Random.Range(0, VALUES);
			attributes.Insert(Random.Range(0, attributes.Count + 1), a);
		}
		List<int> changingAttributes = attributes.GetRange(0, _changing);
		foreach (int a in changingAttributes)
		{
			step[a] = Random.Range(1, VALUES);
		}

		LogicTilesLevelParams lp = new LogicTilesLevelParams();
		lp.changingAttributes = _changing;
		lp.sequence = new List<int>();
		for (int i = 0; i < _length; i++)
		{
			lp.sequence.Add(TileAt(start, step, i));
		}
		int answer = TileAt(start, step, _length);

		lp.choices = new List<int>();
		List<int> wrong = new List<int>();
		foreach (int a in changingAttributes)
		{
			for (int shift = 1; shift < VALUES; shift++)
			{
				int[] values = new int[ATTRIBUTES];
				for (int b = 0; b < ATTRIBUTES; b++)
				{
					values[b] = Attribute(answer, b);
				}
				values[a] = (values[a] + shift) % VALUES;
				int code = TileCode(values[0], values[1], values[2]);
				if (!wrong.Contains(code))
				{
					wrong.Insert(Random.Range(0, wrong.Count + 1), code);
				}
			}
		}
		lp.choices.AddRange(wrong.GetRange(0, Mathf.Min(_choices - 1, wrong.Count)));
		lp.correctIndex = Random.Range(0, lp.choices.Count + 1);
		lp.choices.Insert(lp.correctIndex, answer);
		return lp;
	}

	private static int TileAt(int[] _start, int[] _step, int _position)
	{
		int[] values = new int[ATTRIBUTES];
		for (int a = 0; a < ATTRIBUTES; a++)
		{
			values[a] = (_start[a] + _step[a] * _position) % VALUES;
		}
		return TileCode(values[0], values[1], values[2]);
	}

	protected override LevelParams GetCurrentLevelParamsCustom()
	{
		return m_levelParams;
	}

	public override int MultipleChoiceFactor
	{
		get { return m_levelParams != null ? m_levelParams.choices.Count : 2; }
	}

	public override void calculateDifficulty()
	{
		scoreDifficultyParams.levelDifficulty = 0.3f * m_levelParams.changingAttributes + 0.1f * m_levelParams.choices.Count;
		checkAdjustDifficultyForInsaneRound();
	}

	public void ManageTouchAt(int _index)
	{
		if (levelState != GameplayState.KeepPlaying)
		{
			return;
		}
		bool correct = _index == m_levelParams.correctIndex;
		if (correct)
		{
			levelState = GameplayState.Won;
			ManageCorrectTouch();
		}
		else
		{
			levelState = GameplayState.Lost;
			ManageWrongTouch();
		}

		Dictionary<string, object> dict = new Dictionary<string, object>(2);
		dict.Add(GameScene.kGameScene_Touch_outcome, correct);
		dict.Add(GameScene.kGameScene_TouchedObjIndex, _index);
		DispatchEvent(new DelayedTouch(dict));
	}
}
