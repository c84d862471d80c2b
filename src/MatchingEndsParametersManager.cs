using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the MatchingEnds rounds. Each round shows one word; the player says whether its ends
/// (first and last letter) match those of the word shown "nback_offset" rounds before. The first
/// round first shows the words to remember (startWords). Words get longer with the level, and from
/// "lowercase_min_level" on they may be shown in lower case.
/// </summary>
public class MatchingEndsParametersManager : ParametersManager
{
	private const float MATCH_ODDS = 0.5f;

	// Word lengths that the word lists can give.
	private const int SHORTEST_WORD = 3;
	private const int LONGEST_WORD = 16;

	private List<string> m_history = new List<string>();
	private int m_minLength;
	private int m_maxLength;

	public bool FirstTime { get; set; }

	/// <summary>
	/// Fixes the span of word lengths that the length ranges can reach.
	/// </summary>
	public void CalculateLengths()
	{
		Range minRange = GetParam<Range>("min_lengths_range");
		Range maxRange = GetParam<Range>("max_lengths_range");
		m_minLength = Mathf.Clamp(Mathf.RoundToInt(Mathf.Min(minRange.min, minRange.max)), SHORTEST_WORD, LONGEST_WORD);
		m_maxLength = Mathf.Clamp(Mathf.RoundToInt(Mathf.Max(maxRange.min, maxRange.max)), m_minLength, LONGEST_WORD);
	}

	public override LevelParams Execute()
	{
		int level = InsaneRound ? GetParam<int>("max_progress") : Level;
		int offset = Mathf.Max(1, GetParam<int>("nback_offset"));
		int shortest = Mathf.Clamp(Mathf.RoundToInt(GetInterpolatedByLevel("min_lengths_range", level)), m_minLength, m_maxLength);
		int longest = Mathf.Clamp(Mathf.RoundToInt(GetInterpolatedByLevel("max_lengths_range", level)), shortest, m_maxLength);

		MatchingEndsLevelParams levelParams = new MatchingEndsLevelParams();

		if (FirstTime)
		{
			m_history.Clear();
			levelParams.startWords = new List<string>();
			for (int i = 0; i < offset; i++)
			{
				string start = PickWord(shortest, longest, null, false);
				levelParams.startWords.Add(start);
				m_history.Add(start);
			}
			levelParams.startMatch = MatchingEndsLevelParams.MatchState.NotAvailable;
		}

		string compared = m_history[m_history.Count - offset];
		bool wantMatch = Random.Range(0f, 1f) < MATCH_ODDS;
		string word = PickWord(shortest, longest, compared, wantMatch);
		m_history.Add(word);

		levelParams.words = new List<string> { word };
		levelParams.match = EndsMatch(word, compared) ? MatchingEndsLevelParams.MatchState.Matching : MatchingEndsLevelParams.MatchState.Different;

		levelParams.lowerCase = level >= GetParam<int>("lowercase_min_level") &&
			Random.Range(0f, 1f) < GetInterpolatedByLevel("lowercase_odds_range", level);

		levelParams.difficulty = GetParam<Range>("difficulty_factor_length").InterpolateRange(m_minLength, m_maxLength, word.Length);
		if (levelParams.lowerCase)
		{
			levelParams.difficulty += GetParam<float>("difficulty_factor_letter_case");
		}
		return levelParams;
	}

	public static bool EndsMatch(string _a, string _b)
	{
		if (string.IsNullOrEmpty(_a) || string.IsNullOrEmpty(_b))
		{
			return false;
		}
		_a = _a.ToUpperInvariant();
		_b = _b.ToUpperInvariant();
		return _a[0] == _b[0] && _a[_a.Length - 1] == _b[_b.Length - 1];
	}

	/// <summary>
	/// A random word of _shortest to _longest letters that is not _compared; when _compared is
	/// given, one whose ends match it or not as _match asks (if the word lists have one).
	/// </summary>
	private string PickWord(int _shortest, int _longest, string _compared, bool _match)
	{
		List<string> candidates = new List<string>();
		List<string> others = new List<string>();
		for (int length = _shortest; length <= _longest; length++)
		{
			foreach (string word in WordManager.instance.GetWordsOfLength(length))
			{
				if (word.Length == 0 || word == _compared)
				{
					continue;
				}
				if (_compared == null || EndsMatch(word, _compared) == _match)
				{
					candidates.Add(word);
				}
				else
				{
					others.Add(word);
				}
			}
		}
		List<string> pool = candidates.Count > 0 ? candidates : others;
		return pool[Random.Range(0, pool.Count)];
	}
}
