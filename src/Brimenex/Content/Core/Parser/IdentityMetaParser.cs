using System;
using System.Collections.Generic;
using Brimenex.Servercomm.Json;
using Brimenex.ThirdParty.TinyJSON;
using TinyJSON;

namespace Brimenex.Content.Core.Parser
{
    /// <summary>
    /// Returns a JSON scalar as a plain bool, string, int or float; objects and arrays are
    /// rejected.
    /// </summary>
    public class IdentityMetaParser : AbstractMetaParser
    {
        public IdentityMetaParser(List<string> _metaIds)
            : base(_metaIds)
            {
                
            }

        public override object ParseMeta(Variant _jsonObj)
        {
            // special handling for null, where a conversion to a specific type
            // is not meaningful.
            if (_jsonObj == null)
            {
                return null;
            }

            if (_jsonObj is ProxyObject)
            {
                throw new ArgumentException("ProxyObject cannot be parsed with IdentityMetaParser");
            }

            if (_jsonObj is ProxyArray)
            {
                throw new ArgumentException("ProxyArray cannot be parsed with IdentityMetaParser");
            }

            // the conversions of Variant are explicit, which is why the
            // explicit cast must be used.
            if (_jsonObj is ProxyBoolean)
            {
                return ((bool)_jsonObj);
            }

            if (_jsonObj is ProxyString)
            {
                return ((string)_jsonObj);
            }

            // when we ask for the numeric value of a numeric proxy,
            // we must remember to check for a conversion to int as
            // well as to float. We cannot rely on the int check implicitly
            // converting the numeric value to float - It's intentionally
            // an explicit conversion.
            int valueAsInt = ((int)_jsonObj);
            // Both casts are taken so that whole numbers can be told apart from fractional ones
            // below.
            float valueAsFloat = ((float)_jsonObj);

            // if the float and int results are equal, it means that the value
            // was a whole number, and we want to return this as an int. Otherwise
            // it is returned as a float (Rarely should really want it as a float, since
            // a float cannot precisely express all whole number values, compared to an
            // int).
            if (valueAsInt == valueAsFloat)
            {
                // A whole value such as 3.0 comes back as int 3, while 2.5 makes the int cast
                // differ and comes back as float 2.5.
                return valueAsInt;
            }
            else
            {
                return valueAsFloat;
            }
        }
    }
}
