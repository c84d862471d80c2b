/*
 * Builds one var per node through the factory and adds it to the container under the node id; no
 * state is kept between nodes.
 */
using System;
using System.Collections.Generic;
using ValleRia.Logging;


namespace ValleRia.Vars
{
    public class StandardNodeHandler : INodeHandler
    {

        private IVarEntryFactory m_factory;

        public StandardNodeHandler(IVarEntryFactory _factory)
        {
            m_factory = _factory;
           
        }

        public void HandleNewNode(string _nodeID, string _nodeType, string _nodeValue, IDictionary<string, object> _params, IMutableVars _vars)
        {
            object val = m_factory.Create(_nodeType, _nodeValue, _params);
            // A null from the factory means no factory handled the type, so loading stops with
            // NotSupportedException instead of skipping the node.
            if (val != null)
            {
                _vars.AddVar(_nodeID, val);
            }
            else
            {
                throw new NotSupportedException("Vars with type=" + _nodeType + " are not supported, id=" + _nodeID);
            }
        }
        public void HandleNodeComplete(string _nodeID, string _type)
        {
         
        }
    }

}
