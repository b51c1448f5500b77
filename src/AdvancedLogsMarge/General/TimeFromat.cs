/*
 * Pairs an exact DateTime format string with the regex that finds that timestamp text in a log
 * row.
 */
namespace AdvancedLogsMarge.General
{
    public class TimeFromat
    {
        public string Format { get; set; }
        public string RegexPattern { get; set; }
        
        public TimeFromat(string format,string regex)
        {
            Format = format;
            RegexPattern = regex;
        }

        
    }
}
