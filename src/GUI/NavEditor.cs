namespace GalveDex.GUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using Core;
    using Core.CustomGrid;
    using Devices;
    using Symbols;
    using Symbols.Base;
    using Transparent;
    using XML.Structure.Base;

    /// <summary>
    /// Editor of one page. It works on a copy of the page: the symbols lie on a TPanel placed on
    /// the device frame, a RectTracker carries the resize handles of the selected symbol, and a
    /// property grid shows the selected symbols, or one of the page styles when nothing is
    /// selected. The edited copy is handed out by Page.
    /// </summary>
    public class NavEditor : UserControl
    {
        #region Private members
        private PageBase page;
        private MsgSym overlay;
        private bool changed;
        private ChecklistMaker.ChecklistDialog checklistDialog;
        #endregion

        public NavEditor(PageBase page, bool checklistMode)
        {
            this.InitializeComponent();
            this.propertyGrid.Site = new GridSite(this.propertyGrid);
            this.BuildSymbolMenu();
            this.btnLabels.Available = checklistMode;

            // The page is edited as a copy; the caller takes it from Page when the edit is kept.
            this.page = page.Clone();
            LXDevice device = this.page.Parent.Parent.Device;

            Size screen = device.ScreenSize;
            Point position = device.ScreenPosition;
            Image frame = device.DeviceFrame;
            this.framePanel.BackgroundImage = frame;
            // The frame is stretched to hold the screen with the same margin on the far sides,
            // should the picture be smaller than that.
            this.framePanel.Size = new Size(Math.Max(frame.Width, screen.Width + 2 * position.X),
                Math.Max(frame.Height, screen.Height + 2 * position.Y));
            this.tpanel.SetBounds(position.X, position.Y, screen.Width, screen.Height);
            this.tpanel.OriginalSize = screen;
            this.tpanel.BackColor = this.page.BackgroundColor.BackgroundColor;

            foreach (NavSym sym in this.page.Symbols)
                this.tpanel.Controls.Add(sym);

            // The message box of the mode (ChildModeBase<T>.Message) is shown above the symbols;
            // it needs the page for its device and the panel for its handles.
            PropertyInfo message = this.page.Parent.GetType().GetProperty("Message");
            if (message != null)
                this.overlay = message.GetValue(this.page.Parent, null) as MsgSym;
            if (this.overlay != null)
            {
                this.overlay.ParentPage = this.page;
                this.overlay.Parent = this.tpanel;
                this.tpanel.Overlay = this.overlay;
            }

            this.tracker.SetSelection(this.tpanel.selection);

            this.styleCombo.Items.AddRange(new object[] {
                this.page.TitleStyle, this.page.DataStyle, this.page.SingleStyle, this.page.BackgroundColor});
            this.styleCombo.SelectedIndex = 0;

            this.Size = new Size(this.framePanel.Width + this.splitContainer.Panel2.Width + this.splitContainer.SplitterWidth + 4,
                this.framePanel.Height + this.toolStrip.Height + 4);
            this.ShowProperties();
        }

        #region Public interface
        /// <summary>
        /// The edited copy of the page, with the symbols as they lie on the panel. Set it to null
        /// before Dispose to keep the page; a page still held is disposed with the editor.
        /// </summary>
        public PageBase Page
        {
            get
            {
                this.SyncSymbols();
                return this.page;
            }
            set { this.page = value; }
        }

        /// <summary>
        /// Whether anything was moved, resized, added, deleted, pasted or edited in the grid.
        /// </summary>
        public bool IsChanged()
        {
            return this.changed;
        }

        public void AssignEvents()
        {
            this.tpanel.ChangedEvent += this.tpanel_ChangedEvent;
            this.tpanel.SelectionChanged += this.tpanel_SelectionChanged;
            this.tpanel.SelectedSymbols.CollectionModified += this.SelectedSymbols_CollectionModified;
            this.tpanel.MouseDown += this.tpanel_MouseDown;
            this.tracker.MouseDown += this.tpanel.DoMouseDown;
            this.tracker.MouseMove += this.tpanel.DoMouseMove;
            this.tracker.MouseUp += this.tpanel.DoMouseUp;
            this.propertyGrid.PropertyValueChanged += this.propertyGrid_PropertyValueChanged;
            this.styleCombo.SelectedIndexChanged += this.styleCombo_SelectedIndexChanged;
        }

        public void ReleaseEvents()
        {
            this.tpanel.ChangedEvent -= this.tpanel_ChangedEvent;
            this.tpanel.SelectionChanged -= this.tpanel_SelectionChanged;
            this.tpanel.SelectedSymbols.CollectionModified -= this.SelectedSymbols_CollectionModified;
            this.tpanel.MouseDown -= this.tpanel_MouseDown;
            this.tracker.MouseDown -= this.tpanel.DoMouseDown;
            this.tracker.MouseMove -= this.tpanel.DoMouseMove;
            this.tracker.MouseUp -= this.tpanel.DoMouseUp;
            this.propertyGrid.PropertyValueChanged -= this.propertyGrid_PropertyValueChanged;
            this.styleCombo.SelectedIndexChanged -= this.styleCombo_SelectedIndexChanged;
        }
        #endregion

        #region Symbols
        /// <summary>
        /// One menu item per symbol class that a page file can hold: the classes of
        /// GalveDex.Symbols with a (PageBase) constructor. MsgSym is left out; the mode's message
        /// is the overlay, and the panel never hit-tests a MsgSym among its symbols.
        /// </summary>
        private void BuildSymbolMenu()
        {
            List<Type> types = new List<Type>();
            foreach (Type type in typeof(NavSym).Assembly.GetTypes())
                if (type.Namespace == "GalveDex.Symbols" && !type.IsAbstract && type.IsSubclassOf(typeof(NavSym))
                    && type != typeof(MsgSym) && type.GetConstructor(new Type[] { typeof(PageBase) }) != null)
                    types.Add(type);
            types.Sort((a, b) => string.CompareOrdinal(a.Name, b.Name));

            foreach (Type type in types)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(type.Name);
                item.Tag = type;
                item.Click += this.menuAddSymbol_Click;
                this.btnAdd.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Creates the symbol as PageBase.ReadXml does, sizes it by the device's defaults for its
        /// class (or the nearest base class that has some) and selects it.
        /// </summary>
        private void AddSymbol(Type type)
        {
            NavSym sym = (NavSym) Activator.CreateInstance(type, new object[] { this.page });
            LXDevice device = this.page.Parent.Parent.Device;
            for (Type t = type; t != typeof(NavSym); t = t.BaseType)
            {
                MethodInfo defaults = device.GetType().GetMethod(t.Name + "Defaults");
                if (defaults != null)
                {
                    defaults.Invoke(device, new object[] { sym });
                    break;
                }
            }
            this.tpanel.Controls.Add(sym);
            this.SyncSymbols();
            sym.OnPageInit();
            this.SelectSymbols(new NavSym[] { sym });
            this.changed = true;
        }

        /// <summary>
        /// Removes the selected symbols from the page; the selection is empty afterwards. The
        /// overlay is not a page symbol and stays.
        /// </summary>
        private void DeleteSelected()
        {
            foreach (NavSym sym in this.SelectedPageSymbols())
            {
                for (int i = 0; i < this.tpanel.Controls.Count; i++)
                    if (this.tpanel.Controls[i] == sym)
                    {
                        this.tpanel.Controls.RemoveAt(i);
                        break;
                    }
                sym.Parent = null;
                this.changed = true;
            }
            this.tpanel.SelectedSymbols.Clear();
            this.SyncSymbols();
        }

        private void CopySelected()
        {
            NavSym[] syms = this.SelectedPageSymbols().ToArray();
            if (syms.Length > 0)
                Clipboard.SetData(typeof(NavSym).FullName, Tools.DeepClone(syms));
        }

        /// <summary>
        /// Adds copies of the copied symbols at their places and selects them.
        /// </summary>
        private void Paste()
        {
            NavSym[] syms = Clipboard.GetData(typeof(NavSym).FullName) as NavSym[];
            if (syms == null)
                return;
            syms = Tools.DeepClone(syms);
            foreach (NavSym sym in syms)
            {
                sym.ParentPage = this.page;
                this.tpanel.Controls.Add(sym);
            }
            this.SyncSymbols();
            this.SelectSymbols(syms);
            this.changed = true;
        }

        /// <summary>
        /// Moves the selected symbols by the given offset; the panel keeps them inside.
        /// </summary>
        private void MoveSelected(int dx, int dy)
        {
            if (this.tpanel.selection.Item == null)
                return;
            List<TControl> items = new List<TControl>(this.tpanel.selection.Items);
            items.Add(this.tpanel.selection.Item);
            foreach (TControl item in items)
                item.Location = new Point(item.Left + dx, item.Top + dy);
            this.changed = true;
            this.tpanel.Invalidate();
            this.ShowProperties();
        }

        private List<NavSym> SelectedPageSymbols()
        {
            List<NavSym> syms = new List<NavSym>();
            foreach (IPropertyFilter filter in this.tpanel.SelectedSymbols)
                if (filter is NavSym && filter != this.overlay)
                    syms.Add((NavSym) filter);
            return syms;
        }

        private void SelectSymbols(NavSym[] syms)
        {
            this.tpanel.SelectedSymbols.Clear();
            foreach (NavSym sym in syms)
                this.tpanel.SelectedSymbols.Add(sym);
        }

        /// <summary>
        /// The page's symbol list follows the panel, in the order pages are saved in.
        /// </summary>
        private void SyncSymbols()
        {
            if (this.page == null)
                return;
            this.page.Symbols.Clear();
            this.page.Symbols.AddRange(this.tpanel.Controls);
            Tools.EnsureProperSymbolOrder(this.page.Symbols);
        }
        #endregion

        #region Property grid
        /// <summary>
        /// The grid shows the selected symbols, or the page style chosen in the combo box when
        /// nothing is selected.
        /// </summary>
        private void ShowProperties()
        {
            int count = this.tpanel.SelectedSymbols.Count;
            this.styleCombo.Visible = count == 0;
            if (count == 0)
            {
                this.propertyGrid.SelectedObject = new FilteredTypeDescriptorProxy((IPropertyFilter) this.styleCombo.SelectedItem);
                return;
            }
            object[] proxies = new object[count];
            for (int i = 0; i < count; i++)
                proxies[i] = new FilteredTypeDescriptorProxy(this.tpanel.SelectedSymbols[i]);
            this.propertyGrid.SelectedObjects = proxies;
        }
        #endregion

        #region Event handlers
        private void tpanel_ChangedEvent(object sender, EventArgs e)
        {
            this.changed = true;
            this.ShowProperties();
        }

        /// <summary>
        /// Raised on every paint of the panel; the handles follow the selected symbol. The
        /// tracker is repainted too, since a new Region alone does not repaint it on Mono.
        /// </summary>
        private void tpanel_SelectionChanged()
        {
            this.tracker.RefreshControl();
            this.tracker.Invalidate();
        }

        private void SelectedSymbols_CollectionModified(object sender, EventArgs e)
        {
            this.ShowProperties();
        }

        /// <summary>
        /// The panel takes the focus, so the keys reach this editor.
        /// </summary>
        private void tpanel_MouseDown(object sender, MouseEventArgs e)
        {
            this.tpanel.Focus();
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            this.changed = true;
            this.tpanel.BackColor = this.page.BackgroundColor.BackgroundColor;
            this.tpanel.Invalidate();
        }

        private void styleCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ShowProperties();
        }

        private void menuAddSymbol_Click(object sender, EventArgs e)
        {
            this.AddSymbol((Type) ((ToolStripItem) sender).Tag);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            this.DeleteSelected();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            this.CopySelected();
        }

        private void btnPaste_Click(object sender, EventArgs e)
        {
            this.Paste();
        }

        /// <summary>
        /// Checklist mode: the rows made in the ChecklistDialog are put on the page; a row it made
        /// before (same uniqueId) is updated in place.
        /// </summary>
        private void btnLabels_Click(object sender, EventArgs e)
        {
            if (this.checklistDialog == null)
                this.checklistDialog = new ChecklistMaker.ChecklistDialog(this.page, this.RectangleToScreen(this.ClientRectangle));
            this.checklistDialog.UpdateSymbolState(this.tpanel.Controls.ToArray());
            if (this.checklistDialog.ShowDialog(this) != DialogResult.OK)
                return;
            foreach (NavSym made in this.checklistDialog.Symbols)
            {
                CheckItemSym src = (CheckItemSym) made;
                CheckItemSym row = null;
                foreach (NavSym sym in this.tpanel.Controls)
                    if (sym is CheckItemSym && ((CheckItemSym) sym).uniqueId == src.uniqueId)
                        row = (CheckItemSym) sym;
                if (row == null)
                {
                    row = new CheckItemSym(this.page);
                    row.uniqueId = src.uniqueId;
                    this.tpanel.Controls.Add(row);
                }
                ChecklistMaker.ChecklistDialog.CopyCheckItemProperties(ref row, ref src);
                row.SetBounds(src.Left, src.Top, src.Width, src.Height);
            }
            this.SyncSymbols();
            this.changed = true;
            this.tpanel.Invalidate();
        }

        /// <summary>
        /// Arrows move the selection by one pixel, Delete removes it, Ctrl+C and Ctrl+V copy and
        /// paste; not while the property grid or the style box has the focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (!this.propertyGrid.ContainsFocus && !this.styleCombo.Focused)
            {
                switch (keyData)
                {
                    case Keys.Left: this.MoveSelected(-1, 0); return true;
                    case Keys.Right: this.MoveSelected(1, 0); return true;
                    case Keys.Up: this.MoveSelected(0, -1); return true;
                    case Keys.Down: this.MoveSelected(0, 1); return true;
                    case Keys.Delete: this.DeleteSelected(); return true;
                    case Keys.Control | Keys.C: this.CopySelected(); return true;
                    case Keys.Control | Keys.V: this.Paste(); return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Designer
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripDropDownButton btnAdd;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnCopy;
        private System.Windows.Forms.ToolStripButton btnPaste;
        private System.Windows.Forms.ToolStripButton btnLabels;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Panel framePanel;
        private GalveDex.GUI.Transparent.TPanel tpanel;
        private GalveDex.GUI.RectTracker tracker;
        private System.Windows.Forms.ComboBox styleCombo;
        private System.Windows.Forms.PropertyGrid propertyGrid;

        /// <summary>
        /// Clean up any resources being used. A page still held (the edit was not taken) is
        /// disposed too; the mode's message is given back without panel and page, as the mode
        /// reads it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.overlay != null)
                {
                    this.overlay.Parent = null;
                    this.overlay.ParentPage = null;
                }
                if (this.page != null)
                    this.page.Dispose();
                this.page = null;
                if (this.checklistDialog != null)
                    this.checklistDialog.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCopy = new System.Windows.Forms.ToolStripButton();
            this.btnPaste = new System.Windows.Forms.ToolStripButton();
            this.btnLabels = new System.Windows.Forms.ToolStripButton();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.framePanel = new System.Windows.Forms.Panel();
            this.tpanel = new GalveDex.GUI.Transparent.TPanel();
            this.tracker = new GalveDex.GUI.RectTracker();
            this.styleCombo = new System.Windows.Forms.ComboBox();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.toolStrip.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.framePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.btnDelete,
            this.toolStripSeparator1,
            this.btnCopy,
            this.btnPaste,
            this.btnLabels});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(900, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(84, 22);
            this.btnAdd.Text = "Add symbol";
            // 
            // btnDelete
            // 
            this.btnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(44, 22);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // btnCopy
            // 
            this.btnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(39, 22);
            this.btnCopy.Text = "Copy";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnPaste
            // 
            this.btnPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Size = new System.Drawing.Size(39, 22);
            this.btnPaste.Text = "Paste";
            this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
            // 
            // btnLabels
            // 
            this.btnLabels.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnLabels.Name = "btnLabels";
            this.btnLabels.Size = new System.Drawing.Size(134, 22);
            this.btnLabels.Text = "Create multiple labels";
            this.btnLabels.Click += new System.EventHandler(this.btnLabels_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer.Location = new System.Drawing.Point(0, 25);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.AutoScroll = true;
            this.splitContainer.Panel1.Controls.Add(this.framePanel);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.propertyGrid);
            this.splitContainer.Panel2.Controls.Add(this.styleCombo);
            this.splitContainer.Size = new System.Drawing.Size(900, 575);
            this.splitContainer.SplitterDistance = 616;
            this.splitContainer.TabIndex = 1;
            // 
            // framePanel
            // 
            this.framePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.framePanel.Controls.Add(this.tracker);
            this.framePanel.Controls.Add(this.tpanel);
            this.framePanel.Location = new System.Drawing.Point(0, 0);
            this.framePanel.Name = "framePanel";
            this.framePanel.Size = new System.Drawing.Size(480, 320);
            this.framePanel.TabIndex = 0;
            // 
            // tpanel
            // 
            this.tpanel.Location = new System.Drawing.Point(0, 0);
            this.tpanel.Name = "tpanel";
            this.tpanel.Size = new System.Drawing.Size(320, 240);
            this.tpanel.TabIndex = 0;
            // 
            // tracker
            // 
            this.tracker.Location = new System.Drawing.Point(0, 0);
            this.tracker.Name = "tracker";
            this.tracker.Size = new System.Drawing.Size(0, 0);
            this.tracker.TabIndex = 1;
            // 
            // styleCombo
            // 
            this.styleCombo.Dock = System.Windows.Forms.DockStyle.Top;
            this.styleCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.styleCombo.Location = new System.Drawing.Point(0, 0);
            this.styleCombo.Name = "styleCombo";
            this.styleCombo.Size = new System.Drawing.Size(280, 21);
            this.styleCombo.TabIndex = 0;
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.Location = new System.Drawing.Point(0, 21);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(280, 554);
            this.propertyGrid.TabIndex = 1;
            this.propertyGrid.ToolbarVisible = false;
            // 
            // NavEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.toolStrip);
            this.Name = "NavEditor";
            this.Size = new System.Drawing.Size(900, 600);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.framePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
