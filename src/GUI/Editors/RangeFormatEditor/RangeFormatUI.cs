/*
 * Edits range formats in a property grid. RangeFormatEditor drops down a RangeFormatPicker for
 * either a raw format string or a RangesFormat, and paints a bar of the colored ranges as the
 * value's thumbnail. Its subclasses change only whether empty formats are allowed and whether
 * blink is offered. NumberBox filters keys to number characters and recolors itself as its text
 * turns valid, blank or invalid.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using GalveDex.Properties;

#endregion

namespace GalveDex.GUI.Editors.RangeFormatEditor
{
	class NumberBox : TextBox
	{
		public NumberBox()
		{
			// These are captured before Colorize runs, because Colorize overwrites both colors and
			// restores them from here.
			defaultTextColor = ForeColor;
			defaultBackColor = BackColor;
			Valid = true;
			Colorize();
		}

		private void Colorize()
		{
			// Some temporary variables
			float v = 0;
			int m = 0;

			// Parse number and determine color
			Valid = RangesFormat.ParseNumber(Text, ref m, ref v) && m == Text.Length;
			if (Valid)
			{
				ForeColor = defaultTextColor;
				BackColor = defaultBackColor;
			}
			else if (String.IsNullOrEmpty(Text.Trim()))
			{
				ForeColor = defaultTextColor;
				BackColor = Color.MistyRose;
			}
			else
			{
				ForeColor = Color.Red;
				BackColor = defaultBackColor;
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Colorize();
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			char c = e.KeyChar;

			if (c == ',')
				c = e.KeyChar = '.';
			
			// A digit passes unless it is typed at position 0, with nothing selected, in front of
			// a leading minus.
			if (Char.IsDigit(c) && (SelectionStart != 0 || SelectionLength != 0 || !Text.StartsWith("-")))
				return;
			
			// A dot passes if it replaces a selected dot, or if there is no dot yet and it would
			// not go before a leading minus.
			if (c == '.' && (Text.Substring(SelectionStart, SelectionLength).Contains(".") || (!Text.Contains(".") && (SelectionStart != 0 || !Text.StartsWith("-")))))
				return;
			
			// A minus passes only at position 0, either replacing a selection or when the text
			// does not already start with one.
			if (c == '-' && SelectionStart == 0 && ((SelectionLength == 0 && !Text.StartsWith("-") || SelectionLength != 0)))
				return;			

			if (c == 0x08) // backspace
				return;

			// Every other character is swallowed.
			e.Handled = true;
		}

		private Color defaultTextColor;
		private Color defaultBackColor;
		public bool Valid;
	}

	class RangeFormatEditor : UITypeEditor
	{
		#region Fields

		RangeFormatPicker ui = new RangeFormatPicker();
		protected bool allowEmpty = true;
		protected eRangeFlag allowedFlags = eRangeFlag.None;

		#endregion


		#region Constructor

		public RangeFormatEditor()
		{
		}

		#endregion

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (provider != null)
			{
				IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				if (edSvc == null)
					return value;
				if (value is string)
				{
					// A plain string has no units or bounds, so the picker gets null units, no
					// flags and NODATA bounds, and the edited string replaces the value.
					ui.Init((string)value, null, allowEmpty, eRangeFlag.None, Core.Globals.NODATA, Core.Globals.NODATA);
					edSvc.DropDownControl(ui);
					value = ui.GetFormat();
				}
				if (value is RangesFormat)
				{
					RangesFormat oldvalue = (RangesFormat)value;
					ui.Init(oldvalue.Format, oldvalue.AllowedUnits, allowEmpty, allowedFlags, oldvalue.MinBound, oldvalue.MaxBound);
					edSvc.DropDownControl(ui);
					// A new object is returned with its units and bounds carried over; only the
					// format comes from the picker.
					value = new RangesFormat { Format = ui.GetFormat(), AllowedUnits = oldvalue.AllowedUnits, MinBound = oldvalue.MinBound, MaxBound = oldvalue.MaxBound};
				}

			}
			return value;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			RangesFormat obj;
			if (e.Value is string)
				obj = new RangesFormat {Format = (string) e.Value};
			else if (e.Value is RangesFormat)
				obj = (RangesFormat) e.Value;
			else
				return;

			float minVal = obj.MinRange;
			float maxVal = obj.MaxRange;


			// A zero or negative span is hatched instead of being scaled.
			if (maxVal <= minVal)
			{
				e.Graphics.FillRectangle(new HatchBrush(HatchStyle.BackwardDiagonal, Color.FromArgb(100, Color.Black), Color.Transparent), e.Bounds);
				return;
			}

			// ValueRange is scaled to pixelPerUnit
			float pixelPerUnit = e.Bounds.Width / (maxVal - minVal);

			// Example: bounds 20 px wide and a span of 0 to 100 give 0.2 px per unit, so a range
			// from 25 to 50 becomes s = 5, e2 = 10, a bar 5 px wide.
			for (int i = 0; i < obj.GetSize(); i++)
			{
				FilledRange fr = obj.GetAt(i);
				int s = (int)Math.Round((fr.min - minVal) * pixelPerUnit);
				int e2 = (int)Math.Round((fr.max - minVal) * pixelPerUnit);
				// Draw a rectangle for each range
				e.Graphics.FillRectangle(new SolidBrush(fr.color), new Rectangle(e.Bounds.Left+s, e.Bounds.Top, e2-s, e.Bounds.Height));
			}
		}

	}


	class RangeFormatEditorNonEmpty : RangeFormatEditor
	{
		public RangeFormatEditorNonEmpty()
		{
			allowEmpty = false;
		}
	}

	class RangeFormatEditorBlinkable : RangeFormatEditor
	{
		public RangeFormatEditorBlinkable()
		{
			// The flag reaches the picker only for RangesFormat values; strings are always edited
			// with no flags.
			allowedFlags = eRangeFlag.BlinkText;
		}
	}

	
    
}
