using System;
using System.Drawing;
using System.Windows.Forms;

namespace Base
{
	/// <summary>
	/// The bar that shows the latest user message with its severity icon. Sysout calls it from
	/// any thread, so AppendMessage runs on the bar's own thread.
	/// </summary>
	public class MessageBar : UserControl
	{
		private PictureBox mIcon = new PictureBox();
		private Label mText = new Label();

		public MessageBar()
		{
			Dock = DockStyle.Bottom;
			Height = 24;
			mIcon.Size = new Size(20, 20);
			mIcon.SizeMode = PictureBoxSizeMode.Zoom;
			mIcon.Dock = DockStyle.Left;
			mText.Dock = DockStyle.Fill;
			mText.TextAlign = ContentAlignment.MiddleLeft;
			Controls.Add(mText);
			Controls.Add(mIcon);
		}

		// The control that shows the text; Sysout flashes it for errors:
		public Control TextControl { get { return mText; } }

		public void AppendMessage(string inMessage, Image inIcon)
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate { AppendMessage(inMessage, inIcon); });
				return;
			}
			mText.Text = inMessage;
			mIcon.Image = inIcon;
		}/*AppendMessage*/
	}/*MessageBar*/
}
