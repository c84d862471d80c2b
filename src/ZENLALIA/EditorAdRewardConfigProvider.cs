/*
 * Reports either 1 or 2 ads per energy-unit reward, chosen once at random in the constructor and
 * fixed afterwards.
 */
using System;
using UnityEngine;
using ZENLALIA;

namespace ZENLALIA
{
    public class EditorAdRewardConfigProvider : IAdRewardConfigProvider
    {
        private int m_total;

        public EditorAdRewardConfigProvider()
        {
            m_total = new System.Random().NextDouble() > 0.5 ? 1 : 2; //mimicks the 1 OR 2 situation
        }

        public int TotalAdsForEnergyUnitReward
        {
            get { return m_total; }
        }
    }
}
