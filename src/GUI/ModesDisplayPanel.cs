namespace GalveDex.GUI
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using XML.Structure.Base;

    /// <summary>
    /// Shows the modes of a profile side by side, one ModePanel per column of a TableLayoutPanel,
    /// with one scroll bar for all columns. Dragging a mode's header moves its column.
    /// </summary>
    public class ModesDisplayPanel : UserControl
    {
        #region Events
        /// <summary>
        /// Raised when a mode or one of its pages changed, or a column moved.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Raised after a column moved, with the modes in their new order.
        /// </summary>
        public event EventHandler<ModesOrderEventArgs> ModesReordered;

        /// <summary>
        /// Raised when the user made a mode the home mode.
        /// </summary>
        public event EventHandler HomeChanged;
        #endregion

        public class ModesOrderEventArgs : EventArgs
        {
            public List<IMode> Modes { get; private set; }
            public ModesOrderEventArgs(List<IMode> modes) { this.Modes = modes; }
        }

        private const int ColumnWidth = 190;

        /// <summary>
        /// The home mode, or null.
        /// </summary>
        public IMode Home { get; private set; }

        public ModesDisplayPanel()
        {
            this.InitializeComponent();
        }

        #region Public methods
        /// <summary>
        /// Adds a column for a mode. ModeType is set before Mode, as ModePanel needs.
        /// </summary>
        public ModePanel AddMode(IMode mode, string title, ModeType type, bool home)
        {
            ModePanel panel = new ModePanel();
            panel.ModeType = type;
            panel.Mode = mode;
            panel.Title = title;
            panel.Dock = DockStyle.Fill;
            panel.Margin = new Padding(2);
            panel.Changed += new EventHandler(this.modePanel_Changed);
            panel.HomeSet += new EventHandler(this.modePanel_HomeSet);
            if (home)
            {
                panel.SetAsHome();
                this.Home = mode;
            }
            else panel.LeavePanelEvent();

            this.table.SuspendLayout();
            this.table.ColumnCount = this.table.Controls.Count + 1;
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ColumnWidth));
            this.table.Controls.Add(panel, this.table.ColumnCount - 1, 0);
            this.table.Width = this.table.ColumnCount * ColumnWidth;
            this.table.ResumeLayout(true);
            this.RefreshScroll();
            return panel;
        }

        /// <summary>
        /// The mode panels in column order.
        /// </summary>
        public List<ModePanel> ModePanels
        {
            get
            {
                List<ModePanel> panels = new List<ModePanel>();
                for (int column = 0; column < this.table.ColumnCount; column++)
                {
                    ModePanel panel = this.table.GetControlFromPosition(column, 0) as ModePanel;
                    if (panel != null) panels.Add(panel);
                }
                return panels;
            }
        }

        /// <summary>
        /// Moves the column fromColumn to toColumn; the columns between shift by one towards the
        /// gap.
        /// </summary>
        public void moveControlFromTo(int fromColumn, int toColumn)
        {
            List<ModePanel> panels = this.ModePanels;
            if (fromColumn < 0 || fromColumn >= panels.Count || toColumn < 0 || toColumn >= panels.Count || fromColumn == toColumn) return;
            ModePanel moved = panels[fromColumn];
            panels.RemoveAt(fromColumn);
            panels.Insert(toColumn, moved);

            this.table.SuspendLayout();
            for (int column = 0; column < panels.Count; column++)
                this.table.SetColumn(panels[column], column);
            this.table.ResumeLayout(true);
            this.table.Invalidate(true);

            if (this.ModesReordered != null)
                this.ModesReordered(this, new ModesOrderEventArgs(panels.ConvertAll(p => p.Mode)));
        }
        #endregion

        #region Scrolling
        private void RefreshScroll()
        {
            int maxHeight = 0;
            int pageHeight = this.table.Height;
            foreach (ModePanel panel in this.ModePanels)
            {
                maxHeight = Math.Max(maxHeight, panel.MaxHeight);
                pageHeight = Math.Min(pageHeight, panel.PanelHeight);
            }
            int maxTop = Math.Max(maxHeight - pageHeight, 0);
            int top = Math.Min(this.scroller.Value, maxTop);
            foreach (ModePanel panel in this.ModePanels)
                panel.ScrollOffset = top;
            this.scroller.Maximum = Math.Max(maxHeight, 1);
            this.scroller.LargeChange = Math.Max(pageHeight, 1);
            this.scroller.Enabled = maxTop > 0;
        }

        private void scroller_Scroll(object sender, ScrollEventArgs e)
        {
            this.RefreshScroll();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (this.table != null) this.RefreshScroll();
        }

        /// <summary>
        /// Scrolls the columns when the wheel turns over them (screen coordinates).
        /// </summary>
        public void InterceptMouse_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!this.scroller.Enabled || !this.RectangleToScreen(this.ClientRectangle).Contains(e.X, e.Y)) return;
            this.scroller.Value = Math.Min(Math.Max(this.scroller.Minimum, this.scroller.Value - e.Delta), this.scroller.Maximum - this.scroller.LargeChange);
            this.RefreshScroll();
        }
        #endregion

        #region Mode panel events
        private void modePanel_Changed(object sender, EventArgs e)
        {
            this.RefreshScroll();
            if (this.Changed != null) this.Changed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only one mode is home: the others are reset silently.
        /// </summary>
        private void modePanel_HomeSet(object sender, EventArgs e)
        {
            foreach (ModePanel panel in this.ModePanels)
            {
                if (panel != sender)
                {
                    panel.ResetHome();
                    panel.LeavePanelEvent();
                }
            }
            this.Home = ((ModePanel)sender).Mode;
            if (this.HomeChanged != null) this.HomeChanged(this, EventArgs.Empty);
            if (this.Changed != null) this.Changed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows the home button of the column under the pointer and hides the others' unless
        /// checked. Called for every mouse move (GlobalMouseHandler), since the columns' child
        /// controls take the pointer's enter and leave events.
        /// </summary>
        public void GlobalMouseHandler_MouseMoved(object sender, MouseEventArgs e)
        {
            foreach (ModePanel panel in this.ModePanels)
            {
                if (panel.RectangleToScreen(panel.ClientRectangle).Contains(Control.MousePosition)) panel.EnterPanelEvent();
                else panel.LeavePanelEvent();
            }
        }
        #endregion

        #region Component Designer generated code

        private TableLayoutPanel table;
        private VScrollBar scroller;

        private void InitializeComponent()
        {
            this.table = new TableLayoutPanel();
            this.scroller = new VScrollBar();
            this.SuspendLayout();
            // 
            // table
            // 
            this.table.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.table.ColumnCount = 0;
            this.table.Location = new Point(0, 0);
            this.table.Margin = new Padding(0);
            this.table.Name = "table";
            this.table.RowCount = 1;
            this.table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.table.Size = new Size(0, 500);
            this.table.BackColor = SystemColors.Control;
            // 
            // scroller
            // 
            this.scroller.Dock = DockStyle.Right;
            this.scroller.Name = "scroller";
            this.scroller.Scroll += new ScrollEventHandler(this.scroller_Scroll);
            // 
            // ModesDisplayPanel
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.table);
            this.Controls.Add(this.scroller);
            this.Name = "ModesDisplayPanel";
            this.Size = new Size(900, 500);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
