/*
 * Holds the identity and icons of a snap-in: a fixed internal name and long name, a version that
 * defaults to 1, and an optional display name and icons. DisplayName and SmallIcon fall back to
 * values derived from the other fields when their own values are unset.
 */
using System;
using System.Drawing;

namespace Base
{
	// Our snapin description...
	[Serializable]
	public class SnapInDescription
	{
		// Internal snapin data:
		private int mVersion;
		private string mLongName;
		private string mSnapinName = "";
		private string mDisplayName = "";
		private Bitmap mIcon = null;
		private Bitmap mSmallIcon = null;
	
		// Our c-tor:
		public SnapInDescription(string inSnapinName, string inLongName)
		{
			mSnapinName = inSnapinName;
			mLongName = inLongName;
			mVersion = 1;
		}
		public SnapInDescription(string inSnapinName, string inLongName, int inVersion)
		{
			mSnapinName = inSnapinName;
			mLongName = inLongName;
			mVersion = inVersion;
		}

		// Our NAME:
		public string SnapinName { get { return mSnapinName; } }

		// Our friendly name:
		public string DisplayName 
		{
			get 
			{
				// A blank or whitespace display name falls back to the internal name: version 1
				// gives the bare name, while version 3 of "Scope" gives "Scope (V3)".
				if (string.IsNullOrEmpty(mDisplayName.Trim()))
				{
					// If we're version 1, don't return a 'version'...
					if (Version == 1)
						return SnapinName;
					else
						return SnapinName + " (V" + Version.ToString() + ")";
				}
				else
					return mDisplayName;
			}
			set { mDisplayName = value; }
		}

		// Our version:
		public int Version { get { return mVersion; } set { mVersion = value; } }
	
		// Our description:
		public string LongName { get { return mLongName; } }

		// Our Icon:
		public Bitmap Icon { get { return mIcon; } set { mIcon = value; } }
		public Bitmap SmallIcon 
		{ 
			get 
			{
				// Without a small icon, every read makes a new 32 by 32 scaled copy of Icon.
				if (mSmallIcon != null)
					return mSmallIcon; 
				else if (Icon != null)
					return new Bitmap(Icon, new Size(32, 32));
				else
					return null;
			} 
			set 
			{ 
				mSmallIcon = value; 
			} 
		}
	}//SnapInDescription
}
