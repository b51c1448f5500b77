/*
 * Lets the user check a date/time sample against a chosen format pattern. The constructor fills
 * the format combo box from a fixed list. The convert button parses the sample text with the
 * combo's current text through HelperClass.ParssTime. It then paints the result box lime with the
 * parsed value, or red when the sample does not match. The two info buttons only show help
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Helper;
using System.Windows.Media;


namespace AdvancedLogsMerge
{
    /// <summary>
    /// Interaction logic for Date_Time_Fromat.xaml
    /// </summary>
    public partial class Date_Time_Fromat : Window
    {
        /// <summary>
        /// This public list is the combo box's ItemsSource. List raises no change notices, so
        /// entries added after construction do not show up in the combo.
        /// </summary>
        public List<string> dateTimeFormats = new List<string>();

        public Date_Time_Fromat()
        {
            InitializeComponent();
            UpdateTypes();
        }

        private void UpdateTypes()
        {

            dateTimeFormats.Add("yyyy/MM/dd HH:mm:ss.fff");
            dateTimeFormats.Add("yyyy-MM-dd HH:mm tt");
            dateTimeFormats.Add("yy-M-dd hh:mm:ss.fff");
            dateTimeFormats.Add("yyyy-MMM-dd H:mm:s.fff");
            dateTimeFormats.Add("yy-MMMM-dd HH:mm:ss t");
            dateTimeFormats.Add("yyyy-MM-dd HH:mm tt zz");
            dateTimeFormats.Add("y/MM/d hh:mm");
            dateTimeFormats.Add("d/MM/y hh:mm");
            dateTimeFormats.Add("dd/MMM/yy HH:m:s");
           dateTimeFormats.Add("yy/MMM/dd HH:m:s");
           dateTimeFormats.Add("dd/MM/yyyy HH:mm:ss");
           dateTimeFormats.Add("yyyy/dd/MM HH:mm:ss");
           dateTimeFormats.Add("yyyy/MM/dd HH:mm:ss");
           dateTimeFormats.Add("dd.MM.yyyy HH:mm:ss");
        dateTimeFormats.Add("MM.dd.yyyy HH:mm:ss");
        dateTimeFormats.Add("yyyy.MM.dd HH:mm:ss");
        dateTimeFormats.Add("yyyy.MM.dd HH:mm:ss");
        
        
            formatTypesCmb.ItemsSource = dateTimeFormats;    
        }
        
        private void Convert()
        {
        try
            {
                // The parse is exact and uses the invariant culture, so the sample must match the
                // format character for character. For example, a sample without milliseconds fails
                // against a format ending in .fff.
                DateTime d = HelperClass.ParssTime(convertedTxb.Text, formatTypesCmb.Text);
                // ParssTime signals failure with DateTime.MinValue, so a sample that really parses
                // to that value is also reported as not matching.
                if (d != DateTime.MinValue)
                {
                    // This shows the value in the current culture's default format, not in the
                    // selected pattern.
                    dateTimeResTxb.Text = d.ToString();
                    dateTimeResTxb.Background = Brushes.Lime;
                }
                else
                {
                    dateTimeResTxb.Text = "Pattern do not match";
                    dateTimeResTxb.Background = Brushes.Red;
                }
            }
            catch
            {
                // This branch runs only when the parse call throws instead of returning MinValue.
                dateTimeResTxb.Text = "Invalid Format";
                dateTimeResTxb.Background = Brushes.Red;
            }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
             Convert();
        }

        private void patternInfoBtn_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Select the Date/Time pattern from the list"+ Environment.NewLine+"which matches the Date/Time appears on you log file." + Environment.NewLine + "If no match pattern exist you can create new one.");
        }

        private void dateTimeSampleBtn_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Write the Date/Time sample as it appears on you log file.", "Date/Time sample");
        }
    }
}
