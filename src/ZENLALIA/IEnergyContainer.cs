/*
 * Energy storage with a current amount, a maximum, and consume, add and refill operations.
 * IEnergyMgr extends it with timed auto-refill, event dispatch, refill delays that can be reset,
 * and state loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace ZENLALIA 
{

	public interface IEnergyContainer 
	{
		int Energy{ get; set; }
		int MaxEnergy{ get; set; }
		bool Consume(int _units);
		bool Add(int _units);
		int Refill();
		bool IsEnergyFull{ get; }
	}

	public interface IEnergyMgr : IEnergyContainer, IAutoEnergyRefiller, ValleRia.Events.IEventDispatcher
	{
		void Reset(IList<TimeSpan> _delays);
		void LoadState();
	}


}
