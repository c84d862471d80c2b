/*
 * Holds the attribute chosen as the most important result, plus extra values keyed by
 * ImportantResultParam; callers construct it with the attribute, then attach values through
 * AddParam and read them back through GetParam.
 */
using System;
using System.Collections.Generic;

namespace ZENLALIA.Flow
{
	/// <summary>
	/// Object which holds information about the most important result and its parameters.
	/// </summary>
	public class MostImportantResult
	{
		private ImportantResultAttribute m_mostImportantAttribute;
		private IDictionary<ImportantResultParam, object> m_params;

		public MostImportantResult(ImportantResultAttribute _attribute)
		{
			m_mostImportantAttribute = _attribute;
			m_params = new Dictionary<ImportantResultParam, object>();
		}

		public void AddParam(ImportantResultParam _param, object _value)
		{
			// Uses the indexer setter, so adding the same key twice overwrites the earlier value
			// instead of throwing.
			m_params[_param] = _value;
		}

		public object GetParam(ImportantResultParam _param)
		{
			// Reading a key that was never added throws KeyNotFoundException rather than returning
			// null.
			return m_params[_param];
		}

		public ImportantResultAttribute MostImportantAttribute
		{
			get { return m_mostImportantAttribute; }
		}

		public override string ToString()
		{
			return String.Format("[MostImportantResult attribute={0}]", MostImportantAttribute.ToString());
		}
	}
}
