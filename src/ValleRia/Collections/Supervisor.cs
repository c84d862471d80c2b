using UnityEngine;
using System.Collections.Generic;

namespace ValleRia.Collections {
	/// <summary>
	/// Supervisor. A supervisor holds a set of managers and acts as an entry point. It receives requests
	/// and delegates the request to the manager that should receive it.
	/// </summary>
	public class Supervisor<T> : CollectionByStringID<T> where T : IMgr {
		public Supervisor() : base() {
			// Nothing to do, but can't be removed (since we added a new constructor)
		}

		/// <summary>
		/// Constructor with initial managers (alternative).
		/// </summary>
		/// <param name="_managers">Managers.</param>
		public Supervisor(params T[] _managers) : this(new List<T>(_managers)) {

		}

		/// <summary>
		/// Constructor with initial managers.
		/// </summary>
		/// <param name="_managers">Managers.</param>
		public Supervisor(IEnumerable<T> _managers) {
			// Each manager goes through Add, so null managers are skipped and OnManagerAdded fires
			// for every manager.
			foreach(T manager in _managers) {
				Add(manager);
			}
		}

		//------------------------------------------------------------------//
		// MANAGERS															//
		//------------------------------------------------------------------//
		/// <summary>
		/// Adds a manager to the supervisor.
		/// </summary>
		/// <param name="_manager">Manager.</param>
		public void Add(T _manager) {
			// A null manager is silently ignored rather than throwing.
			if(_manager == null) return;

			Add(_manager.GetManagerID(), _manager);
			// The hook runs only after the manager is registered under its id, so overrides can
			// already look it up.
			OnManagerAdded(_manager);
		}

		/// <summary>
		/// Called when a manager has been added to the supervisor.
		/// Optional.
		/// </summary>
		/// <param name="_manager">Manager.</param>
		protected virtual void OnManagerAdded(T _manager) {
			
		}
	}
}
