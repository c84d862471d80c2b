/*
 * Turns stored lucky spin strings back into info objects for a wheel, a single prize and a grand
 * prize. Each format is a payload, a '#' and a UNIX timestamp, which is converted to a UTC
 * DateTime. An empty string gives a default object, and non-numeric fields make Convert throw a
 * FormatException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimenex.Resources;
using ValleRia.Logging;
using ValleRia.Utils.Date;
using ValleRia.Utils.String;

namespace ZENLALIA
{
    public static class LuckySpinParsers
    {
        public static LuckySpinWheelInfo ParseWheelString(string _serialized)
        {
            if (_serialized == string.Empty)
            {
                return new LuckySpinWheelInfo();
            }
            
            // The wheel payload is "id:amount" items separated by commas; for example,
            // "coins:50,gems:2" yields two ResourceSnips, of 50 and 2. Any number of '#' parts
            // other than two is logged and gives an empty wheel.
            List<string> parts = StringUtils.Split(_serialized, "#", StringSplitOptions.RemoveEmptyEntries).ToList();
            if (parts.Count != 2)
            {
                Logger.Error("Invalid serialized Spin Wheel: " + _serialized);
                return new LuckySpinWheelInfo();
            }
            
            string prizesString = parts[0];
            long timestamp = Convert.ToInt64(parts[1]);
            
            DateTime date = DateUtils.dateFromUNIXTimestampUTC(timestamp);
            
            // The two-separator Split yields one inner sequence per comma item, split again on
            // ':'. Each inner sequence must hold an id and then an integer amount.
            List<ResourceSnip> prizes = StringUtils.Split(prizesString, ",", ":", StringSplitOptions.RemoveEmptyEntries).ToList().ConvertAll(item =>
            {
                List<string> pair = item.ToList();
                string resourceID = pair[0];
                int amount = Convert.ToInt32(pair[1]);

                return new ResourceSnip(resourceID, amount);
            });
            
            return new LuckySpinWheelInfo(date, prizes);
        }
        
        public static LuckySpinPrizeInfo ParsePrizeString(string _serialized)
        {
            if (_serialized == string.Empty)
            {
                return new LuckySpinPrizeInfo();
            }
            
            // There is no part-count check here, so a string without a '#' part makes parts[1]
            // throw.
            List<string> parts = StringUtils.Split(_serialized, "#", StringSplitOptions.RemoveEmptyEntries).ToList();
            string indexString = parts[0];
            long timestamp = Convert.ToInt64(parts[1]);
            
            DateTime date = DateUtils.dateFromUNIXTimestampUTC(timestamp);

            // "collected" in place of an index gives a collected prize dated by the timestamp.
            // Otherwise, the number is the prize index.
            if (indexString == "collected")
            {
                return new LuckySpinPrizeInfo(date);
            }
            else
            {
                int index = Convert.ToInt32(indexString);
                return new LuckySpinPrizeInfo(date, index);
            }
        }
        
        public static LuckySpinGrandPrizeInfo ParseGrandPrizeString (string _serialized)
        {
            if (_serialized == string.Empty)
            {
                // Empty input yields cycle index 0, which IsValid accepts, unlike the malformed
                // case below, which uses -1.
                return new LuckySpinGrandPrizeInfo(null, 0, DateTime.MinValue);
            }
            
            List<string> parts = StringUtils.Split(_serialized, "#", StringSplitOptions.RemoveEmptyEntries).ToList();
            if (parts.Count != 2)
            {
                Logger.Error("Invalid serialized Grand Prize: " + _serialized);
                return new LuckySpinGrandPrizeInfo();
            }
            
            long timestamp = Convert.ToInt64(parts[1]);
            DateTime date = DateUtils.dateFromUNIXTimestampUTC(timestamp);

            string prizeString = parts[0];
            // The payload is "id,amount,cycleIndex", so "gems,5,2" gives 5 of gems at cycle index
            // 2.
            List<string> pair = StringUtils.Split(prizeString, ",", StringSplitOptions.RemoveEmptyEntries).ToList();
            string resourceID = pair[0];
            int amount = Convert.ToInt32(pair[1]);
            int cycleIndex = Convert.ToInt32(pair[2]);
            
            return new LuckySpinGrandPrizeInfo(new ResourceSnip(resourceID, amount), cycleIndex, date);
        }
    }
}
