/*
 * Integration tests that write temporary log files, run LogHandler.MargeLogs through the shared
 * Singleton instance, and check the merged output. Marge installs a SynchronizationContext whose
 * Post only signals completion, so the test can wait for the background merge without running the
 * UI handler. It then reads the rows back with blanks dropped. One test checks ordering across two
 * timestamp formats, and the other checks the hundred-row cap when unlicensed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using AdvancedLogsMarge.General;
using ObservableCollectionExtention;
using SingletonEx;
using Xunit;

namespace AdvancedLogsMerge.Tests
{
    public class MergeTests
    {
        /// <summary>
        /// Each regex pairs with the format below it: the short one matches e.g. 26-12-13
        /// 10:00:04.500, and the long one matches 13/12/2026 10:00:05.
        /// </summary>
        const string ShortRegex = @"\d{2}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3}";
        const string ShortFormat = "yy-MM-dd HH:mm:ss.fff";
        const string LongRegex = @"\d{2}/\d{2}/\d{4} \d{2}:\d{2}:\d{2}";
        const string LongFormat = "dd/MM/yyyy HH:mm:ss";

        /// <summary>
        /// BackgroundWorker posts its completion here; the handler, which shows a message box
        /// and calls the WPF view model, is not run: Post only tells that the merge has ended.
        /// </summary>
        class CompletionSignal : SynchronizationContext
        {
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim();

            /// <summary>
            /// The callback is never invoked, so the only effect is setting the signal.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                Done.Set();
            }
        }

        static string NewFolder()
        {
            // A fresh GUID-named folder keeps each test's logs and merged.txt apart.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        static string WriteLog(string folder, string name, IEnumerable<string> rows)
        {
            var path = Path.Combine(folder, name);
            File.WriteAllLines(path, rows);
            return path;
        }

        /// <summary>
        /// Runs the merge as Scan does, and gives the output's rows.
        /// </summary>
        static List<string> Marge(string folder, IEnumerable<string> files)
        {
            var fileList = new ObservableCollectionExt<string>();
            fileList.AddRange(files);
            var output = Path.Combine(folder, "merged.txt");
            var signal = new CompletionSignal();
            var previous = SynchronizationContext.Current;
            // Installed before MargeLogs so its background work posts completion to this signal;
            // the previous context is restored in finally.
            SynchronizationContext.SetSynchronizationContext(signal);
            try
            {
                Singleton.Instance<LogHandler>().MargeLogs(output, fileList.GetAsStringList(), new List<TimeFromat>
                {
                    new TimeFromat(ShortFormat, ShortRegex),
                    new TimeFromat(LongFormat, LongRegex)
                });
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            // Fails the test if no completion arrives within 30 seconds.
            Assert.True(signal.Done.Wait(TimeSpan.FromSeconds(30)), "the merge did not finish");
            // Blank rows are dropped, so the assertions compare only rows with text.
            return File.ReadAllLines(output).Where(row => row.Length != 0).ToList();
        }

        [Fact]
        public void MargeLogsWritesEveryRowOfEveryFileInTimestampOrder()
        {
            var folder = NewFolder();
            // The blank row and the untimed continuation line cover rows without a timestamp; the
            // continuation must stay after its row.
            var first = WriteLog(folder, "first.log", new[]
            {
                "26-12-13 10:00:01.000 start", "", "26-12-13 10:00:04.500 work", "   at Worker.Run()", "26-12-13 10:00:09.000 stop"
            });
            var second = WriteLog(folder, "second.log", new[]
            {
                "INFO 13/12/2026 10:00:00 boot", "INFO 13/12/2026 10:00:05 ready"
            });
            // An empty file must add nothing.
            var empty = WriteLog(folder, "empty.log", new string[0]);

            var rows = Marge(folder, new[] { first, empty, second });

            // yy 26 reads as 2026, so both formats share the date and sort by time: 00, 01, 04.5
            // with its continuation, 05, 09.
            Assert.Equal(new[]
            {
                "INFO 13/12/2026 10:00:00 boot", "26-12-13 10:00:01.000 start", "26-12-13 10:00:04.500 work",
                "   at Worker.Run()", "INFO 13/12/2026 10:00:05 ready", "26-12-13 10:00:09.000 stop"
            }, rows);
        }

        [Fact]
        public void UnregisteredMargeWritesExactlyTheFirstHundredRows()
        {
            var folder = NewFolder();
            var start = new DateTime(2026, 12, 13, 10, 0, 0);
            Func<int, string> row = second => start.AddSeconds(second).ToString(ShortFormat, CultureInfo.InvariantCulture) + " row " + second;
            // Even and odd seconds from 0 to 159 interleave into 160 timestamped rows.
            var even = WriteLog(folder, "even.log", Enumerable.Range(0, 80).Select(i => row(2 * i)));
            var odd = WriteLog(folder, "odd.log", Enumerable.Range(0, 80).Select(i => row(2 * i + 1)));

            // The cap applies only while the shared license is not licensed.
            Assert.False(Singleton.Instance<LicenseObj>().IsLicensed);
            var rows = Marge(folder, new[] { even, odd });

            // Only seconds 0 to 99 may appear, in order.
            Assert.Equal(Enumerable.Range(0, 100).Select(row), rows);
        }
    }
}
