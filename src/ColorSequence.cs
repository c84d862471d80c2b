using System;
using System.Collections.Generic;
using UnityEngine;
using ZENLALIA.Wrappers;

/// <summary>
/// A ring of colour units read clockwise from the top, as on the colour wheel. A segment is a run
/// of neighbouring units of one colour (the ring closes, so the last unit neighbours the first).
/// Every operation returns a new sequence and leaves this one as it is.
/// </summary>
public class ColorSequence
{
	public const int COLOR_COUNT = 8;

	private ColorType[] m_colors;

	public ColorSequence(ColorType[] _colors)
	{
		m_colors = (ColorType[])_colors.Clone();
	}

	/// <summary>
	/// A ring of _units units in _segments segments of distinct random colours and random widths
	/// (at least one unit each).
	/// </summary>
	public static ColorSequence CreateRandom(int _units, int _segments)
	{
		_segments = Mathf.Clamp(_segments, 1, Mathf.Min(_units, COLOR_COUNT));
		List<ColorType> colors = new List<ColorType>();
		for (int i = 0; i < COLOR_COUNT; i++)
		{
			colors.Add((ColorType)i);
		}
		Shuffle(colors);

		// Cut the ring at _segments - 1 distinct places.
		List<int> cuts = new List<int>();
		for (int i = 1; i < _units; i++)
		{
			cuts.Add(i);
		}
		Shuffle(cuts);
		cuts = cuts.GetRange(0, _segments - 1);
		cuts.Sort();

		ColorType[] units = new ColorType[_units];
		int segment = 0;
		for (int i = 0; i < _units; i++)
		{
			if (segment < cuts.Count && i == cuts[segment])
			{
				segment++;
			}
			units[i] = colors[segment];
		}
		return new ColorSequence(units);
	}

	public ColorType[] Colors
	{
		get { return m_colors; }
	}

	public int Length
	{
		get { return m_colors.Length; }
	}

	public int NumSegments
	{
		get { return GetSegments().Count; }
	}

	/// <summary>
	/// The same ring turned by _units units.
	/// </summary>
	public ColorSequence PhaseDiff(int _units)
	{
		int n = m_colors.Length;
		ColorType[] result = new ColorType[n];
		for (int i = 0; i < n; i++)
		{
			result[i] = m_colors[(((i + _units) % n) + n) % n];
		}
		return new ColorSequence(result);
	}

	/// <summary>
	/// The ring read the other way round.
	/// </summary>
	public ColorSequence Flip()
	{
		ColorType[] result = (ColorType[])m_colors.Clone();
		Array.Reverse(result);
		return new ColorSequence(result);
	}

	/// <summary>
	/// The same ring read from the middle of a segment, so that segment shows broken in two at the
	/// ends of the row.
	/// </summary>
	public ColorSequence BreakSegments()
	{
		List<Segment> segments = GetSegments();
		List<Segment> wide = segments.FindAll(s => s.length > 1);
		if (wide.Count == 0 || segments.Count == 1)
		{
			return PhaseDiff(0);
		}
		Segment chosen = wide[UnityEngine.Random.Range(0, wide.Count)];
		return PhaseDiff(chosen.start + UnityEngine.Random.Range(1, chosen.length));
	}

	/// <summary>
	/// One segment made _units units wider at the cost of the next one, which keeps at least one
	/// unit; all colours stay.
	/// </summary>
	public ColorSequence DiffWidth(int _units)
	{
		List<Segment> segments = GetSegments();
		List<int> candidates = new List<int>();
		for (int i = 0; i < segments.Count; i++)
		{
			if (segments.Count > 1 && segments[(i + 1) % segments.Count].length > 1)
			{
				candidates.Add(i);
			}
		}
		if (candidates.Count == 0 || _units <= 0)
		{
			return PhaseDiff(0);
		}
		int index = candidates[UnityEngine.Random.Range(0, candidates.Count)];
		Segment grow = segments[index];
		Segment next = segments[(index + 1) % segments.Count];
		int units = Mathf.Min(_units, next.length - 1);
		ColorType[] result = (ColorType[])m_colors.Clone();
		for (int i = 0; i < units; i++)
		{
			result[(next.start + i) % result.Length] = grow.color;
		}
		return new ColorSequence(result);
	}

