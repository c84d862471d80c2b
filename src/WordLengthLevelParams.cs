/*
 * Holds the single word that a WordLength level is built around.
 */
using UnityEngine;

public class WordLengthLevelParams : LevelParams
{ 
	public string		word;

	public WordLengthLevelParams( string _word )
	{
		word = _word;
	}
}
