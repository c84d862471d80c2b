/*
 * Maps Gender to one-letter symbols and parses text back; GenderSymbol's "m", "f" and empty
 * outputs parse back to MALE, FEMALE and UNKNOWN.
 */
using System;
using ValleRia.Logging;

namespace ValleRia.Social {
    public static class UserUtils {
        public static string GenderSymbol(Gender _gender) {
            switch(_gender) {
            case Gender.MALE: return "m";
            case Gender.FEMALE: return "f";
            default: return string.Empty;
            }
        }

        public static Gender ParseGender(string _str) {
            // Null input throws at Trim. Whitespace-only input becomes empty, giving UNKNOWN, and
            // unmatched text such as "x" throws ArgumentException.
            _str = _str.Trim().ToLowerInvariant();

            if(string.IsNullOrEmpty(_str)) { return Gender.UNKNOWN; }
            if(_str == "m" || _str == "male") { return Gender.MALE; }
            if(_str == "f" || _str == "female") { return Gender.FEMALE; }

            throw new ArgumentException("Invalid string representation of a Gender: " + _str, "_str");
        }
    }
}
