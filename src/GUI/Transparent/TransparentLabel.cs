/*
 * A Label that cannot be tabbed to, paints itself, and accepts a transparent BackColor. It turns
 * off optimized double buffering, adds an extended-style bit when its window is created, and
 * paints no background.
 */
using System.Windows.Forms;

namespace GalveDex.GUI.Transparent
{
    #region Transparent Label
    public class TransparentLabel : Label
    {
        public TransparentLabel() {
            TabStop = false;
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20;
                return cp;
            }
        }
        /// <summary>
        /// Left empty so that nothing is drawn before the text.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) {
        }
    }
    #endregion
}
