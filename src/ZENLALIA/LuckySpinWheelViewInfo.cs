/*
 * Builds layout data for the lucky spin wheel by making one WheelTierView per entry of the wheel
 * model, in model order. It then gives each tier the rotation, in degrees, of its slice centre and
 * a point on a circle of radius 130 at that angle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

using Brimenex.Resources;
using ValleRia.Utils;

namespace ZENLALIA {
	public class LuckySpinWheelViewInfo
	{
		private IList<WheelTierView> m_tiers;
		
		public LuckySpinWheelViewInfo(LuckySpinWheelInfo _wheel) {
			IList<Pair<ResourceSnip, LuckySpinTierType>> model = LuckySpinUtils.GetWheelModel(_wheel);
			m_tiers = new List<WheelTierView>();
			for( int i = 0 ; i < model.Count; i++) {
				Pair<ResourceSnip, LuckySpinTierType> pair = model[i];
				m_tiers.Add(new WheelTierView( pair.Second, pair.First ) );
			}
			IList<double> rotations = GetSliceCenterRotations( m_tiers );
			IList<Vector2> positions = GetSliceCenterPositions( rotations );
			for( int i = 0 ; i < m_tiers.Count; i++) {
				WheelTierView tier = m_tiers[i];
				tier.Rotation = rotations[i];
				tier.Position = positions[i];
			}
		}

		public IList<WheelTierView> Tiers {
			get { return m_tiers; }
		}
		
		/// <summary>
		/// Each step moves back by half the current slice width plus half the previous one. For
		/// example, widths 42, 24, 42 give rotations 0, -33 and -66.
		/// </summary>
		private IList<double> GetSliceCenterRotations(IList<WheelTierView> _tiers) {
			// First tier is always centered at rotation 0
			double rot = 0.0;
			List<double> rotations = new List<double>(){0}; 
			
			// Iterate through rest, move by half of each width
			for(int i = 1; i < _tiers.Count; i++ ) {
				rot -= 0.5 * GetTierWidth(_tiers[i].TierType) +
					0.5 * GetTierWidth(_tiers[i-1].TierType);
				rotations.Add(rot);
			}
			
			return rotations;
		}

		private IList<Vector2> GetSliceCenterPositions(IList<double> _rotations) {
			List<Vector2> positions = new List<Vector2>();
			float distanceFromCenter = 130f;
			
			for(int i = 0; i < _rotations.Count; i++) {
				// The angle is converted to radians; rotation 0 maps to (0, 130), and -33° maps to
				// about (70.8, 109.0).
				float rotation =  Convert.ToSingle( _rotations[i] * Math.PI / 180.0 );
				positions.Add( new Vector2(
					distanceFromCenter * Mathf.Sin(-rotation) ,
					distanceFromCenter * Mathf.Cos(rotation) ) );
			}
			return positions;
		}

		private double CalculateRotation (int _index, LuckySpinTierType _type) {
			return 0;
		}

		private double GetTierWidth(LuckySpinTierType _type) {
			// Mystery slices are 24 degrees wide and every other tier type is 42.
			if( _type == LuckySpinTierType.Mystery ) {
				return 24;
			} else {
				return 42;
			}
		}
	}
}
