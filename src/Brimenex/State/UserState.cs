using System;
using System.Collections.Generic;

using ValleRia.Serialization;
using ValleRia.Utils.Date;

namespace Brimenex.State {
	/// <summary>
	/// An instance of a UserState (contains all resources owned by a user).
	/// Note that it also includes the modification date and version of the state.
	/// </summary>
	public class UserState : BasicState {
		#region Constants

		/// Serialization key for date modified
		private const string DateModifiedKey = "modified";

		/// Serialization key for version
		private const string VersionKey = "version";

		#endregion


		#region Variables

		/// Date when the userState was last modified
		private DateTime m_dateModified;

		/// Version of the state
		private int m_version;

		#endregion


		#region Constructors

		public UserState() {
			// A fresh state starts at the Unix epoch and version 0, so any real state wins the
			// comparisons in Merge.
			m_dateModified = DateUtils.getUNIXEpoch();
			m_version = 0;
		}

		public UserState(UserState _existingState) : base(_existingState) {
			// The source is used without a null check here, so a null source throws even though
			// the base constructor accepts null.
			m_dateModified = _existingState.m_dateModified;
			m_version = _existingState.m_version;
		}

		/// <summary>
		/// Only resources are kept from a plain state; date and version reset as for a new state.
		/// </summary>
		public UserState(BasicState _existingState) : base(_existingState) {
			m_dateModified = DateUtils.getUNIXEpoch();
			m_version = 0;
		}

		#endregion


		#region Setters

		/// <summary>
		/// Sets the date modified.
		/// </summary>
		/// <param name="_date">Date to assign to the state</param>
		public void SetDateModified(DateTime _date) {
			m_dateModified = _date;
		}

		/// <summary>
		/// Sets the version.
		/// </summary>
		/// <param name="_version">Version to assign to the state</param>
		public void SetVersion(int _version) {
			m_version = _version;
		}

		#endregion


		#region Merge States

		/// <summary>
		/// Merges the provided _state into the current instance.
		/// 1. For Resources every resource will be completely overriden by the resources in _state
		/// 2. For Version - the higher of both versions is kept
		/// 3. For DateModified - the more recent of both dates is kept
		/// </summary>
		/// <param name="_state">The state to merge into the current instance</param>
		public UserState Merge(UserState _state) {
			// 1. Version is the highest, Date Modified is the most recent
			m_version = (Version > _state.Version) ? Version : _state.Version;
			// On equal versions or dates the incoming value is taken, which leaves the same value.
			m_dateModified = (DateModified > _state.DateModified) ? DateModified : _state.DateModified;

			// 2. Add (overriding existing) resources
			foreach(String resourceName in _state.GetAllResourceNames()) {
				// Removing first means the incoming resource replaces the stored one instead of
				// adding counts, e.g. stored 5 and incoming 3 gives 3. Resources only in this
				// state are kept.
				RemoveResource(resourceName);
				AddResource(_state.GetResource(resourceName));
			}

			// This instance is changed in place and returned for chaining.
			return this;
		}

		#endregion


		#region Getters

		/// <summary>
		/// Gets the date modified.
		/// </summary>
		/// <value>The state date modified</value>
		public DateTime DateModified {
			get {
				return m_dateModified;
			}
		}

		/// <summary>
		/// Gets the version.
		/// </summary>
		/// <value>The state version</value>
		public int Version {
			get {
				return m_version;
			}
		}

		/// <summary>
		/// Same value as Version; serialization reads it through this member.
		/// </summary>
		public int version {
			get {
				return Version;
			}
		}
		#endregion



		#region Clone

		/// <summary>
		/// Clone this instance.
		/// </summary>
		public new UserState Clone() {
			// Hides the base Clone, so a call through a BasicState reference gives a BasicState
			// without date and version.
			UserState clone = new UserState ();
			clone.m_version = m_version;
			clone.m_dateModified = m_dateModified;

			foreach(String resourceName in GetAllResourceNames()) {
				clone.AddResource(new UserResourceSnip(GetResource(resourceName)));
			}
			return clone;
		}
		#endregion


		#region Serialization

		/// <summary>
		/// Append custom data to the serialization (e.g. version and date modified).
		/// </summary>
		/// <param name="_state">Existing serialized data</param>
		protected override void tmp_AddCustomSerializationData(Dictionary<string, object> _state) {
			// Add properties that are not resources
			_state.Add(DateModifiedKey, DateUtils.GetUNIXTimestamp(DateModified));
			// The date is written as a Unix timestamp.
			_state.Add(VersionKey, version);
		}

		#endregion


		#region 'ToString()'

		/// Returns a <see cref="System.String"/> that represents the current <see cref="UserState"/>.
		public override string ToString() {
			return string.Format("[UserState: Resources={0}, DateModified={1}, Version={2}]", 
				base.ToString(),
				DateModified,
				Version
			);
		}
		#endregion

	}
}
