/*
 * Picks and displays the colors of a range format. ComboColor lists preset color codes plus a
 * trailing "Custom..." entry that opens a color dialog and holds at most one extra custom entry.
 * RangeColor pairs it with an optional blink toggle and raises Modified when either one changes.
 * RangeFormatConverter captions a format string or RangesFormat as its overall range.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using GalveDex.Properties;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using GalveDex.GUI.Editors.RangeFormatEditor;

#endregion

namespace GalveDex.GUI.Editors.RangeFormatEditor
{
	internal class ComboColor : ComboBox
	{
		/// <summary>
		/// The one user-defined entry, kept just before "Custom..."; 0 means there is none. Setting
		/// it removes the previous entry first, and a value of 0xffffff or less clears it instead
		/// of adding it.
		/// </summary>
		private uint CustomColor
		{
			get { return customColor; }
			set
			{
				if (customColor == value)
					return;
				if (customColor != 0)
					Items.Remove((uint) customColor);
				if (value > 0xffffff)
					Items.Insert(Items.Count - 1, customColor = value);
				else customColor = 0;
			}
		}

		private uint customColor = 0;

		/// <summary>
		/// Last uint code chosen, which is restored when the custom color dialog is cancelled.
		/// </summary>
		private uint lastSelected = 0;

		public ComboColor()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			DrawMode = DrawMode.OwnerDrawFixed;

			
			// Entries are uint codes that are turned into colors through RangesFormat. The string
			// must stay last, because custom colors are inserted at Count - 1, in front of it.
			Items.Add(0u);
			Items.Add(3u);
			Items.Add(7u);
			Items.Add(2u);
			Items.Add(6u);
			Items.Add(1u);
			Items.Add(4u);
			Items.Add(5u);
			Items.Add("Custom...");

		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// Marking the wheel event handled stops the wheel from stepping through the entries,
			// where landing on "Custom..." would pop up the dialog.
			base.OnMouseWheel(e);
			((HandledMouseEventArgs) e).Handled = true;
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			// Picking "Custom..." opens a color dialog seeded with the current custom color, or
			// gray if there is none; cancelling it puts back the colour picked before. Assigning
			// SelectedItem re-enters this handler with a uint, so the dialog opens only once.
			if (base.SelectedItem is string)
			{
				ColorDialog colorSelect = new ColorDialog();
				colorSelect.Color = CustomColor == 0 ? Color.Gray : RangesFormat.DecodeColor(CustomColor);
				if (colorSelect.ShowDialog() == DialogResult.OK)
				{
					CustomColor = RangesFormat.ConvertColor(colorSelect.Color);
					SelectedItem = CustomColor;
				}
				else
					SelectedItem = lastSelected;
			}
			else if (base.SelectedItem is uint)
				lastSelected = (uint) base.SelectedItem;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);
			e.DrawBackground();
			if (e.Index < 0)
				return;

			Graphics g = e.Graphics;
			object x = Items[e.Index];
			Rectangle r = e.Bounds;
			if (x is uint)
			{
				Color c = RangesFormat.DecodeColor((uint) x);
				int p = 2;
				// The swatch is inset by 2 px: bounds of 97 x 15 at the origin give a 92 x 12
				// rectangle at (2,1).
				Rectangle pR = new Rectangle(r.Left + p, r.Top + p - 1, r.Width - p - p - 1, r.Height - p*2 + 1);
				// A checkerboard drawn underneath shows through colors that are not fully opaque.
				if(c.A!=255)
					g.FillRectangle(new HatchBrush(HatchStyle.LargeCheckerBoard, Color.LightGray, Color.DarkGray), pR);
				g.FillRectangle(new SolidBrush(c), pR);
				g.DrawRectangle(Pens.Black, pR);
			}
			else if (x is string)
			{
				g.DrawString((string) x,
					SystemFonts.DefaultFont, new SolidBrush(e.ForeColor),
					new RectangleF(r.X + 1, r.Y + 1, r.Width - 2, r.Height));
			}
			e.DrawFocusRectangle();
		}

		/// <summary>
		/// Reads 0 when "Custom..." or nothing is selected.
		/// </summary>
		public new uint SelectedItem
		{
			get { return base.SelectedItem is uint ? (uint) base.SelectedItem : 0; }
			set
			{
				// A value that is not in the list is first matched against each preset's converted
				// color, so a match selects the preset code; only when nothing matches does it
				// become the custom entry.
				if (!Items.Contains(value))
				{
					foreach (object o in Items)
					{
						if (o is uint)
						{
							uint x = (uint) o;
							if (x < 0x1000000 && RangesFormat.ConvertEnumeration((RangeFill) x) == value)
							{
								base.SelectedItem = x;
								return;
							}
						}
					}
					CustomColor = value;
				}
				base.SelectedItem = value;
			}
		}
	}

	public class RangeColor : UserControl
	{
		public RangeColor(eRangeFlag allowedFlags)
		{
			SuspendLayout();
			tooltip = new ToolTip();

			colorSelect = new ComboColor {
				Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
				Location = new Point(0, 0),
				Margin = new Padding(0),
				Size = new Size(97, 21)};
			colorSelect.SelectedIndexChanged += OnModified;
			
			flagBlink = new CheckBox {
				Anchor = AnchorStyles.Top | AnchorStyles.Right,
				Appearance = Appearance.Button,
				Image = Properties.Resources.tinywarn,
				Location = new Point(98, -1),
				Size = new Size(23, 23),
				UseVisualStyleBackColor = true,
				AutoCheck = true};
			flagBlink.CheckedChanged += OnModified;
			tooltip.SetToolTip(flagBlink, "Blink text when in range");

			Controls.Add(colorSelect);
			// Without blink support the checkbox is never added, and the combo takes its place: 98
			// + 23 - 0 - 1 = 120 px, the full control width.
			if ((allowedFlags & eRangeFlag.BlinkText) == eRangeFlag.BlinkText)
				Controls.Add(flagBlink);
			else
				colorSelect.Size = new Size(flagBlink.Location.X + flagBlink.Size.Width - colorSelect.Location.X - 1, colorSelect.Size.Height);
			
			Size = new Size(120, 21);

			ResumeLayout(false);
		}



		public event EventHandler Modified;
		public uint SelectedItem
		{
			get { return colorSelect.SelectedItem; }
			set { colorSelect.SelectedItem = value; }
		}
		public bool Blink
		{
			get { return flagBlink.Checked; }
			set { flagBlink.Checked = value; }
		}
		/// <summary>
		/// Only the BlinkText bit is carried; any other bits set are dropped.
		/// </summary>
		public eRangeFlag Flags
		{
			get
			{
				eRangeFlag flags = eRangeFlag.None;
				if (Blink)
					flags |= eRangeFlag.BlinkText;
				return flags;
			}
			set
			{
				Blink = (value & eRangeFlag.BlinkText) == eRangeFlag.BlinkText;
			}
		}
		private void OnModified(object sender, EventArgs e)
		{
			EventHandler h = Modified;
			if (h != null)
				h(sender, e);
		}


		private ComboColor colorSelect;
		private CheckBox flagBlink;
		private ToolTip tooltip;
	}

	class RangeFormatConverter : TypeConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				// A string is parsed as a format first. A format with no ranges gives an empty
				// caption; otherwise, for example, MinRange 0, MaxRange 100 and unit "V" give "0V
				// - 100V".
				string b = "";
				RangesFormat t;
				if (value is string)
				{
					t = new RangesFormat {Format = (string) value};
					if (t.GetSize() > 0)
						b = t.MinRange + t.Unit + " - " + t.MaxRange + t.Unit;
				}
				else if (value is RangesFormat)
				{
					t = (RangesFormat) value;
					if (t.GetSize() > 0)
						b = t.MinRange + t.Unit + " - " + t.MaxRange + t.Unit;
				}
				return b;
			}
			else return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	

}
