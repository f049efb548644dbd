using System;

namespace Base
{
	/// <summary>
	/// A property name with its PropertyOrder; sorts by order, then by name.
	/// </summary>
	public class PropertyOrderPair : IComparable
	{
		private int mOrder;
		private string mName;

		public PropertyOrderPair(string name, int order)
		{
			mOrder = order;
			mName = name;
		}

		public string Name
		{
			get { return mName; }
		}

		public int CompareTo(object obj)
		{
			PropertyOrderPair other = (PropertyOrderPair)obj;
			if (mOrder != other.mOrder)
				return mOrder.CompareTo(other.mOrder);
			return string.Compare(mName, other.mName, StringComparison.Ordinal);
		}
	}
}
