/*
 * A process-wide singleton that forwards every user-state call to the UserStateMgr currently held
 * by Luminus.Instance. The manager is looked up on each call rather than stored. This means the
 * singleton can be handed out before that manager exists, and it follows the manager if the
 * manager is replaced.
 */
using System.Collections.Generic;
using Brimenex.Core;
using Brimenex.Resources;

namespace Brimenex.State
{
	/// <summary>
	/// Implementation of the IUserStateProvider which delays the lookup of the
	/// actual UserStateMgr instance until query have to be executed
	/// </summary>
	public class LazyUserStateProvider : IUserStateMgr
	{
		private static LazyUserStateProvider instance = new LazyUserStateProvider();

		public static LazyUserStateProvider Instance
		{
			get { return instance; }
		}

		private LazyUserStateProvider() {
		}

		// Lazy access to the concrete IUserStateMgr
		private UserStateMgr Mgr {
			// Not cached, because storing the result would pin whichever manager existed at the
			// first call.
			get { return Luminus.Instance.UserStateMgr; }
		}

		public UserState GetUserState() {
			// UserStateMgr returns a clone, so edits to the result don't change the stored state.
			return Mgr.GetUserState();
		}

		public void AddResource( UserResourceSnip _snip )
		{
			Mgr.AddResource(_snip);
		}

		public void AddResources(IResourceCollection _collection)
		{
			Mgr.AddResources(_collection);
		}

		/// <returns> If removal of resource was successful </returns>
		public bool RemoveResource( string _resourceName )
		{
			return Mgr.RemoveResource(_resourceName);
		}

		public void RemoveAllResources() {
			Mgr.RemoveAllResources();
		}

		public int SetResourceCount( string _resourceName, int _count )
		{

			return Mgr.SetResourceCount(_resourceName, _count);

		}

		/// <returns> New resource count after add </returns>
		public int AddResourceCount( string _resourceName, int _addCount )
		{

			return Mgr.AddResourceCount(_resourceName, _addCount);
		}

		public int GetResourceCount( string _resourceName ) {

			return Mgr.GetResourceCount(_resourceName);
		}

		public UserResourceSnip GetResource( string _resourceName ) {
			return Mgr.GetResource(_resourceName);
		}

		public bool HasResource( string _resourceName ) {
			return Mgr.HasResource(_resourceName);
		}
		
		public bool HasAllResources( IEnumerable<string> _resourceNames ) {
			return Mgr.HasAllResources(_resourceNames);
		}
		
		public bool HasAnyResource( IEnumerable<string> _resourceNames ) {
			return Mgr.HasAnyResource(_resourceNames);
		}
		
		public bool IsEmpty() {
			return Mgr.IsEmpty();
		}

		public string[] GetAllResourceNames() {
			return Mgr.GetAllResourceNames();
		}

		public void SetUserState( UserState _state )
		{
			// The manager keeps a clone of _state, not the object that was passed in.
			Mgr.SetUserState(_state);
		}

		public void SetPartialUserState( UserState _partialState )
		{
			// Merges: each resource named in _partialState replaces the resource of that name,
			// other resources stay, and a null argument is ignored.
			Mgr.SetPartialUserState(_partialState);
		}
	}
}
