using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;

namespace Base
{
	/// <summary>
	/// EnumDescription is a class that allows you to retrieve the Description and Color attributes assigned
	/// to an enum declaration.
	/// </summary>
	public class EnumDescriptionOrColor : EnumConverter
	{
		/// <summary>
		/// The enum type this converter describes; GetStandardValues and the name-to-description
		/// conversion both read it.
		/// </summary>
		protected Type mType; // Our cache of Enum type.

		/// <summary>
		/// Grab the description from an enum's attribute from the specified value
		/// </summary>
		/// <param name="value">Enum value</param>
		/// <returns>If an attribute does not exist, the name of the enum is returned; otherwise, a description returns.</returns>
		public static string GetEnumDescription(Enum value)
		{
			// Uses reflection to get the field data of the class...
			FieldInfo fi = value.GetType().GetField(value.ToString());
			// grab all attributes from that field data, get the description's attribute if any exist...
			DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.
				GetCustomAttributes(typeof(DescriptionAttribute), false);
			// If the description does not exist, return the enum value converted as a string
			return (attributes.Length > 0) ? attributes[0].Description : value.ToString();
		}

		/// <summary>
		/// Grab the color from an enum's attribute from the specified value
		/// </summary>
		/// <param name="value">Enum value</param>
		/// <returns>If an attribute does not exist, Beige is returned; otherwise, the attribute's color returns.</returns>
		public static KnownColor GetEnumColor(Enum value)
		{
			// Uses reflection to get the field data of the class...
			FieldInfo fi = value.GetType().GetField(value.ToString());
			// Only the first ColorAttribute on the field is used.
			ColorAttribute[] attributes = (ColorAttribute[])fi.GetCustomAttributes(typeof(ColorAttribute), false);
			// Fields without a ColorAttribute fall back to Beige, so callers always get a colour.
			return (attributes.Length > 0) ? attributes[0].Color : KnownColor.Beige;
		}

		/// <summary>
		/// Grab the details from an enum's attribute from the specified value
		/// </summary>
		/// <param name="value">Enum value</param>
		/// <returns>If an attribute does not exist, an empty string is returned; otherwise, the details return.</returns>
		public static string GetEnumDetails(Enum value)
		{
			// Uses reflection to get the field data of the class...
			FieldInfo fi = value.GetType().GetField(value.ToString());
			// Fields without a DetailsAttribute yield an empty string, never null.
			DetailsAttribute[] attributes = (DetailsAttribute[])fi.
				GetCustomAttributes(typeof(DetailsAttribute), false);
			// If the details do not exist, return an empty string
			return (attributes.Length > 0) ? attributes[0].Details : "";
		}


		/// <summary>
		/// Grab the description from an enum's attribute from the specified value
		/// </summary>
		/// <param name="value">Enum type</param>
		/// <param name="name">Enum value</param>
		/// <returns>If an attribute does not exist, the name of the enum is returned; otherwise, a description returns.</returns>
		public static string GetEnumDescription(Type value, string name)
		{
			// Uses reflection to get the field data of the class...
			FieldInfo fi = value.GetField(name);
			// grab all attributes from that field data, get the description's attribute if any exist...
			DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.
				GetCustomAttributes(typeof(DescriptionAttribute), false);
			// If the description does not exist, return the enum value converted as a string
			return (attributes.Length > 0) ? attributes[0].Description : name;
		}

		/// <summary>
		/// Returns the enum value of the specified enum from a specified description; otherwise, returns the description.
		/// </summary>
		/// <param name="value">Enum type</param>
		/// <param name="description">Description or name of the enum value</param>
		/// <returns></returns>
		public static object GetEnumValue(Type value, string description)
		{
			// Uses reflection to get the field data of the class...
			FieldInfo[] fields = value.GetFields();
			// loop through the fields...
			foreach (FieldInfo fi in fields)
			{
				// Convert our objects to descriptions, using our Attribute:
				DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
				// A field's description is tested before its name. The first field that matches
				// either one wins, in the order GetFields returns them.
				if (attributes.Length > 0)
				{
					if (attributes[0].Description == description)
						return fi.GetValue(fi.Name);
				}
				// Plain enum names are accepted too, so both a description and a raw name convert
				// back to the value.
				if (fi.Name == description)
					return fi.GetValue(fi.Name);
			}
			// if all else fails, return the description...
			return description;
		}

