using System.Drawing;
using System.Windows.Forms;

namespace WPFTtest
{
    /// <summary>
    /// Shown when a station button cannot open its address. MainWindow keeps one instance and
    /// shows it again after every failure, so this is a Windows Forms form, which can be shown
    /// more than once, rather than a WPF window.
    /// </summary>
    public class Error : Form
    {
        public Error()
        {
            Label MessageLabel = new Label();
            Button OKButton = new Button();

            MessageLabel.Text = "The station's address could not be opened.";
            MessageLabel.Location = new Point(12, 12);
            MessageLabel.Size = new Size(300, 40);

            OKButton.Text = "OK";
            OKButton.DialogResult = DialogResult.OK;
            OKButton.Location = new Point(237, 60);

            Text = "Error";
            ClientSize = new Size(324, 95);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            AcceptButton = OKButton;
            Controls.Add(MessageLabel);
            Controls.Add(OKButton);
        }
    }
}
