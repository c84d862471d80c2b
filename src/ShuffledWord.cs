/*
 * Scrambles a word by enumerating every ordering of its letters, scoring each distinct one by how
 * far its letters moved, and picking one at random. Shuffle runs the enumeration, and the result
 * is read back through Value. Anagrams are grouped by score, and an anagram exactly at the
 * requested score is preferred; otherwise the highest score found is used. The search visits all
 * n! orderings, so its cost grows very quickly with word length.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShuffledWord {

	//	Word values
	string originalWord;
	string value;

	/// <summary>
	/// max is the highest score seen so far, max1 stays -1 until an anagram scores exactly the
	/// requested distance, and max2 holds that requested distance.
	/// </summary>
	private int max;
	private int max1;
	private int max2;
	private string maxDistAnagram;
	/// <summary>
	/// Records each anagram already scored, so repeated letters, which produce the same string from
	/// different orderings, are counted only once.
	/// </summary>
	private Dictionary<string,int> unique = new Dictionary<string, int>();
	private Dictionary<int,List<string>> wordsByDistance = new Dictionary<int, List<string>>();
	private bool going = true;

	public ShuffledWord(string originalWord){
		this.originalWord = originalWord.ToUpper();
	}

	public string OriginalWord {
		set { originalWord = value.ToUpper (); }
		get { return originalWord; } 
	}

	public string Value {
		get { return this.value;}
	}

	public void Shuffle(int distance, bool checkBorders){
		value = CalculatePermutations(originalWord, distance, checkBorders);
	}

	public bool AreBordersNotInOriginalPosition (string originalWord, string anagram){
		return originalWord [0] != anagram [0] && originalWord [originalWord.Length - 1] != anagram [anagram.Length - 1];
	}

	private void swap(ref char a, ref char b)
	{
		// When i equals k, both refs name the same array element, and XOR-ing a value with itself
		// would zero it; the equality check also covers that case.
		if (a == b) return;

		a ^= b;
		b ^= a;
		a ^= b;
	}

	private string CalculatePermutations(string word,int distance, bool checkBorders){
		max = 0;
		max1 = -1;
		max2 = distance;
		unique.Clear ();
		wordsByDistance.Clear ();
		int n = word.Length - 1;
		char[] chars = word.ToCharArray ();
		// For "ABA" no ordering moves both border letters away from A, so nothing passes the
		// border pass and the unrestricted pass runs instead.
		if (checkBorders) {
			GoCheckBorders (chars, 0, n, word);
			if (wordsByDistance.Count == 0) {
				Go (chars, 0, n, word);
			}
		} else {
			Go (chars, 0, n, word);
		}
		Debug.Log ("###### " + max1 + " - " + max + " - " + maxDistAnagram);
		int word_n = 0;
		if (max1 != -1) {
			word_n = UnityEngine.Random.Range (0, wordsByDistance [max1].Count);
			return wordsByDistance [max1 ][word_n];
		} else {
			word_n = UnityEngine.Random.Range (0, wordsByDistance [max].Count);
			return wordsByDistance [max] [word_n];
		}
	}

	/// <summary>
	/// Each call fixes position k and recurses, then swaps back, so the array is restored before
	/// the next choice.
	/// </summary>
	void Go(char[] list,int k,int m, string originalWord){
		if (going) {
			
			if (k == m) {
				string newWord = new string (list);
				if (!unique.ContainsKey(newWord)) {
					int dist = CalculateWordsDistance (originalWord, newWord);
					if (!wordsByDistance.ContainsKey (dist)) {
						wordsByDistance [dist] = new List<string>();
					}
					wordsByDistance [dist].Add (newWord);
					if (dist == max2) {
						max1 = dist;
						maxDistAnagram = newWord;
					} else if (dist > max) {
						max = dist;
						maxDistAnagram = newWord;
					}
					unique [newWord] = dist;					
				}
			} else {
				for (int i = k; i <= m; i++) {
					swap (ref list [k], ref list [i]);
					Go (list, k + 1, m, originalWord);
					swap (ref list [k], ref list [i]);
				}
			}
		}
	}

	void GoCheckBorders(char[] list,int k,int m, string originalWord){
		if (going) {

			if (k == m) {
				string newWord = new string (list);
				if (!unique.ContainsKey(newWord) && AreBordersNotInOriginalPosition(originalWord, newWord)){
					int dist = CalculateWordsDistance (originalWord, newWord);
					if (!wordsByDistance.ContainsKey (dist)) {
						wordsByDistance [dist] = new List<string>();
					}
					wordsByDistance [dist].Add (newWord);
					if (dist == max2) {
						max1 = dist;
						maxDistAnagram = newWord;
					} else if (dist > max) {
						max = dist;
						maxDistAnagram = newWord;
					}
					unique [newWord] = dist;
				}
			} else {
				for (int i = k; i <= m; i++) {
					swap (ref list [k], ref list [i]);
					GoCheckBorders (list, k + 1, m, originalWord);
					swap (ref list [k], ref list [i]);
				}
			}
		}
	}

	/// <summary>
	/// Example: "ABC" against "CAB" gives 1 for A, 1 for B and 2 for C, a total of 4.
	/// </summary>
	int CalculateWordsDistance(string word1, string word2){
		int distance = 0;
		int n = word1.Length;
		int[] checks = new int[n];
		for (int i = 0; i < n; i++) {
			checks [i] = 0;
		}
		for (int i = 0; i < n; i++) {
			char c1 = word1 [i];
			for (int j = 0; j < n; j++) {
				char c2 = word2 [j];
				// checks marks positions of word2 already matched, so each repeated letter pairs
				// with the next unused copy.
				if (c1 == c2 && checks[j] == 0) {
					checks [j]++;
					distance += Mathf.Abs (i - j);
					break;
				}
			}
		}
		return distance;
	}

}
