using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Text.RegularExpressions;
using System.Linq;
using AdvancedLogsMarge.General;

namespace Helper
{
    /// <summary>
    /// The class contains generic general library methods.
    /// </summary>
    public class HelperClass
    {
        /// <summary>
        /// The delimiter sits between regex and format on each pattern line. A regex that contains
        /// this text would split wrongly.
        /// </summary>
        public static string delimiter = "<<|>>";

        /// <summary>
        /// Save a file dialog, gets the filte parameters and return full path selected by the su
        /// </summary>
        /// <param name="fileDescription"></param>
        /// <param name="fileType"></param>
        /// <returns></returns>
        public static string SaveFileDialog(string fileDescription, string fileType)
        {
            var file = new System.Windows.Forms.SaveFileDialog();
            file.Filter = fileDescription + "|" + fileType;
            file.ShowDialog();
            // On cancel, FileName is an empty string, so callers test for empty.
            return file.FileName;
        }

        /// <summary>
        /// Open file dilog, gets only the name parameter
        /// </summary>
        /// <returns></returns>
        public static List<string> OpenFileDialog()
        {
            var file = new System.Windows.Forms.OpenFileDialog();
            file.Multiselect = true;
            file.ShowDialog();
            return file.FileNames.ToList(); 
        }

        /// <summary>
        /// Show yes no waring  messagebox
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool ShowWarningMessageBox(string message)
        {
            var v = System.Windows.Forms.MessageBox.Show(message, "Warning",
                System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning);

            return (v == System.Windows.Forms.DialogResult.Yes);
        }

        /// <summary>
        /// Show information box
        /// </summary>
        /// <param name="message"></param>
        public static void ShowMessageBox(string message)
        {
            System.Windows.Forms.MessageBox.Show(message);
        }

        /// <summary>
        /// Read  a text file and convert it to a List of string type, by rows. 
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static List<string> ReadFileAsList(string fileName)
        {
            // This returns null for an empty name or a missing file, and an empty list for an
            // empty file.
            if(string.IsNullOrEmpty(fileName))
                return null;

            FileInfo f = new FileInfo(fileName);
            if (!f.Exists)
                return null;

            var listString = new List<string>();
            try
            {
                TextReader tr = new StreamReader(fileName);
                String str = String.Empty;
                while ((str = tr.ReadLine()) != null)
                    listString.Add(str);
                
               
                tr.Close();
                tr.Dispose();
            }
            catch (Exception ex)
            {
                // Rethrowing keeps only the message; the type and stack trace are lost.
                throw new Exception(ex.Message);
            }
            return listString;

        }
        public static List<TimeFromat> GetFormats(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return null;

            FileInfo f = new FileInfo(fileName);
            if (!f.Exists)
                return null;

            var timeFormaList = new List<TimeFromat>();
            try
            {
                using (TextReader tr = new StreamReader(fileName))
                {
                    String str = String.Empty;
                    while ((str = tr.ReadLine()) != null)
                    {
                         // Blank lines are skipped. A line without the delimiter gives a single item,
                         // and item[1] throws, which closes the file and ends the whole load as an Exception.
                         if(!string.IsNullOrEmpty(str))
                         { 
                             var item = str.Split(new string[] { delimiter }, StringSplitOptions.None);
                             // The file order is regex first, then format, so the indices are reversed
                             // to fit the constructor's order, format first.
                             timeFormaList.Add(new TimeFromat(item[1], item[0]));
                         }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return timeFormaList;

        }

        /// <summary>
        /// Save a text file.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="data"></param>
        public static void SaveTextTofile(string filename, string data)
        {
            try
            {
                // An empty name opens a dialog. Cancel returns without writing. Write errors are
                // swallowed, so callers cannot detect failure.
                if (string.IsNullOrEmpty(filename))
                {
                    System.Windows.Forms.SaveFileDialog s = new System.Windows.Forms.SaveFileDialog();
                    if (s.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        filename = s.FileName;
                    else
                        return;
                }
                File.WriteAllText(filename, data);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Append the give file with text. 
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="data"></param>
        public static void AppandText(string filename, string data)
        {
            try
            {
                // This creates the file if it is missing. Failures are silently ignored.
                StreamWriter sw = File.AppendText(filename);
                sw.WriteLine(data);
                sw.Close();
                sw.Dispose();
            }
            catch
            {
            }
        }

        public static string OpenFile()
        {
            var file = new System.Windows.Forms.OpenFileDialog();

            file.ShowDialog();
            return file.FileName;
        }
        /// <summary>
        ///  Extruct time and date pattern for the given row, using a list of pattern, 
        ///  If pattern found it returns as DateTime type.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="patterns"></param>
        /// <returns></returns>
        public static DateTime ExtructDateTime(string row, List<string> patterns) 
        {
            foreach (var pattern in patterns)
            {
                // The first pattern that matches wins, so the order of the list decides which
                // timestamp is taken. A match that does not parse still gives MinValue; later
                // patterns are not tried.
                Match m = Regex.Match(row, pattern);
                if (m.Success)
                {
                    return ParssTime(m.Groups[0].Value);
                }
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Conver time format
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static DateTime ParssTime(string time)
        {
            DateTime pDate;
            // The format is fixed, for example "21-03-05 14:07:09.123". The invariant culture
            // keeps parsing independent of machine settings.
            if (DateTime.TryParseExact(time,"yy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture, DateTimeStyles.None, out pDate))
                return pDate;

            // MinValue is used as the "not parsed" marker, so a real timestamp of that value would
            // look like a failure.
            return DateTime.MinValue;
            
        }
        /// <summary>
        /// Conver time format by giving the string time and the format.
        /// </summary>
        /// <param name="time"></param>
        /// <param name="format">in this format "yy-MM-dd HH:mm:ss.fff"</param>
        /// <returns></returns>
        public static DateTime ParssTime(string time, string format)
        {
            DateTime pDate;
            // A null time makes TryParseExact return false. An empty format throws
            // FormatException, which callers catch.
            if (DateTime.TryParseExact(time, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out pDate))
                return pDate;

            return DateTime.MinValue;
        }

        /// <summary>
        /// Match a given pattern in a row, return the result. 
        /// </summary>
        /// <param name="matchPattern"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public static string RegexFindMatch(string matchPattern, string row)
        {
            // An empty pattern or row returns an empty string. An invalid regex throws
            // ArgumentException.
            if (!String.IsNullOrEmpty(matchPattern) && !String.IsNullOrEmpty(row))
            {
                Match m = Regex.Match(row, matchPattern);
                if(m.Success)
                    return m.Groups[0].Value;
            }
            return String.Empty;
        }

        public static void Delay(int delayMsec)
        {
            Thread.Sleep(delayMsec);
        }


       

    }
}
