/*
 * Edits TextAlign values in a property grid through a drop-down picker. EditValue fetches the
 * editor service, reuses one lazily created TextAlignPicker, passes it the axes allowed by the
 * virtual properties, then reads the chosen alignment once the drop-down closes and calls End.
 * Subclasses switch off one axis each.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using GalveDex.Core.Enums;

namespace GalveDex.GUI.Editors.TextAlignEditor
{
	class TextAlignEditor : UITypeEditor
	{
		TextAlignPicker textAlignUI;

		protected virtual bool AllowVertical 
		{ 
			get { return true; }
		}
		protected virtual bool AllowHorizontal
		{
			get { return true; }
		}

		/// <summary>
		/// Displays the TYpeEditor
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (provider != null)
			{
				IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				// Without an editor service, the value goes back unchanged.
				if (svc == null)
					return value;

				if (textAlignUI == null)
					textAlignUI = new TextAlignPicker();
				textAlignUI.AllowVertical = AllowVertical;
				textAlignUI.AllowHorizontal = AllowHorizontal;
				// Anything that isn't a TextAlign, null included, starts the picker at 0x8.
				textAlignUI.Start(svc, (TextAlign)(uint)((value is TextAlign) ? (int)(uint)(TextAlign)value : 0x8) );
				// DropDownControl blocks until the drop-down closes, so the next line reads the
				// user's final choice.
				svc.DropDownControl(textAlignUI);
				value = textAlignUI.TextAlignment;
				textAlignUI.End();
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

		/// <summary>
		/// Returns whether the editor supports painting a representation of the value.
		/// </summary>
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return false;
		}
	}

	/// <summary>
	/// Only horizontal alignment stays editable.
	/// </summary>
	internal class TextAlignEditorHorizontal : TextAlignEditor
	{
		protected override bool AllowVertical
		{
			get { return false; }
		}
	}

	/// <summary>
	/// Only vertical alignment stays editable.
	/// </summary>
	internal class TextAlignEditorVertical : TextAlignEditor
	{
		protected override bool AllowHorizontal
		{
			get { return false; }
		}
	}
}
