using System.Drawing;
using System.Windows.Forms;

namespace WPFTtest
{
    /// <summary>
    /// Diagnostics: shows the working folder and the data folder that holds TCInfo.dat. MainWindow
    /// keeps one instance and shows it on each click, so this is a Windows Forms form.
    /// </summary>
    public class DiagForm : Form
    {
        public string WorkingDirectory;
        public string DataDirectory;

        Label DataLabel = new Label();

        public DiagForm()
        {
            Button OKButton = new Button();

            DataLabel.Location = new Point(12, 12);
            DataLabel.Size = new Size(460, 60);

            OKButton.Text = "OK";
            OKButton.DialogResult = DialogResult.OK;
            OKButton.Location = new Point(397, 80);

            Text = "Diagnostics";
            ClientSize = new Size(484, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            AcceptButton = OKButton;
            Controls.Add(DataLabel);
            Controls.Add(OKButton);
        }

        /// <summary>
        /// Puts the two folders set by the caller on the form.
        /// </summary>
        public void ShowData()
        {
            DataLabel.Text = "Working folder: " + WorkingDirectory + "\nData folder: " + DataDirectory;
        }
    }
}
