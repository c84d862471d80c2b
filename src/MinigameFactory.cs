/*
 * Maps a minigame key string to a new game model. The difficulty config, session mode, var
 * provider and insane policy are forwarded to every constructor unchanged. The seventeen keys are
 * the same strings that GameMediatorFactory compares GameID against, including the short forms
 * "Anagram" and "Sculpt". A game added in one factory but not the other gets a base mediator or no
 * model.
 */
using ZENLALIA;

public static class MinigameFactory
{
    public static MiniGame CreateGame(string _minigame, IDifficultyConfig _difficultyConfig, PlaySessionMode _playSessionMode, IGameCoreVarProvider _varProvider, InsaneActivationPolicyType _insanePolicy)
    {
        // A switch on string is ordinal and case-sensitive. A null key matches no case and does
        // not throw, so it ends at the null return below.
        switch(_minigame)
        {
            case "Anagram": return new AnagramGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
            case "ChaseTheNumbers": return new ChaseTheNumbersGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
            case "Directions": return new DirectionsGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
            case "LabelIt": return new LabelItGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
            case "LogicTiles": return new LogicTilesGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
            case "MatchingEnds": return new MatchingEndsGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
            case "MissingTiles": return new MissingTilesGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
            case "ScrambledWords": return new ScrambledWordsGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
            case "ScrollingSilhouettes": return new ScrollingSilhouettesGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
            case "Sculpt": return new SculptGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
            case "SizeMatters": return new SizeMattersGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
            case "Solo": return new SoloGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
            case "SpeedMatch": return new SpeedMatchGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
            case "TopView": return new TopViewGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
            case "WhatHasChanged": return new WhatHasChangedGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
            case "WheelOfColors": return new WheelOfColorsGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
            case "WordLength": return new WordLengthGame(_difficultyConfig, _playSessionMode, _varProvider, _insanePolicy);
        }

        // An unrecognised key returns null rather than throwing, so callers must check the result
        // before using it.
        return null;
    }
}
