/*
 * Turns level settings into one ScrambledWords round. SetupPermutationsFinder must run first,
 * because Execute draws the named pictures only from the candidate list it fills. Execute reads
 * either fixed insane values or values interpolated by level. It then picks distinct named
 * pictures, fills the remaining windows with other pictures, deals window slots at random, and
 * sums a difficulty from the sizes chosen and the effects rolled. The Factor helpers map a value's
 * place in a parameter range onto a factor range.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the ScrambledWords rounds: one or more picture names, each scrambled (ShuffledWord), and
/// a window for every answer: the pictures named, at "rightIndex", and other pictures, at
/// "wrongIndices". Longer names, more moved letters, moved first and last letters, silhouettes and
/// upside-down pictures come with the level.
/// </summary>
public class ScrambledWordsParametersManager : ParametersManager
{
	// Item and its name, for the items whose name is one plain word.
	private List<KeyValuePair<Item, string>> m_candidates = new List<KeyValuePair<Item, string>>();

	/// <summary>
	/// Collects the pictures whose names can be scrambled: one word of letters, no longer than
	/// "maximum_characters_number".
	/// </summary>
	public void SetupPermutationsFinder()
	{
		// Cleared first so a repeated setup does not keep pictures found before.
		m_candidates.Clear();
		int maxCharacters = GetParam<int>("maximum_characters_number");
		foreach (string id in ItemManager.instance.GetAllItemIDs())
		{
			string name = TextManager.TranslateForWordGames(id);
			// Names that failed to translate, are shorter than two characters, are longer than the
			// limit or hold any non-letter are left out.
			if (name == TextManager.errorTranslatingWords || name.Length < 2 || name.Length > maxCharacters || !IsPlainWord(name))
			{
				continue;
			}
			// Stored upper-cased, so the duplicate-name check in Execute compares one form.
			m_candidates.Add(new KeyValuePair<Item, string>(ItemManager.instance.GetItemByID(id), name.ToUpperInvariant()));
		}
	}

	public override LevelParams Execute()
	{
		int level = Level;
		int totalAnswers;
		int shortest;
		int longest;
		int distance;
		float bordersOdds;
		float silhouettesOdds;
		float flipOdds;

		// Insane rounds ignore the level; the shortest length never drops below
		// insane_min_word_length, and longest never below shortest.
		if (InsaneRound)
		{
			Range lengths = GetParam<Range>("insane_word_length_range");
			totalAnswers = GetParam<int>("insane_total_answers");
			shortest = Mathf.Max(GetParam<int>("insane_min_word_length"), Mathf.RoundToInt(lengths.min));
			longest = Mathf.Max(shortest, Mathf.RoundToInt(lengths.max));
			distance = GetParam<int>("insane_total_distance");
			bordersOdds = GetParam<float>("insane_misplaced_border_letters_odds");
			silhouettesOdds = GetParam<float>("insane_use_silhouettes_odds");
			flipOdds = GetParam<float>("insane_flipy_odds");
		}
		else
		{
			totalAnswers = Mathf.RoundToInt(GetInterpolatedByLevel("total_answers_range", level));
			shortest = Mathf.RoundToInt(GetInterpolatedByLevel("word_length_range_min", level));
			longest = Mathf.Max(shortest, Mathf.RoundToInt(GetInterpolatedByLevel("word_length_range_max", level)));
			distance = Mathf.RoundToInt(GetInterpolatedByLevel("total_distance_range", level));
			// Each effect has zero odds below its minimum level, so it cannot be rolled there.
			bordersOdds = level >= GetParam<int>("misplaced_border_letters_min_level") ? GetInterpolatedByLevel("misplaced_border_letters_odds_range", level) : 0f;
			silhouettesOdds = level >= GetParam<int>("use_silhouettes_min_level") ? GetInterpolatedByLevel("use_silhouettes_odds_range", level) : 0f;
			flipOdds = level >= GetParam<int>("flipy_min_level") ? GetInterpolatedByLevel("flipy_odds_range", level) : 0f;
		}

		int windows = GetParam<int>("windows_number");
		// At least one answer, and never more answers than windows.
		totalAnswers = Mathf.Clamp(totalAnswers, 1, windows);

		ScrambledWordsLevelParams levelParams = new ScrambledWordsLevelParams();
		levelParams.originalWord = new List<string>();
		levelParams.scrambledWord = new List<string>();
		levelParams.correctItem = new List<Item>();
		levelParams.wrongItems = new List<Item>();
		levelParams.rightIndex = new List<int>();
		levelParams.wrongIndices = new List<int>();
		bool checkBorders = Random.Range(0f, 1f) < bordersOdds;
		levelParams.useSilhouettes = Random.Range(0f, 1f) < silhouettesOdds;
		levelParams.flipY = Random.Range(0f, 1f) < flipOdds;

		// The named pictures: names of the asked lengths (any length if none fits), different shapes.
		List<KeyValuePair<Item, string>> fitting = m_candidates.FindAll(c => c.Value.Length >= shortest && c.Value.Length <= longest);
		// When too few names fit the lengths, every candidate is allowed instead.
		if (fitting.Count < totalAnswers)
		{
			fitting = new List<KeyValuePair<Item, string>>(m_candidates);
		}
		// Picks without putting back, so the loop ends when the pool runs out, and fewer answers
		// than asked may then be kept.
		while (levelParams.correctItem.Count < totalAnswers && fitting.Count > 0)
		{
			int pick = Random.Range(0, fitting.Count);
			KeyValuePair<Item, string> chosen = fitting[pick];
			fitting.RemoveAt(pick);
			// A pick shaped like a chosen picture, or repeating a chosen name, is dropped.
			if (levelParams.correctItem.Exists(i => i.HasSimilarShapeWith(chosen.Key)) || levelParams.originalWord.Contains(chosen.Value))
			{
				continue;
			}
			ShuffledWord shuffled = new ShuffledWord(chosen.Value);
			shuffled.Shuffle(distance, checkBorders);
			levelParams.correctItem.Add(chosen.Key);
			levelParams.originalWord.Add(chosen.Value);
			levelParams.scrambledWord.Add(shuffled.Value);
		}

		// The other pictures: not of the same shapes, not of the same names.
		List<Item> excluded = new List<Item>(levelParams.correctItem);
		// Every window left after the answers gets one other picture, and each is added to the
		// exclusion list passed on the next draw.
		for (int i = levelParams.correctItem.Count; i < windows; i++)
		{
			Item wrong = ItemManager.instance.GetRandomItemExcluding(excluded, true);
			excluded.Add(wrong);
			levelParams.wrongItems.Add(wrong);
		}

		List<int> slots = new List<int>();
		for (int i = 0; i < windows; i++)
		{
			// Inserting each index at a random place builds a shuffled order of all windows: with
			// 4 windows and 2 answers, the order [2,0,3,1] gives rightIndex [2,0] and wrongIndices
			// [3,1].
			slots.Insert(Random.Range(0, slots.Count + 1), i);
		}
		levelParams.rightIndex.AddRange(slots.GetRange(0, levelParams.correctItem.Count));
		levelParams.wrongIndices.AddRange(slots.GetRange(levelParams.correctItem.Count, levelParams.wrongItems.Count));

		float averageLength = 0f;
		foreach (string word in levelParams.originalWord)
		{
			// Each length is divided by the count as it is added, so the sum is the mean; with no
			// words it stays 0.
			averageLength += word.Length / (float)levelParams.originalWord.Count;
		}
		// Word length is placed between the min of the lowest-length range and the max of the
		// highest-length range; each rolled effect then adds its fixed amount.
		levelParams.difficulty =
			Factor(levelParams.correctItem.Count, "total_answers_range", "total_answers_range_factor") +
			Factor(distance, "total_distance_range", "total_distance_range_factor") +
			Factor(averageLength, GetParam<Range>("word_length_range_min").min, GetParam<Range>("word_length_range_max").max, "word_length_range_factor");
		if (levelParams.useSilhouettes)
		{
			levelParams.difficulty += GetParam<float>("use_silhouettes_factor");
		}
		if (checkBorders)
		{
			levelParams.difficulty += GetParam<float>("misplaced_border_check_factor");
		}
		if (levelParams.flipY)
		{
			levelParams.difficulty += GetParam<float>("flipy_factor");
		}
		return levelParams;
	}

	private float Factor(float _value, string _rangeName, string _factorName)
	{
		Range range = GetParam<Range>(_rangeName);
		return Factor(_value, range.min, range.max, _factorName);
	}

	/// <summary>
	/// _value's place between _min and _max, read on the factor range.
	/// </summary>
	private float Factor(float _value, float _min, float _max, string _factorName)
	{
		Range factor = GetParam<Range>(_factorName);
		// An empty span gives the factor's min instead of interpolating over zero width.
		if (_min == _max)
		{
			return factor.min;
		}
		// InterpolateRange clamps the value first, so 9 on a 3..7 span reads as 7.
		return factor.InterpolateRange(_min, _max, _value);
	}

	private static bool IsPlainWord(string _name)
	{
		// True only if every character is a letter.
		foreach (char c in _name)
		{
			if (!char.IsLetter(c))
			{
				return false;
			}
		}
		return true;
	}
}
