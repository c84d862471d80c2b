/*
 * Holds the words and match state for a level, plus an optional starting set of words with its own
 * state.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatchingEndsLevelParams : LevelParams
{
	public enum MatchState
	{
		NotAvailable,
		Matching,
		Different
	}

	public MatchingEndsLevelParams()
	{
	}
	
	public IList<string> words;
	public MatchState match;

	public IList<string> startWords;
	public MatchState startMatch;

	public float difficulty;
	public bool lowerCase;

	public bool FirstTime
	{
		get 
		{
			// True only when a non-null, non-empty starting word list was set.
			return startWords != null && startWords.Count > 0;
		}
	}
}
