using System;
using System.Collections.Generic;
using System.Timers;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using Random = UnityEngine.Random;
using Object = UnityEngine.Object;
using ZENLALIA.Model.Events;

/// <summary>
/// The basic game logic for the WordLength mini-game.
/// </summary>
public class WordLengthGame : MiniGame {

	// params for the DIFFICULT ON THE WAY
	private int previousLength;
	private int MAX_IMPORTANT_LENGTH;
	private int END_MAX_LENGTH;
	private int START_MAX_LENGTH;
	private int START_MAX_DIFF;
	private int END_MAX_DIFF;

	private int correctIndex;
	private string theWord;
	private float perfectReaction;
	private int goalLength;
	private List<string> usedWords;

	// params for the gameplay
	private int inputLength;
	private int lastKeyPressed;

	public WordLengthGame(ZENLALIA.IDifficultyConfig _difficultyConfig, ZENLALIA.PlaySessionMode _sessionMode, ZENLALIA.IGameCoreVarProvider _varProvider, ZENLALIA.InsaneActivationPolicyType _insanePolicy)
		: base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy) {
	}

	public override string GameID {
		get {
			return "WordLength";
		}
	}

	protected override void DoInitializeGame() {
		MAX_IMPORTANT_LENGTH = Vars.i.GetInt("WordLength_max_important_length");
		Range maxLengthRange = Vars.i.GetRange("WordLength_max_word_length");
		Range maxDifferenceRange = Vars.i.GetRange("WordLength_word_length_fluctuation");
		END_MAX_LENGTH = (int)maxLengthRange.max;
		START_MAX_LENGTH = (int)maxLengthRange.min;
		START_MAX_DIFF = (int)maxDifferenceRange.min;
		END_MAX_DIFF = (int)maxDifferenceRange.max;
		usedWords = new List<string>(32);
	}

	protected override void ResetLevelParams() {

		levelState = GameplayState.KeepPlaying;

		inputLength = 0;

		int lowerBound, upperBound;
		// Create a list of the total words per length
		int[] totalWordsPerLength = new int[END_MAX_LENGTH + 1];
		// Create a list of the used words per length
		int[] totalUsedWordsPerLength = new int[END_MAX_LENGTH + 1];
		// Create a list of the words left per length
		int[] totalWordsLeftPerLength = new int[END_MAX_LENGTH + 1];
		// Fill the list of the total words per length
		for (int i = 0 ; i < END_MAX_LENGTH + 1 ; i++) {
			totalWordsPerLength[i] = WordManager.instance.GetTotalOfWordsOfLength(i);
		}
		// Set total length of each word to 0
		for (int i = 0 ; i < END_MAX_LENGTH + 1 ; i++) {
			totalUsedWordsPerLength[i] = 0;
		}
		// Add each used word to its index
		for (int i = 0 ; i < usedWords.Count ; i++) {
			string theWord = usedWords[i];
			int length = theWord.Length;
			totalUsedWordsPerLength[length]++;
		}
		// Subtract each used word from the total list of words per length
		for (int i = 0 ; i < END_MAX_LENGTH + 1 ; i++) {
			totalWordsLeftPerLength[i] = totalWordsPerLength[i] - totalUsedWordsPerLength[i];
		}

		int MIN_LEVLEL_WORD_LENGTH = 0;
		int MAX_LEVEL_WORD_LENGTH = END_MAX_LENGTH;

		// MIN ends as the first length from START_MAX_LENGTH upward that still has unused words,
		// and stays 0 if every such length is used up.
		for (int i = START_MAX_LENGTH ; i <= END_MAX_LENGTH ; i++) {
			if (totalWordsLeftPerLength[i] != 0) {
				MIN_LEVLEL_WORD_LENGTH = i;
				break;
			}
		}
		// MAX ends one above the longest length that still has words left; e.g. with
		// END_MAX_LENGTH 8 and lengths 7 and 8 used up, MAX becomes 7. If the top length still has
		// words, it stays END_MAX_LENGTH.
		for (int i = END_MAX_LENGTH ; i >= 0 ; i--) {
			if (totalWordsLeftPerLength[i] == 0) {
				MAX_LEVEL_WORD_LENGTH = i;
			} else {
				break;
			}
		}

		if (!GetStats().InsaneRound) {

			// Compute core difficulty of level
			//
			float coreDifficulty = Interpolation.Interpolate(MIN_LEVLEL_WORD_LENGTH, MAX_LEVEL_WORD_LENGTH, TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.SineInOut);
			int coreLength = Mathf.RoundToInt(coreDifficulty);

			// How much difference in length (more or less) between answer and foils
			float interDifficulty = Interpolation.Interpolate(START_MAX_DIFF, END_MAX_DIFF, TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.CubicOut);
			int fluctuation = Mathf.RoundToInt(interDifficulty);

			// Random bewteen: fluctuation determines how much words can stand from the number of letters
			float randomDifficulty = Interpolation.Interpolate(0f, Mathf.Round((40.0f / 100.0f) * fluctuation), TotalLevelsToReachMaxDifficulty, GetStats().Level, Interpolation.type.CubicOutIn);
			int randomness = Mathf.RoundToInt(randomDifficulty);

			lowerBound = coreLength;
			// upperBound is the smaller value here, so the candidates run from coreLength -
			// fluctuation up to coreLength; e.g. core 6 and fluctuation 2 give lengths 4, 5 and 6.
			upperBound = coreLength - fluctuation;

			int randomNumber = Random.Range(0, 100);
			int differenceFactor = (int)Mathf.Round(Interpolation.Interpolate(0, randomness, 100, randomNumber, Interpolation.type.ExpoOut));

			List<int> lengthsToUse = new List<int>(lowerBound - upperBound);

			for (int i = upperBound ; i <= lowerBound ; i++) {
				// A length is kept only if it differs from the last round's answer by at least
				// differenceFactor and still has unused words.
				if (Mathf.Abs(i - previousLength) >= differenceFactor && totalWordsLeftPerLength[i] != 0) {
					lengthsToUse.Add(i);
				}
			}

			// Select the amount of letters
			//
			int theWordLength;
			// Random.Range with ints returns 0..99, so the roll maps onto candidate indices; e.g.
			// with 3 candidates a roll of 50 gives part 1.0 and index 1.
			float moreOrLess = Random.Range(0, 100);
			float inter = Interpolation.Interpolate(0f, 100f, 100f, moreOrLess, Interpolation.type.Linear);
            float part = Interpolation.Interpolate(0f, lengthsToUse.Count - 1, 100f, inter, Interpolation.type.Linear);

			int correctWordIndex = (int) Mathf.Round(part);
			theWordLength = lengthsToUse[correctWordIndex];

			// Get random
			List<string> totalWordsOfLength = WordManager.instance.GetWordsOfLength(theWordLength);
			// Repeats until the word, once accents are stripped, fits MAX_LEVEL_WORD_LENGTH and is
			// not already in usedWords; true here means not yet used.
			while (true) {
				int randomWord = Random.Range(0, totalWordsOfLength.Count);
				theWord = totalWordsOfLength[randomWord];
				// Remove accents
				theWord = WordManager.instance.WordByRemovingLanguageAccentsOnWord(theWord).ToUpper();
				if (theWord.Length <= MAX_LEVEL_WORD_LENGTH) {
					// CHECK FOR USED ONES
					bool containsInUsedOnes = true;
					for (int i = 0 ; i < usedWords.Count ; i++) {
						string aWord = usedWords[i];
						if (aWord.Equals(theWord)) {
							containsInUsedOnes = false;
						}
					}
					if (containsInUsedOnes) {
						break;
					}
				}
			}
			usedWords.Add(theWord);

			goalLength = theWord.Length;
		} else {

			Range rangeG = Vars.i.GetRange("WordLength_insane_total_word_length");
			int totalLengthNeeded = (int)rangeG.RandomValueFloat();
			int firstLength, secondLength;
			while (true) {
				// firstLength falls in [MIN, MAX - 1]; the loop retries until the remainder also
				// falls in [MIN, MAX].
				firstLength = MIN_LEVLEL_WORD_LENGTH + Random.Range(0, MAX_LEVEL_WORD_LENGTH - MIN_LEVLEL_WORD_LENGTH);
				secondLength = totalLengthNeeded - firstLength;
				if (firstLength >= MIN_LEVLEL_WORD_LENGTH && secondLength >= MIN_LEVLEL_WORD_LENGTH && firstLength <= MAX_LEVEL_WORD_LENGTH && secondLength <= MAX_LEVEL_WORD_LENGTH
					&& totalWordsLeftPerLength[firstLength] > 0 && totalWordsLeftPerLength[secondLength] > (secondLength == firstLength ? 1 : 0)) {
					break;
				}
			}
			lowerBound = firstLength;
			// Orders the two lengths so lowerBound <= upperBound for the loop below.
			if (secondLength > firstLength) {
				upperBound = secondLength;
			} else {
				lowerBound = secondLength;
				upperBound = firstLength;
			}
			List<int> lengthsToUse = new List<int>(upperBound - lowerBound);
			for (int i = lowerBound ; i <= upperBound ; i++) {
				if (totalWordsLeftPerLength[i] != 0) {
					lengthsToUse.Add(i);
				}
			}

			string firstWord, secondWord;
			List<string> firstWordsOfLength = WordManager.instance.GetWordsOfLength(firstLength);
			List<string> secondWordsOfLength = WordManager.instance.GetWordsOfLength(secondLength);
			while (true) {
				// first word
				int randomWord = Random.Range(0, firstWordsOfLength.Count);
				firstWord = firstWordsOfLength[randomWord];
				bool containsInUsedOnes = true;
				for (int i = 0 ; i < usedWords.Count ; i++) {
					string aWord = usedWords[i];
					if (aWord.Equals(firstWord)) {
						containsInUsedOnes = false;
					}
				}
				if (!containsInUsedOnes) {
					continue;
				}
				// second word
				while (true) {
					int secondRandomWord = Random.Range(0, secondWordsOfLength.Count);
					secondWord = secondWordsOfLength[secondRandomWord];
					bool secondContainsInUsedOnes = true;
					for (int i = 0 ; i < usedWords.Count ; i++) {
						string aWord = usedWords[i];
						if (aWord.Equals(secondWord)) {
							secondContainsInUsedOnes = false;
						}
					}
					if (secondContainsInUsedOnes) {
						break;
					}
				}

				firstWord = WordManager.instance.WordByRemovingLanguageAccentsOnWord(firstWord).ToUpper();
				secondWord = WordManager.instance.WordByRemovingLanguageAccentsOnWord(secondWord).ToUpper();

				// Accent removal can change the lengths, so the pair is redrawn until their
				// stripped total is at most the range maximum.
				if (firstWord.Length + secondWord.Length <= (int)rangeG.max) {
					break;
				}
			}

			// The newline only splits the display; goalLength counts the letters of both words.
			theWord = firstWord + "\n" + secondWord;

			usedWords.Add(firstWord);
			usedWords.Add(secondWord);

			goalLength = firstWord.Length + secondWord.Length;

		}
		// Kept so the next normal round can stay at least differenceFactor away from this answer.
		previousLength = goalLength;
		calculateDifficulty();
	}

	override protected LevelParams GetCurrentLevelParamsCustom() {
		return new WordLengthLevelParams(theWord);
	}

	public override int MultipleChoiceFactor {
		get {
			return 3;
		}
	}

	public override void calculateDifficulty() {
		int goalLengthFixed = goalLength;
		// Lengths above MAX_IMPORTANT_LENGTH score as that length.
		if (goalLengthFixed > MAX_IMPORTANT_LENGTH) {
			goalLengthFixed = MAX_IMPORTANT_LENGTH;
		}
		// Maps the clamped length onto a difficulty from 0.5 to 1.5.
		float levelDiff = Interpolation.Interpolate(0.5f, 1.5f, START_MAX_LENGTH - START_MAX_DIFF, MAX_IMPORTANT_LENGTH, goalLengthFixed, Interpolation.type.QuadInOut);
		scoreDifficultyParams.levelDifficulty = levelDiff;
		checkAdjustDifficultyForInsaneRound();
	}

	// ux events

	private void ManageCorrect() {
		levelState = GameplayState.Won;
		RequestKeypadUpdate();
		ManageCorrectTouch();
	}

	private void ManageWrong() {
		levelState = GameplayState.Lost;
		RequestKeypadUpdate();
		ManageWrongTouch();
	}

	private void SimulateMoveForLength(int length) {
		// no need for a length bigger than 10
		if (goalLength < 10) {
			GotPlayerInput(length);
		} else {
			// Splits a two-digit length into a tens key and a units key, as a player would type
			// them.
			int quotient = (int)Mathf.Floor(length / 10); // the 10s
			int remainder = length - (quotient * 10); // the digits
			GotPlayerInput(quotient);
			GotPlayerInput(remainder);
		}
	}

	public void GotPlayerInput(int inp) {
		lastKeyPressed = inp;
		// exception for 10 being the only answer
		if (inp == 0 && inputLength == 0) {
			// just allow as valid no matter what
			levelState = GameplayState.KeepPlaying;
			RequestKeypadUpdate();
			return;
		}
		// Fill the number with 0
		int inputValue = inp;
		// A leading 1 counts as 10, and the next key adds its units; e.g. for goal 13, pressing 1
		// then 3 gives 10 + 3.
		if (inp == 1 && inputLength == 0) {
			inputValue = 10;
		}
		// register the move
		inputLength += inputValue;

		// see if it's correct
		if (inputLength == goalLength) {
			// For goal 10, a lone 1 already equals the goal, but the round waits for the 0 key; a
			// following 0 adds nothing and then wins.
			if (!(inp == 1 && inputLength == 10)) {
				ManageCorrect();
			} else {
				// just allow as valid no matter what
				levelState = GameplayState.KeepPlaying;
				RequestKeypadUpdate();
			}
		} else {
			// exception for 10, last digit can't be 0
			if (inputLength == 10 && goalLength >= 10 && inp != 0) {
				RequestKeypadUpdate();
				return;
			} else {
				ManageWrong();
			}
		}
	}

	// logics of the state of the keypad with colors
	private void RequestKeypadUpdate() {
		// Key codes: 1 marks green, -1 marks red, 0 hides, -3 leaves the key as it is.
		int[] keys = new int[10];
		// by default hide all keys
		for (int i = 0 ; i < 10 ; i++) {
			keys[i] = 0;
		}

		// set calc "digits" with what's currently entered 

		int lastDigit = inputLength % 10;
		int firstDigit = inputLength / 10;
		if (inputLength < 10) {
			firstDigit = -1;
		}

		// exception for 10
		if (levelState == GameplayState.Lost && inputLength == 10 && lastKeyPressed == 0) {
			lastDigit = 1; // this in turn will mark 0 as red
			firstDigit = 0; // marks 1 as black and makes it selectable
		}
		if (levelState == GameplayState.Lost && inputLength == 10 && lastKeyPressed == 1) {
			lastDigit = 1; // this in turn will mark 0 as red
			firstDigit = -1; // marks 10 as black and pressable
		}

		// marking everything
		// VICTORY
		if (levelState == GameplayState.Won) {
			// mark all the number typed as valid
			keys[lastDigit] = 1;
			if (firstDigit != -1) {
				keys[firstDigit] = 1;
			}
		}
		// KEEP PLAYING, so we either have one number typed in or none, and the goal is 10 or more
		else if (levelState == GameplayState.KeepPlaying && goalLength >= 10 && lastKeyPressed != 0) {
			lastDigit = 1;
			keys[lastDigit] = 1;
			keys[0] = 0;
		}
		// KEEP PLAYING, but we have not entered anything
		else if (levelState == GameplayState.KeepPlaying && inputLength == 0 && lastKeyPressed == 0) {
			keys[0] = -3; // -3 means ignore and leave as is
		} else {
			// marking digits typed green in case they are correct, red in case they are not
			keys[lastDigit] = -1;
			if (firstDigit != -1) {
				keys[firstDigit] = -1;
			}
		}
		DispatchEvent(new WordLengthKeycodesUpdated(keys, lastDigit));
	}
}
