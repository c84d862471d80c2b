/*
 * Type ID strings for the eight primitive kinds, such as "bool" for booleans; the collection IDs
 * live in CollectionTypes.
 */
using System;

namespace ValleRia.Vars
{
	public static class PrimitiveTypes
	{
		public const String ShortID		= "short";
		public const String IntID		= "int";
		public const String LongID		= "long";
		public const String FloatID		= "float";
		public const String DoubleID	= "double";
		public const String DecimalID	= "decimal";
		public const String BooleanID	= "bool";
		public const String StringID	= "string";
	}
}
