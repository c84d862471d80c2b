using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZENLALIA.History
{
	/// <summary>
	/// Builds one point a day from the history entries. A day without an entry keeps the value of
	/// the last day before it that has one (0 before the first entry).
	/// </summary>
	public abstract class AbstractGraphSeriesDataProvider : IGraphSeriesDataProvider
	{
		public GraphSeriesData Get(HistoryEntryCollection _history, string _id, int _numPreviousDays)
		{
			DateTime firstDay = DateTime.Now.Date.AddDays(-_numPreviousDays);
			IList<HistoryEntry> entries = _history != null && _history.Entries != null ? _history.Entries : new List<HistoryEntry>();

			float lastValue = 0f;
			foreach (HistoryEntry entry in entries)
			{
				int? value = GetValue(entry, _id);
				if (entry.EntryDate.Date < firstDay && value.HasValue)
				{
					lastValue = value.Value;
				}
			}

			List<Vector2> points = new List<Vector2>();
			for (int day = 0; day <= _numPreviousDays; day++)
			{
				DateTime date = firstDay.AddDays(day);
				foreach (HistoryEntry entry in entries)
				{
					int? value = GetValue(entry, _id);
					if (entry.EntryDate.Date == date && value.HasValue)
					{
						lastValue = value.Value;
					}
				}
				points.Add(new Vector2(day, lastValue));
			}
			return new GraphSeriesData(points);
		}

		/// <summary>
		/// The entry's value for the series, or null when the entry holds none.
		/// </summary>
		protected abstract int? GetValue(HistoryEntry _entry, string _id);
	}

	/// <summary>
	/// A skill category's skill index, day by day.
	/// </summary>
	public class CategoryGraphSeriesDataProvider : AbstractGraphSeriesDataProvider
	{
		protected override int? GetValue(HistoryEntry _entry, string _categoryID)
		{
			if (_entry.SkillCategoryEntries == null)
			{
				return null;
			}
			SkillCategoryHistoryEntry categoryEntry = _entry.SkillCategoryEntries.GetCategoryEntry(_categoryID);
			return categoryEntry != null ? categoryEntry.DifficultySkillIndex : (int?)null;
		}
	}

	/// <summary>
	/// The overall index, day by day; the series ID is not used.
	/// </summary>
	public class GlobalGraphSeriesDataProvider : AbstractGraphSeriesDataProvider
	{
		protected override int? GetValue(HistoryEntry _entry, string _id)
		{
			return _entry.GlobalEntry != null ? _entry.GlobalEntry.OverallIndex : (int?)null;
		}
	}

	/// <summary>
	/// A minigame's skill index, day by day.
	/// </summary>
	public class MinigameGraphSeriesDataProvider : AbstractGraphSeriesDataProvider
	{
		protected override int? GetValue(HistoryEntry _entry, string _gameID)
		{
			if (_entry.MinigameEntries == null)
			{
				return null;
			}
			MinigameHistoryEntry gameEntry = _entry.MinigameEntries.GetMinigameEntry(_gameID);
			return gameEntry != null ? gameEntry.DifficultySkillIndex : (int?)null;
		}
	}
}
