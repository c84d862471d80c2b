/*
 * Pairs a ResourceSnip, which supplies Name and Count, with an optional GameResource. When no
 * GameResource was given, Resource looks one up from Luminus.Instance by the snip's name on every
 * read, without caching. The snip must not be null, because Name and Count read it directly.
 * AsList wraps the object in a new one-item list.
 */
using System.Collections.Generic;
using Brimenex.Core;
using Brimenex.Resources;

namespace ValleRia.Analytics.Content
{
    public class StatefulResource : IStatefulResource
    {
        private GameResource m_resource;
        private ResourceSnip m_snip;

        public StatefulResource(ResourceSnip _snip, GameResource _resource)
        {
            m_snip = _snip;
            m_resource = _resource;
        }

        public StatefulResource(ResourceSnip _snip) : this(_snip, null) { }

        public GameResource Resource
        {
            get { return GetResource(); }
        }

        public ResourceSnip Snip
        {
            get { return m_snip; }
        }

        public string Name
        {
            get { return m_snip.Name; }
        }

        public int Count
        {
            get { return m_snip.Count; }
        }

        public IList<IStatefulResource> AsList()
        {
            return new List<IStatefulResource>() { this };
        }

        private GameResource GetResource()
        {
            if (m_resource != null)
                return m_resource;

            return Luminus.Instance.GetResource(Snip.Name);
        }
    }
}
