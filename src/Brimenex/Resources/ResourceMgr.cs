using System.Collections.Generic;

using Brimenex.Events;
using ValleRia.Events;

namespace Brimenex.Resources
{
	/// <summary>
	/// Class for managing game resources.
	/// </summary>
	public class ResourceMgr : IResourceMgr, IEventReceiver
	{
		/// <summary>
		/// Keyed by GameResource.Name, so an ID used for lookup must match Name.
		/// </summary>
		private Dictionary< string, GameResource > m_resources;

		/// <summary>
		/// Constructs a new ResourceMgr object.
		/// </summary>
		public ResourceMgr() {
			m_resources = new Dictionary< string, GameResource >();
		}

		/// <summary>
		/// Adds a resource.
		/// </summary>
		/// <param name='_resource'>
		/// The resource to be added, must have a unique resource ID
		/// </param>
		public void AddResource( GameResource _resource ) {
			// A duplicate name silently replaces the earlier resource instead of throwing.
			m_resources[ _resource.Name ] = _resource;
		}

		/// <summary>
		/// Removes a resource.
		/// </summary>
		/// <returns>
		/// <c>true</c>, if the resource was successfully removed.
		/// </returns>
		/// <param name='_resourceID'>
		/// The resource ID of the resource to be removed.
		/// </param>
		public bool RemoveResource( string _resourceID ) {
			return m_resources.Remove( _resourceID );
		}

		/// <summary>
		///  Gets a resource.
		/// </summary>
		/// <returns>
		/// <c>GameResource</c> if a resource with the given resource ID exists,
		/// <c>null</c> otherwise.
		/// </returns>
		/// <param name='_resourceID'>
		/// The resource ID of the resource to query.
		/// </param>
		public GameResource GetResource( string _resourceID ) {
			// A null ID would throw in the dictionary, so it is answered with null here.
			if(_resourceID == null)
				return null;	
			if( m_resources.ContainsKey( _resourceID ) ) {
				return m_resources[ _resourceID ];
			}
			return null;
		}
		
		public bool HasResource(string _resourceID)
		{
		
			if(_resourceID == null)
				return false;
		
			return m_resources.ContainsKey(_resourceID);
			
		}

		/// <summary>
		/// Gets all resources.
		/// </summary>
		/// <returns>
		/// A dictionary mapping resource IDs to GameResource objects.
		/// </returns>
		public Dictionary< string, GameResource > getAllResources() {
			// Returns a shallow copy, so callers can add or remove entries without changing this
			// manager. The GameResource objects themselves are shared.
			return new Dictionary< string, GameResource >( m_resources );
		}

		/// <summary>
		/// Gets all resources with the given trait.
		/// </summary>
		/// <returns>
		/// A list containing all resources with the given trait.
		/// </returns>
		/// <param name='_trait'>
		/// The trait to search for.
		/// </param>
		public List< GameResource > GetResourcesByTrait( string _trait ) {
			var matches = new List< GameResource >();
			foreach( var resource in m_resources.Values ) {
				if( resource.HasTrait( _trait ) ) {
					matches.Add( resource );
				}
			}
			return matches;
		}

		public List<GameResource> GetResourcesByAllTraits( IEnumerable<string> _traits )
		{
			var matches = new List< GameResource >();
			foreach( var resource in m_resources.Values ) {
				if( resource.HasAllTraits( _traits ) ) {
					matches.Add( resource );
				}
			}
			return matches;
		}

		public List<GameResource> GetResourcesByAnyOfTraits( IEnumerable<string> _traits )
		{
			var matches = new List< GameResource >();
			foreach( var resource in m_resources.Values ) {
				if( resource.HasAnyOfTraits( _traits ) ) {
					matches.Add( resource );
				}
			}
			return matches;
		}

		/// <summary>
		/// Full replacement. Resources missing from the new list are dropped, and a duplicate name
		/// in the list keeps the last one.
		/// </summary>
		protected void ReplaceResources( IList<GameResource> _resources )
		{
			m_resources.Clear();
			foreach(GameResource resource in _resources)
			{
				AddResource(resource);
			}
		}

		public void notify( Event _ev ) {
			switch(_ev.type) {
				case ResourcesChange.EVENT_ID:
					// This throws if the event's type says ResourcesChange but the object is some
					// other class.
					ReplaceResources(((ResourcesChange)_ev).Resources);
					break;
			}
		}
	}
}
