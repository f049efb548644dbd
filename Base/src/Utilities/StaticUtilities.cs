using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Utilities
{
	/// <summary>
	/// Small static helpers: rounding and clamping, images, paths and object serialization.
	/// </summary>
	public static class Utilities
	{
		// Rounds half away from zero to a long:
		public static long RoundL(double inValue)
		{
			return (long)Math.Round(inValue, MidpointRounding.AwayFromZero);
		}

		public static double Clamp(double inValue, double inMin, double inMax)
		{
			return inValue < inMin ? inMin : (inValue > inMax ? inMax : inValue);
		}

		public static float Clamp(float inValue, float inMin, float inMax)
		{
			return inValue < inMin ? inMin : (inValue > inMax ? inMax : inValue);
		}

		public static Image ResizeImage(Image inImage, int inWidth, int inHeight, SmoothingMode inMode)
		{
			Bitmap result = new Bitmap(inWidth, inHeight);
			using (Graphics g = Graphics.FromImage(result))
			{
				g.SmoothingMode = inMode;
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.DrawImage(inImage, 0, 0, inWidth, inHeight);
			}
			return result;
		}

		/// <summary>
		/// Replaces every character that a file name may not hold (on Windows too) with '_'.
		/// </summary>
		public static string MakeValidPath(string inPath)
		{
			char[] chars = inPath.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				if (chars[i] < 32 || "\\/:*?\"<>|".IndexOf(chars[i]) >= 0 || Array.IndexOf(Path.GetInvalidFileNameChars(), chars[i]) >= 0)
					chars[i] = '_';
			return new string(chars);
		}

		// A picture kept as base64 PNG text; empty text is no picture:
		public static Image MakeImageFromString(string inText)
		{
			if (string.IsNullOrEmpty(inText))
				return null;
			using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(inText)))
				return new Bitmap(Image.FromStream(stream));
		}

		public static string MakeStringFromImage(Image inImage)
		{
			if (inImage == null)
				return "";
			using (MemoryStream stream = new MemoryStream())
			{
				inImage.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
				return Convert.ToBase64String(stream.ToArray());
			}
		}

		public static byte[] SerializeOneObject(object inObject)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, inObject);
				return stream.ToArray();
			}
		}

		public static object DeserializeStream(byte[] inStream)
		{
			using (MemoryStream stream = new MemoryStream(inStream))
				return new BinaryFormatter().Deserialize(stream);
		}

		/// <summary>
		/// True when both streams deserialize to equal objects; lists are equal when their items
		/// are, in order.
		/// </summary>
		public static bool CompareStreamsAsObjects(byte[] inA, byte[] inB)
		{
			if (inA == null || inB == null)
				return inA == inB;
			return ObjectsEqual(DeserializeStream(inA), DeserializeStream(inB));
		}

		private static bool ObjectsEqual(object inA, object inB)
		{
			if (object.Equals(inA, inB))
				return true;
			IList a = inA as IList, b = inB as IList;
			if (a == null || b == null || a.Count != b.Count || a.GetType() != b.GetType())
				return false;
			for (int i = 0; i < a.Count; i++)
				if (!ObjectsEqual(a[i], b[i]))
					return false;
			return true;
		}
	}
}
