using System.Collections.Generic;
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Model.Events;

/// <summary>
/// Pictures are shown on tiles, then one tile goes blank; the player taps, among the pictures
/// offered, the one that was on it. More tiles and more offered pictures come with the level, and
/// from "shown_decoys_min_level" on the other offered pictures are ones that stayed on the tiles.
/// </summary>
public class MissingTilesGame : MiniGame
{
	private Range m_itemsRange;
	private Range m_choicesRange;
	private int m_shownDecoysMinLevel;

	private MissingTilesLevelParams m_levelParams;

	public MissingTilesGame(IDifficultyConfig _difficultyConfig, PlaySessionMode _sessionMode, IGameCoreVarProvider _varProvider, InsaneActivationPolicyType _insanePolicy)
		: base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy)
	{
	}

	public override string GameID
	{
		get { return "MissingTiles"; }
	}

	protected override void DoInitializeGame()
	{
		m_itemsRange = Vars.i.GetRange("MissingTiles_items_range");
		m_choicesRange = Vars.i.GetRange("MissingTiles_choices_range");
		m_shownDecoysMinLevel = Vars.i.GetInt("MissingTiles_shown_decoys_min_level");
	}

	protected override void ResetLevelParams()
	{
		levelState = GameplayState.KeepPlaying;
		int level = GetStats().InsaneRound ? TotalLevelsToReachMaxDifficulty : GetStats().Level;
		int items = Mathf.Max(2, Mathf.RoundToInt(m_itemsRange.InterpolateRange(TotalLevelsToReachMaxDifficulty, level)));
		int choices = Mathf.Max(2, Mathf.RoundToInt(m_choicesRange.InterpolateRange(TotalLevelsToReachMaxDifficulty, level)));
		bool shownDecoys = level >= m_shownDecoysMinLevel;
		m_levelParams = BuildLevel(ItemManager.instance.GetRandomItemsWithUniqueShape(items + choices), items, choices, shownDecoys);
		calculateDifficulty();
	}

	/// <summary>
	/// Shows the first _items pictures of _pool and takes one away. The other offered pictures are
	/// shown ones when _shownDecoys, else the pictures after them in _pool.
	/// </summary>
	public static MissingTilesLevelParams BuildLevel(Item[] _pool, int _items, int _choices, bool _shownDecoys)
	{
		MissingTilesLevelParams lp = new MissingTilesLevelParams();
		_items = Mathf.Min(_items, _pool.Length);
		lp.shownItems = new List<Item>();
		for (int i = 0; i < _items; i++)
		{
			lp.shownItems.Add(_pool[i]);
		}
		lp.missingIndex = Random.Range(0, _items);
		Item missing = lp.shownItems[lp.missingIndex];

		List<Item> decoys = new List<Item>();
		if (_shownDecoys)
		{
			decoys.AddRange(lp.shownItems);
			decoys.Remove(missing);
		}
		for (int i = _items; i < _pool.Length; i++)
		{
			decoys.Add(_pool[i]);
		}

		lp.choices = new List<Item>();
		for (int i = 0; i < decoys.Count && lp.choices.Count < _choices - 1; i++)
		{
			lp.choices.Add(decoys[i]);
		}
		lp.correctIndex = Random.Range(0, lp.choices.Count + 1);
		lp.choices.Insert(lp.correctIndex, missing);
		return lp;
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
		scoreDifficultyParams.levelDifficulty = Interpolation.Interpolate(0.3f, 1f, m_itemsRange.min, m_itemsRange.max, m_levelParams.shownItems.Count, Interpolation.type.Linear)
			+ 0.1f * m_levelParams.choices.Count;
		checkAdjustDifficultyForInsaneRound();
	}

	public void TouchAtButtonIndex(int _index)
	{
		if (levelState != GameplayState.KeepPlaying)
		{
			return;
		}
		if (_index == m_levelParams.correctIndex)
		{
			levelState = GameplayState.Won;
			DispatchEvent(new CorrectAnswer(_index));
			ManageCorrectTouch();
		}
		else
		{
			levelState = GameplayState.Lost;
			DispatchEvent(new WrongAnswer(_index));
			ManageWrongTouch();
		}
	}
}
