/*
 * Base for last-access providers that combine several others, where subclasses compute
 * LastAccessUTC from Providers. The list constructor keeps the caller's list, so later changes to
 * it affect the result, while the params form copies into a new list.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace ValleRia.Utils.Time
{
    public abstract class AbstractCompositeLastAccessProvider : ILastAccessProvider
    {
        private IList<ILastAccessProvider> m_providers;

        public AbstractCompositeLastAccessProvider(IList<ILastAccessProvider> _providers)
        {
            m_providers = _providers;
        }

        public AbstractCompositeLastAccessProvider(params ILastAccessProvider[] _providers) : this(_providers.ToList()){}

        public abstract DateTime LastAccessUTC{ get; }

        protected IList<ILastAccessProvider> Providers{ get { return m_providers; } }
    }
}
