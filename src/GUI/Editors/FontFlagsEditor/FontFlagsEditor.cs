using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

using GalveDex.Core.Enums;

namespace GalveDex.GUI.Editors.FontFlagsEditor
{
	/// <summary>
	/// Drop-down editor for FontFlags values using the FontFlagsPicker.
	/// </summary>
	class FontFlagsEditor : UITypeEditor
	{
		FontFlagsPicker fontFlagsUI;

		/// <summary>
		/// Displays the FontFlagsPicker and returns the picked flags.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (provider != null)
			{
				IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (svc == null)
					return value;

				if (fontFlagsUI == null)
					fontFlagsUI = new FontFlagsPicker();
				// Every flag the picker shows can be edited.
				fontFlagsUI.AllowedFlags = FontFlags.FF_ITALIC | FontFlags.FF_BOLD | FontFlags.FF_UNDERLINE
					| FontFlags.FF_OUTLINE | FontFlags.FF_SMOOTH | FontFlags.FF_OUTLINE2;
				fontFlagsUI.Start(svc, (value is FontFlags) ? (FontFlags)value : FontFlags.FF_NORMAL);
				// DropDownControl blocks until the drop-down closes.
				svc.DropDownControl(fontFlagsUI);
				value = fontFlagsUI.FontFlags;
				fontFlagsUI.End();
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
