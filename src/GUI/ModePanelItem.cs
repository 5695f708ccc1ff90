/*
 * Shows one page as a thumbnail with a frame and forwards page commands from a context menu.
 * Setting Page or calling ReDraw renders the page to a bitmap; FitHeight then sizes the item to
 * the bitmap's proportions at the current width; OnPaint draws the bitmap, a frame coloured by the
 * selected and active flags, and a label for the thermal page. The menu enables the paste commands
 * only when the clipboard holds page data, and each menu click is raised as one of the Menu
 * events.
 */
namespace GalveDex.GUI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using XML.Structure.Base;

    /// <summary>
    /// Thumbnail of one page in a mode column. Its height follows its width in the proportions of
    /// the device screen; its context menu raises the page commands that the column handles.
    /// </summary>
    public class ModePanelItem : UserControl
    {
        #region Events
        public event EventHandler MenuEditClicked;
        public event EventHandler MenuAddBeforeClicked;
        public event EventHandler MenuAddAfterClicked;
        public event EventHandler MenuRemoveClicked;
        public event EventHandler MenuCopyClicked;
        public event EventHandler MenuPastePageClicked;
        public event EventHandler MenuPasteStyleClicked;
        public event EventHandler MenuSetThermalClicked;
        #endregion

        #region Private members
        private PageBase page;
        /// <summary>
        /// Null when there is no page or the page has no parent; OnPaint then draws only the frame
        /// and FitHeight leaves the height as it is.
        /// </summary>
        private Bitmap thumbnail;
        /// <summary>
        /// These flags only affect OnPaint: selected and active choose the frame, with selected
        /// taking precedence, and thermal adds the label.
        /// </summary>
        private bool active;
        private bool thermal;
        private bool selected;
        #endregion

        #region Public properties
        /// <summary>
        /// The page shown. Setting it renders a new thumbnail.
        /// </summary>
        public PageBase Page
        {
            get { return this.page; }
            set
            {
                this.page = value;
                this.ReDraw();
            }
        }

        /// <summary>
        /// Marks the page that is open in an editor.
        /// </summary>
        public bool Active
        {
            set { this.active = value; this.Invalidate(); }
        }

        public bool Thermal
        {
            get { return this.thermal; }
            set { this.thermal = value; }
        }

        /// <summary>
        /// False hides the "set thermal" command, for modes without a thermal page.
        /// </summary>
        public bool AllowThermal
        {
            set { this.menuSetThermal.Visible = value; }
        }

        /// <summary>
        /// ImportPagesForm reads it to decide which pages to add.
        /// </summary>
        public bool Selected
        {
            get { return this.selected; }
            set { this.selected = value; }
        }

        public bool IsDragged { get; set; }
        public bool IsMouseDown { get; set; }
        public Point DragStartPoint { get; set; }
        #endregion

        public ModePanelItem(PageBase page)
        {
            this.InitializeComponent();
            // ResizeRedraw repaints the whole item on a size change, since the frame and label are
            // placed from Width and Height.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            // Set after InitializeComponent, so the first FitHeight works from the designer width
            // of 180.
            this.Page = page;
        }

        /// <summary>
        /// Renders the page again, after a change of its symbols or styles.
        /// </summary>
        public void ReDraw()
        {
            // Not disposed: a static page hands out its own picture.
            this.thumbnail = this.page != null && this.page.Parent != null ? this.page.RenderToBitmap() : null;
            this.FitHeight();
            this.Invalidate();
        }

        /// <summary>
        /// Keeps the picture's aspect ratio inside a 2-pixel border: a 320 by 240 bitmap at width
        /// 180 gives 4 + 176 * 240 / 320 = 136, with integer division truncating. The Height set
        /// here raises a resize that calls this again, which yields the same height and so stops;
        /// the zero-width check avoids a division by zero.
        /// </summary>
        private void FitHeight()
        {
            if (this.thumbnail != null && this.thumbnail.Width > 0)
                this.Height = 4 + (this.Width - 4) * this.thumbnail.Height / this.thumbnail.Width;
        }

        protected override void OnResize(EventArgs e)
        {
            this.FitHeight();
            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(this.BackColor);
            // The picture fills the client area less 2 pixels on each side, the same inset
            // FitHeight allows for.
            if (this.thumbnail != null)
                g.DrawImage(this.thumbnail, new Rectangle(2, 2, this.Width - 4, this.Height - 4));
            // Selected and active pages get a coloured frame; the thermal page a label.
            Color frame = this.selected ? Color.RoyalBlue : this.active ? Color.Orange : Color.DimGray;
            using (Pen pen = new Pen(frame, this.selected || this.active ? 3 : 1))
                g.DrawRectangle(pen, 1, 1, this.Width - 3, this.Height - 3);
            if (this.thermal)
            {
                // A 60 by 16 label at the left, 4 pixels above the bottom edge.
                Rectangle r = new Rectangle(4, this.Height - 20, 60, 16);
                g.FillRectangle(Brushes.Gold, r);
                g.DrawString("Thermal", this.Font, Brushes.Black, r.X + 2, r.Y + 1);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the context menu, which was created with it, so disposing it
            // disposes the menu.
            if (disposing && this.components != null) this.components.Dispose();
            base.Dispose(disposing);
        }

        #region Context menu
        private void menu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Both paste commands test the same clipboard format, the full name of PageBase, so
            // they are enabled or disabled together.
            bool canPaste = Clipboard.ContainsData(typeof(PageBase).FullName);
            this.menuPastePage.Enabled = canPaste;
            this.menuPasteStyle.Enabled = canPaste;
        }

        /// <summary>
        /// Does nothing when no handler is attached; each menu click maps to exactly one event,
        /// raised with this item as sender.
        /// </summary>
        private void Raise(EventHandler handler)
        {
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void menuEdit_Click(object sender, EventArgs e) { this.Raise(this.MenuEditClicked); }
        private void menuAddBefore_Click(object sender, EventArgs e) { this.Raise(this.MenuAddBeforeClicked); }
        private void menuAddAfter_Click(object sender, EventArgs e) { this.Raise(this.MenuAddAfterClicked); }
        private void menuRemove_Click(object sender, EventArgs e) { this.Raise(this.MenuRemoveClicked); }
        private void menuCopy_Click(object sender, EventArgs e) { this.Raise(this.MenuCopyClicked); }
        private void menuPastePage_Click(object sender, EventArgs e) { this.Raise(this.MenuPastePageClicked); }
        private void menuPasteStyle_Click(object sender, EventArgs e) { this.Raise(this.MenuPasteStyleClicked); }
        private void menuSetThermal_Click(object sender, EventArgs e) { this.Raise(this.MenuSetThermalClicked); }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private ContextMenuStrip menu;
        private ToolStripMenuItem menuEdit;
        private ToolStripMenuItem menuAddBefore;
        private ToolStripMenuItem menuAddAfter;
        private ToolStripMenuItem menuRemove;
        private ToolStripMenuItem menuCopy;
        private ToolStripMenuItem menuPastePage;
        private ToolStripMenuItem menuPasteStyle;
        private ToolStripMenuItem menuSetThermal;

        /// <summary>
        /// Builds the context menu in four groups split by separators: edit, add and remove, copy
        /// and paste, then thermal.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menu = new ContextMenuStrip(this.components);
            this.menuEdit = new ToolStripMenuItem();
            this.menuAddBefore = new ToolStripMenuItem();
            this.menuAddAfter = new ToolStripMenuItem();
            this.menuRemove = new ToolStripMenuItem();
            this.menuCopy = new ToolStripMenuItem();
            this.menuPastePage = new ToolStripMenuItem();
            this.menuPasteStyle = new ToolStripMenuItem();
            this.menuSetThermal = new ToolStripMenuItem();
            this.menu.SuspendLayout();
            this.SuspendLayout();
            // 
            // menu
            // 
            this.menu.Items.AddRange(new ToolStripItem[] {
            this.menuEdit,
            new ToolStripSeparator(),
            this.menuAddBefore,
            this.menuAddAfter,
            this.menuRemove,
            new ToolStripSeparator(),
            this.menuCopy,
            this.menuPastePage,
            this.menuPasteStyle,
            new ToolStripSeparator(),
            this.menuSetThermal});
            this.menu.Name = "menu";
            this.menu.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            // 
            // menu items
            // 
            this.menuEdit.Name = "menuEdit";
            this.menuEdit.Text = "&Edit page";
            this.menuEdit.Click += new EventHandler(this.menuEdit_Click);
            this.menuAddBefore.Name = "menuAddBefore";
            this.menuAddBefore.Text = "Add page &before";
            this.menuAddBefore.Click += new EventHandler(this.menuAddBefore_Click);
            this.menuAddAfter.Name = "menuAddAfter";
            this.menuAddAfter.Text = "Add page &after";
            this.menuAddAfter.Click += new EventHandler(this.menuAddAfter_Click);
            this.menuRemove.Name = "menuRemove";
            this.menuRemove.Text = "&Remove page";
            this.menuRemove.Click += new EventHandler(this.menuRemove_Click);
            this.menuCopy.Name = "menuCopy";
            this.menuCopy.Text = "&Copy page";
            this.menuCopy.Click += new EventHandler(this.menuCopy_Click);
            this.menuPastePage.Name = "menuPastePage";
            this.menuPastePage.Text = "&Paste page";
            this.menuPastePage.Click += new EventHandler(this.menuPastePage_Click);
            this.menuPasteStyle.Name = "menuPasteStyle";
            this.menuPasteStyle.Text = "Paste &style";
            this.menuPasteStyle.Click += new EventHandler(this.menuPasteStyle_Click);
            this.menuSetThermal.Name = "menuSetThermal";
            this.menuSetThermal.Text = "Set &thermal page";
            this.menuSetThermal.Click += new EventHandler(this.menuSetThermal_Click);
            // 
            // ModePanelItem
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ContextMenuStrip = this.menu;
            this.Name = "ModePanelItem";
            this.Size = new System.Drawing.Size(180, 135);
            this.menu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
