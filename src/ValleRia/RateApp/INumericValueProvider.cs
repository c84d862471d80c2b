/*
 * Reads a value by ID as any self-comparable type, such as int or DateTime.
 */
using System;

namespace ValleRia.RateApp
{
	public interface INumericValueProvider
	{
		T GetValue<T>( string _id ) where T : IComparable<T>;
	}
}
