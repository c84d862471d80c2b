/*
 * Turns a text's length into a display time of at least two seconds.
 */
using System;
using UnityEngine;

namespace ZENLALIA.Flow
{
	public static class SprocketSpeechUtils
	{
		public static TimeSpan CalculateTextDuration(string _text)
		{
			float num = 60 * _text.Length / 909.99994f;
			// Example: 20 characters gives 1200 / 909.99994 ≈ 1.32 s, which is raised to 2 s.
			if (num < 2f)
			{
				num = 2f;
			}
			return TimeSpan.FromSeconds(num);
		}
	}
}
