using System.Collections.Generic;

/// <summary>
/// One Anagram level: the scrambled letters shown, the words on the buttons, and the button whose
/// word those letters spell.
/// </summary>
public class AnagramLevelParams : LevelParams
{
	public string letters;
	public List<string> choices;
	public int correctIndex;
	public float difficulty;

	public AnagramLevelParams()
	{
	}
}
