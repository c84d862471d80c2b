using System.Collections.Generic;
using Brimenex.Core;

namespace Brimenex.Resources
{
	/// <summary>
	/// Lazy Implementation of the IResourceMgr
	/// The accessing of the inner IResourceMgr is delayed
	/// until a query has to be executed on the mgr. This class
	/// is useful if the state objects where the objects get state get externally
	///  injected
	/// </summary>
	public class LazyResourceMgr : IResourceMgr
	{
		/// <summary>
		/// Created eagerly, but it touches Luminus only on first use of Mgr. This lets it be handed
		/// out before Luminus has its managers set up.
		/// </summary>
		private static LazyResourceMgr instance = new LazyResourceMgr();

		public static LazyResourceMgr Instance
		{
			get { return instance; }
		}

		private LazyResourceMgr() {
		}

		/// <summary>
		/// Resolved on every call rather than cached, so a replaced ResourceMgr on Luminus is
		/// picked up at once.
		/// </summary>
		private ResourceMgr Mgr {
			get {
				return Luminus.Instance.ResourceMgr;
			}
		}

		public void AddResource( GameResource _resource ) {
			Mgr.AddResource( _resource );
		}

		public bool RemoveResource( string _resourceID ) {
			return Mgr.RemoveResource( _resourceID );
		}

		public GameResource GetResource( string _resourceID ) {
			return Mgr.GetResource( _resourceID );
		}
		
		public bool HasResource (string _resourceID)
		{
		
			return Mgr.HasResource(_resourceID);
			
		}

		public Dictionary< string, GameResource > getAllResources() {
			return Mgr.getAllResources();
		}

		public List< GameResource > GetResourcesByTrait( string _trait ) {
			return Mgr.GetResourcesByTrait( _trait );
		}
	}
}
