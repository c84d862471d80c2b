/*
 * String-keyed specialization of the keyed item collection, adding no behavior.
 */
namespace  ValleRia.Collections
{
	public class CollectionByStringID<T> : CollectionByID<string, T>
	{
		public CollectionByStringID()
		{
		}
	}
}
