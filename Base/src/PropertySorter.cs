using System;
using System.Collections;
using System.ComponentModel;

namespace Base
{
	/// <summary>
	/// Class that allows properties in a PropertyGrid control to be sorted
	/// based on an 'Order' attribute.
	/// </summary>
	public class PropertySorter : ExpandableObjectConverter
	{
		/// <summary>
		/// Returning true makes the grid ask this converter for the property list.
		/// </summary>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{                    
			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);
			
			//Sort the properties...
			ArrayList orderedProperties = new ArrayList();
			foreach (PropertyDescriptor pd in pdc)
			{
				Attribute attribute = pd.Attributes[typeof(PropertyOrderAttribute)];
				
				if (attribute != null)
				{
					PropertyOrderAttribute poa = (PropertyOrderAttribute)attribute;                           
					orderedProperties.Add(new PropertyOrderPair(pd.Name, poa.Order));
				}
				else
				{
					// Properties without PropertyOrderAttribute get order 0 and sort among
					// explicit zeros.
					orderedProperties.Add(new PropertyOrderPair(pd.Name, 0));
				}
			}
			// The order comes from PropertyOrderPair's own comparison.
			orderedProperties.Sort();
    
			ArrayList propertyNames = new ArrayList();
			foreach (PropertyOrderPair pop in orderedProperties)
			{
				propertyNames.Add(pop.Name);
			}
			// Returns the descriptors rearranged into the sorted name order.
			return pdc.Sort((string[])propertyNames.ToArray(typeof(string)));                   
		}
	}

	/// <summary>
	/// A custom attribute that allows a property to be assigned an order
	/// so it can be sorted in a PropertyGrid.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class PropertyOrderAttribute : Attribute
	{
		private int _order;

		public PropertyOrderAttribute(int order)
		{
			_order = order;
		}
		public int Order
		{
			get { return _order; }
		}
	}
}
