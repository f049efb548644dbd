using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Base
{
	public class SmallButton : Button
	{
		private bool mChecked;
		private System.ComponentModel.IContainer components = null;
		public SmallButton()
		{
			// Sets the default 17 by 17 size.
			InitializeComponent();
		}
		// Checked - remember checked state:
		public bool Checked
		{
			get { return mChecked; }
			// Invalidate makes a change to the checked state repaint at once.
			set { mChecked = value; Invalidate();}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// Paints the whole control area, not just the clip rectangle.
			Rectangle r = new Rectangle(new Point(0, 0), Size);
			ButtonState state = ButtonState.Flat;
			Rectangle screenRect = RectangleToScreen(ClientRectangle);
			// Hover is tested against the global cursor position at paint time. The shade only
			// changes when something triggers a repaint.
			bool MouseInside = screenRect.Contains(System.Windows.Forms.Cursor.Position);
			// The alpha values (150 and 50) keep the cyan overlay translucent over the button
			// face.
			Pen BorderColor = new Pen(Color.FromArgb(150, Color.Cyan));
			Brush FillColor = new SolidBrush(Color.FromArgb(50, Color.Cyan));
			// Disabled overrides checked: a disabled checked button draws as Inactive.
			if (Enabled)
				if (Checked)
					state = ButtonState.Checked;
				else
					state = ButtonState.Normal;
			else
				state = ButtonState.Inactive;

			// Draw the button...
			ControlPaint.DrawButton(g, r, state);

			// Draw the image...
			if (Image != null)
				g.DrawImage(Image, (float)1.0, (float)1.0);
			
			// Draw the shade over it if we're not enabled...
			if (!Enabled)
				using (Brush shade = new SolidBrush(Color.FromArgb(80, Color.DarkGray)))
					g.FillRectangle(shade, r);

			// If we are inside, just shade it a little lighter...
			if (MouseInside && Enabled)
				g.FillRectangle(FillColor, r);

			BorderColor.Dispose();
			FillColor.Dispose();
		}/*OnPaint*/

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; the base class releases the control
			// itself.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SmallButton
			// 
			this.Name = "SmallButton";
			this.Size = new System.Drawing.Size(17, 17);
			this.ResumeLayout(false);
		}
		#endregion
	}/*SmallButton*/
}
