using System.Collections.Generic;

using ValleRia.Logging;

namespace ValleRia.Vars
{
	public class CollectionVars : DecoratedVars, ICollectionVars
	{
		public CollectionVars(IMutableVars _vars) : base(_vars)
		{
		}
			
		/// <summary>
		/// Gets the vars with the given ID and parses it to a list of the given type. If not found, 
		/// null will return.
		/// </summary>
		/// <returns>The vars as list.</returns>
		public IList<T> GetVars<T>(string _id)
		{
			// A missing id gives null; a stored value that is not an IList<T>, e.g. a list of
			// another element type, throws InvalidCastException.
			return GetVar<IList<T>>(_id, null);
		}
	}
}
