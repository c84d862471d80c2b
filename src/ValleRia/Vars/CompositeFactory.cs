using System.Collections.Generic;

namespace ValleRia.Vars
{
    /// <summary>
    /// Tries factories in order; the first that returns non-null wins, so order sets priority when
    /// types overlap.
    /// </summary>
    public class CompositeFactory : IVarEntryFactory
    {

        private IEnumerable<IVarEntryFactory> m_factories;

        public CompositeFactory(IEnumerable<IVarEntryFactory> _factories)
        {
            m_factories = _factories;
        }

        /**
         * Creates object based on it's "type" and returns the created object.
         * @returns null if factory does not handle given type.
         */
        public object Create(string _varType, string _content, IDictionary<string, object> _params)
        {
            foreach(var f in m_factories)
            {
                var ret = f.Create(_varType, _content, _params);
                if(ret != null)
                {
                    // returning first creation that did not return null.
                    return ret;
                }
            }

            // Null when no factory handles the type, including an empty factory list.
            return null;
        }
    }

}
