/*
 * Holds a label's text, location, size and font size, plus a list type for groups of such labels.
 */
using System.Drawing;

using EasyPNT;

namespace JALNERO
{
	#region LabelWidget
	public class LabelWidget
	{
		public string	mText;
		public Point    mLocation;
		public Size		mSize;
		public float	FontSize;
		public LabelWidget(string inText, Point inLocation, Size inSize)
		{
			mText		= inText;
			mLocation	= inLocation;
			mSize		= inSize;
		}
	}

	public class LabelWidgetList : System.Collections.Generic.List<LabelWidget>
	{
	};
	#endregion
}
