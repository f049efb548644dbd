using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalmeRa
{
    /// <summary>
    /// Modeless "waiting for sensor" dialog. Abort sets DialogResult to Abort, which the waiting
    /// code polls.
    /// </summary>
    public class WaitDlg : Form
    {
        private Label mMessage = new Label();
        private Button mAbort = new Button();

        public WaitDlg()
        {
            Text = "Waiting for sensor";
            ClientSize = new Size(300, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            mMessage.Text = "Turn the sensor on (or toggle it) to continue...";
            mMessage.Location = new Point(12, 12);
            mMessage.Size = new Size(276, 40);
            mAbort.Text = "Abort";
            mAbort.Location = new Point(112, 60);
            mAbort.Click += delegate { DialogResult = DialogResult.Abort; };
            Controls.Add(mMessage);
            Controls.Add(mAbort);
        }
    }
}
