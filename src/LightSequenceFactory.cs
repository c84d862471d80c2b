using System.Collections.Generic;
using System.Linq;
using ValleRia.Actions;

/// <summary>
/// Script that serves as a Factory for some sequences. Methods annotated as "Plain" return a light sequence
/// that can cast an event to signal its ending. Methods with "Loop" in their names are infinite.
/// </summary>
public static class LightSequenceFactory {

    /// <summary>
    /// Runs the first sequence on the even lights and the second one on the odd lights.
    /// </summary>
    /// <returns>The decorating sequence.</returns>
    /// <param name="_first">First sequence to run - applies to the lights the method 0</param>
    /// <param name="_second">Second sequence to run - applies to the lights the method 1</param>
    public static ILightSequence GetAlternateWrapper(ILightSequence _first, ILightSequence _second) {
        // Selector to take the even lights
        var _selectiveWrapper = new LightSelectorWrapperSequence();
        // Lights at even positions: 0, 2, 4 and so on.
        _selectiveWrapper.AddSequence(_first, (int seqIndex, IList<ILightSprite> allLights) => {
            return allLights.Where((item, index) => { return index % 2 == 0; }).ToList();
        });
        _selectiveWrapper.AddSequence(_second, (int seqIndex, IList<ILightSprite> allLights) => {
            // Lights at odd positions: 1, 3, 5 and so on.
            return allLights.Where((item, index) => { return index % 2 == 1; }).ToList();
        });
        return _selectiveWrapper;
    }

    public static ILightSequence GetSpinButtonSeq() {
        // Each cycle: 0.7 fade in, 0.9 wait, 0.7 fade out, 0.9 wait, 3.2 seconds in all, repeated.
        return new RepeatingLightSequence(new ConcurrentBlinkSequence(0.7f, 0.9f, 0.7f, true));
    }

    public static ILightSequence GetSpinAvailableSeq() {
        // Even lights start off and odd lights start on, so the two halves blink opposite each
        // other.
        return new RepeatingLightSequence( GetAlternateWrapper(
                    new ConcurrentBlinkSequence(0.1f, 0.3f, 0.1f, true),
                    new ConcurrentBlinkSequence(0.1f, 0.3f, 0.1f, false)));
    }

    public static ILightSequence GetWheelSpinningSeq() {
        // First all lights fade out over 0.05 seconds, then a light runs along the row 3 times.
        return new SequencialLightSequence(
                new LazyConcurrentFixedActionSequence(LightActions.GetFadeOutLazyAction(0.05f)),
                new RepeatingLightSequence(new SequencialBlinkSequence(0.04f), 3));
    }

    public static ILightSequence GetPrizeCollectedSeq() {
        // Three blinks of 1.4 seconds each (0.1+0.6+0.1+0.6), then every light fades to 0 over 0.5
        // seconds.
        return new SequencialLightSequence(
                new RepeatingLightSequence(new ConcurrentBlinkSequence(0.1f, 0.6f, 0.1f, true), 3),
                new LazyConcurrentFixedActionSequence(LightActions.GetFadeToLazyAction(0f, 0.5f)));
    }

    public static ILightSequence GetGrandPrizeCollectedSeq() {
        // Runs the light forward and back for 4 cycles, then fades every light fully in over 0.5
        // seconds.
        return new SequencialLightSequence(
                new RoundRobinWrapperSequence(new SequencialBlinkSequence(0.04f), 4, true),
                new LazyConcurrentFixedActionSequence(LightActions.GetFadeInLazyAction(0.5f)));

    }
        

    public static ILightSequence GetGrandPrizeAlternateBlinking2() {
        // Each half blinks 16 times in opposite phase; one blink lasts 0.66 seconds
        // (0.03+0.3+0.03+0.3).
        return GetAlternateWrapper(
                new RepeatingLightSequence(new ConcurrentBlinkSequence(0.03f, 0.3f, 0.03f, true), 16),
                new RepeatingLightSequence(new ConcurrentBlinkSequence(0.03f, 0.3f, 0.03f, false), 16));
    }
}
