/*
 * Event carrying a device identifier string, exposed as a read-only field and printed by ToString.
 */
using Brimenex.Core;
using ValleRia.Events;

namespace Brimenex.Events
{
	public class DeviceIDRetrieved : Event
	{
		public const string EVENT_ID = "DeviceIDRetrieved";
		
		public readonly string DeviceUDID;

		public DeviceIDRetrieved(string _deviceUDID) : base(EVENT_ID)
		{
			this.DeviceUDID = _deviceUDID;
		}
		
		public override string ToString()
		{
			return string.Format("[DeviceIDRetrieved DeviceUDID={0}]", DeviceUDID);
		}
	}
}
