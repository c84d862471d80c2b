using System.Collections.Generic;

namespace ValleRia.Vars
{
	// This node handler hooks to the variable parsing process.
	// In combination with an IParser
	// this will allow you to implement your own variable parsing
	// mechanism accommodating your own data.
	public interface INodeHandler
	{
		/// <summary>
		/// Called when a node starts, with its type, raw value and parameters.
		/// </summary>
		void HandleNewNode( string _nodeID, string _type, string _value, IDictionary<string, object> _params, IMutableVars _vars );
		/// <summary>
		/// Called when the node with that ID and type has been fully read.
		/// </summary>
		void HandleNodeComplete( string _nodeID, string _type );
	}
}
