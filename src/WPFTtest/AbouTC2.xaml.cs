using System.Reflection;
using System.Windows;

namespace WPFTtest
{
    /// <summary>
    /// Interaction logic for AbouTC2.xaml
    /// </summary>
    public partial class AbouTC2 : Window
    {
        /// <summary>
        /// The version shown is the AssemblyVersion that assemblyinfo.cs gives the program.
        /// </summary>
        public AbouTC2()
        {
            InitializeComponent();
            VersionLabel.Content = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        void OkClicked(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
