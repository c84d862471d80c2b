/*
 * Type ID strings for collections: "array" and "array2D".
 */
using System;

namespace ValleRia.Vars
{
	public static class CollectionTypes
	{
		public const String ArrayID = "array";
		public const String Array2DID = "array2D";
	}
}
