/*
 * Builds a ServerResponseDeviceID from the response status and the string under "device_id".
 */
using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;

namespace Brimenex.Servercomm.Json
{
    public class DeviceIDParser : BasicResponseParser
    {
        private const string kUDID = "device_id";

        public DeviceIDParser()  { }

        public override ServerResponseBasic ParseResponse(ProxyObject _data)
        {
            return new ServerResponseDeviceID(ParseStatus(_data), ParseData(_data));
        }

        protected string ParseData(ProxyObject _data)
        {
            // A missing object or a missing key gives a null id rather than an empty string.
            if(_data == null) { return null; }
            if(!_data.HasKey(kUDID)) { return null; }
            // ToString on the Variant yields the id text.
            return _data.GetValue(kUDID).ToString();
        }
    }
}
