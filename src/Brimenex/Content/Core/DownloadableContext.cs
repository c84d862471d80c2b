/*
 * Holds the media files attached to a resource carrying the downloadable trait, as a list of
 * ResourceMediaInfo entries.
 */
using System;
using System.Collections.Generic;
using Brimenex.Resources;
using ValleRia.Serialization;

namespace Brimenex.Content.Core
{
    public class DownloadableContext : AbstractResourceContextInfo
    {
        private List<ResourceMediaInfo> m_media;

        public DownloadableContext()
            : base(new ResourceTrait(ContextConsts.kTraitDownloadable))
        {
            // The list starts empty and Media returns this same instance, so callers add entries
            // through the property.
            m_media = new List<ResourceMediaInfo>();
        }

        public List<ResourceMediaInfo> Media
        {
            get { return m_media; }
        }

        public override SerializationData GetSerializationData()
        {
            throw new NotImplementedException("Serialization for DownloadableContext is not implemented");
        }
    }
}
