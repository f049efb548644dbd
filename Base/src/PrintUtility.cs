/*
 * Lays out and prints a report made of a title header, sections of framed two-column rows, and a
 * footer with a logo and page number. Print asks the user for a printer and then shows a preview
 * of a PrintDocument whose BeginPrint and PrintPage events drive the layout. BeginPrint clears
 * every row's Printed flag and the page counter. Each PrintPage then draws the footer, the header
 * and the sections in order, advancing a running y offset. A section that runs out of room stops
 * the page, and the next page resumes from the rows still marked unprinted. The constructor does
 * not create Header, so it has to be assigned before Print is called.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Windows.Forms;
using Base;

namespace Base
{
	public class PrintUtility
	{
		public PrintableHeader Header;
		public List<PrintableSection> Sections;
		public PrintableFooter Footer;

		/// <summary>
		/// Page count for the current run. It is reset to 0 in doc_BeginPrint and incremented at
		/// the start of each page, so the first page is 1.
		/// </summary>
		private int mPageNumber;

		/// <summary>
		/// Spacing in page units, used for gaps between rows, under the header rule, above the
		/// footer and around images.
		/// </summary>
		public const int kPadding = 6;

		public PrintUtility()
		{
			Sections = new List<PrintableSection>();
			Footer = new PrintableFooter();
		}

		public void Print()
		{
			PrintDocument doc = new PrintDocument();
			doc.BeginPrint += new PrintEventHandler(doc_BeginPrint);
			doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);

			PrintDialog dialog = new PrintDialog();
			dialog.Document = doc;
			// Nothing is printed unless the user confirms the dialog. The chosen settings are
			// copied onto the document, and the preview renders the pages through the same event
			// handlers.
			if (dialog.ShowDialog(Sysout.MF) == DialogResult.OK)
			{
				doc.PrinterSettings = dialog.PrinterSettings;
				PrintPreviewDialog previewDialog = new PrintPreviewDialog();
				previewDialog.Document = doc;
				previewDialog.ShowDialog(Sysout.MF);
			}
		}

		/// <summary>
		/// Printed flags persist on the items between runs, such as preview and then print. Without
		/// this reset, a second run would find every row printed and produce empty pages.
		/// </summary>
		private void doc_BeginPrint(object sender, PrintEventArgs e)
		{
			foreach (PrintableSection section in Sections)
				section.ClearPrintedFlag();
			mPageNumber = 0;
		}

		/// <summary>
		/// Sections that are fully printed return 0, so they take no space on later pages. For
		/// example, if page 1 finishes section A and half of B, then on page 2 A adds nothing and B
		/// resumes with a "(continued)" title. Sections after a break wait for the next page.
		/// </summary>
		private void doc_PrintPage(object sender, PrintPageEventArgs e)
		{
			mPageNumber++;

			int yOffset = e.MarginBounds.Top;
			bool hasMorePages = false;
			
			Footer.Draw(e, mPageNumber);

			yOffset += Header.Draw(e.Graphics, e.MarginBounds, yOffset);
			foreach (PrintableSection section in Sections)
			{
				yOffset += section.Draw(e.Graphics, e.MarginBounds, yOffset, out hasMorePages);
				if (hasMorePages)
					break;
			}
			e.HasMorePages = hasMorePages;
		}
	}

	public class PrintableHeader
	{
		public string Title;

		public PrintableHeader(string inTitle)
		{
			Title = inTitle;
		}

		/// <summary>
		/// Returns the vertical space used: the text height plus three paddings, so 30 becomes 48.
		/// The rule sits one padding below the text and extends one padding past each margin.
		/// </summary>
		public int Draw(Graphics g, Rectangle bounds, int y)
		{
			Font largeFont = new Font(FontFamily.GenericSerif, 18, FontStyle.Bold);
			Font smallFont = new Font(FontFamily.GenericSansSerif, 20, FontStyle.Bold);

			StringFormat leftStringFormat = new StringFormat();
			leftStringFormat.LineAlignment = StringAlignment.Center;
			leftStringFormat.Alignment = StringAlignment.Near;
			StringFormat rightStringFormat = new StringFormat();
			rightStringFormat.LineAlignment = StringAlignment.Center;
			rightStringFormat.Alignment = StringAlignment.Far;

			int height = (int)Math.Max(g.MeasureString("EMGworks", smallFont).Height, g.MeasureString(Title, largeFont).Height);
            
			g.DrawString("EMGworks", smallFont, Brushes.Black, (RectangleF)new Rectangle(bounds.Left, y, bounds.Width, height), leftStringFormat);
			g.DrawString(Title, largeFont, Brushes.Black, (RectangleF)new Rectangle(bounds.Left, y, bounds.Width, height), rightStringFormat);
			g.DrawLine(Pens.Navy, bounds.Left-PrintUtility.kPadding, y + height+PrintUtility.kPadding, bounds.Right+PrintUtility.kPadding, y + height + PrintUtility.kPadding);
			return height + PrintUtility.kPadding * 3;
		}
	}

	public class PrintableFooter
	{
		public PrintableFooter()
		{
		}

		/// <summary>
		/// Draws below MarginBounds.Bottom, outside the margin area. The logo is left-aligned and
		/// the page number is right-aligned on the same line.
		/// </summary>
		public void Draw(PrintPageEventArgs e, int pageNum)
		{
			Font font = new Font(FontFamily.GenericSansSerif, 10);

			StringFormat stringFormat = new StringFormat();
			stringFormat.LineAlignment = StringAlignment.Center;
			stringFormat.Alignment = StringAlignment.Far;

			String pageNumText = "Page " + pageNum;
			int height = (int)e.Graphics.MeasureString(pageNumText, font).Height;

			Bitmap logo = Properties.Resources.evrelix_logo;
			// Scales the logo to the text height while keeping its aspect ratio. For example, text
			// 16 high and a 100×400 logo give a width of 64.
			int logoWidth = (int)(((float)height / (float)logo.Height) * logo.Width);

			Image image = Utilities.Utilities.ResizeImage( logo, logoWidth, height, System.Drawing.Drawing2D.SmoothingMode.HighQuality);
			e.Graphics.DrawImageUnscaled(image, e.MarginBounds.Left, e.MarginBounds.Bottom + PrintUtility.kPadding);
			e.Graphics.DrawString(pageNumText, font, Brushes.Black, (RectangleF)new Rectangle(e.MarginBounds.Left, e.MarginBounds.Bottom + PrintUtility.kPadding, e.MarginBounds.Width, height), stringFormat);
			image.Dispose();
			logo.Dispose();
			font.Dispose();
			stringFormat.Dispose();
		}
	}

	public class PrintableSection
	{
		public string Title;
		public Image Icon;
		public List<PrintableSectionItem> SectionItems;

		public PrintableSection(string inTitle, Image inIcon)
		{
			Title = inTitle;
			Icon = inIcon;
			SectionItems = new List<PrintableSectionItem>();
		}

		/// <summary>
		/// Returns the vertical space used, and sets nextPage when a row did not fit. With an empty
		/// item list, or when all items are printed, it returns 0 before SectionItems[0] is read.
		/// Icon must not be null.
		/// </summary>
		public int Draw(Graphics g, Rectangle bounds, int y, out bool nextPage)
		{
			nextPage = false;

			bool allPrinted = true;
			foreach (PrintableSectionItem item in SectionItems)
				if (!item.Printed)
					allPrinted = false;

			if (allPrinted)
				return 0;
			
			Font smallFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
			Font largeFont = new Font(FontFamily.GenericSerif, 14, FontStyle.Bold);
			StringFormat stringFormat = new StringFormat();
			stringFormat.LineAlignment = StringAlignment.Near;
			stringFormat.Alignment = StringAlignment.Near;

			int height = (int)g.MeasureString(Title, largeFont).Height + PrintUtility.kPadding;

			// Centres the icon in a square whose side is the title height; the title text starts
			// just after that square.
			int iconSidePadding = (height - Icon.Height) / 2;

			// Rows print in order, so a printed first row means the section is resuming on a new
			// page.
			if (!SectionItems[0].Printed)
			{
				g.DrawImage(Icon, bounds.Left + iconSidePadding, y + iconSidePadding, Icon.Width, Icon.Height);
				g.DrawString(Title, largeFont, Brushes.Black, bounds.Left + height, y, stringFormat);
			}
			else
			{
				g.DrawImage(Icon, bounds.Left + iconSidePadding, y + iconSidePadding, Icon.Width, Icon.Height);
				g.DrawString(Title + " (continued)", largeFont, Brushes.Black, bounds.Left + height, y, stringFormat);
			}

			// The left column is as wide as the widest left label, but at least a quarter of the
			// bounds, plus padding. For example, bounds 600 and a widest label of 120 give 150 + 6
			// = 156.
			int leftColumnWidth = int.MinValue;

			foreach (PrintableSectionItem item in SectionItems)
				leftColumnWidth = Math.Max((int)g.MeasureString(item.Left, smallFont).Width, leftColumnWidth);

			leftColumnWidth = Math.Max(bounds.Width / 4, leftColumnWidth);

			leftColumnWidth += PrintUtility.kPadding;

			foreach (PrintableSectionItem item in SectionItems)
			{
				if (item.Printed)
					continue;

				int leftHeight = (int)g.MeasureString(item.Left, smallFont).Height;
				// A row with an image reserves the image height plus padding. Its right text wraps
				// in the width left after the image and padding are taken.
				int imageHeight = item.Image != null ? item.Image.Height + PrintUtility.kPadding: 0;
				int rightHeight = 0;

				if (item.Image == null)
					rightHeight = (int)g.MeasureString(item.Right, smallFont, bounds.Width - leftColumnWidth).Height;
				else
					rightHeight = (int)g.MeasureString(item.Right, smallFont, bounds.Width - leftColumnWidth - item.Image.Width - PrintUtility.kPadding).Height;
				int rowHeight = Math.Max(leftHeight, Math.Max(rightHeight, imageHeight));

				Rectangle leftLineArea = new Rectangle(bounds.Left, y + height, leftColumnWidth, rowHeight);
				Rectangle rightRect;
				rightRect = new Rectangle();
				Rectangle rightLineArea = new Rectangle(bounds.Left + leftColumnWidth, y + height, bounds.Width - leftColumnWidth - PrintUtility.kPadding, rowHeight);
				if (item.Image != null)
				{
					rightRect = new Rectangle(bounds.Right - item.Image.Width - PrintUtility.kPadding, y + height, item.Image.Width, item.Image.Height + PrintUtility.kPadding);
					rightLineArea = new Rectangle(bounds.Left + leftColumnWidth, y + height, bounds.Width - leftColumnWidth - item.Image.Width - PrintUtility.kPadding, rowHeight);
				}

				// Fit is checked before drawing. A row that does not fit stays unprinted and is
				// drawn first on the next page.
				if (y + height + rowHeight + PrintUtility.kPadding > bounds.Bottom)
				{
					nextPage = true;
					break;
				}
				g.DrawString(item.Left, smallFont, Brushes.Black, (RectangleF)leftLineArea, stringFormat);
				g.DrawString(item.Right, smallFont, Brushes.Black, (RectangleF)rightLineArea, stringFormat);
				if (item.Image != null)
					g.DrawImage(item.Image, rightRect.X, rightRect.Y, item.Image.Width, item.Image.Height);
				
				// Both frames move 3 up and 3 left and grow 6 taller. The right frame also grows 6
				// wider, so it extends 3 past the cell on each side.
				var rect = item.Image == null ? rightLineArea : Rectangle.Union( rightRect, rightLineArea);
				leftLineArea.Y -= 3;
				rect.Y -= 3;
				leftLineArea.Height += 6;
				rect.Height += 6;
				leftLineArea.X -= 3;
				rect.X -= 3;
				rect.Width += 6;
				g.DrawRectangle(Pens.Navy, leftLineArea);
				g.DrawRectangle(Pens.Navy, rect);
				item.Printed = true;
				// Accumulates the row height plus padding; the return adds two more paddings after
				// the last row.
				height += rowHeight + PrintUtility.kPadding;
			}
			smallFont.Dispose();
			largeFont.Dispose();
			stringFormat.Dispose();
			return height + PrintUtility.kPadding * 2;
		}

		public void ClearPrintedFlag()
		{
			foreach (PrintableSectionItem item in SectionItems)
				item.Printed = false;
		}
	}

	public class PrintableSectionItem
	{
		public string Left;
		public string Right;
		public Image Image;
		/// <summary>
		/// Set once the row is drawn in the current run; pagination uses it to resume on the next
		/// page.
		/// </summary>
		public bool Printed;

		public PrintableSectionItem(string inLeft, string inRight)
			: this(inLeft, inRight, null)
		{ }

		public PrintableSectionItem(string inLeft, string inRight, Image inImage)
		{
			Left = inLeft;
			Right = inRight;
			Image = inImage;
			Printed = false;
		}
	}
}
