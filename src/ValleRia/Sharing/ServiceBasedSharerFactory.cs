using System.Collections.Generic;
using ValleRia.Sharing;

namespace ValleRia.Sharing {
    /// <summary>
    /// Maps service names to factories. Each GetSharer call asks the factory, so a factory may
    /// return a new or a shared sharer.
    /// </summary>
    public class ServiceBasedSharerFactory : IServiceBasedSharerFactory {
        private Dictionary<string, ISharerFactory> m_sharerFactories;
        /// <summary>
        /// Class cTor.
        /// Initializes the sharer with an empty Sharer dictionary
        /// </summary>
        public ServiceBasedSharerFactory() : this( new Dictionary<string, ISharerFactory>() ) {}

        /// <summary>
        /// Class cTor.
        /// Initializes the sharer with a provided pre-existing collection of ISharers mapped to string IDs.
        /// </summary>
        /// <param name="_sharerFactories">A collection of ISharers to populate this factory.</param>
        public ServiceBasedSharerFactory( Dictionary<string, ISharerFactory> _sharerFactories ) {
            // Copies the dictionary, so later changes to the caller's map do not affect this
            // factory.
            m_sharerFactories = new Dictionary<string, ISharerFactory>( _sharerFactories );
        }

        /// <summary>
        /// Class cTor.
        /// Initializes the sharer with a provided pre-existing colleciton of static ISharer instances
        /// that are not meant to be duplicated.
        /// </summary>
        /// <param name="_sharers">A collection of statically accessed Sharers</param>
        public ServiceBasedSharerFactory( Dictionary<string, ISharer> _sharers ) {
            m_sharerFactories = new Dictionary<string, ISharerFactory>();

            foreach(KeyValuePair<string, ISharer> kvp in _sharers) {
                // Each sharer is wrapped so that it is returned as the same instance on every
                // lookup.
                Add(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// Adds a service to the collection of known services.
        /// </summary>
        /// <param name="_service">A service to add to the collection of known services</param>
        /// <param name="_sharer">An ISharer for the service.
        /// This is converted to a factory that returns the same ISharer when GetSharer is called.</param>
        /// <exception cref="System.ArgumentNullException">If _service parameter is null.</exception>
        public void Add( string _service, ISharer _sharer ) {
            Add(_service, new IdentitySharerFactory(_sharer));
        }

        /// <summary>
        /// Adds a service to the collection of known services.
        /// </summary>
        /// <param name="_service">A service to add to the collection of known services</param>
        /// <param name="_factory">An ISharerFactory that will create ISharers on calls to GetSharer.</param>
        /// <exception cref="System.ArgumentNullException">If _service parameter is null.</exception>
        public void Add(string _service, ISharerFactory _factory) {
            // The indexer replaces any factory already registered under the same name, so the last
            // Add wins.
            m_sharerFactories[_service] = _factory;
        }

        /// <summary>
        /// Returns an ISharer that can handle the passed in service request.
        /// This method returns ISharerFactory.Sharer of the factory registered for the given _service parameter.
        /// </summary>
        /// <param name="_service">A service to create an appropriate sharer for.</param>
        /// <returns>An ISharer or *null* if there is no known associated sharer for that service.</returns>
        /// <exception cref="System.ArgumentNullException">If _service parameter is null.</exception>
        public ISharer GetSharer( string _service ) {
            ISharerFactory factory = null;
            // An unknown service yields null rather than throwing, so callers must check the
            // result.
            if( ! m_sharerFactories.TryGetValue(_service, out factory) ) {
                return null;
            }

            return factory.Sharer;
        }

        /// <summary>
        /// Factory that always hands back the one sharer it was built with, which may be null.
        /// </summary>
        public class IdentitySharerFactory : ISharerFactory {
            private ISharer m_sharer;
            public IdentitySharerFactory(ISharer _sharer) {
                m_sharer = _sharer;
            }
            public ISharer Sharer { get { return m_sharer; } }
        }
    }
}
