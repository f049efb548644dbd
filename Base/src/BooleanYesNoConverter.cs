using System;
using System.ComponentModel;
using System.Linq;

namespace Base
{
	// Use this type converter for Booleans:
	public class BooleanYesNoConverter : BooleanConverter
	{
		// Default c-tor for boolean converter:
		public BooleanYesNoConverter() : base()
		{
		}

		/// <summary>
		/// Converts the given obejct to another type.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// The match is exact and case-sensitive. "yes", "YES" or " Yes" all become false.
			if (value is string && destinationType == typeof(bool))
				return ((string)value).Equals("Yes");

			// Writes exactly "Yes" or "No", which the string branch reads back unchanged.
			if (value is bool && destinationType == typeof(string))
				return (bool)value ? "Yes" : "No";

			return base.ConvertTo(context, culture, value, destinationType);
		}/*ConvertTo*/

		/// <summary>
		/// Converts from the given object ("Yes"/"No" string or boolean) to the other type
		/// </summary>
		/// <param name="context">type descriptor</param>
		/// <param name="culture">culture info</param>
		/// <param name="value">a string or a boolean</param>
		/// <returns>a boolean for a string, or "Yes"/"No" for a boolean.</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			// Same case-sensitive "Yes" test as ConvertTo; every other string means false.
			if (value is string)
				return ((string)value).Equals("Yes");

			// A boolean coming in is turned into its "Yes"/"No" text.
			if (value is bool)
				return (bool)value ? "Yes" : "No";

			return base.ConvertFrom(context, culture, value);
		}/*ConvertFrom*/
	}/*BooleanYesNoConverter*/

}
