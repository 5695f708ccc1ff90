using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GalveDex.GUI.Editors.ColorEditor
{
    /// <summary>
    /// Label with a colour gradient bar and a marker; the value 0..255 is picked with the mouse
    /// along the bar.
    /// </summary>
    public class ColorSlider : LabelRotate
    {
        /// <summary>
        /// Number of colours of the gradient.
        /// </summary>
        public enum eNumberOfColors
        {
            Use2Colors,
            Use3Colors
        }

        /// <summary>
        /// Direction of the values along the bar.
        /// </summary>
        public enum eValueOrientation
        {
            /// <summary>0 at the left (top) end, 255 at the right (bottom) end.</summary>
            MinToMax,
            /// <summary>255 at the left (top) end, 0 at the right (bottom) end.</summary>
            MaxToMin
        }

        private Padding barPadding = new Padding(0, 0, 0, 0);
        private Color color1 = Color.Black;
        private Color color2 = Color.White;
        private Color color3 = Color.Black;
        private eNumberOfColors numberOfColors = eNumberOfColors.Use2Colors;
        private Orientation orientation = Orientation.Horizontal;
        private int selectedValue = 0;
        private eValueOrientation valueOrientation = eValueOrientation.MinToMax;

        /// <summary>
        /// Raised when Value changes.
        /// </summary>
        public event EventHandler SelectedValueChanged;

        /// <summary>
        /// Place of the bar: Left and Top are its position, Right and Bottom are taken from the
        /// control's width and height to give its size.
        /// </summary>
        public Padding BarPadding
        {
            get { return barPadding; }
            set { barPadding = value; Invalidate(); }
        }

        /// <summary>
        /// Gradient colour at value 0.
        /// </summary>
        public Color Color1
        {
            get { return color1; }
            set { color1 = value; Invalidate(); }
        }

        /// <summary>
        /// Gradient colour at value 255, or in the middle with three colours.
        /// </summary>
        public Color Color2
        {
            get { return color2; }
            set { color2 = value; Invalidate(); }
        }

        /// <summary>
        /// Gradient colour at value 255 with three colours.
        /// </summary>
        public Color Color3
        {
            get { return color3; }
            set { color3 = value; Invalidate(); }
        }

        public eNumberOfColors NumberOfColors
        {
            get { return numberOfColors; }
            set { numberOfColors = value; Invalidate(); }
        }

        public Orientation Orientation
        {
            get { return orientation; }
            set { orientation = value; Invalidate(); }
        }

        /// <summary>
        /// The selected value, 0..255.
        /// </summary>
        public int Value
        {
            get { return selectedValue; }
            set
            {
                if (selectedValue == value)
                    return;
                selectedValue = value;
                Invalidate();
                if (SelectedValueChanged != null)
                    SelectedValueChanged(this, EventArgs.Empty);
            }
        }

        public eValueOrientation ValueOrientation
        {
            get { return valueOrientation; }
            set { valueOrientation = value; Invalidate(); }
        }

        private Rectangle BarRectangle
        {
            get { return new Rectangle(barPadding.Left, barPadding.Top, Width - barPadding.Right, Height - barPadding.Bottom); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Rectangle bar = BarRectangle;
            if (bar.Width <= 0 || bar.Height <= 0)
                return;
            Graphics g = e.Graphics;
            bool horizontal = orientation == Orientation.Horizontal;

            Color[] colors = numberOfColors == eNumberOfColors.Use3Colors
                ? new Color[] { color1, color2, color3 }
                : new Color[] { color1, color2 };
            if (valueOrientation == eValueOrientation.MaxToMin)
                Array.Reverse(colors);

            // A checkerboard under the bar shows the transparency of the colours.
            foreach (Color c in colors)
                if (c.A != 255)
                {
                    using (HatchBrush hb = new HatchBrush(HatchStyle.SmallCheckerBoard, Color.LightGray, Color.White))
                        g.FillRectangle(hb, bar);
                    break;
                }

            // The brush is one pixel larger on each side, so the first pixel does not take the
            // colour of the far end.
            Rectangle brushRect = Rectangle.Inflate(bar, 1, 1);
            using (LinearGradientBrush lgb = new LinearGradientBrush(brushRect, colors[0], colors[colors.Length - 1], horizontal ? 0f : 90f))
            {
                ColorBlend cb = new ColorBlend(colors.Length);
                cb.Colors = colors;
                cb.Positions = colors.Length == 3 ? new float[] { 0f, 0.5f, 1f } : new float[] { 0f, 1f };
                lgb.InterpolationColors = cb;
                g.FillRectangle(lgb, bar);
            }
            g.DrawRectangle(Pens.Gray, bar.Left - 1, bar.Top - 1, bar.Width + 1, bar.Height + 1);

            // Marker: a triangle beside the bar pointing at the value.
            float t = selectedValue / 255f;
            if (valueOrientation == eValueOrientation.MaxToMin)
                t = 1 - t;
            PointF[] marker;
            if (horizontal)
            {
                float x = bar.Left + t * (bar.Width - 1);
                marker = new PointF[] { new PointF(x, bar.Bottom + 1), new PointF(x - 4, bar.Bottom + 7), new PointF(x + 4, bar.Bottom + 7) };
            }
            else
            {
                float y = bar.Top + t * (bar.Height - 1);
                marker = new PointF[] { new PointF(bar.Right + 1, y), new PointF(bar.Right + 7, y - 4), new PointF(bar.Right + 7, y + 4) };
            }
            SmoothingMode oldMode = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (SolidBrush b = new SolidBrush(ForeColor))
                g.FillPolygon(b, marker);
            g.SmoothingMode = oldMode;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                Capture = true;
                SetValueFromPoint(e.Location);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                SetValueFromPoint(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Capture = false;
        }

        private void SetValueFromPoint(Point p)
        {
            Rectangle bar = BarRectangle;
            double t = orientation == Orientation.Horizontal
                ? (p.X - bar.Left) / (double)Math.Max(1, bar.Width - 1)
                : (p.Y - bar.Top) / (double)Math.Max(1, bar.Height - 1);
            t = Math.Max(0, Math.Min(1, t));
            if (valueOrientation == eValueOrientation.MaxToMin)
                t = 1 - t;
            Value = (int)Math.Round(t * 255);
        }
    }
}
