using System;
using System.Collections.Generic;
using System.Globalization;

namespace ValleRia.Vars
{
	/// <summary>
	/// Attempts to produce primitives, like for example ints or floats, out of 
	/// the var entries that need to be parsed.
	/// </summary>
	public class PrimitiveFactory : IVarEntryFactory
	{
		//==============================================
		// IVarEntryFactory
		//==============================================

		public PrimitiveFactory()
		{
		}

		/// <summary>
		/// Create a new var based on the var type and the contents string 
		/// provided.
		/// </summary>
		/// <returns>The created var object or null if this factory was unable to handle the given input.</returns>
		/// <param name="_varType">The type string of the new var.</param>
		/// <param name="_content">The content that specifies the var.</param>
		/// <param name="_params">Optional, more contextual parameters.</param>
		public object Create(string _varType, string _content, IDictionary<string,object> _params)
		{
			if (_varType == "short")
			{
				return Convert.ToInt16(_content.Trim());
			}
			else if (_varType == "int")
			{
				return Convert.ToInt32(_content.Trim());
			}
			else if (_varType == "long")
			{
				return Convert.ToInt64(_content.Trim());
			}
			else if (_varType == "float")
			{
				return Convert.ToSingle(_content.Trim(), CultureInfo.InvariantCulture);
			}
			else if (_varType == "double")
			{
				return Convert.ToDouble(_content.Trim(), CultureInfo.InvariantCulture);
			}
			else if (_varType == "decimal")
			{
				return Convert.ToDecimal(_content.Trim(), CultureInfo.InvariantCulture);
			}
			else if (_varType == "bool")
			{
				return Convert.ToBoolean(_content.Trim());
			}
			else if (_varType == "string")
			{
				return _content;
			}

			return null;
		}
	}
}
