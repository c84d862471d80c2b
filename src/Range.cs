using UnityEngine;

/// <summary>
/// A min..max span of values (from the vars, e.g. "2,5,Cubic.EaseOut") with the easing used to move
/// through it.
/// </summary>
public class Range
{
	public float min;
	public float max;
	public Interpolation.type interpolation;

	public Range(float _min, float _max) : this(_min, _max, Interpolation.type.Linear)
	{
	}

	public Range(float _min, float _max, Interpolation.type _interpolation)
	{
		min = _min;
		max = _max;
		interpolation = _interpolation;
	}

	/// <summary>
	/// The value at _amount of the way from _minRange to _maxRange; amounts outside stay at the ends.
	/// </summary>
	public float InterpolateRange(float _minRange, float _maxRange, float _amount)
	{
		if (_minRange != _maxRange)
		{
			float low = Mathf.Min(_minRange, _maxRange);
			float high = Mathf.Max(_minRange, _maxRange);
			_amount = Mathf.Clamp(_amount, low, high);
		}
		return Interpolation.Interpolate(min, max, _minRange, _maxRange, _amount, interpolation);
	}

	public float InterpolateRange(float _maxRange, float _amount)
	{
		return InterpolateRange(0f, _maxRange, _amount);
	}

	public float RandomValueFloat()
	{
		return Random.Range(min, max);
	}

	/// <summary>
	/// A whole number from min to max, both included.
	/// </summary>
	public int RandomValueInt()
	{
		return Random.Range(Mathf.RoundToInt(min), Mathf.RoundToInt(max) + 1);
	}

	public override string ToString()
	{
		return string.Format("[Range: {0}..{1} {2}]", min, max, interpolation);
	}
}
