#undef DEBUG


using System.Drawing;

using System.Windows.Forms;

namespace Utilities
{
	public class ClonableToolStripMenuItem: System.Windows.Forms.ToolStripMenuItem
	{
	  #region Create dup
		public ClonableToolStripMenuItem Clone()
		{
			ClonableToolStripMenuItem	tsmi = new ClonableToolStripMenuItem();

			tsmi.Events.AddHandlers(this.Events);
			CopyItems(this, tsmi);

			return tsmi;
		}

		static void CopyItems(ToolStripMenuItem inTSMI, ClonableToolStripMenuItem outMenuItem)
		{
			outMenuItem.AccessibleName = inTSMI.AccessibleName;
			outMenuItem.AccessibleRole = inTSMI.AccessibleRole;

			outMenuItem.Alignment = inTSMI.Alignment;
			outMenuItem.AllowDrop = inTSMI.AllowDrop;
			outMenuItem.Anchor = inTSMI.Anchor;
			outMenuItem.AutoSize = inTSMI.AutoSize;
			outMenuItem.AutoToolTip = inTSMI.AutoToolTip;
			outMenuItem.BackColor = inTSMI.BackColor;
			outMenuItem.BackgroundImage = inTSMI.BackgroundImage;
			outMenuItem.BackgroundImageLayout = inTSMI.BackgroundImageLayout;
				
			outMenuItem.Checked = inTSMI.Checked;
			outMenuItem.CheckOnClick = inTSMI.CheckOnClick;
			outMenuItem.CheckState = inTSMI.CheckState;

			outMenuItem.DisplayStyle = inTSMI.DisplayStyle;
			outMenuItem.Dock = inTSMI.Dock;
			outMenuItem.DoubleClickEnabled = inTSMI.DoubleClickEnabled;
				
			outMenuItem.Enabled = inTSMI.Enabled;

			outMenuItem.Font = inTSMI.Font;
			outMenuItem.ForeColor = inTSMI.ForeColor;

			outMenuItem.Image = inTSMI.Image;
			outMenuItem.ImageAlign = inTSMI.ImageAlign;
			outMenuItem.ImageScaling = inTSMI.ImageScaling;
			outMenuItem.ImageTransparentColor = inTSMI.ImageTransparentColor;
			outMenuItem.Margin = inTSMI.Margin;
			outMenuItem.MergeAction = inTSMI.MergeAction;
			outMenuItem.MergeIndex = inTSMI.MergeIndex;

			outMenuItem.Name = inTSMI.Name;
			outMenuItem.Overflow = inTSMI.Overflow;
			outMenuItem.Padding = inTSMI.Padding;
				
			outMenuItem.RightToLeft = inTSMI.RightToLeft;

			outMenuItem.ShortcutKeys = inTSMI.ShortcutKeys;
			outMenuItem.ShowShortcutKeys = inTSMI.ShowShortcutKeys;

			outMenuItem.Tag = inTSMI.Tag;
			outMenuItem.Text = inTSMI.Text;
			outMenuItem.TextAlign = inTSMI.TextAlign;
			outMenuItem.TextDirection = inTSMI.TextDirection;
			outMenuItem.TextImageRelation = inTSMI.TextImageRelation;
			outMenuItem.ToolTipText = inTSMI.ToolTipText;
				
			outMenuItem.Available = inTSMI.Available;
			if (!inTSMI.AutoSize)
				outMenuItem.Size = inTSMI.Size;
		}
		#endregion
	}
}
