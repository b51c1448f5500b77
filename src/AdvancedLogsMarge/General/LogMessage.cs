/*
 * Holds one log row with its source id and the timestamp used as its sort key. The timestamp comes
 * from the first format whose regex matches the row. A row with no match gets DateTime.MinValue,
 * and matched text that fails the exact parse gets DateTime.MaxValue. A null format list, used for
 * end markers, also gives DateTime.MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace AdvancedLogsMarge.General
{
    public class LogMessage
    {

        public int LogInstanceId { get; set; }
        
        public string Row { get; set; }

        public DateTime TimeStamp { get; set; }
        

        public LogMessage(string row, List<TimeFromat> timeFromats,int instanceId)
        {
            LogInstanceId = instanceId;
            Row = row;
            if(timeFromats==null)
                TimeStamp=DateTime.MaxValue;
            else
                TimeStamp = ExtructDateTime(timeFromats);

        }

        public LogMessage()
        {
            TimeStamp = DateTime.MaxValue;
        }

        public DateTime ExtructDateTime(List<TimeFromat> timeFromats)
        {
            Match m;
            // The list order matters: the first pattern that matches wins, even if a later one
            // would also match.
            foreach (var timeFromat in timeFromats)
            {
                // Groups[0] is the whole match, so each pattern must match exactly the text its
                // format string parses, with nothing around it.
                m = Regex.Match(Row, timeFromat.RegexPattern);
                if (m.Success)
                    return ParssTime(m.Groups[0].Value, timeFromat.Format);

            }
            // A row without a timestamp (a stack trace line) comes out right after the row before it.
            return DateTime.MinValue;
        }

        /// <summary>
        /// Parses with a fixed format and returns DateTime.MaxValue on failure, so rows it can't
        /// parse sort last.
        /// </summary>
        public static DateTime ParssTime(string time)
        {
            DateTime temp;
            if (DateTime.TryParseExact(time, "yy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out temp))
                return temp;
            else
                return DateTime.MaxValue;
        }
        public static DateTime ParssTime(string time, string fromat)
        {
            DateTime temp;
            // With DateTimeStyles.None and the invariant culture, leading or trailing spaces or
            // culture-specific month names make the parse fail.
            if (DateTime.TryParseExact(time, fromat, CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out temp))
                return temp;
            else
                return DateTime.MaxValue;
        }
    }
}
