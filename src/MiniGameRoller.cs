using System;
using UnityEngine;
using ValleRia.Games;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// A reel of the daily boost screen showing the icon and name of a minigame. As a numeric
	/// display its value is the reel position: position n shows the game of MiniGameTypes.names
	/// value (n mod the number of games) + 1, so a roller can spin it through the games.
	/// </summary>
	public class MiniGameRoller : MonoBehaviour, INumericDisplay
	{
		private UISprite m_icon;
		private UILabel m_label;
		private double m_value;

		public void Initialize()
		{
			m_icon = GetComponentInChildren<UISprite>();
			m_label = GetComponentInChildren<UILabel>();
			Value = 0;
		}

		public double Value
		{
			get { return m_value; }
			set
			{
				m_value = value;
				int count = MiniGameTypes.AllMiniGames.Count;
				int position = ((int)Math.Floor(value) % count + count) % count;
				Show(((MiniGameTypes.names)(position + 1)).ToString());
			}
		}

		/// <summary>
		/// Sets the reel on the given minigame.
		/// </summary>
		public void GoTo(string _minigame)
		{
			Value = (int)Enum.Parse(typeof(MiniGameTypes.names), _minigame) - 1;
		}

		private void Show(string _minigame)
		{
			if (m_icon != null)
			{
				m_icon.spriteName = _minigame;
			}
			if (m_label != null)
			{
				m_label.text = MinigameInfo.GetName(_minigame);
			}
		}
	}
}