	/// <summary>
	/// _units units inside one segment painted in a colour the ring does not have.
	/// </summary>
	public ColorSequence ExtraColorUnits(int _units)
	{
		List<ColorType> unused = new List<ColorType>();
		for (int i = 0; i < COLOR_COUNT; i++)
		{
			if (Array.IndexOf(m_colors, (ColorType)i) < 0)
			{
				unused.Add((ColorType)i);
			}
		}
		List<Segment> segments = GetSegments();
		if (unused.Count == 0 || _units <= 0)
		{
			return PhaseDiff(0);
		}
		ColorType extra = unused[UnityEngine.Random.Range(0, unused.Count)];
		Segment chosen = segments[UnityEngine.Random.Range(0, segments.Count)];
		int units = Mathf.Min(_units, chosen.length);
		int offset = UnityEngine.Random.Range(0, chosen.length - units + 1);
		ColorType[] result = (ColorType[])m_colors.Clone();
		for (int i = 0; i < units; i++)
		{
			result[(chosen.start + offset + i) % result.Length] = extra;
		}
		return new ColorSequence(result);
	}

	/// <summary>
	/// One segment loses _units units to the segment before it; a segment that loses all its units
	/// takes its colour out of the ring.
	/// </summary>
	public ColorSequence LessColorUnits(int _units)
	{
		List<Segment> segments = GetSegments();
		if (segments.Count < 2 || _units <= 0)
		{
			return PhaseDiff(0);
		}
		int index = UnityEngine.Random.Range(0, segments.Count);
		Segment chosen = segments[index];
		Segment previous = segments[(index + segments.Count - 1) % segments.Count];
		int units = Mathf.Min(_units, chosen.length);
		ColorType[] result = (ColorType[])m_colors.Clone();
		for (int i = 0; i < units; i++)
		{
			result[(chosen.start + i) % result.Length] = previous.color;
		}
		return new ColorSequence(result);
	}

	/// <summary>
	/// The segments put in another order (kept whole), so the ring is not the same ring turned.
	/// </summary>
	public ColorSequence ShuffleSegments()
	{
		List<Segment> segments = GetSegments();
		if (segments.Count < 3)
		{
			return Flip();
		}
		ColorSequence result = this;
		for (int attempt = 0; attempt < 10 && result.IsRotationOf(this); attempt++)
		{
			List<Segment> order = new List<Segment>(segments);
			Shuffle(order);
			List<ColorType> units = new List<ColorType>();
			foreach (Segment s in order)
			{
				for (int i = 0; i < s.length; i++)
				{
					units.Add(s.color);
				}
			}
			result = new ColorSequence(units.ToArray());
		}
		return result;
	}

	/// <summary>
	/// True when _other is this ring turned by some number of units.
	/// </summary>
	public bool IsRotationOf(ColorSequence _other)
	{
		if (_other == null || _other.Length != Length)
		{
			return false;
		}
		for (int shift = 0; shift < Length; shift++)
		{
			bool same = true;
			for (int i = 0; i < Length && same; i++)
			{
				same = m_colors[(i + shift) % Length] == _other.m_colors[i];
			}
			if (same)
			{
				return true;
			}
		}
		return false;
	}

	public override string ToString()
	{
		return string.Join(",", Array.ConvertAll(m_colors, c => ((int)c).ToString()));
	}

	private struct Segment
	{
		public int start;
		public int length;
		public ColorType color;
	}

	/// <summary>
	/// The segments of the ring, the first starting at a colour change (a ring of one colour is one
	/// segment starting at 0).
	/// </summary>
	private List<Segment> GetSegments()
	{
		int n = m_colors.Length;
		List<Segment> segments = new List<Segment>();
		int first = -1;
		for (int i = 0; i < n; i++)
		{
			if (m_colors[i] != m_colors[(i + n - 1) % n])
			{
				first = i;
				break;
			}
		}
		if (first < 0)
		{
			segments.Add(new Segment { start = 0, length = n, color = n > 0 ? m_colors[0] : default(ColorType) });
			return segments;
		}
		Segment current = new Segment { start = first, length = 0, color = m_colors[first] };
		for (int k = 0; k < n; k++)
		{
			int i = (first + k) % n;
			if (m_colors[i] != current.color)
			{
				segments.Add(current);
				current = new Segment { start = i, length = 0, color = m_colors[i] };
			}
			current.length++;
		}
		segments.Add(current);
		return segments;
	}

	private static void Shuffle<T>(List<T> _list)
	{
		for (int i = _list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T tmp = _list[i];
			_list[i] = _list[j];
			_list[j] = tmp;
		}
	}
}
