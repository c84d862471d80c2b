/*
 * An item that carries an expiration DateTime.
 */
using System;

namespace ValleRia.Utils.Time
{
	public interface ITimeExpiringItem
	{
		DateTime ExpirationDate { get; }
	}
}
