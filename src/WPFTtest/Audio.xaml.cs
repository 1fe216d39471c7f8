using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace WPFTtest
{
    /// <summary>
    /// Interaction logic for Audio.xaml
    /// </summary>
    public partial class Audio : Window 
    {
        /// <summary>
        /// Preview plays through the AlarmPlayer of the main window that is open.
        /// </summary>
        MainWindow mm = (MainWindow)Application.Current.MainWindow;
        private string LocalDString;
        private string LocalFilename;

        public Audio(string DirectoryInfo,string filename)
        {
            InitializeComponent();
            LocalDString = DirectoryInfo;
            LocalFilename = filename;
            label1.Content = filename; 
            // ChangeVolume passes the slider value straight to AlarmPlayer.Volume, so 0 to 1 is
            // the volume range; it starts at full.
            myslider.Maximum = 1.0;
            myslider.Value = 1.0;
            
        }

        public void GetAudioFileName(object sender,RoutedEventArgs e)
        {

            System.Windows.Forms.OpenFileDialog thisDialog = new System.Windows.Forms.OpenFileDialog();

            System.Windows.Forms.DialogResult result;
            
            result = thisDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                LocalFilename = thisDialog.FileName;
                label1.Content = LocalFilename;
                thisDialog.Dispose();
            }
            else
            {
                thisDialog.Dispose();
            }

        }

        void OkButtonClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            // Any exception from Stop is ignored so the dialog still closes. A stopped preview
            // raises no MediaEnded, so AlarmPlaying is cleared here for the alarm to play.
            try
            {
                mm.AlarmPlayer.Stop();
                mm.AlarmPlaying = false;
            }
            catch
            {
            }
            this.Close();
        }

        public string ReturnFileName()
        {
            return LocalFilename;
        }

        private void PlayDemoSound(object sender, RoutedEventArgs e)
        {
            // Uri needs an absolute path such as a full file name from the dialog; a relative name
            // throws UriFormatException.
            Uri myPath = new Uri(LocalFilename);
            mm.AlarmPlayer.Source = myPath;
            mm.AlarmPlayer.Play();
        }

        private void GetAudioFileName()
        {

        }

        private void ChangeVolume(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            mm.AlarmPlayer.Volume = myslider.Value;
        }

    }
}
