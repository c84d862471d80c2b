/*
 * Builds a ServerResponseFileList from the response status and the strings in the "files" array.
 * The list is null whenever the data, the key or the array is missing.
 */
using System.Collections;
using System.Collections.Generic;

using TinyJSON;
using Brimenex.ThirdParty.TinyJSON;

namespace Brimenex.Servercomm.Json
{
    public class FileListResponseParser : BasicResponseParser
    {
        private const string Files = "files";

        public FileListResponseParser() { }

        public override ServerResponseBasic ParseResponse(ProxyObject _data)
        {
            return new ServerResponseFileList(ParseStatus(_data), ParseFileList(_data));
        }

        protected IEnumerable<string> ParseFileList(ProxyObject _data)
        {
            if(_data == null) { return null; }
            if(!_data.HasKey(Files)) { return null; }

            // A "files" value that is not an array also produces a null list.
            ProxyArray array = _data.GetValue(Files) as ProxyArray;
            if(array == null) { return null; }

            List<string> result = new List<string>();
            foreach(Variant item in array)
            {
                // A single null entry discards the whole list and returns null, so callers never
                // get a partial list.
                if(item == null) { return null; }

                result.Add(item.ToString());
            }

            return result;
        }
    }
}
