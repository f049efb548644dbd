using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalmeRa
{
    /// <summary>
    /// Status strip of the update window: a text and one indicator (spinner, warning or check
    /// mark). The setters are called from worker threads, so each runs on the control's own thread.
    /// The indicator pictures are blank placeholders.
    /// </summary>
    public class UpdateStatus : UserControl
    {
        private Label mText = new Label();
        private PictureBox mIndicator = new PictureBox();
        private bool mSpinner, mWarning, mCheckmark;

        public UpdateStatus()
        {
            mIndicator.Size = new Size(32, 32);
            mIndicator.Location = new Point(8, 8);
            mIndicator.Visible = false;
            mText.Location = new Point(48, 8);
            mText.AutoSize = false;
            mText.Size = new Size(320, 32);
            mText.TextAlign = ContentAlignment.MiddleLeft;
            Controls.Add(mIndicator);
            Controls.Add(mText);
        }

        private void OnOwnThread(MethodInvoker action)
        {
            if (InvokeRequired)
                Invoke(action);
            else
                action();
        }

        private void ShowIndicator(bool spinner, bool warning, bool checkmark)
        {
            OnOwnThread(delegate
            {
                mSpinner = spinner;
                mWarning = warning;
                mCheckmark = checkmark;
                mIndicator.Image = spinner || warning || checkmark ? new Bitmap(32, 32) : null;
                mIndicator.Visible = spinner || warning || checkmark;
            });
        }

        public string StatusText
        {
            get { return mText.Text; }
            set { OnOwnThread(delegate { mText.Text = value; }); }
        }

        public bool ShowSpinner
        {
            get { return mSpinner; }
            set { ShowIndicator(value, false, false); }
        }

        public bool ShowWarning
        {
            get { return mWarning; }
            set { ShowIndicator(false, value, false); }
        }

        public bool ShowCheckmark
        {
            get { return mCheckmark; }
            set { ShowIndicator(false, false, value); }
        }
    }
}
