using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Base
{
	// Drop-Down menu item to select an item from a DB collection:
	public class LinkConverterBase<T> : StringConverter where T: DBItemBase, new()
	{
		/// <summary>
		/// The names shown in the drop-down. They are rebuilt from Collection by UpdateLocalStorage
		/// and stay null until it first runs.
		/// </summary>
		protected TypeConverter.StandardValuesCollection Values = null;		// OUR LOCAL KEY STORAGE!!! DISPLAY THIS!!!!
		/// <summary>
		/// Maps each item key to its name, for converting between the stored key and the displayed
		/// name.
		/// </summary>
		protected Dictionary<Int64, string> KeyValuePairs = null;			// Here is the key-value map...
		/// <summary>
		/// Assigned by each derived constructor before UpdateLocalStorage runs; the base class
		/// never sets it.
		/// </summary>
		protected DBCollectionBase<T> Collection;			// Our local collection...

		// Default constructor:
		public LinkConverterBase() : base() {}

		// Handler for collection changed events:
		public void Collection_mDBCollectionChangedEvent(DBCollectionBase<T> sender, DBCollectionBase<T>.DBCollectionChangedEventArgs e)
		{
			// Any change to the collection rebuilds both the name list and the key map, so the
			// drop-down follows adds, edits and deletes.
			UpdateLocalStorage();
		}/*Collection_mDBCollectionChangedEvent*/


		/// <summary>
		/// Lets find the value of the first key in our key value pair that matches
		/// our view
		/// </summary>
		/// <param name="value">Our 'string' value we are trying to find</param>
		/// <returns>the first key in the key-value pair, or 0 if it wasn't found</returns>
		private Int64 FindKeyByValue(string value)
		{
			// Forgive the linear search - I don't see value in doing a true hash list copy
			// to accomplish this.  As this is only for display purposes, it should be okay.
			foreach (KeyValuePair<Int64, string> pair in KeyValuePairs)
				if (pair.Value == value)
					return pair.Key;

			// A name not found in the collection gives 0. The caller cannot tell this apart from
			// an item whose key really is 0. With duplicate names, the first key enumerated wins.
			return 0;
		}/*FindKeyByValue*/

		/// <summary>
		/// just a little routine to reset our [friendly] local pointers to the collection we are dealing with
		/// </summary>
		protected void UpdateLocalStorage()
		{
			List<string> items = new List<string>();

			// A fresh dictionary replaces the old one, so removed items disappear. Dictionary.Add
			// throws ArgumentException if the collection holds two items with the same key.
			KeyValuePairs = new Dictionary<Int64, string>();
			foreach (T item in Collection)
			{
				// Duplicate names are listed twice, but converting back always picks the first
				// matching key.
				items.Add(item.Name);
				KeyValuePairs.Add(item.Key, item.Name);
			}
			// Names keep the collection's enumeration order.
			Values = new TypeConverter.StandardValuesCollection(items);
		}/*UpdateLocalStorage*/

		/// <summary>
		/// Gets a value indicating whether this object supports a standard set of values
		/// that can be picked from a droplist
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// Tells the property grid to show a drop-down instead of a plain text box.
			return true;
		}

		/// <summary>
		/// Gets a value indicating whether the list of standard values returned from 
		/// GetStandardValues is an exclusive list.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Exclusive: the user can only pick a listed name, not type a free value.
			return true;
		}

		/// <summary>
		/// Gets a collection of standard values for the data type this type converter is designed for
		/// when provided with a format context
		/// </summary>
		/// <param name="context">formatting context...</param>
		/// <returns>a collection of all item names in the collection</returns>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// Returns the list from the last UpdateLocalStorage, not a fresh query of the
			// collection.
			return Values;
		}

		/// <summary>
		/// Converts the given object to another type.
		/// </summary>
		/// <remarks>
		/// ConvertTo takes in an object - which is either a string or a long, and converts it
		/// to the specified target type.  In this case, it will convert a string to a long
		/// integer, or vice-versa...
		/// </remarks>
		/// <param name="context">Format context to use for converting</param>
		/// <param name="culture">Culture Info (singleton)</param>
		/// <param name="value">Value to be converted; either a string or a long</param>
		/// <param name="destinationType">Target type to convert to</param>
		/// <returns></returns>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// String to key: a name not in the collection maps to 0 (see FindKeyByValue).
			if (value is string && destinationType == typeof(Int64))
				return FindKeyByValue((string)value);

			// Key to string: a key that is unset or not in the collection shows as an empty name.
			string name;
			if (value is Int64 && destinationType == typeof(string))
				return KeyValuePairs.TryGetValue((Int64)value, out name) ? name : "";

			return base.ConvertTo(context, culture, value, destinationType);
		}/*ConvertTo*/

		/// <summary>
		/// Converts the given object to another type.
		/// </summary>
		/// <remarks>
		/// ConvertFrom takes in an object - which is either a string or a long, and converts it.
		/// In this case, it will convert a string to a long integer, or vice-versa...
		/// </remarks>
		/// <param name="context">Format context to use for converting</param>
		/// <param name="culture">Culture Info (singleton)</param>
		/// <param name="value">Value to be converted; either a string or a long</param>
		/// <returns></returns>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			// Same lookups as ConvertTo. A string always becomes a key, with 0 when not found.
			if (value is string)
				return FindKeyByValue((string)value);

			// An unknown key gives an empty name, as in ConvertTo.
			string name;
			if (value is Int64)
				return KeyValuePairs.TryGetValue((Int64)value, out name) ? name : "";

			return base.ConvertFrom(context, culture, value);
		}/*ConvertFrom*/
	}


	// Drop-Down menu item to select an "USER" from the User collection:
	public class UserLinkConverter : LinkConverterBase<DBUserItem>
	{
		// Default constructor:
		public UserLinkConverter()
		{
			// Lets grab a reference to the Collection... This never changes...
			Collection = DB.Get().UserCollection;

			// Lets make our initial list of useres...
			UpdateLocalStorage();

			// Lets register with the collection so that we get any user modifications...
			Collection.DBCollectionChanged += new DBCollectionBase<DBUserItem>.DBCollectionChangedEvent(Collection_mDBCollectionChangedEvent);
		}
	}/*UserConv*/

	// Drop-Down menu item to select an "DOMAIN" from the Domain collection:
	public class DomainLinkConverter : LinkConverterBase<DBDomainItem>
	{
		// Default constructor:
		public DomainLinkConverter()
		{
			// Lets grab a reference to the Collection... This never changes...
			Collection = DB.Get().DomainCollection;

			// Lets make our initial list of domains...
			UpdateLocalStorage();

			// Lets register with the collection so that we get any domain modifications...
			Collection.DBCollectionChanged += new DBCollectionBase<DBDomainItem>.DBCollectionChangedEvent(Collection_mDBCollectionChangedEvent);
		}
	}/*DomainConv*/

	// Drop-Down menu item to select an "TestDescription" from the TestDescription collection:
	public class TestDescriptionLinkConverter : LinkConverterBase<DBTestDescription>
	{
		// Default constructor:
		public TestDescriptionLinkConverter()
		{
			// Lets grab a reference to the Collection... This never changes...
			Collection = DB.Get().TestDescriptionCollection;

			// Lets make our initial list of test descriptions...
			UpdateLocalStorage();

			// Lets register with the collection so that we get any description modifications...
			Collection.DBCollectionChanged += new DBCollectionBase<DBTestDescription>.DBCollectionChangedEvent(Collection_mDBCollectionChangedEvent);
		}
	}/*TestDescriptionConv*/

	// Drop-Down menu item to select an "RepRun" from the RepRun collection:
	public class RepRunLinkConverter : LinkConverterBase<DBRepRun>
	{
		// Default constructor:
		public RepRunLinkConverter()
		{
			// Lets grab a reference to the Collection... This never changes...
			Collection = DB.Get().RepRunCollection;

			// Lets make our initial list of reprun descriptions...
			UpdateLocalStorage();

			// Lets register with the collection so that we get any description modifications...
			Collection.DBCollectionChanged += new DBCollectionBase<DBRepRun>.DBCollectionChangedEvent(Collection_mDBCollectionChangedEvent);
		}
	}/*RepRunConv*/

	// Drop-Down menu item to select an "Dataset" from the Dataset collection:
	public class DatasetLinkConverter : LinkConverterBase<DBDataset>
	{
		// Default constructor:
		public DatasetLinkConverter()
		{
			// Lets grab a reference to the Collection... This never changes...
			Collection = DB.Get().DatasetCollection;

			// Lets make our initial list of Dataset descriptions...
			UpdateLocalStorage();

			// Lets register with the collection so that we get any description modifications...
			Collection.DBCollectionChanged += new DBCollectionBase<DBDataset>.DBCollectionChangedEvent(Collection_mDBCollectionChangedEvent);
		}
	}/*DatasetConv*/

	// Drop-Down menu item to select an "System" from the System collection:
	public class SystemLinkConverter : LinkConverterBase<DBSystemItem>
	{
		// Default constructor:
		public SystemLinkConverter()
		{
			// Lets grab a reference to the Collection... This never changes...
			Collection = DB.Get().SystemCollection;

			// Lets make our initial list of System descriptions...
			UpdateLocalStorage();

			// Lets register with the collection so that we get any description modifications...
			Collection.DBCollectionChanged += new DBCollectionBase<DBSystemItem>.DBCollectionChangedEvent(Collection_mDBCollectionChangedEvent);
		}
	}/*SystemConv*/

	// Drop-Down menu item to select an "Project" from the Project collection:
	public class ProjectLinkConverter : LinkConverterBase<DBProjectItem>
	{
		// Default constructor:
		public ProjectLinkConverter()
		{
			// Lets grab a reference to the Collection... This never changes...
			Collection = DB.Get().ProjectCollection;

			// Lets make our initial list of Project descriptions...
			UpdateLocalStorage();

			// Lets register with the collection so that we get any description modifications...
			Collection.DBCollectionChanged += new DBCollectionBase<DBProjectItem>.DBCollectionChangedEvent(Collection_mDBCollectionChangedEvent);
		}
	}/*ProjectConv*/
}
