/*
 * Holds entries as ready objects or Creators keyed by string. A lookup returns a cached object, or
 * runs the key's Creator with this container and the caller's parameters and caches the result.
 * Compose builds a new container from two, leaving both unchanged and letting the argument's
 * entries win.
 */
using System;
using System.Collections.Generic;

namespace Brimenex.Core.Config
{
	public sealed class ComposableConfigContainer : IComposableConfigContainer
	{
		public delegate object Creator(IComposableConfigContainer _container, ConfigParameters _parameters);
		
		private Dictionary<string,object> m_cachedObjects;
		private Dictionary<string,Creator> m_creators;
		
		public ComposableConfigContainer() : base()
		{
			m_creators = new Dictionary<string, Creator>();
			m_cachedObjects = new Dictionary<string, object>();
		}
		
		public ComposableConfigContainer(string _key, object _obj) : this()
		{
			m_creators[_key] = delegate(IComposableConfigContainer container, ConfigParameters parameters) {
				return _obj;
			};
		}
		
		public ComposableConfigContainer(string _key, Creator _creator) : this()
		{
			m_creators[_key] = _creator;
		}
		
		public object this[string _key]
		{
			get {
				return base[_key];
			}
			set {
				if (value is Creator) {
					m_creators[_key] = value as Creator;
				} else {
					m_cachedObjects[_key] = value;
				}
			}
		}

		public override object this[string _key, ConfigParameters _params]
		{
			get {
				if (m_cachedObjects.ContainsKey(_key)) {
					object obj = m_cachedObjects[_key];
					// A cached value that is itself a Creator, e.g. one returned by another
					// Creator, runs on every lookup instead of being reused.
					if (obj is Creator) {
						return (obj as Creator)(this, _params);
					} else {
						return obj;
					}
				} else if (m_creators.ContainsKey(_key)) {
					// The result is cached even if null, and the parameters of the first caller
					// decide it; the recursive call then returns it through the branch above.
					m_cachedObjects[_key] = m_creators[_key](this, _params);
					return this[_key, _params];
				} else {
					throw new KeyNotFoundException(_key + " was not found");
				}
			}
		}
		
		public override IComposableConfigContainer Compose(IComposableConfigContainer _container)
		{
			if (_container is ComposableConfigContainer) {
				ComposableConfigContainer other = (_container as ComposableConfigContainer);
				ComposableConfigContainer newContainer = new ComposableConfigContainer();
				
				foreach (KeyValuePair<string,Creator> pair in m_creators) {
					newContainer.m_creators[pair.Key] = pair.Value;
				}
	
				foreach (KeyValuePair<string,Creator> pair in other.m_creators) {
					newContainer.m_creators[pair.Key] = pair.Value;
				}
				
				// A cached value is dropped when the other container has a Creator for the key, so
				// that Creator runs on lookup instead of the old result being returned.
				foreach (KeyValuePair<string,object> pair in m_cachedObjects) {
					if (!other.m_creators.ContainsKey(pair.Key))
						newContainer.m_cachedObjects[pair.Key] = pair.Value;
				}

				foreach (KeyValuePair<string,object> pair in other.m_cachedObjects) {
					newContainer.m_cachedObjects[pair.Key] = pair.Value;
				}
				return newContainer;
			} else {
				throw new NotImplementedException("Composition with other types of IComposableConfigContainer is not yet implemented");
			}
		}
	}
}
