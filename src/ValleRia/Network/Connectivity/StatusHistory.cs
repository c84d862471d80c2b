using ValleRia.Logging;
using ValleRia.Utils;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using ValleRia.Collections;

namespace ValleRia.Network.Connectivity {
	/// <summary>
	///	Basic class that keeps track of the history of connection status flags.
	/// </summary>
	public class StatusHistory {

		/// <summary>
		/// Entries alternate in status, because AddEntry drops a status equal to the last one. The
		/// list is in insertion order, with the oldest entry first.
		/// </summary>
		private List<Pair<bool, DateTime> > m_history;

		//-----------------------------------------------------------------------------
		// PUBLIC - INTERFACE
		//-----------------------------------------------------------------------------

		/// <summary>
		/// Create a new connection history object.
		/// </summary>
		public StatusHistory() {
			m_history = new List<Pair<bool, DateTime> >();
		}
		
		/// <summary>
		/// Add the given entry to this history.
		/// </summary>
		/// <returns>True if the entry was added. False if it was redundant.</returns>
		/// <param name="_active">If set to <c>true</c> _active.</param>
		public bool AddEntry(bool _active) {
			// This dedup rule is why TotalChanges counts real transitions. Without it, repeated
			// polls reporting the same status would inflate every count.
			if(m_history.Count > 0 && m_history[m_history.Count - 1].First == _active) {
				return false; // nothing changed
			}
			// Local time is used here and in TotalPercentOnline. A clock change on the device
			// therefore shifts the measured durations.
			m_history.Add(new Pair<bool, DateTime>(_active, DateTime.Now));
			return true;
		}

		/// <summary>
		/// The detailed list connection status changes.
		/// </summary>
		public List<Pair<bool, DateTime> > History {
			// Callers get a copy, so they cannot add entries that bypass the dedup rule.
			get { return new List<Pair<bool, DateTime> >(m_history); }
		}

		/// <summary>
		/// Gets the total times the device went online.
		/// </summary>
		/// <value>The times online.</value>
		public int TotalTimesOnline {
			// Entries alternate, so this differs from TotalTimesOffline by at most one.
			get { return m_history.ConvertAll(item => item.First).Where(item => item == true).ToList().Count; }
		}

		/// <summary>
		/// Gets the total number of times the device went offline.
		/// </summary>
		/// <value>The times offline.</value>
		public int TotalTimesOffline {
			get { return m_history.ConvertAll(item => item.First).Where(item => item == false).ToList().Count; }
		}

		/// <summary>
		/// Gets the total number of state changes.
		/// </summary>
		/// <value>The total changes.</value>
		public int TotalChanges {
			get { return m_history.Count; }
		}

		/// <summary>
		/// Gets the total percent online. [0, 1] where 1 is ALWAYS online and 0 is ALWAYS offline.
		/// Calculated as a ratio between total us spent online and offline, in percentages.
		/// </summary>
		/// <value>The total percent online.</value>
		public float TotalPercentOnline {
			get {
				if(m_history.Count == 0) {
					// With no history there is no elapsed time to measure. The sentinel is below
					// the documented [0, 1] range, so callers can tell this case apart.
					return -0f;
				}
				// In order to be able to also process the period between the last event and now
				// we use a stupid trick and we generate a duplicate of the last entry in the list
				// and we set its time to now.
				List<Pair<bool, DateTime> > history = new List<Pair<bool, DateTime> >(m_history);
				Pair<bool, DateTime> lastEntry = history.Last();
				// Each interval is credited to the status at its start. Without this synthetic
				// entry, the time since the last change would be dropped. For example, online at
				// 0s, offline at 10s, now at 30s gives 10s online and 20s offline, a ratio of
				// about 0.33.
				history.Add(new Pair<bool, DateTime>(lastEntry.First, DateTime.Now));

				double timeOnline = 0f;
				double timeOffline = 0f;
				// Do a sweep to see how much we were online and how much we were offline
				bool onlineStatus = history[0].First;
				DateTime onlineTime = history[0].Second;

				// The first pass measures zero seconds, because onlineTime starts at
				// history[0].Second.
				for(int i = 0; i < history.Count; i++) {
					Pair<bool, DateTime> onlineStatusPair = history[i];
					TimeSpan spentInStack = onlineStatusPair.Second - onlineTime;
					if(onlineStatus) {
						timeOnline += spentInStack.TotalSeconds;
					} else {
						timeOffline += spentInStack.TotalSeconds;
					}
					onlineStatus = onlineStatusPair.First;
					onlineTime = onlineStatusPair.Second;
				}
				// This happens when all entries share one timestamp, for example a single entry
				// read right away. It avoids a 0/0 division.
				if((timeOnline + timeOffline) == 0f) {
					return -0f;
				}
				return (float)(timeOnline / (timeOnline + timeOffline));
			}
		}

		/// <summary>
		/// Clone this instance.
		/// </summary>
		public StatusHistory Clone() {
			// The object initializer runs after the constructor and replaces its empty list. The
			// clone gets its own list, so later AddEntry calls on either object do not affect the
			// other.
			return new StatusHistory() {
				m_history = new List<Pair<bool, DateTime> >(m_history)
			};
		}
		
		public override string ToString() {
			return string.Format(
				"[StatusHistory: " +
				"TimesOnline={0}, " +
				"TimesOffline={1}, " +
				"PercentOnline={2}, " +
				"Changes={3}, " +
				"History={4}]",
				TotalTimesOnline,
				TotalTimesOffline,
				TotalPercentOnline,
				TotalChanges,
				// Convert to 1/0 to make dump less verbose
				m_history.ToList().ConvertAll(item => item.First == true ? 1 : 0).ToList().Dump()
			);
		}
	}
}
