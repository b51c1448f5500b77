using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;
using System.Windows;
using Helper;
using System.IO;


namespace CsvGen
{
    /// <summary>
    /// Csv generator 
    /// </summary>
    public class CsvGenerator
    {
        /// <summary>
        /// Generte csv file , the data paramter need to implement ICsvObject
        /// </summary>
        /// <param name="data"></param>
        public static void GenerateCsv(IEnumerable<ICsvObject> data)
        {
            var filename = HelperClass.SaveFileDialog("CSV File", "*.csv");
            // A cancelled dialog gives an empty name, and nothing is written.
            if (string.IsNullOrEmpty(filename)) return;

            // An empty sequence returns before any file is opened, because the header comes from
            // the first item.
            if (data.Count() == 0) return;

            // ".csv" is appended only if the name contains ".csv" nowhere, so "a.csv.bak" is kept
            // as it is.
            filename = filename.Contains(".csv") ? filename : filename + ".csv";

            // An existing file is overwritten, as the save dialog asked.
            StreamWriter sw = new StreamWriter(filename, false);
            
            sw.WriteLine(data.First().GetCsvHeaders());
            foreach (var obj in data)
            {
                sw.WriteLine(obj.GetData());
            }
            sw.Close();
            try
            {
                // The OS default program opens the file. A failure to start is ignored, since the
                // file is already written.
                Process.Start(filename);
            }
            catch
            {
            }
            
        }
       
    }
}
