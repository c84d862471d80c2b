/*
 * Exposes the last access time as a UTC DateTime.
 */
using System;

namespace ValleRia.Utils.Time
{
	public interface ILastAccessProvider
	{
		DateTime LastAccessUTC { get; }
	}
}
