using System.Collections.Generic;

/* This file has been prepared for DoxyGen automated documentation generation. */
using ValleRia.Events;

namespace ZENLALIA.Events
{
    public class MultiTouch : Event
    {
        public const string EVENT_ID = "MultiTouch";

        private IList<int> m_indices;

        /// <summary>
        /// The list is kept by reference, not copied.
        /// </summary>
        public MultiTouch(IList<int> _index)
            : base ("MultiTouch")
        {
            m_indices = _index;
        }

        public IList<int> Indices { get { return m_indices; } }
    }
}
