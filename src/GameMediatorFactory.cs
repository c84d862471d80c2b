/*
 * Chooses the mediator class for a minigame by comparing its GameID with a fixed list of seventeen
 * string keys. The minigame and scene are passed to the chosen constructor unchanged. Any ID not
 * in the list falls back to a plain GameMediator built from the same arguments. Keys do not always
 * match class names: "Anagram" maps to AnagramsMediator and "Sculpt" to SculptAwayMediator.
 */
using ZENLALIA;

public static class GameMediatorFactory
{         
    public static GameMediator Create(MiniGame _minigame, GameScene _scene)
    {
        // Each test uses string ==, which is ordinal and case-sensitive, so "solo" does not match
        // "Solo". A null GameID matches no branch and reaches the fallback. A null _minigame
        // throws NullReferenceException here.
        if (_minigame.GameID == "ChaseTheNumbers")
            return new ChaseTheNumbersMediator(_minigame, _scene);
        else if (_minigame.GameID == "ScrambledWords")
            return new ScrambledWordsMediator(_minigame, _scene);
        else if (_minigame.GameID == "WheelOfColors")
            return new WheelOfColorsMediator(_minigame, _scene);
        else if (_minigame.GameID == "SpeedMatch")
            return new SpeedMatchMediator(_minigame, _scene);
        else if (_minigame.GameID == "ScrollingSilhouettes")
            return new ScrollingSilhouettesMediator(_minigame, _scene);
        else if (_minigame.GameID == "MissingTiles")
            return new MissingTilesMediator(_minigame, _scene);
        else if (_minigame.GameID == "Anagram")
            return new AnagramsMediator(_minigame, _scene);
        else if (_minigame.GameID == "Directions")
            return new DirectionsMediator(_minigame, _scene);
        else if (_minigame.GameID == "TopView")
            return new TopViewMediator(_minigame, _scene);
        else if (_minigame.GameID == "LabelIt")
            return new LabelItMediator(_minigame, _scene);
        else if (_minigame.GameID == "SizeMatters")
            return new SizeMattersMediator(_minigame, _scene);
        else if (_minigame.GameID == "LogicTiles")
            return new LogicTilesMediator(_minigame, _scene);
        else if (_minigame.GameID == "WordLength")
            return new WordLengthMediator(_minigame, _scene);
        else if (_minigame.GameID == "Solo")
            return new SoloMediator(_minigame, _scene);
        else if (_minigame.GameID == "Sculpt")
            return new SculptAwayMediator(_minigame, _scene);
        else if (_minigame.GameID == "WhatHasChanged")
            return new WhatHasChangedMediator(_minigame, _scene);
        else if (_minigame.GameID == "MatchingEnds")
            return new MatchingEndsMediator(_minigame, _scene);

        // Unknown IDs reach this line and get the base mediator instead of an error.
        return new GameMediator(_minigame, _scene);
    }
}