		/// <summary>
		/// Constructs and initializes a new EnumDescriptionOrColor
		/// </summary>
		/// <param name="type"></param>
		public EnumDescriptionOrColor(System.Type type) : base(type)
		{ mType = type; }

		/// <summary>
		/// Provides a list of standard values for this type:
		/// </summary>
		/// <param name="context">Type Descriptor Context</param>
		/// <returns>Standard Values collection</returns>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// The standard values are built once and then cached. Values added to the enum type
			// later are not picked up by this instance.
			if (Values == null)
			{
				// Enum.GetValues returns the values sorted by their underlying numeric value, not
				// by declaration order.
				Array values = System.Enum.GetValues(mType);
				Values = new TypeConverter.StandardValuesCollection(values);
			}
			return Values;
		}

		/// <summary>
		/// Converts the specified value to the specified object type.
		/// </summary>
		/// <param name="context">Type Descriptor Context</param>
		/// <param name="culture">Culture Info</param>
		/// <param name="value">Value to convert to another type.</param>
		/// <param name="destinationType">destination type - description is a string type...</param>
		/// <returns></returns>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// See if we are trying to convert an enum to a string
			if (value is Enum && destinationType == typeof(string))
				return GetEnumDescription((Enum)value);

			// See if we are trying to convert an enum name to its description:
			if (value is string && destinationType == typeof(string))
				return GetEnumDescription(mType, (string)value);

			// See if we are trying to convert a color to a string
			if (value is Enum && destinationType == typeof(KnownColor))
				return GetEnumColor((Enum)value);

			// Pass on the rest of the conversion process to the base class:
			return base.ConvertTo(context, culture, value, destinationType);
		}/*ConvertTo*/

		/// <summary>
		/// Converts from the given object (based off EnumConv) to a given type
		/// </summary>
		/// <param name="context">type descriptor</param>
		/// <param name="culture">culture info</param>
		/// <param name="value">the object level (stays at object) - type = Enum</param>
		/// <returns>the enum description converted to a string type.</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			// Convert a string to the object type:
			if (value is string)
				return GetEnumValue(mType, (string)value);
			
			// Convert the enum to its description:
			if (value is Enum)
				return GetEnumDescription((Enum)value);

			// Pass on the rest of the processing to the base class:
			return base.ConvertFrom(context, culture, value);
		}/*ConvertFrom*/
	}

	// System Description Attribute for Parameter Dictionary EnumDescriptionConv class
	// This will have a color associated with it...
	[AttributeUsage(AttributeTargets.All)]
	public sealed class ColorAttribute : Attribute
	{
		// Our color will be of KnownColor type...
		private KnownColor _color;

		// Constructs and initializes a new ColorAttribute class
		public ColorAttribute(KnownColor inColor)
		{ _color = inColor; }
		// Color as a read-only Property
		public KnownColor Color
		{
			// Read-only; the colour can only be set through the attribute constructor.
			get { return _color; }
		}
	}


	// System Description Attribute for Parameter Dictionary EnumDescriptionConv class
	// This will have a description of this parameter...
	public sealed class DetailsAttribute : System.Attribute
	{
		// Our description will be of string type...
		private string _details;

		// Constructs and initializes a new DetailsAttribute class
		public DetailsAttribute(string inDetails) { _details = inDetails; }

		// Details as a read-only Property
		public string Details { get { return _details; } }
	}
}
