/*
 * Each test builds a minigame through MinigameTestSetup.CreateGame and gives Play two callbacks:
 * one that answers the current level rightly and one that answers it wrongly. Play either drives
 * the game by hand (initialize, start, end the countdown, move to the next level) or, with
 * _inScene, joins the game to its scene and lets the engine's frames bring in each level. A
 * GameListener keeps the latest level's parameters and the final result. After both answers the
 * test checks one right and one wrong answer, a positive score for the right one, and a result
 * matching the game's own stats. SolosTouchesAddNoObjectsToItsBoard uses the scene directly,
 * without Play.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;
using UnityEngine;
using ZENLALIA.Model.Events;

namespace ZENLALIA.Tests.Minigames
{
	/// <summary>
	/// Each minigame as PlaySession runs it: made by MinigameFactory, its first level, a right
	/// answer, the next level, a wrong answer, then the result it reports. Anagram, ChaseTheNumbers,
	/// Directions, LabelIt and LogicTiles are played through the buttons of their scenes' layouts, so that a
	/// scene which ignores the taps of a later level, or a button wired wrong, fails.
	/// </summary>
	[TestFixture]
	public class MinigameTests
	{
		/// <summary>
		/// Plays one right and one wrong level; _right and _wrong answer the level given. _inScene
		/// joins the game to its scene and runs the engine's frames from the countdown on.
		/// </summary>
		private static GameResultInfo Play(string _name, Action<MiniGame, GameListener> _right, Action<MiniGame, GameListener> _wrong, Action<MiniGame, GameListener> _prepare = null, bool _inScene = false)
		{
			// The first CreateGame call brings up the shared setup; a static flag makes every
			// later test reuse those services.
			MiniGame game = MinigameTestSetup.CreateGame(_name);
			Assert.IsNotNull(game, _name);
			Assert.AreEqual(_name, game.GameID);
			// The listener is attached before the game starts so that it catches the first
			// UpdateLevel; if it missed that event, listener.Level would stay null and the check
			// below would fail.
			GameListener listener = new GameListener(game);
			if (_prepare != null)
			{
				// The preparation runs after the listener is attached but before the game is
				// initialized; every test here passes null or omits it.
				_prepare(game, listener);
			}

			GameMediator mediator = null;
			if (_inScene)
			{
				// StartInScene initializes and starts the game through the mediator and runs five
				// seconds of frames, which take it past the countdown.
				mediator = MinigameTestSetup.StartInScene(game);
			}
			else
			{
				game.Initialize();
				game.StartGame();
				// With no scene, nothing ends the countdown, so the test ends it itself; the first
				// level is expected to be announced by then.
				game.Handle321CountDownOver();
			}
			Assert.IsNotNull(listener.Level, _name + ": no first level");

			_right(game, listener);
			Assert.AreEqual(1, game.Stats.CorrectAnswers, _name + ": right answer not counted");
			Assert.AreEqual(0, game.Stats.WrongAnswers, _name);
			int scoreAfterRight = game.GetScore();
			Assert.Greater(scoreAfterRight, 0, _name + ": a right answer scores");

			if (_inScene)
			{
				// RunToNextLevel compares by reference: it waits up to ten seconds for
				// listener.Level to become another object than the one passed, then runs two more
				// seconds while the scene shows it.
				MinigameTestSetup.RunToNextLevel(listener, listener.Level);
			}
			else
			{
				// Without a scene, no animation moves the game on, so the level is advanced by
				// hand.
				game.MoveToNextLevel();
			}
			_wrong(game, listener);
			Assert.AreEqual(1, game.Stats.WrongAnswers, _name + ": wrong answer not counted");
			Assert.AreEqual(1, game.Stats.CorrectAnswers, _name);

			// Finishing the session is expected to raise MinigameComplete, which the listener
			// stores in Result.
			game.FinishSession();
			GameResultInfo result = listener.Result;
			Assert.IsNotNull(result, _name + ": no result");
			Assert.AreEqual(_name, result.gameId);
			Assert.AreEqual(1, result.correctAnswers);
			Assert.AreEqual(1, result.wrongAnswers);
			// The reported score is compared with the score after both answers, not with
			// scoreAfterRight.
			Assert.AreEqual(game.GetScore(), result.score);
			if (mediator != null)
			{
				// EndScene destroys the game through its mediator and removes the play session
				// service that StartInScene registered, so the next in-scene test registers its
				// own.
				MinigameTestSetup.EndScene(mediator);
			}
			else
			{
				game.Destroy();
			}
			return result;
		}

		private static int Other(int _index)
		{
			// Maps 0 to 1 and any other index to 0, e.g. 2 gives 0; this works only for levels
			// with at least two choices.
			return _index == 0 ? 1 : 0;
		}

		[Test]
		public void Anagram()
		{
			// The countdown's borders find their sprites in the theme's border atlas.
			string borderErrors = string.Empty;
			// Only log messages containing this phrase are collected; the handler is removed in
			// finally so it cannot outlive the test even if Play throws.
			Application.LogCallback onLog = (_text, _stack, _type) => { if (_text.Contains("border for this scene")) borderErrors += _text; };
			Application.logMessageReceived += onLog;
			try
			{
				Play("Anagram",
					(g, l) => MinigameTestSetup.Tap(MinigameTestSetup.Scene<AnagramScene>().buttonsPanel, l.LevelAs<AnagramLevelParams>().correctIndex),
					(g, l) => MinigameTestSetup.Tap(MinigameTestSetup.Scene<AnagramScene>().buttonsPanel, Other(l.LevelAs<AnagramLevelParams>().correctIndex)),
					null, true);
			}
			finally
			{
				Application.logMessageReceived -= onLog;
			}
			Assert.IsEmpty(borderErrors);
		}

		[Test]
		public void ChaseTheNumbers()
		{
			// The index of n in lp.numbers is used as the grid child to tap, e.g. numbers {3, 1,
			// 2} put 1 at cell 1.
			Func<ChaseTheNumbersLevelParams, int, int> cellOf = (lp, n) => Array.IndexOf(lp.numbers, n);
			Func<GameObject> grid = () => MinigameTestSetup.Scene<ChaseTheNumbersScene>().gridPanel;
			Play("ChaseTheNumbers",
				(g, l) => {
					ChaseTheNumbersLevelParams lp = l.LevelAs<ChaseTheNumbersLevelParams>();
					// The right answer taps every number from 1 to totalNumbers in ascending
					// order.
					for (int n = 1; n <= lp.totalNumbers; n++)
					{
						MinigameTestSetup.Tap(grid(), cellOf(lp, n));
					}
				},
				(g, l) => {
					// Tapping 2 first is out of turn, because 1 must come before it.
					int cell = cellOf(l.LevelAs<ChaseTheNumbersLevelParams>(), 2);
					MinigameTestSetup.Tap(grid(), cell);
					// The tile tapped out of turn stays red while the lost level fades out.
					EngineLoop.Step();
					Assert.AreEqual(Color.red, grid().transform.GetChild(cell).GetComponentInChildren<UILabel>().color);
				},
				null, true);
		}

		[Test]
		public void Directions()
		{
			// The arrow buttons of the scene's layout: up, right, down and left are the directions 1, 2, 3 and 0.
			Func<int, GameObject> arrow = d => {
				DirectionsScene scene = MinigameTestSetup.Scene<DirectionsScene>();
				return new[] { scene.button4, scene.button1, scene.button2, scene.button3 }[d].gameObject;
			};
			Play("Directions",
				(g, l) => MinigameTestSetup.Tap(arrow(l.LevelAs<DirectionsParams>().correctDirection)),
				(g, l) => {
					// The arrow pressed in the level before is shown unpressed again.
					for (int d = 0; d < 4; d++) Assert.IsTrue(arrow(d).transform.GetChild(0).gameObject.activeSelf, "Directions: an arrow stays pressed");
					// Adding one modulo 4 always picks another arrow, e.g. correct direction 3
					// gives 0.
					MinigameTestSetup.Tap(arrow((l.LevelAs<DirectionsParams>().correctDirection + 1) % 4));
				},
				null, true);
		}

		[Test]
		public void LabelIt()
		{
			// Each level's names are on its buttons, so the player taps the words that the game scores.
			Action<LabelItLevelParams, int> tap = (lp, i) => {
				GameObject button = MinigameTestSetup.Scene<LabelItScene>().buttonsPanel.transform.GetChild(i).gameObject;
				// The label is checked before the tap, so a button still showing the previous
				// level's word fails here.
				Assert.AreEqual(lp.displayedNames[i], button.GetComponentInChildren<UILabel>().text, "LabelIt: the button shows another level's word");
				MinigameTestSetup.Tap(button);
			};
			Play("LabelIt",
				(g, l) => tap(l.LevelAs<LabelItLevelParams>(), l.LevelAs<LabelItLevelParams>().correctIndex),
				(g, l) => tap(l.LevelAs<LabelItLevelParams>(), Other(l.LevelAs<LabelItLevelParams>().correctIndex)),
				null, true);
		}

		[Test]
		public void LogicTiles()
		{
			Play("LogicTiles",
				(g, l) => MinigameTestSetup.Tap(MinigameTestSetup.Scene<LogicTilesScene>().choicesPanel, l.LevelAs<LogicTilesLevelParams>().correctIndex),
				(g, l) => MinigameTestSetup.Tap(MinigameTestSetup.Scene<LogicTilesScene>().choicesPanel, Other(l.LevelAs<LogicTilesLevelParams>().correctIndex)),
				null, true);
		}

		[Test]
		public void MatchingEnds()
		{
			// The scene judges the pick against the level's match state and reports the animation.
			Play("MatchingEnds",
				(g, l) => { ((MatchingEndsGame)g).AnswerSelected(true); ((MatchingEndsGame)g).AnswerAnimated(0, true); },
				(g, l) => { ((MatchingEndsGame)g).AnswerSelected(false); ((MatchingEndsGame)g).AnswerAnimated(0, false); });
		}

		[Test]
		public void MissingTiles()
		{
			Play("MissingTiles",
				(g, l) => ((MissingTilesGame)g).TouchAtButtonIndex(l.LevelAs<MissingTilesLevelParams>().correctIndex),
				(g, l) => ((MissingTilesGame)g).TouchAtButtonIndex(Other(l.LevelAs<MissingTilesLevelParams>().correctIndex)));
		}

		[Test]
		public void ScrambledWords()
		{
			Play("ScrambledWords",
				(g, l) => {
					// Every index in rightIndex is selected in turn, each followed by its
					// animation report.
					foreach (int index in l.LevelAs<ScrambledWordsLevelParams>().rightIndex)
					{
						((ScrambledWordsGame)g).AnswerSelected(index);
						((ScrambledWordsGame)g).AnswerAnimated(index, true);
					}
				},
				(g, l) => {
					int index = l.LevelAs<ScrambledWordsLevelParams>().wrongIndices[0];
					((ScrambledWordsGame)g).AnswerSelected(index);
					((ScrambledWordsGame)g).AnswerAnimated(index, false);
				});
		}

		[Test]
		public void ScrollingSilhouettes()
		{
			Func<Item, List<ScrollingItem>> touchOn = item => {
				// A ScrollingItem on a new GameObject with a UISprite, holding the given item,
				// lets the game be touched without its scene.
				ScrollingItem scrolling = new GameObject("item").AddComponent<UISprite>().gameObject.AddComponent<ScrollingItem>();
				scrolling.item = item;
				return new List<ScrollingItem> { scrolling };
			};
			Play("ScrollingSilhouettes",
				(g, l) => {
					ScrollingSilhouettesGame game = (ScrollingSilhouettesGame)g;
					// The target item is touched as many times as GetRemainingItems reports items
					// left.
					while (game.GetRemainingItems() > 0)
					{
						game.TouchAtItems(touchOn(l.LevelAs<ScrollingSilhouettesLevelParams>().targetItem));
					}
				},
				(g, l) => {
					// The first item in allItems that is not the target is taken as the wrong
					// touch.
					ScrollingSilhouettesLevelParams lp = l.LevelAs<ScrollingSilhouettesLevelParams>();
					((ScrollingSilhouettesGame)g).TouchAtItems(touchOn(lp.allItems.Find(i => i != lp.targetItem)));
				});
		}

		[Test]
		public void Sculpt()
		{
			Func<SculptLevelParams, int, List<Vector2>> cellsOf = (lp, type) => {
				List<Vector2> cells = new List<Vector2>();
				for (int i = 0; i < lp.shapeMatrix.Count; i++)
				{
					if (lp.shapeMatrix[i] == type)
					{
						// A flat index becomes (row, column): with gridColumns 4, index 6 gives
						// (1, 2).
						cells.Add(new Vector2(i / lp.gridColumns, i % lp.gridColumns));
					}
				}
				return cells;
			};
			Play("Sculpt",
				(g, l) => {
					// Each cell that still has to change is touched in a separate call.
					foreach (Vector2 cell in cellsOf(l.LevelAs<SculptLevelParams>(), TileTypeSculpt.ToChange))
					{
						((SculptGame)g).TouchAtPositions(new List<Vector2> { cell });
					}
				},
				(g, l) => ((SculptGame)g).TouchAtPositions(new List<Vector2> { cellsOf(l.LevelAs<SculptLevelParams>(), TileTypeSculpt.Filled)[0] }));
		}

		/// <summary>
		/// 3 - correctIndex turns 2 into 1 and 1 into 2, the other answer.
		/// </summary>
		[Test]
		public void SizeMatters()
		{
			// Answers are the positions UP (2) and DOWN (1).
			Play("SizeMatters",
				(g, l) => ((SizeMattersGame)g).ManageTouchAt(l.LevelAs<SizeMattersLevelParams>().correctIndex),
				(g, l) => ((SizeMattersGame)g).ManageTouchAt(3 - l.LevelAs<SizeMattersLevelParams>().correctIndex));
		}

		[Test]
		public void Solo()
		{
			Play("Solo",
				(g, l) => ((SoloGame)g).TouchAtLocations(new List<Vector2> { l.LevelAs<SoloLevelParams>().correctTouches }),
				(g, l) => {
					// wrongTouches is a Vector3, so only its x and y are passed as the touch.
					Vector3 wrong = l.LevelAs<SoloLevelParams>().wrongTouches;
					((SoloGame)g).TouchAtLocations(new List<Vector2> { new Vector2(wrong.x, wrong.y) });
				});
		}

		[Test]
		public void SolosTouchesAddNoObjectsToItsBoard()
		{
			// A finger moving over the board sends a drag a frame, and each finger put down a press.
			GameMediator mediator = MinigameTestSetup.StartInScene(MinigameTestSetup.CreateGame("Solo"));
			SoloScene scene = MinigameTestSetup.Scene<SoloScene>();
			// The first press and one frame come before counting, so the baseline already includes
			// anything the first press adds.
			scene.OnPress(scene.gameObject, true);
			EngineLoop.Step();
			int children = scene.spriteContainer.childCount;
			// Five frames, each with a drag over the board and another press, must leave the
			// sprite container's child count unchanged.
			for (int i = 0; i < 5; i++)
			{
				scene.OnDragOver(scene.gameObject);
				scene.OnPress(scene.gameObject, true);
				EngineLoop.Step();
			}
			Assert.AreEqual(children, scene.spriteContainer.childCount);
			MinigameTestSetup.EndScene(mediator);
		}

		[Test]
		public void SpeedMatch()
		{
			Play("SpeedMatch",
				(g, l) => {
					SpeedMathLevelParams lp = l.LevelAs<SpeedMathLevelParams>();
					List<int> correct = new List<int>();
					// Collects the positions in shuffledItems whose items are among correctItems,
					// e.g. items {B, A, C} with correct {A, C} give positions {1, 2}.
					for (int i = 0; i < lp.shuffledItems.Count; i++)
					{
						if (lp.correctItems.Contains(lp.shuffledItems[i]))
						{
							correct.Add(i);
						}
					}
					// Every correct window must be found; the first touches only count towards it.
					for (int i = 0; i < lp.correctItems.Count; i++)
					{
						((SpeedMatchGame)g).ManageTouchAt(correct[i % correct.Count]);
					}
				},
				(g, l) => {
					// The first shuffled item that is not a correct one is the wrong touch.
					SpeedMathLevelParams lp = l.LevelAs<SpeedMathLevelParams>();
					((SpeedMatchGame)g).ManageTouchAt(lp.shuffledItems.FindIndex(i => !lp.correctItems.Contains(i)));
				});
		}

		[Test]
		public void TopView()
		{
			// The wrong answer uses Other on correctInd, so this level needs at least two choices.
			Play("TopView",
				(g, l) => ((TopViewGame)g).ManageTouchAt(l.LevelAs<TopViewLevelParams>().correctInd),
				(g, l) => ((TopViewGame)g).ManageTouchAt(Other(l.LevelAs<TopViewLevelParams>().correctInd)));
		}

		[Test]
		public void WhatHasChanged()
		{
			Func<WhatHasChangedLevelParams, bool, List<Vector2>> cells = (lp, changed) => {
				List<Vector2> found = new List<Vector2>();
				for (int i = 0; i < lp.itemsStart.Length; i++)
				{
					// A cell is kept when its start and end items differ exactly as the changed
					// flag asks.
					if ((lp.itemsStart[i] != lp.itemsEnd[i]) == changed)
					{
						found.Add(new Vector2(i / lp.gridColumns, i % lp.gridColumns));
					}
				}
				return found;
			};
			Play("WhatHasChanged",
				(g, l) => {
					foreach (Vector2 cell in cells(l.LevelAs<WhatHasChangedLevelParams>(), true))
					{
						((WhatHasChangedGame)g).TouchAtLocations(new List<Vector2> { cell });
					}
				},
				(g, l) => ((WhatHasChangedGame)g).TouchAtLocations(new List<Vector2> { cells(l.LevelAs<WhatHasChangedLevelParams>(), false)[0] }));
		}

		[Test]
		public void WheelOfColors()
		{
			// The right answer selects rightIndex; the wrong one selects the first entry of
			// wrongIndices.
			Play("WheelOfColors",
				(g, l) => ((WheelOfColorsGame)g).AnswerSelected(l.LevelAs<WheelOfColorsLevelParams>().rightIndex),
				(g, l) => ((WheelOfColorsGame)g).AnswerSelected(l.LevelAs<WheelOfColorsLevelParams>().wrongIndices[0]));
		}

		[Test]
		public void WordLength()
		{
			// The keypad sends the length of the word: one key below ten letters.
			Func<WordLengthLevelParams, int> length = lp => lp.word.Replace(" ", string.Empty).Length;
			// Spaces are removed before counting letters; the wrong answer is 9 unless the length
			// is 9, then 8, e.g. "ice cream" gives 8 and the wrong answer sends 9.
			Play("WordLength",
				(g, l) => ((WordLengthGame)g).GotPlayerInput(length(l.LevelAs<WordLengthLevelParams>())),
				(g, l) => ((WordLengthGame)g).GotPlayerInput(length(l.LevelAs<WordLengthLevelParams>()) == 9 ? 8 : 9));
		}
	}
}
