using System;
using System.Collections.Generic;

using Brimenex.Core;
using Brimenex.Events;
using Brimenex.Resources;

using ValleRia.Events;

namespace Brimenex.State
{
	/// <summary>
	/// This class represents the user state. Expect users/game contexts will initialize their own instance of UserState 
	/// in order to separate each user data.
	/// </summary>
	public class UserStateMgr : IUserStateMgr, IEventReceiver
	{
		private UserState m_state;

		/// <summary> Creates an empty user state. </summary>
		public UserStateMgr(): this(new UserState())
		{
		}

		/// <summary> Sets the initial user state. </summary>
		public UserStateMgr(UserState _state)
		{
			// Cloned so that later changes to the caller's object do not leak into the managed
			// state. A null _state throws here.
			m_state = _state.Clone();
		}

		/// <summary>
		/// Sets the user state.
		/// </summary>
		public void SetUserState(UserState _state)
		{
			// A null state throws. UserStateChange events carrying null reach this path as well.
			m_state = _state.Clone();
		}

		/// <summary>
		/// Merges the user state data from the parameter with the existing user state at this object
		/// </summary>
		public void SetPartialUserState(UserState _partialState)
		{
			if(_partialState == null) { return; }
			// The resource is removed and then added, rather than just added, so the partial
			// state's snip replaces the quantity. A plain AddResource adds to the existing
			// quantity.
			foreach(string resName in _partialState.GetAllResourceNames())
			{
				UserResourceSnip snip = _partialState.GetResource(resName);
				m_state.RemoveResource(resName);
				m_state.AddResource(snip);
			}
		}

		/// <summary>
		/// Adds a resource to the user state to existing quantity.
		/// If no quantity obtained to the snip, assumes quantity 0.
		/// </summary>
		/// <param name="_snip">Resource snippet to add to user state.</param>
		public void AddResource(UserResourceSnip _snip)
		{
			m_state.AddResource(_snip);
		}

		/// <summary>
		/// Adds a collection of resources to the user state with the already existing resources of the user state.
		/// </summary>
		/// <param name="_collection">Resource collection to add to user state.</param>
		public void AddResources(IResourceCollection _collection)
		{
			m_state.AddResources(_collection);
		}

		public int SetResourceCount(string _resourceName, int _count)
		{
			return m_state.SetResourceCount(_resourceName, _count);
		}

		public int AddResourceCount(string _resourceName, int _addCount)
		{
			return m_state.AddResourceCount(_resourceName, _addCount);
		}

		/// <returns> If removal of resource was successful </returns>
		public bool RemoveResource(string _resourceName)
		{
			return m_state.RemoveResource(_resourceName);
		}

		/// <summary>
		/// Remove all resources in the user state.
		/// </summary>
		public void RemoveAllResources()
		{
			m_state.RemoveAllResources();
		}

		/// <returns> <tt>true</tt> if the user state contains no resources. </returns>
		public bool IsEmpty()
		{
			return m_state.IsEmpty();
		}

		public UserResourceSnip GetResource(string _resourceID)
		{
			return m_state.GetResource(_resourceID);
		}

		public string[] GetAllResourceNames()
		{
			return m_state.GetAllResourceNames();
		}

		/// <returns> <c>true</c> if this state contains a resource with the specified resource ID. </returns>
		public bool HasResource(string _resourceID)
		{
			return m_state.HasResource(_resourceID);
		}

		/// <returns> <c>true</c> if this state contains *all* of the resources with the specified resource IDs. </returns>
		public bool HasAllResources(IEnumerable<string> _resourceNames)
		{
			// An empty sequence returns true.
			foreach(string resourceName in _resourceNames)
			{
				if(!HasResource(resourceName))
				{
					return false;
				}
			}
			return true;
		}

		/// <returns> <c>true</c> if this state contains *any* of the resources with the specified resource IDs. </returns>
		public bool HasAnyResource(IEnumerable<string> _resourceNames)
		{
			// An empty sequence returns false.
			foreach(string resourceName in _resourceNames)
			{
				if(HasResource(resourceName))
				{
					return true;
				}
			}
			return false;
		}

		/// <returns> the amount of the specified resource that the player has in this state (as an <tt>int</tt>). </returns>
		public int GetResourceCount(string _resourceID)
		{
			return m_state.GetResourceCount(_resourceID);
		}

		/// <summary>
		/// Gets a clone of the UserState managed.
		/// </summary>
		public UserState GetUserState()
		{
			// Returns a clone, so callers cannot change the managed state through the returned
			// object.
			return m_state.Clone();
		}

		public object GetResourceUserData(string _resourceID, string _dataKey)
		{
			return m_state.GetResourceUserData(_resourceID, _dataKey);
		}

		public bool AddResourceUserData(string _resourceID, string _dataKey, object _value)
		{
			return m_state.AddResourceUserData(_resourceID, _dataKey, _value);
		}

		public bool RemoveResourceUserData(string _resourceID, string _dataKey)
		{
			return m_state.RemoveResourceUserData(_resourceID, _dataKey);
		}

		public bool HasResourceUserData(string _resourceID, string _dataKey)
		{
			return m_state.HasResourceUserData(_resourceID, _dataKey);
		}

		public DateTime getDateModified()
		{
			return m_state.DateModified;
		}

		public int getStateVersion()
		{
			return m_state.version;
		}

		/// <param name="_trait">Given trait to check.</param>
		/// <returns>
		/// List containing the user state resources with the given trait.
		/// Will return unresolved resources untagged as unresolved.
		/// </returns>
		public List<UserResourceSnip> GetResourcesByTraitName(string _trait)
		{
			return GetResourcesByTraitNames(new List<string> {_trait});
		}

		/// <param name="_traits">Given traits to check.</param>
		/// <returns>
		/// List containing the user state resources that have all the given traits.
		/// Will return unresolved resources untagged as unresolved.
		/// </returns>
		public List<UserResourceSnip> GetResourcesByTraitNames(IList<string> _traits)
		{
			var matches = new List<UserResourceSnip>();

			string[] resourceNames = m_state.GetAllResourceNames();
			foreach(string resourceName in resourceNames)
			{
				UserResourceSnip snip = m_state.GetResource(resourceName);
				// Traits belong to the game resource definition and not the snip, so each name is
				// resolved through Luminus. Snips with no matching definition are skipped.
				GameResource gameRes = Luminus.Instance.GetResource(snip.Name);
				// An empty trait list matches every resolved resource.
				if(gameRes != null && gameRes.HasAllTraits(_traits))
				{
					matches.Add(snip);
				}
			}

			return matches;
		}

		public void notify(Event _ev)
		{
			switch(_ev.type)
			{
				case UserStateChange.EVENT_ID:
					SetUserState((_ev as UserStateChange).UserState);
					break;
				default:
					break;
			}
		}
	}
}
