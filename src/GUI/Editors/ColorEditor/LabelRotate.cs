/*
 * Draws the label's text turned by TextAngle degrees around a point of the client area chosen by
 * RotatePointAlignment. OnPaint leaves the label's own drawing unchanged but wraps it in a
 * transform that rotates the whole Graphics around that point, then restores the Graphics. Both
 * setters invalidate, so any change repaints with the new angle or point.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GalveDex.GUI.Editors.ColorEditor
{
    /// <summary>
    /// Label that can draw its text turned by an angle around a point of its client area.
    /// </summary>
    public class LabelRotate : Label
    {
        private float textAngle = 0f;
        private ContentAlignment rotatePointAlignment = ContentAlignment.MiddleCenter;

        public LabelRotate()
        {
            // ResizeRedraw matters because the turning point is computed from the client size on
            // every paint.
            SetStyle(ControlStyles.OptimizedDoubleBuffer
                    | ControlStyles.AllPaintingInWmPaint
                    | ControlStyles.ResizeRedraw
                    | ControlStyles.UserPaint, true);
            // Text drawn with GDI+ follows the rotation of the Graphics.
            UseCompatibleTextRendering = true;
        }

        /// <summary>
        /// Angle of the text in degrees, clockwise.
        /// </summary>
        [DefaultValue(0f)]
        public float TextAngle
        {
            get { return textAngle; }
            set { textAngle = value; Invalidate(); }
        }

        /// <summary>
        /// The point of the client area the text is turned around.
        /// </summary>
        [DefaultValue(ContentAlignment.MiddleCenter)]
        public ContentAlignment RotatePointAlignment
        {
            get { return rotatePointAlignment; }
            set { rotatePointAlignment = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // With no angle the transform is skipped and the label paints as a normal Label.
            if (textAngle == 0f)
            {
                base.OnPaint(e);
                return;
            }
            PointF p = GetRotatePoint();
            // Restoring the state after base.OnPaint keeps the rotation out of anything a subclass
            // draws afterwards, such as the bar of ColorSlider.
            GraphicsState state = e.Graphics.Save();
            // Moving the origin to the point, rotating, and moving back keeps that point fixed:
            // with point (50, 10), the pixel at (50, 10) stays put while the rest of the text
            // turns around it.
            e.Graphics.TranslateTransform(p.X, p.Y);
            e.Graphics.RotateTransform(textAngle);
            e.Graphics.TranslateTransform(-p.X, -p.Y);
            base.OnPaint(e);
            e.Graphics.Restore(state);
        }

        private PointF GetRotatePoint()
        {
            Rectangle r = ClientRectangle;
            // Left alignments keep x at the left edge and Top alignments keep y at the top edge.
            // For example, BottomRight in a 100 x 20 client area gives (100, 20).
            float x = r.Left, y = r.Top;
            switch (rotatePointAlignment)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    x = r.Left + r.Width / 2f;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    x = r.Right;
                    break;
            }
            switch (rotatePointAlignment)
            {
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    y = r.Top + r.Height / 2f;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    y = r.Bottom;
                    break;
            }
            return new PointF(x, y);
        }
    }
}
