/*
 * Signals, with no payload, that store product info is not ready, under the id IAPInfoNotReady.
 */
using ValleRia.Events;

namespace ZENLALIA.Store
{
	public class IAPInfoNotReady : Event
	{
		public const string EVENT_ID = "IAPInfoNotReady";
		public IAPInfoNotReady() : base("IAPInfoNotReady")
		{
		}
	}
}
