/*
 * Turns a delimited string into a typed 1D or 2D collection when the var type is "array" or
 * "array2D", and returns null for any other type. Parameters choose the item type, which defaults
 * to "string", and the delimiters: "," by default for 1D, and "|" then "," for 2D. The matching
 * StringUtils.Split overload does the conversion and is always called with RemoveEmptyEntries.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using ValleRia.Utils;
using ValleRia.Utils.String;


namespace ValleRia.Vars
{
    public class CollectionFactory : IVarEntryFactory
    {

        /// <summary>
        /// Keys read from the node's parameter dictionary.
        /// </summary>
        public const string kParamItemType = "type";
        public const string kParamDelimiter = "delimiter";
        // for 2D collections
        public const string kParamDelimiter1 = "delimiter1";
        public const string kParamDelimiter2 = "delimiter2";

        public const string DEFAULT_DELIMITER = ",";
        public const string DEFAULT_DELIMITER1 = "|";
        public const string DEFAULT_DELIMITER2 = ",";
		
        public CollectionFactory()
        {
        }

        /// <summary>
        /// Types are compared case-sensitively with ==, so "Array" returns null.
        /// </summary>
        public object Create(string _varType, string _content, IDictionary<string, object> _params)
        {
            if (_varType == "array")
            {
				
                return CreateArray(_content, _params);
            }
            else if (_varType == "array2D")
            {
                return CreateArray2D(_content, _params);
            }

			return null;
        }

        private object CreateArray(string _content, IDictionary<string, object> _params)
        {
            var delim = GetDelimiter(_params);
            var type = GetItemType(_params);

            System.Console.WriteLine(" ------- CreateArray, del=" + delim + ", type=" + type);

            // Each supported item type maps to one Split<T> call; for example, content "1,2,3"
            // with type "int" and no delimiter param is split on ",".
            if (type == "short")
            {
                return StringUtils.Split<short>(_content, delim, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (type == "int")
            {
                return StringUtils.Split<int>(_content, delim, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (type == "long")
            {
                return StringUtils.Split<long>(_content, delim, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (type == "float")
            {
                return StringUtils.Split<float>(_content, delim, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (type == "double")
            {
                return StringUtils.Split<double>(_content, delim, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (type == "string")
            {
                return StringUtils.Split<string>(_content, delim, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (type == "decimal")
            {
                return StringUtils.Split<decimal>(_content, delim, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (type == "bool")
            {
                return StringUtils.Split<bool>(_content, delim, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                // An unknown item type returns the same null as an unhandled var type, so callers
                // cannot tell the two cases apart.
                return null;
            }
        }

        private object CreateArray2D(string _content, IDictionary<string, object> _params)
        {
            var delims = GetDelimiters2D(_params);
            var type = GetItemType(_params);

            if (type == "short")
            {
                // delimiter1 (default "|") is passed before delimiter2 (default ","); under the
                // defaults, content looks like "1,2|3,4".
                return StringUtils.Split<short>(_content, delims.First, delims.Second, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (type == "int")
            {
                return StringUtils.Split<int>(_content, delims.First, delims.Second, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (type == "long")
            {
                return StringUtils.Split<long>(_content, delims.First, delims.Second, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (type == "float")
            {
                return StringUtils.Split<float>(_content, delims.First, delims.Second, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (type == "double")
            {
                return StringUtils.Split<double>(_content, delims.First, delims.Second, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (type == "string")
            {
                return StringUtils.Split<string>(_content, delims.First, delims.Second, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (type == "decimal")
            {
                return StringUtils.Split<decimal>(_content, delims.First, delims.Second, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (type == "bool")
            {
                return StringUtils.Split<bool>(_content, delims.First, delims.Second, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                return null;
            }
        }

        private string GetDelimiter(IDictionary<string, object> _params)
        {
            object delimObj;
            if (!_params.TryGetValue(kParamDelimiter, out delimObj))
                delimObj = DEFAULT_DELIMITER;

            // A delimiter param that is not a string becomes null here instead of falling back to
            // the default; GetDelimiters2D and GetItemType behave the same way.
            return delimObj as string;
        }

        private IPair<string, string> GetDelimiters2D(IDictionary<string, object> _params)
        {
            object delim1Obj;
            if (!_params.TryGetValue(kParamDelimiter1, out delim1Obj))
                delim1Obj = DEFAULT_DELIMITER1;

            object delim2Obj;
            if (!_params.TryGetValue(kParamDelimiter2, out delim2Obj))
                delim2Obj = DEFAULT_DELIMITER2;

            return new Pair<string, string>(delim1Obj as string, delim2Obj as string);
        }

        private string GetItemType(IDictionary<string, object> _params)
        {
            object itemTypeObj;

            // A missing type means "string", so items are strings unless a type is given.
            if (!_params.TryGetValue(kParamItemType, out itemTypeObj))
                itemTypeObj = "string";

            return itemTypeObj as string;

        }
    }

}
