/*
 * Builds and scores a puzzle in which several stacks of disks, each disk having a width and a
 * color, are shown from above, and the player must touch the one stack that matches a target.
 * ResetLevelParams calls setDifficulty and then GenerateLevel. GenerateLevel runs
 * CreateTargetStack, which fills the shared pools colorsPoolInt, widthsInt and otherColorsPool. It
 * then repeats CreateOtherStacks and ValidateStacks until the stacks pass. calculateDifficulty
 * scores the result from counters that ValidateStacks leaves behind. Touches are judged against
 * correctStackIndex.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZENLALIA;
using ZENLALIA.Model.Events;

public class TopViewGame : MiniGame {
  #region Config vars
  private int AVAILABLE_DISK_COLORS;
  private Range diskSetsRange;
  private Range disksPerSetRange;
  private int AVAILABLE_DISK_SIZES; // This sets an implicit max width
  private int MIN_DISK_PROFILE_WIDTH;
  private int MAX_DISK_PROFILE_WIDTH;
  private int MIN_DISK_WIDTH_DIFF;
  private int MAX_HIDDEN_DISKS_PER_STACK;
  private int giveUpAfterTries;
  #endregion
  #region Game design parameters
  private int currDiskSets;
  private int currDisksPerSet;
  private int CHANCE_TO_ALTER_COLOR; // percent
  private int CHANCE_BIGGER_OVER_SMALLER; // percent
  private int CHANGING_WIDTH_MIN_DIFF;
  #endregion
  #region Level data
  private int correctStackIndex;
  /// <summary>
  /// One entry per stack, each a two-element list: [0] holds widths and [1] holds colors, both
  /// indexed from the bottom disk (0) to the top disk.
  /// </summary>
  private List<List<List<int>>> diskSets = new List<List<List<int>>>();
  /// <summary>
  /// Number of extra random color entries added to the color pool, so the target stack can repeat
  /// colors.
  /// </summary>
  private int duplicateColors = 6;
  /// <summary>
  /// Shuffled color pool; its first currDisksPerSet entries become the target stack's colors.
  /// </summary>
  private List<int> colorsPoolInt = new List<int>(5);
  private List<int> widthsInt = new List<int>(5);
  /// <summary>
  /// The rest of the shuffled pool after the target colors; replacement colors for altered disks
  /// are drawn from it.
  /// </summary>
  private List<int> otherColorsPool = new List<int>(5);
  #endregion
  #region Debug counters
  private int iterationsMainStackWidth;
  private int iterationsOtherStackWidth;
  private int iterationsOtherStack;
  private int visibleDisksTargetStack;
  private int visibleDisksTotal;
  private float avgVisibleDisksPerStack;
  private int alteredWidths;
  private int alteredColors;
  #endregion
  #region MiniGame overrides
  public TopViewGame(IDifficultyConfig _difficultyConfig, PlaySessionMode _sessionMode, IGameCoreVarProvider _varProvider, InsaneActivationPolicyType _insanePolicy) :
    base(_difficultyConfig, _sessionMode, _varProvider, _insanePolicy) { }
  public override string GameID { get { return "TopView"; } }
  protected override void DoInitializeGame() {
    diskSetsRange = Vars.i.GetRange("TopView_disk_sets");
    disksPerSetRange = Vars.i.GetRange("TopView_disks_per_set");
    AVAILABLE_DISK_COLORS = Vars.i.GetInt("TopView_available_colors");
    AVAILABLE_DISK_SIZES = Vars.i.GetInt("TopView_available_disk_sizes");
    MIN_DISK_PROFILE_WIDTH = 0;
    // Widths therefore range from 0 to AVAILABLE_DISK_SIZES - 1.
    MAX_DISK_PROFILE_WIDTH = AVAILABLE_DISK_SIZES - 1;
    MIN_DISK_WIDTH_DIFF = 1;
    MAX_HIDDEN_DISKS_PER_STACK = Vars.i.GetInt("TopView_max_hidden_disks_per_stack");
    giveUpAfterTries = Vars.i.GetInt("TopView_give_up_after_wrong_stack_randomization_conflicts");

    colorsPoolInt = new List<int>(AVAILABLE_DISK_COLORS);
    widthsInt = new List<int>((int)disksPerSetRange.max);
    otherColorsPool = new List<int>(AVAILABLE_DISK_COLORS - (int)disksPerSetRange.min);
  }

  protected override void setDifficulty() {
    // Normal rounds take each parameter from level progress.
    if (!GetStats().InsaneRound) {
      currDiskSets = (int)getLvlProgressParam(diskSetsRange);
      currDisksPerSet = (int)getLvlProgressParam(disksPerSetRange);

      CHANCE_TO_ALTER_COLOR = (int)getLvlProgressParam(Vars.i.GetRange("TopView_chance_to_differentiate_color_over_width"));
      CHANCE_BIGGER_OVER_SMALLER = (int)getLvlProgressParam(Vars.i.GetRange("TopView_chance_for_bigger_over_smaller"));
      CHANGING_WIDTH_MIN_DIFF = (int)getLvlProgressParam(Vars.i.GetRange("TopView_alter_width_min_diff"));
      duplicateColors = (int)getLvlProgressParam(Vars.i.GetRange("TopView_duplicate_colors"));
    }
    else {
      // Insane rounds interpolate each parameter's insane range with its own independent random
      // value from 0–99, so the parameters vary separately from one another.
      Range insaneStacksRange = Vars.i.GetRange("TopView_insane_disk_sets");
      Range insaneStackRange = Vars.i.GetRange("TopView_insane_disks_per_set");
      Range insaneColorChance = Vars.i.GetRange("TopView_insanechance_to_differentiate_color_over_width");
      Range insaneWidthChance = Vars.i.GetRange("TopView_insane_chance_for_bigger_over_smaller");
      Range insaneChangeMin = Vars.i.GetRange("TopView_insane_alter_width_min_diff");
      Range insaneDuplicateColors = Vars.i.GetRange("TopView_insane_duplicate_colors");
      currDiskSets = (int)insaneStacksRange.InterpolateRange(0f, 99f, UnityEngine.Random.Range(0, 100));
      currDisksPerSet = (int)insaneStackRange.InterpolateRange(0f, 99f, UnityEngine.Random.Range(0, 100));
      CHANCE_TO_ALTER_COLOR = (int)insaneColorChance.InterpolateRange(0f, 99f, UnityEngine.Random.Range(0, 100));
      CHANCE_BIGGER_OVER_SMALLER = (int)insaneWidthChance.InterpolateRange(0f, 99f, UnityEngine.Random.Range(0, 100));
      CHANGING_WIDTH_MIN_DIFF = (int)insaneChangeMin.InterpolateRange(0f, 99f, UnityEngine.Random.Range(0, 100));
      duplicateColors = (int)insaneDuplicateColors.InterpolateRange(0f, 99f, UnityEngine.Random.Range(0, 100));
    }
  }

  protected override void ResetLevelParams() {
    setDifficulty();
    GenerateLevel();

    newLevelIsReady = true;
  }
  #endregion

  #region Game logic methods
  /// <summary>
  /// Loops with no upper bound until a set of stacks validates. When the inner retries run out, the
  /// target stack itself is rebuilt.
  /// </summary>
  private void GenerateLevel() {
    iterationsMainStackWidth = iterationsOtherStackWidth = iterationsOtherStack = 0;
    while (true) {
      CreateTargetStack();
      int stackCreationsTried = 0;
      bool success = false;
      while (true) {
        // The correct stack's position is re-drawn on every retry, along with the other stacks.
        correctStackIndex = UnityEngine.Random.Range(0, currDiskSets);
        CreateOtherStacks();
        if (ValidateStacks()) {
          success = true;
          break;
        }
        stackCreationsTried++;
        // Gives up once the failure count exceeds the configured value. For example, with a value
        // of 3, the fourth failure leaves this loop and the outer loop builds a new target stack.
        if (stackCreationsTried > Vars.i.GetInt("TopView_give_up_after_wrong_stack_randomization_conflicts")) {
          break;
        }
      }
      if (success) {
        break;
      }
    }
    calculateDifficulty();

    newLevelIsReady = true;
  }

  /// <summary>
  /// Builds the target stack's widths, bottom to top, and splits the shuffled color pool into
  /// target colors and spare colors.
  /// </summary>
  private bool CreateTargetStack() {
    colorsPoolInt.Clear();
    widthsInt.Clear();
    otherColorsPool.Clear();
    int[] colorPoolSource = new int[AVAILABLE_DISK_COLORS + duplicateColors]; // We want no duplicate colors at first, and then we want a few duplicates...
    int[] stackArray = new int[currDisksPerSet];
    // The bottom disk always has the widest profile.
    stackArray[0] = MAX_DISK_PROFILE_WIDTH;
    for (int c = 0; c < AVAILABLE_DISK_COLORS; c++) {
      colorPoolSource[c] = c;
    }
    for (int d = 0; d < duplicateColors; d++) {
      colorPoolSource[AVAILABLE_DISK_COLORS + d] = UnityEngine.Random.Range(0, AVAILABLE_DISK_COLORS);
    }
    int attempts = 0;
    // Each attempt draws widths for disks 1 and up. It accepts the stack once few enough disks are
    // hidden. After 200 attempts the last drawn stack is kept anyway.
    while (attempts++ < 200) {
      int attemptsColumn = 0;
      int width = 1;
      for (int i = 1; i < currDisksPerSet; i++) {
        while (attemptsColumn++ < 200) {
          iterationsMainStackWidth++;
          int randomPercent = UnityEngine.Random.Range(0, 100); // We take a random value between 0-100
          float minValue = 0;
          // By default a disk is at least MIN_DISK_WIDTH_DIFF narrower than the one below it.
          float maxValue = stackArray[i - 1] - MIN_DISK_WIDTH_DIFF;

          // With CHANCE_BIGGER_OVER_SMALLER percent the ceiling rises to the maximum width, so the
          // disk may be as wide as or wider than the one below it and hide it from above.
          bool reachedEnd = UnityEngine.Random.Range(0, 100) < CHANCE_BIGGER_OVER_SMALLER;
          if (reachedEnd) {
            maxValue = MAX_DISK_PROFILE_WIDTH;
          }
          float resultValue = Interpolation.Interpolate(minValue, maxValue, 100, randomPercent, Interpolation.type.SineOut);
          width = Mathf.RoundToInt(resultValue);
          // A negative result arises when the disk below has width 0 and the ceiling is -1. Such a
          // draw is retried.
          if (width < 0) {
            continue;
          }

          break;
        }
        stackArray[i] = width;
      }
      int prevWidth = -1;
      int uniqueWidths = 0;
      // Scans from the top disk downward. A disk is visible from above only if it is wider than
      // every disk above it. For example, widths [5,3,4,1] give 1, 4 and 5 as visible and 3 as
      // hidden.
      for (int j = currDisksPerSet - 1; j >= 0; j--) {
        width = stackArray[j];
        if (width > prevWidth) {
          prevWidth = width;
          uniqueWidths++;
        }
      }
      if (uniqueWidths >= currDisksPerSet - MAX_HIDDEN_DISKS_PER_STACK) {
        break;
      }
    }
    // The pool holds every color once plus duplicateColors random repeats. After shuffling, the
    // target may contain repeated colors, and the spare pool may contain colors that also appear
    // in the target.
    AppCommon.ShuffleIntArray(colorPoolSource);
    for (int c = 0; c < AVAILABLE_DISK_COLORS + duplicateColors; c++) {
      colorsPoolInt.Add(colorPoolSource[c]);
    }
    for (int w = 0; w < currDisksPerSet; w++) {
      widthsInt.Add(stackArray[w]);
    }
    for (int o = 0; o < AVAILABLE_DISK_COLORS + duplicateColors - currDisksPerSet; o++) {
      otherColorsPool.Add(colorsPoolInt[o + currDisksPerSet]);
    }
    return true;
  }

  /// <summary>
  /// Copies the target into every stack. Each stack except the correct one gets exactly one disk
  /// altered, either in width or in color.
  /// </summary>
  private bool CreateOtherStacks() {
    diskSets = new List<List<List<int>>>(currDiskSets);
    for (int s = 0; s < currDiskSets; s++) {
      List<List<int>> tmpSet = new List<List<int>>(2);
      diskSets.Add(tmpSet);
      List<int> widths = new List<int>();
      List<int> colors = new List<int>();
      tmpSet.Add(widths);
      tmpSet.Add(colors);
      bool addedChange = false;
      // The single disk position to alter in this stack.
      int changingStackIndex = UnityEngine.Random.Range(0, currDisksPerSet);
      for (int w = 0; w < currDisksPerSet; w++) {
        iterationsOtherStack++;
        int width = widthsInt[w];
        int color = colorsPoolInt[w];
        while (true) {
          if (s == correctStackIndex || w != changingStackIndex) {
            break; // The target stack stays unchanged; on other stacks we only change the index that was preselected...
          }
          int forColor = UnityEngine.Random.Range(0, 100);
          // A roll above CHANCE_TO_ALTER_COLOR tries a width change, and any other roll changes
          // the color. With 30, for example, rolls 31–99 alter the width. The bottom disk (w == 0)
          // only ever changes color.
          if (forColor > CHANCE_TO_ALTER_COLOR && w != 0) { // Otherwise we alter a width instead of a color
            while (true) {
              iterationsOtherStackWidth++;
              int newWidth;
              int randomPercent = UnityEngine.Random.Range(0, 100);
              // A random width is drawn uniformly across the full range. It is rejected until it
              // differs from the original by at least the minimum difference computed for the
              // current level.
              newWidth = (int)Interpolation.Interpolate(MIN_DISK_PROFILE_WIDTH, MAX_DISK_PROFILE_WIDTH, 100, randomPercent, Interpolation.type.Linear);
              Range Range_alter_width_min_diff = Vars.i.GetRange("TopView_alter_width_min_diff");
              // This local variable shadows the field of the same name. Its value comes from the
              // player's level rather than from the value chosen in setDifficulty.
              int CHANGING_WIDTH_MIN_DIFF = Mathf.RoundToInt(Range_alter_width_min_diff.InterpolateRange(TotalLevelsToReachMaxDifficulty, GetStats().Level));
              if (Mathf.Abs(newWidth - width) < CHANGING_WIDTH_MIN_DIFF) {
                continue;
              }
              else {
                width = newWidth;
                addedChange = true;
                break;
              }
            }
          }
          // Reached when no width change was made. A replacement color may equal the original, and
          // ValidateStacks rejects any stack that ends up indistinguishable from another.
          if (!addedChange) {
            int randomIndex = UnityEngine.Random.Range(0, AVAILABLE_DISK_COLORS + duplicateColors - currDisksPerSet);
            color = otherColorsPool[randomIndex];
            addedChange = true;
          }
          if (addedChange) {
            break;
          }
        }
        widths.Add(width);
        colors.Add(color);
      }
    }
    return true;
  }

  /// <summary>
  /// Checks every stack and rejects the whole set if any stack breaks a rule. It also fills the
  /// counters that calculateDifficulty reads.
  /// </summary>
  private bool ValidateStacks() {
    visibleDisksTargetStack = 0;
    visibleDisksTotal = 0;
    alteredWidths = 0;
    alteredColors = 0;
    bool valid = true;
    // A text signature per stack, built from its visible disks only (top to bottom), so two stacks
    // that look the same from above get equal signatures.
    List<string> setIDs = new List<string>();
    for (int s = 0; s < currDiskSets; s++) {
      setIDs.Add(string.Empty);
      List<List<int>> diskSet = diskSets[s];
      List<int> widths = diskSet[0];
      List<int> colors = diskSet[1];
      List<List<int>> mainSet = diskSets[correctStackIndex];
      List<int> mainWidths = mainSet[0];
      List<int> mainColors = mainSet[1];
      int prevWidth = -1;
      int visibleDisks = 0;
      bool[] uniqueColors = new bool[AVAILABLE_DISK_COLORS > currDisksPerSet ? AVAILABLE_DISK_COLORS : currDisksPerSet];
      // Despite its name, this stays true only while no two visible disks share a color, and a
      // repeated color makes the stack invalid.
      bool setHasDuplicateColour = true;
      for (int c = 0; c < AVAILABLE_DISK_COLORS; c++) {
        uniqueColors[c] = false;
      }
      for (int i = currDisksPerSet - 1; i >= 0; i--) {
        int width = widths[i];
        int color = colors[i];
        if (width > prevWidth) {
          prevWidth = width;
          setIDs[s] += "[w:" + width + "c:" + color + "]";
          visibleDisks++;
          if (uniqueColors[color]) {
            setHasDuplicateColour = false;
          }
          uniqueColors[color] = true;
        }
        // Counts, across all stacks, the disk positions whose width or color differs from the
        // correct stack.
        if (width != mainWidths[i]) {
          alteredWidths++;
        }
        if (color != mainColors[i]) {
          alteredColors++;
        }
        // Let's check for out of range values...
        if (width < 0 || width > MAX_DISK_PROFILE_WIDTH) {
          valid = false;
        }
        if (color < 0 || color > AVAILABLE_DISK_COLORS) {
          valid = false;
        }
      }
      if (!setHasDuplicateColour) {
        valid = false;
      }
      // Each stack, not only the target, must show at least currDisksPerSet -
      // MAX_HIDDEN_DISKS_PER_STACK disks.
      if (visibleDisks < currDisksPerSet - MAX_HIDDEN_DISKS_PER_STACK) {
        valid = false;
      }
      visibleDisksTotal += visibleDisks;
      if (s == correctStackIndex) {
        visibleDisksTargetStack = visibleDisks;
      }
    }
    // Any two stacks with identical visible signatures make the set invalid, because the correct
    // stack must be distinguishable from above.
    for (int i = 0; i < currDiskSets; i++) {
      for (int x = i + 1; x < currDiskSets; x++) {
        string id1 = setIDs[i];
        string id2 = setIDs[x];
        if (id1.Equals(id2)) {
          valid = false;
          break;
        }
      }
    }
    return valid;
  }

  /// <summary>
  /// Sums five terms into levelDifficulty, each interpolated into its own band: stack count
  /// (0.1–0.3), disks per stack (0.05–0.2), visible disks on the target and on average (0–0.1 plus
  /// 0–0.15), altered widths (0–0.25) and altered colors (0–0.15).
  /// </summary>
  public override void calculateDifficulty() {
    // For example, 12 visible disks across 4 stacks give 3.0.
    avgVisibleDisksPerStack = visibleDisksTotal / (float)currDiskSets;
    float difficultyFromSets;
    float difficultyFromDisks;
    float difficultyFromVisibleDisses;
    float difficultyFromWidths;
    float difficultyFromColors;
    // The stack and disk counts at level 0 and at the maximum-difficulty level set the span
    // against which the current counts are placed.
    float minStacks = getLvlProgressParam(diskSetsRange, 0);
    float maxStacks = getLvlProgressParam(diskSetsRange, TotalLevelsToReachMaxDifficulty);
    float minRows = getLvlProgressParam(disksPerSetRange, 0);
    float maxRows = getLvlProgressParam(disksPerSetRange, TotalLevelsToReachMaxDifficulty);
    difficultyFromSets = Interpolation.Interpolate(0.1f, 0.3f, minStacks, maxStacks, currDiskSets, Interpolation.type.SineIn);
    difficultyFromDisks = Interpolation.Interpolate(0.05f, 0.2f, minRows, maxRows, currDisksPerSet, Interpolation.type.SineIn);
    difficultyFromVisibleDisses = Interpolation.Interpolate(0, 0.1f, currDisksPerSet, visibleDisksTargetStack, Interpolation.type.Linear) + Interpolation.Interpolate(0, 0.15f, currDisksPerSet, avgVisibleDisksPerStack, Interpolation.type.Linear);
    difficultyFromWidths = Interpolation.Interpolate(0, 0.25f, maxStacks - 1, alteredWidths, Interpolation.type.Linear);
    difficultyFromColors = Interpolation.Interpolate(0, 0.15f, maxStacks - 1, alteredColors, Interpolation.type.Linear);
    scoreDifficultyParams.levelDifficulty = 0;
    scoreDifficultyParams.levelDifficulty += difficultyFromSets;
    scoreDifficultyParams.levelDifficulty += difficultyFromDisks;
    scoreDifficultyParams.levelDifficulty += difficultyFromVisibleDisses;
    scoreDifficultyParams.levelDifficulty += difficultyFromWidths;
    scoreDifficultyParams.levelDifficulty += difficultyFromColors;
    checkAdjustDifficultyForInsaneRound();
  }

  protected override LevelParams GetCurrentLevelParamsCustom() {
    LevelParams p = new TopViewLevelParams() {
      diskSets = diskSets,
      correctInd = correctStackIndex
    };
    return p;
  }

  /// <summary>
  /// One choice per stack.
  /// </summary>
  public override int MultipleChoiceFactor {
    get {
      return currDiskSets;
    }
  }

  /// <summary>
  /// The index is the touched stack's position in diskSets. Both outcomes run the base scoring
  /// first and then send the scene a DelayedTouch event that carries the result and the index.
  /// </summary>
  public void ManageTouchAt(int index) {
    if (index == correctStackIndex) {
      ManageCorrectTouchAt(index);
    }
    else {
      ManageWrongTouchAt(index);
    }
  }

  private void ManageCorrectTouchAt(int index) {
    ManageCorrectTouch();
    Dictionary<string, object> eventObject = new Dictionary<string, object>(2) {
      { GameScene.kGameScene_Touch_outcome, true },
      { GameScene.kGameScene_TouchedObjIndex, index }
    };
    DispatchEvent(new DelayedTouch(eventObject));
  }

  private void ManageWrongTouchAt(int index) {
    ManageWrongTouch();

    Dictionary<string, object> eventObject = new Dictionary<string, object>(2) {
      { GameScene.kGameScene_Touch_outcome, false },
      { GameScene.kGameScene_TouchedObjIndex, index }
    };
    DispatchEvent(new DelayedTouch(eventObject));
  }
  #endregion
}
