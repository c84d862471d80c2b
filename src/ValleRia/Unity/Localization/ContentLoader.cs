using ValleRia.Localization;


namespace ValleRia.Unity.Localization
{
    /// <summary>
    /// Static access to the loaders.
    /// </summary>
    /// <remarks>
    /// The amount of instances can easily be reduced to a single one, but leaving the static instances
    /// visible to the programmer is needed in case she wants to load custom file types.
    /// </remarks>
    public static class ContentLoader
    {
        /// <summary>
        /// Gets the synchronous Loader.
        /// </summary>
        /// <value>The loader.</value>
        public static StandardContentLoader Loader
        {
            get
            {
                return m_syncLoader;
            }
        }

        /// <summary>
        /// Gets the asynchronous Loader.
        /// </summary>
        /// <value>The loader.</value>
        public static AsyncContentLoader AsyncLoader
        {
            get
            {
                return m_asyncLoader;
            }
        }

        private static StandardContentLoader m_syncLoader;
        private static AsyncContentLoader m_asyncLoader;


        /// <summary>
        /// Both loaders are built on first use of this class and shared by every caller.
        /// </summary>
        static ContentLoader()
        {
            m_syncLoader = new StandardContentLoader();
            m_asyncLoader = new AsyncContentLoader();
        }
    }
}
