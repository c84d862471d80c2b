using System.Collections.Generic;
using UnityEngine;

namespace ZENLALIA.History
{
	/// <summary>
	/// The points of one graph series (x: day index, y: value) and the y-axis range that shows
	/// them, rounded out to whole tens.
	/// </summary>
	public sealed class GraphSeriesData
	{
		private const float kAxisStep = 10f;

		private IList<Vector2> m_vectorData;

		public GraphSeriesData(IList<Vector2> _vectorData)
		{
			m_vectorData = _vectorData;
		}

		public IList<Vector2> VectorData
		{
			get { return m_vectorData; }
		}

		public float GetNormalizedMax()
		{
			float max = 0f;
			foreach (Vector2 point in m_vectorData)
			{
				max = Mathf.Max(max, point.y);
			}
			return Mathf.Max(kAxisStep, Mathf.Ceil(max / kAxisStep) * kAxisStep);
		}

		public float GetNormalizedMin()
		{
			if (m_vectorData.Count == 0)
			{
				return 0f;
			}
			float min = float.MaxValue;
			foreach (Vector2 point in m_vectorData)
			{
				min = Mathf.Min(min, point.y);
			}
			return Mathf.Max(0f, Mathf.Floor(min / kAxisStep) * kAxisStep);
		}
	}

	public interface IGraphSeriesDataProvider
	{
		/// <summary>
		/// One point a day, from _numPreviousDays days ago up to today.
		/// </summary>
		GraphSeriesData Get(HistoryEntryCollection _history, string _id, int _numPreviousDays);
	}
}
