/*
 * Two enums: whether play consumes energy, and the kinds of energy source.
 */
using UnityEngine;
using ValleRia.Events;
using ZENLALIA.Events;

namespace ZENLALIA 
{
	public enum EnergyConsumptionMode
	{
		EnergyFree,
		EnergyConsuming
	}

	public enum EnergySource
	{
		EternalHeart,
		FreeTempEnergyPass,
		TempEnergyPass, 
		TempPremiumPass,
		Energy
	}

}
