/*
 * Reports the time until the next energy unit refills and the refill progress for a delay index.
 */
using UnityEngine;
using System;

namespace ZENLALIA 
{
	public interface IAutoEnergyRefiller
	{
		TimeSpan TimeToUnitRefill{ get; }
		double CurrentRefillPercentage(int _delayIndex);
	}
}
