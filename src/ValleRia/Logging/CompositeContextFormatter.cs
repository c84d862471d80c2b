using System.Text;
using System.Linq;
using System.Collections.Generic;

namespace ValleRia.Logging
{
    /// <summary>
    /// Combines multiple formatters.
    /// </summary>
    public class CompositeContextFormatter : IContextFormatter
    {
        /// <summary>
        /// Stores the specified formatters.
        /// </summary>
        private IEnumerable<IContextFormatter> m_formatters;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_formatter1">The first given formatter.</param>
        /// <param name="_formatter2">The second given formatter</param>
        public CompositeContextFormatter(IContextFormatter _formatter1, IContextFormatter _formatter2)
            : this(new List<IContextFormatter> { _formatter1, _formatter2 })
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_formatter1">The first given formatter.</param>
        /// <param name="_formatter2">The second given formatter</param>
        /// <param name="_formatter3">The third given formatter</param>
        public CompositeContextFormatter(IContextFormatter _formatter1, IContextFormatter _formatter2, IContextFormatter _formatter3)
            : this(new List<IContextFormatter> { _formatter1, _formatter2, _formatter3 })
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_formatters">The list of formatters.</param>
        public CompositeContextFormatter(IEnumerable<IContextFormatter> _formatters)
        {
            // Copied, so later changes to the caller's collection have no effect on this
            // formatter.
            m_formatters = new List<IContextFormatter>(_formatters);
        }

        /// <summary>
        /// Takes a <code>Dictionary</code> and returns a formatted <code>string</code> which contains all entries.
        /// </summary>
        /// <param name="_context">The given <code>Dictionary</code>.</param>
        /// <returns>A formatted <code>string</code> which can be written out.</returns>
        public string Format(IDictionary<string, object> _context)
        {
            // Outputs are joined with no separator, in the order the formatters were given.
            StringBuilder sb = new StringBuilder();

            foreach (IContextFormatter formatter in m_formatters)
            {
                // A formatter with nothing to add contributes an empty string, so it leaves the
                // result unchanged.
                sb.Append(formatter.Format(_context));
            }

            return sb.ToString();
        }
    }
}
