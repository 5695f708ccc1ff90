using System.Windows.Forms;
using System.Drawing;

namespace GalveDex.GUI
{
    /// <summary>
    /// A checkbox that can have a customizable appearance depending on whether it is enabled or not.
    /// </summary>
    class ModeCheckBox : CheckBox
    {
        /// <summary>
        /// Whether the checkbox is currently enabled.
        /// </summary>
        public bool IsEnabled = true;

        /// <summary>
        /// Creates a new instance of the ModeCheckBox class.
        /// </summary>
        public ModeCheckBox()
        {
        }

        /// <summary>
        /// Called when this checkbox should be rendered. Renders appropriately for the Enabled state.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            // IsEnabled is separate from Control.Enabled and only changes painting. When false, no
            // check glyph is drawn, just black text.
            if (IsEnabled)
                base.OnPaint(pevent);
            else
            {
                pevent.Graphics.Clear(this.BackColor);

                SizeF s = pevent.Graphics.MeasureString(this.Text, this.Font);
                // Centers the text vertically. For example, height 24 and text height 13 give (24
                // - 13) / 2 = 5.5, truncated to 5.
                Point p = new Point(0, (int)((this.Bounds.Height - s.Height) / 2f));
                Rectangle r = new Rectangle(5, p.Y + 1, this.Bounds.Width - 5, this.Bounds.Height - p.Y);

                // NoWrap keeps the text on one line, clipped to r.
                StringFormat f = new StringFormat(StringFormatFlags.NoWrap);
                pevent.Graphics.DrawString(this.Text, this.Font, Brushes.Black, r, f);
            }
        }
    }
}
