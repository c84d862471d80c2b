/*
 * Flattens nested XML "domain" nodes into prefixed var ids, then passes leaf nodes to a
 * StandardNodeHandler. Each domain node pushes its name and delimiter onto parallel stacks, and
 * each completed domain pops both. Every other node except "region" is stored under an id formed
 * by joining all open domains with their delimiters. Domain and region nodes create no vars
 * themselves.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ValleRia.Vars
{
    public class DomainBasedXMLNodeHandler : INodeHandler
    {

        // Xml definitions
        const string kDomain = "domain";
        const string kRegion = "region";
        // domain params:
        const string kDomainDelimiter = "delimiter";


        const string DEFAULT_DOMAIN = "";
        const string DEFAULT_DELIMITER = "_";


        private StandardNodeHandler m_standardHandler;

        /// <summary>
        /// Parallel stacks that stay the same length because every push and pop is paired;
        /// RenderedDomain reads both at the same index.
        /// </summary>
        IList<string> m_currentDomains;
        IList<string> m_currentDelimiters;

        public DomainBasedXMLNodeHandler(IVarEntryFactory _factory)
        {
            m_standardHandler = new StandardNodeHandler(_factory);
            m_currentDomains = new List<string>();
            m_currentDelimiters = new List<string>();
        }


        public void HandleNewNode(string _nodeID, string _nodeType, string _nodeValue, IDictionary<string, object> _params, IMutableVars _vars)
        {
            if(_nodeType == kDomain)
            {
                HandleNewDomain(_nodeID, _params);
            }
            else if(_nodeType == kRegion)
                return;
            else
            {
                HandleNode(_nodeID, _nodeType, _nodeValue, _params, _vars);
            }
        }

        /// <summary>
        /// Only domain completions change state; these calls must mirror the domain opens, or an
        /// ended domain's prefix stays on later nodes.
        /// </summary>
        public void HandleNodeComplete(string _nodeID, string _type)
        {
            if (_type == kDomain)
                HandleDomainComplete();
        }

        // ------------ helpers -------------------

        private void HandleNewDomain(string _domain, IDictionary<string, object> _params)
        {
            AddDomain(_domain);
            CheckAddDelimiter(_params);

        }

        private void HandleDomainComplete()
        {
            RemoveDomain();
            RemoveDelimiter();
        }

        private void HandleNode(string _nodeID, string _nodeType, string _nodeValue, IDictionary<string, object> _params, IMutableVars _vars)
        {
            m_standardHandler.HandleNewNode(RenderedDomain + _nodeID, _nodeType, _nodeValue, _params, _vars);
        }





        private void AddDomain(string _domain)
        {
            m_currentDomains.Add(_domain);
        }

        private void RemoveDomain()
        {
            // Popping an empty stack is ignored, so an extra completion does nothing.
            if (m_currentDomains.Count > 0)
                m_currentDomains.RemoveAt(m_currentDomains.Count - 1);
        }


        private void CheckAddDelimiter(IDictionary<string, object> _params)
        {
            object delim;
            if (!_params.TryGetValue(kDomainDelimiter, out delim))
                delim = DEFAULT_DELIMITER;

            // The cast throws InvalidCastException if the delimiter param is not a string.
            AddDelimiter((string)delim);
        }
        private void AddDelimiter(string _delimiter)
        {
            m_currentDelimiters.Add(_delimiter);
        }

        private void RemoveDelimiter()
        {
            if (m_currentDelimiters.Count > 0)
                m_currentDelimiters.RemoveAt(m_currentDelimiters.Count - 1);
        }

        private string RenderedDomain
        {
            get
            {
                var sb = new System.Text.StringBuilder();

                // Opening domain "ui" (default "_") and then "menu" with delimiter "." renders
                // "ui_menu.", so node "width" becomes "ui_menu.width"; with no open domain the id
                // is unchanged.
                for(int i = 0; i < m_currentDomains.Count;i ++)
                {
                    sb.Append(m_currentDomains[i]);
                    sb.Append(m_currentDelimiters[i]);
                }

                return sb.ToString();
            }
        }
    }

}
