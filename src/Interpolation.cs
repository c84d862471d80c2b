/*
 * Computes eased values between two floats: a type value picks a curve, and Interpolate maps where
 * amount lies between minRange and maxRange onto that curve, giving from at the start and to at
 * the end up to float rounding. Each type number is a family base plus an ease offset, so Parse
 * can build one from "Family.Ease" text by adding the two parts. The shorter Interpolate overload
 * fixes minRange at 0. Amounts outside the range are not clamped, so the curves extrapolate.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Logger = ValleRia.Logging.Logger;

public static class Interpolation
{
	/// <summary>
	/// Each member's number is its typeOnly base plus its ease offset, e.g. SineOut = 10 + 2 = 12
	/// and QuadInOut = 130 + 3 = 133; bases lie at least 10 apart and offsets stop at 4, so
	/// different families never collide.
	/// </summary>
	public enum type {
        Linear  = 0,
        SineOut  = (int)typeOnly.Sine   + (int)ease.Out,
        SineIn   = (int)typeOnly.Sine   + (int)ease.In,
        SineInOut = (int)typeOnly.Sine  + (int)ease.InOut,
        SineOutIn = (int)typeOnly.Sine  + (int)ease.OutIn,
        QuintIn  = (int)typeOnly.Quint  + (int)ease.In,
        QuintOut = (int)typeOnly.Quint  + (int)ease.Out,
        QuintInOut = (int)typeOnly.Quint + (int)ease.InOut,
        ExpoIn = (int)typeOnly.Expo     + (int)ease.In,
        ExpoOut = (int)typeOnly.Expo    + (int)ease.Out,
        CubicIn  = (int)typeOnly.Cubic  + (int)ease.In,
        CubicOut  = (int)typeOnly.Cubic + (int)ease.Out,
        CubicInOut  = (int)typeOnly.Cubic + (int)ease.InOut,
        CubicOutIn = (int)typeOnly.Cubic + (int)ease.OutIn,
        QuartIn  = (int)typeOnly.Quart  + (int)ease.In,
        BackIn  = (int)typeOnly.Back    + (int)ease.In,
        BackOut  = (int)typeOnly.Back   + (int)ease.Out,
        /// <summary>
        /// These two take the opposite ease offsets to their names, so Parse swaps the built numbers
        /// for Elastic to map to the matching names.
        /// </summary>
        ElasticIn = (int)typeOnly.Elastic + (int)ease.Out,
        ElasticOut = (int)typeOnly.Elastic + (int)ease.In,
        BounceOut  = (int)typeOnly.Bounce + (int)ease.Out,
        BounceIn  = (int)typeOnly.Bounce  + (int)ease.In,
        QuadOut  = (int)typeOnly.Quad     + (int)ease.Out,
        QuadIn  = (int)typeOnly.Quad      + (int)ease.In,
        QuadInOut  = (int)typeOnly.Quad + (int)ease.InOut,
        QuadOutIn = (int)typeOnly.Quad + (int)ease.OutIn
    };

    /// <summary>
    /// Family bases used only for their numbers, by the initialisers of type and by Parse.
    /// </summary>
    private enum typeOnly {
        Linear,
        Sine=10,
        Quint=30,
        Expo=50,
        Cubic=70,
        Quart=90,
        Back=100,
        Elastic=110,
        Bounce=120,
        Quad=130
    };
    /// <summary>
    /// Ease offsets in declaration order: None 0, In 1, Out 2, InOut 3, OutIn 4.
    /// </summary>
    private enum ease { None, In, Out, InOut, OutIn};

	/// <summary>
	/// After rebasing, each case works with the position t = amount / maxRange and returns from
	/// plus the change scaled by the curve at t.
	/// </summary>
	public static float Interpolate(float from, float to, float minRange, float maxRange, float amount, type t)
    {
        // An empty range would divide by zero in every curve, so the call is redone over 0..100 at
        // 50, which yields the curve's halfway value, and the substitution is logged.
        if(minRange == maxRange)
        {
            float potentiallyCorrectValue = Interpolate(from, to, 0f, 100f, 50f, t);
            Logger.Error(String.Format("Invalid params sent to Interpolate(): to(={0}) * amount(={1}) / maxRange(={2}) + from(={3}) would result to either NaN or +/-Infinity. Will use Interpolate({4}, {5}, 0, 100, 50, {6}) instead, which results to {7}", to, amount, maxRange, from, from, to, t, potentiallyCorrectValue));
            return potentiallyCorrectValue;
        }

        // From here amount and maxRange are measured from minRange and to holds the change, not
        // the target; e.g. from 10, to 30, range 2..6, amount 3 become amount 1, maxRange 4, to
        // 20, so Linear returns 20 * 1 / 4 + 10 = 15.
        amount -= minRange;
        maxRange -= minRange;
        to -= from;

		switch (t)
		{
            case type.Linear: 
                return to * amount / maxRange + from;
            case type.SineOut:
                return to * (float)Mathf.Sin(amount / maxRange * ((float)Mathf.PI / 2f)) + from; 
            case type.SineIn:
                return -to * (float)Mathf.Cos(amount / maxRange * ((float)Mathf.PI / 2f)) + to + from;
            case type.SineInOut:
                return (-to / 2f) * ((float)Mathf.Cos(Mathf.PI * (amount / maxRange)) - 1f) + from;
            // InOut and OutIn cases rescale amount to 0..2 so that 1 marks the middle; the first
            // branch covers the first half and the second shifts amount into its own half before
            // evaluating.
            case type.SineOutIn:
                if ((amount = amount / (maxRange / 2f)) < 1f) return (float)(to / 2f * Mathf.Sin(Mathf.PI * amount / 2f)) + from;
                return (-to / 2f * ((float)Mathf.Cos(Mathf.PI * (--amount) / 2f) - 2f)) + from;
            case type.QuintIn:
                return to * (amount /= maxRange) * amount * amount * amount * amount + from;
            case type.QuintOut:
                return to * ((amount = amount / maxRange - 1f) * amount * amount * amount * amount + 1f) + from;
            case type.QuintInOut:
                if ((amount = amount / (maxRange / 2f)) < 1f) return (float)(to / 2f * amount * amount * amount * amount * amount) + from;
                return (float)((to / 2f * ((amount -= 2f) * amount * amount * amount * amount + 2f)) + from);
            // The guard returns exactly from at the start, since 2^(10 * (0 - 1)) = 2^-10 is about
            // 0.001 and would leave a small offset.
            case type.ExpoIn:
                return (amount == 0f) ? from : to * (Mathf.Pow(2f, 10f * (amount / maxRange - 1f))) + from;
            // Likewise 1 - 2^-10 never reaches 1, so the end returns exactly from + to.
            case type.ExpoOut:
                return (amount == maxRange) ? from + to : to * ((float)(-Mathf.Pow(2f, -10f * amount / maxRange) + 1f)) + from;
            case type.CubicIn:
                return to * (amount /= maxRange) * amount * amount + from;
            case type.CubicOut:
                return to * ((amount = amount / maxRange - 1f) * amount * amount + 1f) + from;
            case type.CubicInOut:
                if ((amount = amount / (maxRange / 2f)) < 1f) return (float)(to / 2f * amount * amount * amount) + from;
                return (float)((to / 2f * ((amount -= 2f) * amount * amount + 2f)) + from);
            // 4t^3 - 6t^2 + 3t rises, flattens at the middle and rises again: t = 0, 0.5 and 1
            // give 0, 0.5 and 1, and its slope at 0.5 is 3 - 6 + 3 = 0.
            case type.CubicOutIn:
            {
                amount = amount / maxRange;
                float ampow2 = amount * amount;
                return from + to * (4 * ampow2 * amount + -6 * ampow2 + 3 * amount );
            }
            // 2.70158 is 1.70158 + 1, so t^2 * ((s + 1)t - s) with s = 1.70158 reaches 1 at t = 1
            // but first dips below from, e.g. t = 0.5 gives about -0.088 of the change.
            case type.BackIn:
                return to * (amount /= maxRange) * amount * (2.70158f * amount - 1.70158f) + from;
            // The mirror of BackIn: it overshoots to before settling, e.g. t = 0.5 gives about
            // 1.088 of the change.
            case type.BackOut:
                return to * ((amount = amount / maxRange - 1f) * amount * (2.70158f * amount + 1.70158f) + 1f) + from;
            // amount 0 is tested before normalising and t = 1 after it, so both ends return exact
            // endpoints; p = 0.3 * maxRange is the oscillation period in amount units and s = p /
            // 4 shifts the phase.
            case type.ElasticIn:
            {
                if (amount == 0f) return from; if ((amount /= maxRange) == 1f) return from + to;
                float p = maxRange * 0.3f;
                float s = p / 4f;
                return -(to * Mathf.Pow(2f, 10f * (amount -= 1f)) * (float)Mathf.Sin((amount * maxRange - s) * (2 * Mathf.PI) / p)) + from;
            }
            case type.ElasticOut:
            {
                if (amount == 0f) return from; if ((amount /= maxRange) == 1f) return from + to;
                float p = maxRange * 0.3f;
                float s = p / 4f;
                return to * Mathf.Pow(2f, -10f * amount) * (float)Mathf.Sin((amount * maxRange - s) * (2 * Mathf.PI) / p) + to + from;
            }
            // The breakpoints 1/2.75, 2/2.75 and 2.5/2.75 split four parabola pieces; each later
            // piece is centred on its own bounce and lifted to .75, .9375 or .984375, so t = 1
            // gives 7.5625 * (0.125 / 2.75)^2 + .984375 = 1.
            case type.BounceOut:
                if ((amount /= maxRange) < (1f / 2.75f))
                    return to * (7.5625f * amount * amount) + from;
                else if (amount < (2f / 2.75f))
                    return to * (7.5625f * (amount -= (1.5f / 2.75f)) * amount + .75f) + from;
                else if (amount < (2.5f / 2.75f))
                    return to * (7.5625f * (amount -= (2.25f / 2.75f)) * amount + .9375f) + from;
                else
                    return to * (7.5625f * (amount -= (2.625f / 2.75f)) * amount + .984375f) + from;
            // BounceOut run backwards: it evaluates BounceOut at the mirrored position maxRange -
            // amount over the rebased range and subtracts that from the change; that maxRange is
            // nonzero, so the recursive call never takes the empty-range branch.
            case type.BounceIn:
                return to - Interpolate(0f, to, 0f, maxRange, maxRange - amount, type.BounceOut) + from;
            case type.QuartIn:
                return to * (amount /= maxRange) * amount * amount * amount + from;
            case type.QuadIn:
                return to * (amount /= maxRange) * amount + from;
            case type.QuadOut:
                // This is t(2 - t), so t = 0.5 gives 0.75 of the change.
                return -to * (amount /= maxRange) * (amount - 2f) + from;
            case type.QuadInOut:
                if ((amount = amount / (maxRange / 2f)) < 1f) return to / 2f * amount * amount + from;
                return -to / 2f * (((amount -= 1f) * (amount - 2f)) - 1f) + from;
            // At the midpoint, amount = 1, the second branch gives to / 2, the same value the
            // first branch approaches.
            case type.QuadOutIn:
                if ((amount = amount / (maxRange / 2f)) < 1f) return -to / 2f * ((amount -= 1f) * amount - 1f) + from;
                return to / 2f * ((amount -= 1f) * amount + 1f) + from;
            default:
                // Type values with no case, such as parsed ones absent from the list, fall back to
                // linear so the value stays in the range.
                return to * amount / maxRange + from;
		}
	}
	
	/// <summary>
	/// Shorthand for a range starting at 0, so amount runs from 0 to maxRange.
	/// </summary>
	public static float Interpolate(float from, float to, float maxRange, float amount, type t)
    {
        float minRange = 0f;
        return Interpolate(from, to, minRange, maxRange, amount, t);
    }
	
	/// <summary>
	/// Reads "Family.Ease" text such as "Cubic.EaseInOut" by summing base and offset, 70 + 3 = 73 =
	/// CubicInOut; text without exactly one dot, or with the family "Linear", gives Linear.
	/// </summary>
	public static type Parse(string txt)
    {
		string[] split = txt.Split('.');
		int i = 0;
		if(split.Length == 2)
        {
			// Family names are matched case-insensitively; unknown ones parse as family 0.
			switch(split[0].ToUpper().Trim())
            {
				case "LINEAR":
					return type.Linear;
				case "SINE":
					i = (int)typeOnly.Sine;
					break;
				case "QUINT":
					i = (int)typeOnly.Quint;
					break;
				case "EXPO":
					i = (int)typeOnly.Expo;
					break;
				case "CUBIC":
					i = (int)typeOnly.Cubic;
					break;
				case "QUART":
					i = (int)typeOnly.Quart;
					break;
				case "BACK":
					i = (int)typeOnly.Back;
					break;
				case "ELASTIC":
					i = (int)typeOnly.Elastic;
					break;
				case "BOUNCE":
					i = (int)typeOnly.Bounce;
					break;
				case "QUAD":
					i = (int)typeOnly.Quad;
					break;
			}
			// Ease names are also matched case-insensitively; an unknown ease adds nothing, so
			// "Sine.Foo" gives 10, which no member has.
			switch(split[1].ToUpper().Trim())
            {
                case "EASENONE":
                    break;
                case "EASEIN":
                    i++;
                    break;
                case "EASEOUT":
                    i += 2;
                    break;
                case "EASEINOUT":
                    i += 3;
                    break;
                // For Elastic, "Elastic.EaseIn" sums to 110 + 1 = 111, the number of ElasticOut,
                // and the swap below turns it into 112, ElasticIn.
                case "EASEOUTIN":
                    i += 4;
                    break;
            }
			// Elastic members carry swapped ease offsets, so the sum is swapped to match the names.
			if(i == (int)type.ElasticOut) i = (int)type.ElasticIn;
			else if(i == (int)type.ElasticIn) i = (int)type.ElasticOut;
		}
		// The cast does not validate, so sums with no named member reach Interpolate's default and
		// fall back to linear.
		return (type)i;
	}



    static Dictionary<string, int> animationTypeTranslator;
}
