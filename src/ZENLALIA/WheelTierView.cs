/*
 * Holds one wheel slice: its tier type and resource, set at construction, plus a rotation and
 * position that LuckySpinWheelViewInfo assigns after computing the layout.
 */
using UnityEngine;
using Brimenex.Resources;

namespace ZENLALIA {
	public class WheelTierView
	{
		private LuckySpinTierType m_type;
		private ResourceSnip m_snip;
		
		private double m_rotation;
		private Vector2 m_pos;
		
		public WheelTierView( LuckySpinTierType _type, ResourceSnip _snip)
		{
			m_type = _type;
			m_snip = _snip;
		}

		public LuckySpinTierType TierType {
			get { return m_type; }
		}
		public ResourceSnip Resource {
			get { return m_snip; }
		}
		public double Rotation {
			get { return m_rotation; }
			set { m_rotation = value; }
		}
		public Vector2 Position {
			get { return m_pos; }
			set { m_pos = value; }
		}
	}
}
