using System.Drawing;

namespace EasyPNT
{
	/// <summary>
	/// A point in screen coordinates.
	/// </summary>
	public struct PNT
	{
		public int X;
		public int Y;

		public PNT(Point inPoint)
		{
			X = inPoint.X;
			Y = inPoint.Y;
		}
	}
}
