using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace WPFTtest
{
    /// <summary>
    /// Interaction logic for FirstTime.xaml
    /// </summary>
    public partial class FirstTime : Window 
    {
        private bool setup;

        public FirstTime(string filename,bool firsttime)
        {
            InitializeComponent();
            FileWindow.Text = filename;
            setup = firsttime;
        }

        public string GetFileName()
        {
                return FileWindow.Text;
        }

        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            // Start in the Windows media folder
            dlg.InitialDirectory = Environment.ExpandEnvironmentVariables("%SYSTEMROOT%\\Media");

            // Display OpenFileDialog by calling ShowDialog method
            // Get the selected file name and display in a TextBox
            if (dlg.ShowDialog() == true)
                FileWindow.Text = dlg.FileName;


        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }

    }
}
