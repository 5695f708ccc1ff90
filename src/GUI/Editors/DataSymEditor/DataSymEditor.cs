using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

using GalveDex.Core.Enums;
using GalveDex.Devices;
using GalveDex.Symbols;
using GalveDex.Symbols.Base;

namespace GalveDex.GUI.Editors.DataSymEditor
{
	/// <summary>
	/// Drop-down editor for DataSymType values using the DataSymPicker.
	/// </summary>
	public class DataSymEditor : UITypeEditor
	{
		DataSymPicker dataSymUI;

		/// <summary>
		/// Displays the DataSymPicker and returns the picked symbol type.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (provider != null)
			{
				IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (svc == null)
					return value;

				if (dataSymUI == null)
					dataSymUI = new DataSymPicker();

				// The edited symbol gives the device and the types of the other data symbols on
				// its page, which the picker marks.
				DataSym sym = context != null ? context.Instance as DataSym : null;
				List<DataSymType> typesOnPage = new List<DataSymType>();
				LXDevice device = null;
				if (sym != null)
				{
					device = sym.Device;
					IEnumerable<NavSym> symbols = null;
					if (sym.Parent != null)
						symbols = sym.Parent.Controls;
					else if (sym.ParentPage != null)
						symbols = sym.ParentPage.Symbols;
					if (symbols != null)
						foreach (NavSym s in symbols)
							if (s != sym && s is DataSym)
								typesOnPage.Add(((DataSym)s).SymbolType);
				}
				// Engine parameters exist only on the eCopilot devices.
				dataSymUI.SetEngineTabVisibility(device != null
					&& (device.DeviceType == LXDeviceType.eCopilot7 || device.DeviceType == LXDeviceType.eCopilot10));

				dataSymUI.Start(svc, value, typesOnPage);
				// DropDownControl blocks until the drop-down closes.
				svc.DropDownControl(dataSymUI);
				if (dataSymUI.SelectedSymbolType != null)
					value = dataSymUI.SelectedSymbolType.Value;
				dataSymUI.End();
			}
			return value;
		}

		/// <summary>
		/// Sets the TypeEditor style, in this case it is a DropDown style.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}
	}
}
