/*
 * Builds lists of words grouped by length for the word games in the current words language. It
 * takes them from the translated names of all items and from a large per-language word list loaded
 * from Resources. A single lazily created instance holds the lists. GetWordsOfLength rebuilds them
 * through SortWords when they are empty or when the current language differs from the one last
 * sorted, so callers never need to call SortWords first.
 */
using UnityEngine;
using System.Collections.Generic;

public class WordManager {
    
    // Set:
    private int MIN_LENGTH = 3;
    // MAX_LENGTH should only be 16 for scrambler, word builder can support 18
    private int MAX_LENGTH = 16;

    private static WordManager _instance;
    private string wordGamesLang;
    private List<string> itemWords;
    private List<string> allItemIDs;
    private string[] largeWords;
    string prevLang;
	
    //index is a string length, which is [MIN_LENGTH * MAX_LENGTH]
    //value is a list of words that yield such string length
    private List<List<string>> wordsOfLength; 

    // make it a singleton
    private WordManager()
    {
    }

    /// <summary>
    /// Creates the shared instance on first access and returns the same one afterwards.
    /// </summary>
    public static WordManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new WordManager();
                
            }
            return _instance;
        }
    }    
    
    public string GetWordGamesLanguage() {
        return TextManager.GetCurrentWordsLanguage();
    }

    public List<List<string>> sortWords() {
        return null;

    }
    /// <summary>
    /// Rebuilds every length bucket from scratch and stores the language in prevLang, which
    /// GetWordsOfLength compares against to detect a language change.
    /// </summary>
    public void SortWords() {
        wordGamesLang =  GetWordGamesLanguage();
        prevLang = wordGamesLang;
        Debug.Log(" Word Manager : sortWords from " + wordGamesLang);
        
        itemWords = new List<string>();
        allItemIDs = ItemManager.instance.GetAllItemIDs();

        //add length space
        wordsOfLength = new List<List<string>>(); 
        // Makes buckets 0 through MAX_LENGTH inclusive (17 with MAX_LENGTH 16), so a word's length
        // indexes its bucket directly.
        for (int i = 0; i <= MAX_LENGTH; i++) {
            wordsOfLength.Add(new List<string>());
        }

        //load large dictionary
        TextAsset t = Resources.Load("Common/dat/largeWords_" + wordGamesLang) as TextAsset;
        // Gives one entry per line of the asset; the trailing carriage returns are stripped below.
        largeWords = t.text.Split('\n');

        for (int i = 0; i < allItemIDs.Count; i++)
        {
            string itemID = allItemIDs[i];
            string wordStr = TextManager.TranslateForWordGames(allItemIDs[i]);
            // Turns hyphens into spaces so each part of a compound name becomes its own word, and
            // drops ampersands and apostrophes.
            wordStr = wordStr.Replace("-", " ").Replace("&amp; ", string.Empty).Replace("&amp;", string.Empty).Replace("&", string.Empty).Replace("'", string.Empty);//in French, names like "atlas-mag-spell" need to be split into their own words.

            // Only names longer than MIN_LENGTH are split; a three-character name is skipped
            // entirely.
            if (wordStr.Length > MIN_LENGTH) {
                string[] words = wordStr.Split(' ');
                foreach (string tempWord in words)
                {
                    string tempWord1 =  tempWord.Replace("\r", string.Empty);
                    itemWords.Add(tempWord1);
                    int len = tempWord1.Length;
                        // Empty pieces from consecutive spaces have length 0 and are skipped.
                        if (len <= MAX_LENGTH && len > 0)
                        {
                            // Item words are added to a bucket only once.
                            if (!wordsOfLength[len].Contains(tempWord1))
                                wordsOfLength[len].Add(tempWord1);
                        }
                    }
                }
            
        }

        for (int i = 0; i < largeWords.Length; i++)
        {
            string largeWordStr =  largeWords[i].Replace("\r", string.Empty);
            string[] words = largeWordStr.Split(' ');

            foreach (string tempWord in words)
            {
                itemWords.Add(tempWord);
                // Dictionary words are added without the duplicate check used for item words.
                if (tempWord.Length <= MAX_LENGTH) wordsOfLength[tempWord.Length].Add(tempWord);
            }
        }

        Debug.Log("Gathered " + largeWords.Length + " extra words. Done sorting. really");
        
    }

    /// <summary>
    /// Replaces each character of the language's from-array with the character at the same index of
    /// its to-array. For example, if the arrays pair 'é' with 'e', then "café" becomes "cafe". The
    /// to-array must be at least as long as the from-array.
    /// </summary>
    public string WordByRemovingLanguageAccentsOnWord(string srcStr)
    {
        wordGamesLang =  TextManager.GetCurrentWordsLanguage();
        char[] accentArray = Vars.i.GetCharArray("deAccentize_" + wordGamesLang + "_from_array");
        char[] destArray = Vars.i.GetCharArray("deAccentize_" + wordGamesLang + "_to_array");
        
        for (int i = 0; i < accentArray.Length; i++)
        {
            char tempCharFrom = accentArray[i];
            char tempCharTo = destArray[i];
            srcStr = srcStr.Replace(tempCharFrom, tempCharTo);
        }
        return srcStr;
    }

    
    //wordGame - Refactoring
    public List<string> GetWordsOfLength(int len)
    {
        // Lengths outside MIN_LENGTH to MAX_LENGTH return a new empty list.
        if ( (len < MIN_LENGTH || len > MAX_LENGTH) || len < 0) return new List<string>();
        if (wordsOfLength == null || wordsOfLength.Count <= 0 || !(prevLang.Equals ( TextManager.GetCurrentWordsLanguage() ))) SortWords();
        // Returns the stored bucket itself, so any change a caller makes to it shows up in later
        // calls.
        return wordsOfLength[len];
    }

    public int GetTotalOfWordsOfLength(int len)
    {
        return GetWordsOfLength(len).Count;
    }

}
