/*
 * Supplies a fixed, hard-coded list of sixteen minigame infos, independent of any metrics
 * provider. Each read builds a new list containing new info objects.
 */
using System.Collections.Generic;
using Brimenex.Core;

namespace ZENLALIA.Content.Personalization
{
    public class MockMinigameCurrentInfoFactory : IMinigameCurrentInfoFactory
    {
        public MockMinigameCurrentInfoFactory()
        {}

        public IEnumerable<MiniGameCurrentInfo> AllMinigameInfo
        {
            get
            {
                // Columns follow the constructor order: game ID, category skill index, desire
                // ratio and last-played offset. The desire ratios stay within 0 to 1, with LabelIt
                // at 1.00, which is the same shape the Lum-based factory produces by dividing by
                // the most-played count. The offsets in this table are all between -1 and -3.
                return new List<MiniGameCurrentInfo> {
                    new MiniGameCurrentInfo( "Anagram",                 0.30f, 0.20f, -2),
                    new MiniGameCurrentInfo( "ChaseTheNumbers",         0.20f, 0.02f, -1),
                    new MiniGameCurrentInfo( "Directions",              0.05f, 0.00f, -3),
                    new MiniGameCurrentInfo( "LabelIt",                 0.30f, 1.00f, -1),
                    new MiniGameCurrentInfo( "LogicTiles",              0.12f, 0.24f, -1),
                    new MiniGameCurrentInfo( "MissingTiles",            0.12f, 0.39f, -3),
                    new MiniGameCurrentInfo( "ScrambledWords",          0.30f, 0.22f, -1),
                    new MiniGameCurrentInfo( "ScrollingSilhouettes",    0.05f, 0.18f, -2),
                    new MiniGameCurrentInfo( "Sculpt",                  0.20f, 0.48f, -1),
                    new MiniGameCurrentInfo( "SizeMatters",             0.05f, 0.28f, -3),
                    new MiniGameCurrentInfo( "Solo",                    0.05f, 0.05f, -3),
                    new MiniGameCurrentInfo( "SpeedMatch",              0.30f, 0.10f, -2),
                    new MiniGameCurrentInfo( "TopView",                 0.12f, 0.10f, -1),
                    new MiniGameCurrentInfo( "WhatHasChanged",          0.20f, 0.34f, -2),
                    new MiniGameCurrentInfo( "WheelOfColors",           0.05f, 0.65f, -1),
                    new MiniGameCurrentInfo( "WordLength",              0.12f, 0.20f, -3),
                };
            }
        }
    }
}
