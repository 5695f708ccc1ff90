using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GalveDex.Core
{
	/// <summary>
	/// Type descriptor for a property grid that shows only the properties named in the object's
	/// VisibleProperties list. Everything else is taken from the object itself, and property
	/// values are read and written on the object.
	/// </summary>
	public class FilteredTypeDescriptorProxy : ICustomTypeDescriptor
	{
		private readonly IPropertyFilter target;

		public FilteredTypeDescriptorProxy(IPropertyFilter target)
		{
			this.target = target;
		}

		/// <summary>
		/// Keeps the properties whose names are in VisibleProperties, in their original order.
		/// </summary>
		private PropertyDescriptorCollection Filter(PropertyDescriptorCollection all)
		{
			List<PropertyDescriptor> list = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor pd in all)
				if (target.VisibleProperties.Contains(pd.Name))
					list.Add(pd);
			return new PropertyDescriptorCollection(list.ToArray(), true);
		}

		public PropertyDescriptorCollection GetProperties()
		{
			return Filter(TypeDescriptor.GetProperties(target));
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return Filter(TypeDescriptor.GetProperties(target, attributes));
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return target;
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(target);
		}

		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(target);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(target);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(target);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(target);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(target);
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(target, editorBaseType);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(target);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(target, attributes);
		}
	}
}
