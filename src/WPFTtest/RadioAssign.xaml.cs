using System.Windows;

namespace WPFTtest
{
    /// <summary>
    /// Interaction logic for RadioAssign.xaml
    /// </summary>
    public partial class RadioAssign : Window
    {
        /// <summary>
        /// Station caption and address, taken from the two boxes when OK is clicked.
        /// </summary>
        public string buttonname;
        public string urlname;

        public RadioAssign()
        {
            InitializeComponent();
        }

        void OkClicked(object sender, RoutedEventArgs e)
        {
            buttonname = CallLetterBox.Text;
            urlname = URLBox.Text;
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
