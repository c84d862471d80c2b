using System.Collections.Generic;
using UnityEngine;
using ZENLALIA;
using ZENLALIA.Model.Events;

/// <summary>
/// Scrambled letters are shown with a few words on buttons: the player taps the word the letters
/// spell. The other words have the same length but other letters. Longer words, more buttons and
/// letters moved further from their places come with the level.
/// </summary>
public class AnagramGame : MiniGame
{
	private Range m_wordLengthRange;
	private Range m_buttonsRange;
	private Range m_distanceRange;
	private int m_maxButtons;

	private AnagramLevelParams m_levelParams;

	public AnagramGame(IDifficultyConfig _difficultyConfig, PlaySessionMode _sessionMode, IGameCoreVarProvider _varProvider, InsaneActivationPolicyType _insanePolicy)
		: base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy)
	{
	}

	public override string GameID
	{
		get { return "Anagram"; }
	}

	protected override void DoInitializeGame()
	{
		m_wordLengthRange = Vars.i.GetRange("Anagram_word_length_range");
		m_buttonsRange = Vars.i.GetRange("Anagram_buttons_range");
		m_distanceRange = Vars.i.GetRange("Anagram_distance_range");
		m_maxButtons = Vars.i.GetInt("Anagram_max_buttons");
	}

	protected override void ResetLevelParams()
	{
		levelState = GameplayState.KeepPlaying;
		int level = GetStats().InsaneRound ? TotalLevelsToReachMaxDifficulty : GetStats().Level;
		int length = Mathf.RoundToInt(m_wordLengthRange.InterpolateRange(TotalLevelsToReachMaxDifficulty, level));
		int buttons = Mathf.Clamp(Mathf.RoundToInt(m_buttonsRange.InterpolateRange(TotalLevelsToReachMaxDifficulty, level)), 2, Mathf.Max(2, m_maxButtons));
		int distance = Mathf.RoundToInt(m_distanceRange.InterpolateRange(TotalLevelsToReachMaxDifficulty, level));

		m_levelParams = BuildLevel(WordManager.instance.GetWordsOfLength(length), buttons, distance);
		m_levelParams.difficulty = Interpolation.Interpolate(0.3f, 1f, m_wordLengthRange.min, m_wordLengthRange.max, length, Interpolation.type.Linear)
			+ 0.1f * m_levelParams.choices.Count;
		calculateDifficulty();
	}

	/// <summary>
	/// Picks a word of _words and _buttons - 1 other words that are not spelt by its letters, puts
	/// the word at a random button and scrambles its letters by about _distance moves.
	/// </summary>
	public static AnagramLevelParams BuildLevel(List<string> _words, int _buttons, int _distance)
	{
		List<string> pool = new List<string>();
		foreach (string word in _words)
		{
			string upper = word.ToUpperInvariant();
			if (upper.Length > 1 && !pool.Contains(upper))
			{
				pool.Add(upper);
			}
		}

		string answer = pool[Random.Range(0, pool.Count)];
		List<string> others = pool.FindAll(w => !SameLetters(w, answer));

		AnagramLevelParams lp = new AnagramLevelParams();
		lp.choices = new List<string>();
		while (lp.choices.Count < _buttons - 1 && others.Count > 0)
		{
			int pick = Random.Range(0, others.Count);
			lp.choices.Add(others[pick]);
			others.RemoveAt(pick);
		}
		lp.correctIndex = Random.Range(0, lp.choices.Count + 1);
		lp.choices.Insert(lp.correctIndex, answer);

		ShuffledWord shuffled = new ShuffledWord(answer);
		shuffled.Shuffle(_distance, false);
		lp.letters = shuffled.Value;
		return lp;
	}

	/// <summary>
	/// True when both words are made of the same letters.
	/// </summary>
	public static bool SameLetters(string _a, string _b)
	{
		if (_a.Length != _b.Length)
		{
			return false;
		}
		char[] a = _a.ToUpperInvariant().ToCharArray();
		char[] b = _b.ToUpperInvariant().ToCharArray();
		System.Array.Sort(a);
		System.Array.Sort(b);
		return new string(a) == new string(b);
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
		scoreDifficultyParams.levelDifficulty = m_levelParams.difficulty;
		checkAdjustDifficultyForInsaneRound();
	}

	public void TouchAtButtonIndex(int _index)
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
			DispatchEvent(new CorrectAnswer(_index));
		}
		else
		{
			levelState = GameplayState.Lost;
			ManageWrongTouch();
			DispatchEvent(new WrongAnswer(_index));
		}

		Dictionary<string, object> dict = new Dictionary<string, object>(2);
		dict.Add(GameScene.kGameScene_Touch_outcome, correct);
		dict.Add(GameScene.kGameScene_TouchedObjIndex, _index);
		DispatchEvent(new DelayedTouch(dict));
	}
}
