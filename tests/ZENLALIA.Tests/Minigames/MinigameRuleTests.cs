/*
 * Checks the rules that minigame levels are built on, without scenes. Each test calls a game's
 * BuildLevel, its parameter manager or a helper type, often over repeated random runs, and asserts
 * the property the game depends on. SetUp runs MinigameTestSetup.Start before each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using ZENLALIA.Wrappers;

namespace ZENLALIA.Tests.Minigames
{
	/// <summary>
	/// The level rules the minigames rest on.
	/// </summary>
	[TestFixture]
	public class MinigameRuleTests
	{
		[SetUp]
		public void SetUp()
		{
			MinigameTestSetup.Start();
		}

		private static ColorSequence Ring(params int[] _colors)
		{
			// Casts each int to ColorType, so a wheel is written as a row of numbers, one per
			// unit.
			return new ColorSequence(_colors.Select(c => (ColorType)c).ToArray());
		}

		[Test]
		public void WheelOfColorsRightRowsShowTheWheelAndWrongRowsDoNot()
		{
			// Runs of 3, 2, 4 and 3 units; the first and last colours differ, so the ring has 4
			// segments.
			ColorSequence wheel = Ring(0, 0, 0, 1, 1, 2, 2, 2, 2, 3, 3, 3);
			Assert.AreEqual(4, wheel.NumSegments);
			// A phase shift and broken segments are still rotations of the wheel; a changed width,
			// extra or fewer units, and shuffled segments are not.
			Assert.IsTrue(wheel.PhaseDiff(5).IsRotationOf(wheel));
			Assert.IsTrue(wheel.BreakSegments().IsRotationOf(wheel));
			Assert.IsFalse(wheel.DiffWidth(2).IsRotationOf(wheel));
			Assert.IsFalse(wheel.ExtraColorUnits(2).IsRotationOf(wheel));
			Assert.IsFalse(wheel.LessColorUnits(2).IsRotationOf(wheel));
			Assert.IsFalse(wheel.ShuffleSegments().IsRotationOf(wheel));
			// A new wheel has as many segments as the level asks for.
			Assert.AreEqual(5, ColorSequence.CreateRandom(12, 5).NumSegments);
		}

		[Test]
		public void WhatHasChangedChangesExactlyTheAskedCells()
		{
			Item[] pool = ItemManager.instance.GetRandomItemsWithUniqueShape(8);
			// Levels are random, so the properties are checked over 20 builds.
			for (int run = 0; run < 20; run++)
			{
				WhatHasChangedLevelParams lp = WhatHasChangedGame.BuildLevel(3, 4, 5, 3, pool);
				int changed = 0;
				for (int i = 0; i < lp.itemsStart.Length; i++)
				{
					if (lp.itemsStart[i] != lp.itemsEnd[i]) changed++;
					// Every end index stays inside the pool.
					Assert.Less(lp.itemsEnd[i], pool.Length);
				}
				Assert.AreEqual(3, changed);
				// Entries below 0 are not counted as items, so exactly 5 cells hold items at the
				// start.
				Assert.AreEqual(5, lp.itemsStart.Count(i => i >= 0));
				// A picture is never shown twice.
				Assert.AreEqual(lp.itemsEnd.Count(i => i >= 0), lp.itemsEnd.Where(i => i >= 0).Distinct().Count());
			}
		}

		[Test]
		public void AnagramLettersSpellOnlyTheRightWord()
		{
			List<string> words = WordManager.instance.GetWordsOfLength(5);
			for (int run = 0; run < 20; run++)
			{
				AnagramLevelParams lp = AnagramGame.BuildLevel(words, 4, 6);
				// Only the choice at correctIndex has the same letters as lp.letters.
				Assert.AreEqual(4, lp.choices.Count);
				for (int i = 0; i < lp.choices.Count; i++)
				{
					Assert.AreEqual(i == lp.correctIndex, AnagramGame.SameLetters(lp.letters, lp.choices[i]), lp.letters + " / " + lp.choices[i]);
				}
			}
		}

		[Test]
		public void ChaseTheNumbersMustBeTakenInTurn()
		{
			ChaseTheNumbersGame game = (ChaseTheNumbersGame)MinigameTestSetup.CreateGame("ChaseTheNumbers");
			GameListener listener = new GameListener(game);
			game.Initialize();
			game.StartGame();
			// The level is read through the listener only after initialization, the start and the
			// end of the countdown.
			game.Handle321CountDownOver();
			ChaseTheNumbersLevelParams lp = listener.LevelAs<ChaseTheNumbersLevelParams>();
			Assert.AreEqual(lp.totalNumbers, lp.numbers.Count(n => n > 0));

			// 1 is taken; taking it again or tapping an empty cell changes nothing; 3 before 2 loses.
			game.ManageTouchAt(new List<int> { Array.IndexOf(lp.numbers, 1) });
			game.ManageTouchAt(new List<int> { Array.IndexOf(lp.numbers, 1) });
			if (lp.numbers.Contains(0))
			{
				game.ManageTouchAt(new List<int> { Array.IndexOf(lp.numbers, 0) });
			}
			// The right take of 1 is not counted in TotalAnswers either.
			Assert.AreEqual(0, game.Stats.TotalAnswers);
			game.ManageTouchAt(new List<int> { Array.IndexOf(lp.numbers, 3) });
			// Tapping 3 while 2 is next counts one wrong answer.
			Assert.AreEqual(1, game.Stats.WrongAnswers);
			game.Destroy();
		}

		[Test]
		public void LogicTilesOfferOneTileThatContinuesTheRow()
		{
			for (int run = 0; run < 30; run++)
			{
				LogicTilesLevelParams lp = LogicTilesGame.BuildLevel(3, 2, 4);
				int answer = lp.choices[lp.correctIndex];
				for (int a = 0; a < LogicTilesGame.ATTRIBUTES; a++)
				{
					// Each attribute moves on by the same step along the row and into the answer.
					int step = (LogicTilesGame.Attribute(lp.sequence[1], a) - LogicTilesGame.Attribute(lp.sequence[0], a) + LogicTilesGame.VALUES) % LogicTilesGame.VALUES;
					Assert.AreEqual((LogicTilesGame.Attribute(lp.sequence[2], a) + step) % LogicTilesGame.VALUES, LogicTilesGame.Attribute(answer, a));
				}
				// No choice is offered twice.
				Assert.AreEqual(lp.choices.Count, lp.choices.Distinct().Count());
			}
		}

		[Test]
		public void MissingTilesOfferTheMissingPictureOnce()
		{
			Item[] pool = ItemManager.instance.GetRandomItemsWithUniqueShape(9);
			foreach (bool shownDecoys in new[] { false, true })
			{
				MissingTilesLevelParams lp = MissingTilesGame.BuildLevel(pool, 6, 3, shownDecoys);
				Item missing = lp.shownItems[lp.missingIndex];
				Assert.AreSame(missing, lp.choices[lp.correctIndex]);
				Assert.AreEqual(1, lp.choices.Count(i => i == missing));
				// With shown decoys every choice is a shown item; without them at least one choice
				// is not.
				Assert.AreEqual(shownDecoys, lp.choices.All(i => lp.shownItems.Contains(i)));
			}
		}

		[Test]
		public void MatchingEndsSaysWhetherTheEndsMatchTheWordBefore()
		{
			MatchingEndsParametersManager manager = new MatchingEndsParametersManager();
			manager.SetParam<int>("max_progress", 20);
			manager.SetParam<int>("nback_offset", 1);
			manager.SetParam<Range>("min_lengths_range", new Range(3, 5));
			manager.SetParam<Range>("max_lengths_range", new Range(5, 8));
			manager.SetParam<int>("lowercase_min_level", 5);
			manager.SetParam<Range>("lowercase_odds_range", new Range(0, 1));
			manager.SetParam<Range>("difficulty_factor_length", new Range(0.3f, 1f));
			manager.SetParam<float>("difficulty_factor_letter_case", 0.2f);
			// CalculateLengths runs after the parameters are set and before the first Execute.
			manager.CalculateLengths();

			// The first Execute, with FirstTime set, gives the start words; the first judged word
			// is compared with startWords[0].
			manager.FirstTime = true;
			MatchingEndsLevelParams lp = (MatchingEndsLevelParams)manager.Execute();
			string previous = lp.startWords[0];
			manager.FirstTime = false;
			for (int run = 0; run < 20; run++)
			{
				string word = lp.words[0];
				// Each round's match state must equal EndsMatch of its word and the word before
				// it.
				Assert.AreEqual(MatchingEndsParametersManager.EndsMatch(word, previous), lp.match == MatchingEndsLevelParams.MatchState.Matching, word + " / " + previous);
				previous = word;
				lp = (MatchingEndsLevelParams)manager.Execute();
			}
		}

		[Test]
		public void BacktrackingCountsTheFailsInARow()
		{
			ZENLALIA.OutcomeHistory history = new ZENLALIA.OutcomeHistory();
			history.HandleLevelWon();
			history.HandleLevelWon();
			history.HandleLevelLost();
			history.HandleLevelLost();
			// Two wins then two losses give a streak of -2 while the longest positive streak stays
			// 2; a later win resets the streak to 1.
			Assert.AreEqual(-2, history.CurrentStreak);
			Assert.AreEqual(2, history.LongestPositiveStreak);
			history.HandleLevelWon();
			Assert.AreEqual(1, history.CurrentStreak);
			Assert.AreEqual(ZENLALIA.OutcomeHistory.Result.Win, history.LastResult);
		}

		[Test]
		public void LevelRangesStayAtTheirEndsPastTheLastLevel()
		{
			Range range = new Range(2, 10);
			Assert.AreEqual(2f, range.InterpolateRange(20, 0), 0.001f);
			// Level 10 of 20 lies halfway from 2 to 10, giving 6; level 35 is past the last level
			// and stays at 10.
			Assert.AreEqual(6f, range.InterpolateRange(20, 10), 0.001f);
			Assert.AreEqual(10f, range.InterpolateRange(20, 35), 0.001f);
		}

		[Test]
		public void PicturesWithUniqueShapesShareNoShape()
		{
			Item[] items = ItemManager.instance.GetRandomItemsWithUniqueShape(40);
			Assert.AreEqual(40, items.Length);
			for (int i = 0; i < items.Length; i++)
			{
				// Starting j at i + 1 checks each pair once.
				for (int j = i + 1; j < items.Length; j++)
				{
					Assert.IsFalse(items[i].HasSimilarShapeWith(items[j]), items[i] + " / " + items[j]);
				}
			}
		}
	}
}
