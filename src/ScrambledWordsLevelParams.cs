/*
 * Holds one scrambled-word level: original and scrambled words, correct and wrong items with their
 * index lists, silhouette and flip flags, and a difficulty.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrambledWordsLevelParams : LevelParams
{
    public ScrambledWordsLevelParams()
    {
    }

    public List<string> originalWord;
    public List<string> scrambledWord;
    public List<Item> correctItem;
    public List<int> rightIndex;
    public List<Item> wrongItems;
    public List<int> wrongIndices;
    public bool useSilhouettes;
    public bool flipY;
    public float difficulty;
}
