/*
 * Composite var entry factory preloaded with the primitive factory, followed by the collection
 * factory.
 */
using System.Collections.Generic;

namespace ValleRia.Vars
{
	public class StandardFactory : CompositeFactory
	{
		public StandardFactory()
		:base(
			new List<IVarEntryFactory>
			(
				new IVarEntryFactory[]
				{
					new PrimitiveFactory(),
					new CollectionFactory(),
				}
			))
		{
			
		}
	}
}
