/*
 * Dialog that shows an alarm time from MainWindow.AlarmTimingInfo for editing. OK sets
 * DialogResult to true and Cancel sets it to false, so the caller's ShowDialog returns that value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Windows.Threading;

namespace WPFTtest
{
    /// <summary>
    /// Interaction logic for TimeSetWindow.xaml
    /// </summary>
    public partial class TimeSetWindow : Window
    {
        public TimeSetWindow(MainWindow.AlarmTimingInfo s)
        {
            InitializeComponent();
            HourBox.Text = s.Hour;
            TensBox.Text = s.Tens;
            MinutesBox.Text = s.Minutes;
            // Exactly one of the two AM/PM buttons starts checked, chosen by the AM flag.
            if (s.AM)
                AMButton.IsChecked = true;
            else
                PMButton.IsChecked = true;
        }

        void OkClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }

        void CancelClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }
    }
}
