using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GalveDex.GUI.Editors.ColorEditor
{
    /// <summary>
    /// Grid of colour fields, Cols per row, with one custom colour field below the grid. A click
    /// on a field selects its colour.
    /// </summary>
    public class ColorTable : LabelRotate
    {
        /// <summary>
        /// Gap between two fields in pixels.
        /// </summary>
        private const int FieldSpacing = 3;

        private Color[] colors = new Color[0];
        private int cols = 16;
        private Size fieldSize = new Size(12, 12);
        private Color selectedItem = Color.Empty;
        private Color customColor = Color.Empty;
        /// <summary>
        /// Index into colors; colors.Length is the custom field, -1 is no field.
        /// </summary>
        private int selectedIndex = -1;

        /// <summary>
        /// Raised when another field gets selected.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// The colours of the grid.
        /// </summary>
        public Color[] Colors
        {
            get { return colors; }
            set
            {
                colors = value;
                selectedIndex = IndexOf(selectedItem);
                Invalidate();
            }
        }

        /// <summary>
        /// Number of fields per row.
        /// </summary>
        public int Cols
        {
            get { return cols; }
            set { cols = value; Invalidate(); }
        }

        /// <summary>
        /// Size of one field.
        /// </summary>
        public Size FieldSize
        {
            get { return fieldSize; }
            set { fieldSize = value; Invalidate(); }
        }

        /// <summary>
        /// The selected colour. Setting it selects the field of the same ARGB value, if any.
        /// </summary>
        public Color SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                SelectField(IndexOf(value));
            }
        }

        /// <summary>
        /// Sets the colour of the custom field.
        /// </summary>
        public void SetCustomColor(Color color)
        {
            customColor = color;
            selectedIndex = IndexOf(selectedItem);
            Invalidate();
        }

        private int IndexOf(Color color)
        {
            for (int i = 0; i < colors.Length; i++)
                if (colors[i].ToArgb() == color.ToArgb())
                    return i;
            if (!customColor.IsEmpty && customColor.ToArgb() == color.ToArgb())
                return colors.Length;
            return -1;
        }

        private void SelectField(int index)
        {
            Invalidate();
            if (index == selectedIndex)
                return;
            selectedIndex = index;
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, EventArgs.Empty);
        }

        private Rectangle GetFieldRectangle(int index)
        {
            int stepX = fieldSize.Width + FieldSpacing;
            int stepY = fieldSize.Height + FieldSpacing;
            if (index < colors.Length)
                return new Rectangle(Padding.Left + (index % cols) * stepX, Padding.Top + (index / cols) * stepY, fieldSize.Width, fieldSize.Height);
            // The custom field starts a row of its own below the grid.
            int rows = (colors.Length + cols - 1) / cols;
            return new Rectangle(Padding.Left, Padding.Top + rows * stepY + FieldSpacing, fieldSize.Width, fieldSize.Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The text is not drawn; the control shows only the fields.
            Graphics g = e.Graphics;
            int count = customColor.IsEmpty ? colors.Length : colors.Length + 1;
            using (HatchBrush checker = new HatchBrush(HatchStyle.SmallCheckerBoard, Color.LightGray, Color.White))
            {
                for (int i = 0; i < count; i++)
                {
                    Rectangle r = GetFieldRectangle(i);
                    Color c = i < colors.Length ? colors[i] : customColor;
                    if (c.A != 255)
                        g.FillRectangle(checker, r);
                    using (SolidBrush b = new SolidBrush(c))
                        g.FillRectangle(b, r);
                    g.DrawRectangle(Pens.Gray, r.Left, r.Top, r.Width - 1, r.Height - 1);
                }
            }
            if (selectedIndex >= 0 && selectedIndex < count)
            {
                Rectangle r = GetFieldRectangle(selectedIndex);
                g.DrawRectangle(Pens.White, r.Left - 1, r.Top - 1, r.Width + 1, r.Height + 1);
                g.DrawRectangle(Pens.Black, r.Left - 2, r.Top - 2, r.Width + 3, r.Height + 3);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            int count = customColor.IsEmpty ? colors.Length : colors.Length + 1;
            for (int i = 0; i < count; i++)
            {
                Rectangle r = GetFieldRectangle(i);
                r.Inflate(1, 1);
                if (r.Contains(e.Location))
                {
                    selectedItem = i < colors.Length ? colors[i] : customColor;
                    SelectField(i);
                    return;
                }
            }
        }
    }
}
