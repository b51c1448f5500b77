/*
 * Unit tests for HelperClass, covering how it reads regex and format pairs from a pattern file and
 * how it finds and then parses a timestamp within a log row.
 */
using System;
using System.IO;
using Helper;
using Xunit;

namespace AdvancedLogsMerge.Tests
{
    public class PatternTests
    {
        [Fact]
        public void GetFormatsReadsRegexThenFormatSkipsBlankLinesAndGivesNullForAMissingFile()
        {
            var file = Path.GetTempFileName();
            // Each line holds a regex, the <<|>> separator, then a DateTime format; the blank line
            // must be skipped.
            File.WriteAllLines(file, new[]
            {
                @"\d{2}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3}<<|>>yy-MM-dd HH:mm:ss.fff", "", @"\d{2}/\d{2}/\d{4}<<|>>dd/MM/yyyy"
            });

            var formats = HelperClass.GetFormats(file);

            Assert.Equal(2, formats.Count);
            Assert.Equal(@"\d{2}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3}", formats[0].RegexPattern);
            Assert.Equal("yy-MM-dd HH:mm:ss.fff", formats[0].Format);
            Assert.Equal("dd/MM/yyyy", formats[1].Format);
            // A file that does not exist yields null rather than an empty list.
            Assert.Null(HelperClass.GetFormats(file + ".missing"));
        }

        [Fact]
        public void RegexFindMatchExtractsTheTimestampAndParssTimeParsesIt()
        {
            const string row = "[INFO] 26-12-13 10:00:04.500 request served";
            const string regex = @"\d{2}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3}";

            var text = HelperClass.RegexFindMatch(regex, row);

            Assert.Equal("26-12-13 10:00:04.500", text);
            Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 4, 500), HelperClass.ParssTime(text, "yy-MM-dd HH:mm:ss.fff"));
            // Text that does not fit the format parses to DateTime.MinValue instead of throwing.
            Assert.Equal(DateTime.MinValue, HelperClass.ParssTime(text, "dd/MM/yyyy HH:mm:ss"));
            Assert.Equal("", HelperClass.RegexFindMatch("", row));
            // A pattern with no match, like an empty pattern, yields an empty string.
            Assert.Equal("", HelperClass.RegexFindMatch(@"\d{2}/\d{2}/\d{4}", row));
        }
    }
}
