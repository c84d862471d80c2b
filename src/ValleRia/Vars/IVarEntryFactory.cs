/*
 * Creates a var object from a type string, content and parameters.
 */
using System;
using System.Collections.Generic;

namespace ValleRia.Vars
{
	public interface IVarEntryFactory
	{
		object Create(String _varType, String _content, IDictionary<String, object> _params);
	}
}
