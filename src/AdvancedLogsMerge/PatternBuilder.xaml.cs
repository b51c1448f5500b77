using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Helper;
using AdvancedLogsMarge.General;

namespace AdvancedLogsMerge
{
    /// <summary>
    /// Interaction logic for PatternBuilder.xaml
    /// the UserControl class is used for single log row pattern search, used to build a search pattern and 
    /// Time format, so the log engine will know what to look for.
    /// </summary>
    public partial class PatternBuilder : UserControl
    {
        /// <summary>
        /// Get the selected RegEx pattern 
        /// </summary>
      public string RexExPattern 
      { 
          // This returns the editable combo's text, so it can be any typed regex, not only a list
          // item.
          get{return regexPatternCmb.Text;} 
      }

      /// <summary>
      /// Get the selected Time format
      /// </summary>
      public string DateTimeFormat
      {
          get { return formatTypesCmb.Text; }
      }

      public List<string> dateTimeFormats = new List<string>();
      
      /// <summary>
      /// Constructor
      /// </summary>
      public PatternBuilder()
        {
            InitializeComponent();
            
            // This list has one more first entry than the editor window: the fixed format that the
            // one-argument ParssTime uses.
            dateTimeFormats.Add("yy-MM-dd HH:mm:ss.fff");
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

        private void regexTestBtn_Click(object sender, RoutedEventArgs e)
        {
            // Whole match group 0 is used. With an empty regex, an empty row or no match, the box
            // is cleared to an empty string. An invalid regex is shown as an error.
            try
            {
                extructedDateTimeTxb.Text = HelperClass.RegexFindMatch(regexPatternCmb.Text, logRowTxb.Text);
            }
            catch (ArgumentException ex)
            {
                extructedDateTimeTxb.Text = String.Empty;
                MessageBox.Show(ex.Message, "Error");
            }
            // The background resets to white so a colour from an earlier format test does not stay
            // on the new text.
            extructedDateTimeTxb.Background = Brushes.White;
        }

        private void testFormatBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // MinValue means no match. An empty extracted text or empty format also ends up
                // here instead of throwing.
                DateTime d = HelperClass.ParssTime(extructedDateTimeTxb.Text, formatTypesCmb.Text);
                if (d != DateTime.MinValue)
                {
                    extructedDateTimeTxb.Background = Brushes.Lime;
                    formatTypesCmb.Background = Brushes.Lime;
                }
                else
                {
                    formatTypesCmb.Background = Brushes.Red;
                    extructedDateTimeTxb.Background = Brushes.Red;
                    MessageBox.Show("Date/Time format do not match the Extracted Date/Time ", "Error");
                }
            }
            catch
            {
                // On an exception, the extracted text is replaced, so the regex test must be rerun
                // before testing again.
                extructedDateTimeTxb.Text = "Invalid Format";
            }
        }
        
               
    }
}
