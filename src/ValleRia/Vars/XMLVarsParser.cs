/*
 * Parses an XML string into vars by walking the document depth-first and reporting each element
 * below the root to the node handler. For each element, the handler first gets a start call with
 * the element's id attribute, name, full inner text and attributes. Then come the calls for its
 * child elements, and finally a completion call, so the handler can track nesting.
 */
using System.Collections.Generic;
using System.Xml;

using ValleRia.Logging;

namespace ValleRia.Vars
{
	/// <summary>
	/// Parses a simple XML data structure into vars.
	/// </summary>
	public class XMLVarsParser : AbstractVarsParser, IStringParser
	{
		public const string kNodeVarID = "id";

		public XMLVarsParser(INodeHandler _handler)
		:base(_handler)
		{
		}

		public XMLVarsParser(IVarEntryFactory _factory)
		:base(_factory)
		{
		}

		// Return the type of source you want to parse.
		public override ParsingSourceType SourceType
		{
			get
			{
				return ParsingSourceType.ContentString;
			}
		}

		// If you returned ParsingSourceType.ContentString above, this method will be called with the source to parse.
		public void ParseIntoVars(string _contentString, IMutableVars _vars)
		{
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, LoadXml does not fetch external DTDs or entities referenced by the
			// content.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(_contentString);

			ParseXML(xmlDoc, _vars);
		}

		private void ParseXML(XmlDocument _xml, IMutableVars _vars)
		{
			HandleNode(_xml, _vars);
		}

		private void HandleNode(XmlNode _node, IMutableVars _vars)
		{
			// Text, comment and other non-element nodes are skipped; their text is already part of
			// the parent's InnerText.
			if (_node.NodeType != XmlNodeType.Element && _node.NodeType != XmlNodeType.Document)
			{
				return;
			}

			string nodeType = _node.Name;
			string innerText = _node.InnerText;
			IDictionary<string, object> attDic = GetAttributeDic(_node.Attributes);
			string nodeID = GetNodeID(attDic);

			// Example: for <vars><int id="a">3</int></vars>, the document and the root vars
			// element are only walked. The int element gets HandleNewNode("a", "int", "3", ...)
			// and then HandleNodeComplete.
			bool isNonTopLevelNode = (_node.NodeType != XmlNodeType.Document) && (_node.ParentNode.NodeType != XmlNodeType.Document);
			if (isNonTopLevelNode)
			{
				NodeHandler.HandleNewNode(nodeID, nodeType, innerText, attDic, _vars);
			}

			if (_node.HasChildNodes)
			{
				for (int i = 0; i < _node.ChildNodes.Count; ++i)
				{
					XmlNode childNode = _node.ChildNodes[i];
					HandleNode(childNode, _vars);
				}
			}

			if (isNonTopLevelNode)
			{
				NodeHandler.HandleNodeComplete(nodeID, nodeType);
			}
		}

		private IDictionary<string, object> GetAttributeDic(XmlAttributeCollection _col)
		{
			Dictionary<string,object> res = new Dictionary<string, object>();
			if (_col == null)
			{
				return res;
			}
			

			for (int i = 0; i < _col.Count; ++i)
			{
				XmlAttribute attr = _col[i];

				res.Add(attr.Name, attr.InnerText);
			}

			return res;
		}

		private string GetNodeID(IDictionary<string, object> _params)
		{
			object val;
			_params.TryGetValue(kNodeVarID, out val);

			// Elements without an id attribute get a null node ID.
			return val as string;
		}
	}
}
