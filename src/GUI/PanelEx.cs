using System;
using System.Windows.Forms;
using System.Drawing;

namespace GalveDex.GUI
{
    /// <summary>
    /// Provides a special Panel for the Inspector UI editor that provides additional control to the Inspector.
    /// </summary>
    public class PanelEx : Panel
    {
        #region Properties
        private int _scrollOffset;
        /// <summary>
        /// The amount of pixels the panel is scrolled by.
        /// </summary>
        public int ScrollOffset
        {
            get { return _scrollOffset; }
            // Any value is accepted unclamped, and every set runs a full relayout.
            set { _scrollOffset = value; RepositionControls(); }
        }

        /// <summary>
        /// Called when this panel's max height changes.
        /// </summary>
        public event EventHandler MaxHeightChanged;
        private int _maxHeight;
        /// <summary>
        /// The maximum height the panel could show, used for scrollbar calculations.
        /// </summary>
        public int MaxHeight
        {
            get { return _maxHeight; }
            private set { _maxHeight = value; }
        }
        #endregion

        /// <summary>
        /// Constructs a default PanelEx.
        /// </summary>
        public PanelEx() : base()
        {
            ScrollOffset = 0;
            // The ScrollOffset set above already relaid out the empty panel, leaving MaxHeight at
            // 3. This resets it to 0 until the next relayout.
            MaxHeight = 0;
        }

        /// <summary>
        /// Adds a control to this Panel.
        /// </summary>
        /// <param name="c">The control to add.</param>
        public void Add(Control c)
        {
            // Does not reposition; call RepositionControls afterwards.
            this.Controls.Add(c);
        }

        /// <summary>
        /// Removes all controls from this Panel.
        /// </summary>
        public void Clear()
        {
            this.Controls.Clear();
        }

        /// <summary>
        /// Repositions Controls in this Panel. Needs to be called after every control addition/title change.
        /// </summary>
        public void RepositionControls()
        {
            // Calculate MaxHeight
            int startMaxHeight = MaxHeight;
            // Children stack in Controls order with a 3px top margin, a 3px inset on each side and
            // a 3px gap after each. For example, heights 20 and 30 place them at y 3 and 26 and
            // give MaxHeight 59.
            MaxHeight = 3;
            foreach (Control c in this.Controls)
            {
                // ScrollOffset shifts every child up by the same amount.
                c.Location = new Point(3, MaxHeight - ScrollOffset);
                c.Width = this.Width - 6;
                MaxHeight += c.Height + 3;
            }

            // Fires only when the height actually changed, and passes null EventArgs.
            if (startMaxHeight != MaxHeight && MaxHeightChanged != null)
                MaxHeightChanged(this, null);
        }
    }
}
