using System;
using System.Collections.Generic;
using System.ComponentModel;
using GalveDex.Symbols;

namespace GalveDex.Core.Converters
{
	/// <summary>
	/// Converter of GaugeSym.GaugeTextSnap. Center is offered only while the edited gauge shows
	/// an arc, since bar and text-only gauges treat it as Nowhere.
	/// </summary>
	public class GaugeTextSnapEnumConverter : EnumConverter
	{
		public GaugeTextSnapEnumConverter(Type type) : base(type)
		{
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			List<object> values = new List<object>();
			foreach (object v in base.GetStandardValues(context))
				if ((GaugeSym.GaugeTextSnap)v != GaugeSym.GaugeTextSnap.Center || IsArc(context))
					values.Add(v);
			return new StandardValuesCollection(values);
		}

		private static bool IsArc(ITypeDescriptorContext context)
		{
			object instance = (context != null) ? context.Instance : null;
			ICustomTypeDescriptor proxy = instance as ICustomTypeDescriptor;
			if (proxy != null)
				instance = proxy.GetPropertyOwner(context.PropertyDescriptor);
			GaugeSym gauge = instance as GaugeSym;
			return gauge == null || gauge.DisplayType == GaugeDisplayType.Arc;
		}
	}
}
