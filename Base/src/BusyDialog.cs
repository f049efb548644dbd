using System;
using System.Drawing;
using System.Windows.Forms;

namespace Base
{
	/// <summary>
	/// Modal "busy" dialog shown while a command runs on a worker thread. The worker closes it
	/// with ThreadSafeClose, which also works before the dialog has been shown.
	/// </summary>
	public class BusyDialog : Form
	{
		private object mCloseLock = new object();
		private bool mCloseRequested = false;

		public BusyDialog()
		{
			Text = "Please wait";
			ClientSize = new Size(260, 60);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			ControlBox = false;
			ShowInTaskbar = false;
			Label label = new Label();
			label.Text = "Working, please wait...";
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			Controls.Add(label);
		}

		public void ThreadSafeClose()
		{
			lock (mCloseLock)
			{
				mCloseRequested = true;
				if (IsHandleCreated)
					BeginInvoke((MethodInvoker)Close);
			}
		}/*ThreadSafeClose*/

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			lock (mCloseLock)
				if (mCloseRequested)
					Close();
		}
	}/*BusyDialog*/
}
