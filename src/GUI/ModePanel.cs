/*
 * Shows one mode's pages as a vertical stack of ModePanelItem controls and lets the user edit that
 * mode in place. Each add, insert, edit, remove or drop changes both mode.Pages and navPages, then
 * RepositionPages rebuilds the visible stack and OnChanged raises Changed and recomputes the
 * thermal index from the items' flags. InsertPage and SetThermal use one index for both lists, so
 * navPages has to stay in the same order as mode.Pages. The header check box turns the mode on or
 * off, which wires or unwires every item's handlers, and the home button picks the start-up mode
 * through HomeSet. Pages can be dragged between panels and whole panels between columns of the
 * parent TableLayoutPanel, with drop markers painted straight onto the screen.
 */
namespace GalveDex.GUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Core;
    using Language;
    using Symbols.Base;
    using XML.Structure.Base;

    /// <summary>
    /// Drag state for single pages lives on each ModePanelItem (DragStartPoint, IsMouseDown,
    /// IsDragged), while drag state for the whole panel lives in this panel's own fields.
    /// </summary>
    public class ModePanel : UserControl, IModePanel
    {
        /// <summary>
        /// This inner class is used to transport info during a drag and drop doing a line drag.
        /// </summary>
        private class DragItemData
        {
            /// <summary>
            /// The panel the item is dragged out of; the drop target calls its RemovePage once the
            /// copy has been added, which completes the move.
            /// </summary>
            public ModePanel ModePanel { get; private set; }
            /// <summary>
            /// The item whose Page is copied into the target; its Thermal flag is carried over only
            /// when source and target are the same panel.
            /// </summary>
            public ModePanelItem DragItem { get; private set; }

            public DragItemData(ModePanel modePanel, ModePanelItem dragItem)
            {
                this.ModePanel = modePanel;
                this.DragItem = dragItem;
            }
        }

        /// <summary>
        /// This inner class is used to transport info during a drag and drop doing a mode drag.
        /// </summary>
        private class DragModePanelData
        {
            public ModePanel ModePanel { get; private set; }

            /// <summary>
            /// Column of the dragged panel in the parent TableLayoutPanel, captured at mouse down;
            /// checkModeEnabled_DragDrop compares it with the target column to choose the side of
            /// the insert.
            /// </summary>
            public int FromColumn { get; private set; }

            public DragModePanelData(ModePanel modePanel, int fromColumn)
            {
                this.ModePanel = modePanel;
                this.FromColumn = fromColumn;
            }
        }

        #region Events
        /// <summary>
        /// Raised after changes to the page list, a page's contents or style, the thermal page, the
        /// enabled state or the panel's column.
        /// </summary>
        public event EventHandler Changed;
        /// <summary>
        /// Raised only when the user checks the home button; SetAsHome and ResetHome change the
        /// check mark without raising it.
        /// </summary>
        public event EventHandler HomeSet;
        #endregion

        #region Public properties
        /// <summary>
        /// The header text is also put into the warning shown before the mode is disabled.
        /// </summary>
        public string Title {
            get { return this.checkModeEnabled.Text; }
            set { this.checkModeEnabled.Text = value; }
        }

        public ModeType ModeType {
            get { return this.modeType; }
            set 
            { 
                this.modeType= value;
                // ModeType is a flag set. With AlwaysEnabled the header is locked and checked and
                // the mode is switched on directly, bypassing the IsEnabled setter, so item
                // handlers are not rewired and Changed is not raised here.
                if ((this.modeType & ModeType.AlwaysEnabled) == ModeType.AlwaysEnabled) {
                    this.checkModeEnabled.IsEnabled = false; 
                    this.checkModeEnabled.Checked = true;
                    if (this.mode != null) this.mode.Enabled = true;
                } else {
                    this.checkModeEnabled.IsEnabled = true;
                }
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IMode Mode
        {
            get { return mode; }
            set
            {
                // Assigning a mode discards the current items and rebuilds them from the new
                // mode's pages.
                mode = value;
                this.Initialize();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean IsEnabled
        {
            get
            {
                // With no mode the panel reports itself enabled, while setting the value is
                // ignored.
                if (this.mode == null) return true;
                return this.mode.Enabled;
            }
            set
            {
                if (mode == null) return;
                if ((modeType & ModeType.AlwaysEnabled) == ModeType.AlwaysEnabled) value = true;
                // Work is done only on a real change, so setting the current value again neither
                // wires the handlers a second time nor raises Changed.
                if (mode.Enabled != value)
                {
                    mode.Enabled = value;
                    if (value)
                    {
                        // Items of a NonEditable mode stay unwired even when the mode is on, so
                        // they get no menu, double-click or drag handling.
                        foreach (ModePanelItem item in this.navPages)
                            if ((modeType & ModeType.NonEditable) != ModeType.NonEditable) this.WireEvents(item);
                    }
                    else
                    {
                        foreach (ModePanelItem item in this.navPages)
                            this.UnwireEvents(item);
                    }
                    // The check mark is set here because the header has AutoCheck off and its
                    // click handler does not touch Checked.
                    this.checkModeEnabled.Checked = value;
                    this.RepositionPages();
                    this.Invalidate(true);
                    // Raised without OnChanged: a static mode has no thermal page to recompute.
                    if (Changed != null) Changed(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// These three members only forward to the page stack; ScrollOffset has no getter.
        /// </summary>
        public int ScrollOffset
        {
            set { this.panelNavPages.ScrollOffset = value; }
        }

        public int MaxHeight
        {
            get { return this.panelNavPages.MaxHeight; }
        }

        public int PanelHeight
        {
            get { return this.panelNavPages.Height; }
        }
        #endregion

        #region Private members
        /// <summary>
        /// One item per PageBase in mode.Pages, in the same order; this list, not the stack's child
        /// controls, is what RepositionPages copies onto the screen.
        /// </summary>
        private List<ModePanelItem> navPages = new List<ModePanelItem>();

        private IMode mode;
        /// <summary>
        /// The item the last DragOver drew its marker above; kept so the stack is invalidated only
        /// when the hovered item changes.
        /// </summary>
        private ModePanelItem previousItem;

        /// <summary>
        /// Flag set checked with bitwise AND throughout: AlwaysEnabled locks the mode on,
        /// NonEditable blocks menus, drags and item handlers.
        /// </summary>
        private ModeType modeType = ModeType.Editable;

        /// <summary>
        /// Header drag state: where the mouse went down, whether the button is still held, and
        /// whether a drag has already started for this press.
        /// </summary>
        private Point modeDragStartPoint;
        private Boolean modeIsMouseDown;
        private Boolean modeIsDragged;
        /// <summary>
        /// Red at alpha 200, used for every drop marker, both between items and between panels.
        /// </summary>
        private Color lineColor = Color.FromArgb(200, Color.Red);
        /// <summary>
        /// Source and destination columns for a panel move; toColumn is filled in on drop.
        /// </summary>
        private int fromColumn;
        private int toColumn;
        /// <summary>
        /// When set, the next chkHome CheckedChanged only clears the flag, so a check change made
        /// by code is not taken as a user action.
        /// </summary>
        private Boolean disableCheckChangedEvent = false;
        #endregion

        #region Constructor
        public ModePanel()
        {
            this.InitializeComponent();

            // Localized captions replace the designer texts, so InitializeComponent must run first
            // or the menu items would not exist yet.
            this.menuAddPage.Text = Lang.GetString("ModePanel_AddPage");
            this.menuPaste.Text = Lang.GetString("ModePanel_PastePage");

            // Losing focus is handled like a drag leaving the stack, which forgets previousItem
            // and repaints away any marker.
            this.panelNavPages.LostFocus += new EventHandler(panelNavPages_LostFocus);
        }
        #endregion

        #region (Re)Initialization methods
        /// <summary>
        /// Can be called again at any time; it rebuilds the items from scratch.
        /// </summary>
        public void Initialize()
        {
            this.navPages.Clear();

            if (this.mode != null)
            {
                // AlwaysEnabled modes are forced on here as well, so a mode that was stored as
                // disabled comes up enabled.
                if ((modeType & ModeType.AlwaysEnabled) == ModeType.AlwaysEnabled)
                {
                    mode.Enabled = true;
                    this.checkModeEnabled.IsEnabled = false;
                }
                this.checkModeEnabled.Checked = this.mode.Enabled;
                
                // The loop index is the position in mode.Pages; entries that are not PageBase are
                // skipped and get no item.
                for (int i = 0; i < this.mode.Pages.Count; i++)
                {
                    PageBase page = this.mode.Pages[i] as PageBase;
                    if (page != null)
                    {
                        ModePanelItem item = new ModePanelItem(page);
                        if ((modeType & ModeType.NonEditable) != ModeType.NonEditable && this.mode.Enabled) this.WireEvents(item);
                        // mode.Thermal is an index into the page list; the item at that index gets
                        // the flag that SetThermal and RefreshThermalIndex read later.
                        if (this.mode.Thermal == i) item.Thermal = true;
                        this.navPages.Add(item);
                    }
                }
            }
            // Runs even when there is no mode, so the stack is emptied on screen.
            this.RepositionPages();
            this.Invalidate(true);

        }

        /// <summary>
        /// Must stay matched with UnwireEvents, which removes exactly these handlers; double-click
        /// and the Edit menu both lead to EditPage.
        /// </summary>
        public void WireEvents(ModePanelItem item)
        {
            item.DoubleClick += new EventHandler(this.EditPage);
            item.MenuAddAfterClicked += new EventHandler(this.AddPageAfter);
            item.MenuAddBeforeClicked += new EventHandler(this.AddPageBefore);
            item.MenuEditClicked += new EventHandler(this.EditPage);
            item.MenuRemoveClicked += new EventHandler(this.RemovePage);
            item.MenuCopyClicked += new EventHandler(this.CopyPage);
            item.MenuPastePageClicked += new EventHandler(this.PastePage);
            item.MenuPasteStyleClicked += new EventHandler(this.PasteStyle);
            item.MouseDown += new MouseEventHandler(this.ItemMouseDown);
            item.MouseMove += new MouseEventHandler(this.ItemMouseMove);
            item.MouseUp += new MouseEventHandler(this.ItemMouseUp);
            item.MenuSetThermalClicked += new EventHandler(this.SetThermal);
        }

        /// <summary>
        /// Removing with a newly built delegate works because delegates compare equal when target
        /// and method are the same.
        /// </summary>
        public void UnwireEvents(ModePanelItem item)
        {
            item.DoubleClick -= new EventHandler(this.EditPage);
            item.MenuAddAfterClicked -= new EventHandler(this.AddPageAfter);
            item.MenuAddBeforeClicked -= new EventHandler(this.AddPageBefore);
            item.MenuEditClicked -= new EventHandler(this.EditPage);
            item.MenuRemoveClicked -= new EventHandler(this.RemovePage);
            item.MenuCopyClicked -= new EventHandler(this.CopyPage);
            item.MenuPastePageClicked -= new EventHandler(this.PastePage);
            item.MenuPasteStyleClicked -= new EventHandler(this.PasteStyle);
            item.MouseDown -= new MouseEventHandler(this.ItemMouseDown);
            item.MouseMove -= new MouseEventHandler(this.ItemMouseMove);
            item.MouseUp -= new MouseEventHandler(this.ItemMouseUp);
            item.MenuSetThermalClicked -= new EventHandler(this.SetThermal);
        }

        /// <summary>
        /// Requires a non-null Mode, which is used without a check; clears both lists and the
        /// screen but does not raise Changed.
        /// </summary>
        public void ClearPages()
        {
            this.navPages.Clear();
            this.Mode.Pages.Clear();
            this.RepositionPages();
        }
        #endregion

        #region Context menu methods
        private void menu_Opening(object sender, CancelEventArgs e)
        {
            // Cancelling the opening suppresses the background menu entirely for disabled or
            // NonEditable modes. Paste is offered only when the clipboard holds data under the
            // PageBase type-name format that CopyPage writes.
            if (!this.IsEnabled || (this.ModeType & ModeType.NonEditable) == ModeType.NonEditable) e.Cancel = true;
            else this.menuPaste.Enabled = Clipboard.ContainsData(typeof(PageBase).FullName);
        }

        private void menuAddPage_Click(object sender, EventArgs e)
        {
            if (!this.IsEnabled) return;
            // UI handlers here share one shape: return when disabled, re-run themselves through
            // Invoke when called off the UI thread, otherwise do the work.
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler(this.menuAddPage_Click), new object[] {sender, e});
            } else this.AddPage(null);
        }

        private void menuPaste_Click(object sender, EventArgs e)
        {
            if (!this.IsEnabled) return;
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler(this.menuPaste_Click), new object[] {sender, e});
            } else {
                // The as-cast leaves page null when the clipboard holds something of another type,
                // and then nothing is added.
                PageBase page = Clipboard.GetData(typeof(PageBase).FullName) as PageBase;
                if (page != null) this.AddPage(page);
            }
        }
        #endregion

        #region Controlling methods
        /// <summary>
        /// Replaces the stack's children with navPages in list order; layout is suspended during
        /// the rebuild so it happens once, then RepositionControls places the items.
        /// </summary>
        private void RepositionPages()
        {
            this.panelNavPages.SuspendLayout();
            this.panelNavPages.Clear();
            foreach (ModePanelItem item in this.navPages)
            {
                this.panelNavPages.Add(item);
            }
            this.panelNavPages.ResumeLayout(true);
            this.panelNavPages.RepositionControls();
        }
        #endregion

        #region Page methods
        /// <summary>
        /// The sender is the item whose menu was used; the new page takes that item's index,
        /// pushing it down.
        /// </summary>
        private void AddPageBefore(object sender, EventArgs e)
        {
            if (!this.IsEnabled) return;
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler(this.AddPageBefore), new object[] {sender, e});
            } else this.InsertPage((ModePanelItem) sender, true, null);
        }

        /// <summary>
        /// Same as AddPageBefore, but InsertPage adds one to the index so the new page follows the
        /// sender.
        /// </summary>
        private void AddPageAfter(object sender, EventArgs e)
        {
            if (!this.IsEnabled) return;
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler(this.AddPageAfter), new object[] {sender, e});
            } else this.InsertPage((ModePanelItem) sender, false, null);
        }

        /// <summary>
        /// Appends at the end. With no page a blank one comes from the mode; otherwise the given
        /// page, a clipboard copy, is handed to the mode.
        /// </summary>
        private void AddPage(PageBase page)
        {
            if (page == null) page = this.Mode.AddNewPage();
            else page = this.mode.AddNewPage(page);

            ModePanelItem item = new ModePanelItem(page);

            // Wired without a check because the menu that leads here is only shown for enabled,
            // editable modes.
            this.WireEvents(item);
            this.navPages.Add(item);

            this.RepositionPages();
            this.OnChanged();
        }

        /// <summary>
        /// The index comes from mode.Pages and is reused for navPages. Example: pages A, B, C and
        /// "add after" on B: IndexOf gives 1, after makes it 2, and the new page lands between B
        /// and C in both lists.
        /// </summary>
        private void InsertPage(ModePanelItem sender, Boolean before, PageBase page)
        {
            if (!this.IsEnabled) return;
            int idx = this.Mode.Pages.IndexOf(sender.Page);
            if (!before) idx++;
            if (page == null)
                page = this.Mode.InsertNewPage(idx);
            else page = this.Mode.InsertNewPage(idx, page);

            ModePanelItem item = new ModePanelItem(page);

            this.WireEvents(item);
            this.navPages.Insert(idx, item);

            this.RepositionPages();
            this.OnChanged();
        }

        private void EditPage(object sender, EventArgs e)
        {
            if (!this.IsEnabled) return;
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler(this.EditPage), new object[] {sender, e});
            } else {
                ModePanelItem item = (ModePanelItem) sender;
                // An item still flagged from a drag (the flag clears on the next mouse down, or a
                // move with the button up) does not open the editor.
                if (item.IsDragged) return;
                PageBase prevPage = item.Page;
                PageEditorForm editForm = new PageEditorForm(prevPage, false);
                // The page is replaced only on OK, located by reference in mode.Pages; the item
                // then shows the mode's new entry.
                if (editForm.ShowDialog() == DialogResult.OK)
                {
                    int idx = this.Mode.Pages.IndexOf(prevPage);
                    this.Mode.Pages[idx] = editForm.Page;
                    // The form's reference to the result is cleared before Dispose, so the
                    // disposed form no longer refers to the page now held by the mode.
                    editForm.Page = null;
                    item.Page = (PageBase) this.Mode.Pages[idx];
                    this.RepositionPages();
                    this.OnChanged();
                }
                // The form is disposed whatever the dialog result.
                editForm.Dispose();
                // Focus returns to the page stack, which is redrawn at once through Update.
                this.panelNavPages.Select();
                this.panelNavPages.Focus();
                this.panelNavPages.Invalidate(true);
                this.panelNavPages.Update();
            }
        }

        /// <summary>
        /// Also called by another panel's drop handler on the source panel, with the dragged item
        /// as sender, to finish a move.
        /// </summary>
        protected void RemovePage(object sender, EventArgs e)
        {
            if (!this.IsEnabled) return;
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler(this.RemovePage), new object[] {sender, e});
            } else {
                ModePanelItem item = (ModePanelItem) sender;
                // Unwired first, so the removed control keeps no handlers pointing at this panel.
                this.UnwireEvents(item);
                // Removal from mode.Pages is by page reference, matching the item to its page.
                this.Mode.Pages.Remove(item.Page);
                this.navPages.Remove(item);

                this.RepositionPages();
                this.OnChanged();
            }
        }

        private void CopyPage(object sender, EventArgs e)
        {
            if (!this.IsEnabled) return;
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler(this.CopyPage), new object[] {sender, e});
            } else {
                ModePanelItem item = (ModePanelItem) sender;
                // A clone goes to the clipboard so later edits to the page do not change what will
                // be pasted.
                Clipboard.SetData(typeof(PageBase).FullName, item.Page.Clone());
            }
        }

        private void PastePage(object sender, EventArgs e)
        {
            if (!this.IsEnabled) return;
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler(this.PastePage), new object[] {sender, e});
            } else this.InsertPage((ModePanelItem) sender, false, (PageBase) Clipboard.GetData(typeof(PageBase).FullName));
        }

        private void PasteStyle(object sender, EventArgs e)
        {
            if (!this.IsEnabled) return;
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler(this.PasteStyle), new object[] {sender, e});
            } else {
                PageBase page = ((ModePanelItem) sender).Page;
                PageBase prevPage = (PageBase) Clipboard.GetData(typeof(PageBase).FullName);

                // Page-level styles are deep-cloned so the target does not share style objects
                // with the clipboard page.
                page.BackgroundColor = Tools.DeepClone(prevPage.BackgroundColor);
                page.DataStyle = Tools.DeepClone(prevPage.DataStyle);
                page.SingleStyle = Tools.DeepClone(prevPage.SingleStyle);
                page.TitleStyle = Tools.DeepClone(prevPage.TitleStyle);

                // Symbols are matched with List.IndexOf, so matching follows NavSym's Equals;
                // target symbols with no match keep their own style.
                List<NavSym> prevSyms = prevPage.Symbols;

                foreach (NavSym sym in page.Symbols)
                {
                    // UpdateStyle runs on every target symbol, matched or not, before any values
                    // are copied.
                    sym.UpdateStyle();
                    int idx = prevSyms.IndexOf(sym);

                    if (idx >= 0)
                    {
                        NavSym prevSym = prevSyms[idx];
                        sym.UseParentStyle = prevSym.UseParentStyle;
                        // Only symbols with their own style get the six individual values.
                        if (!sym.UseParentStyle)
                        {
                            sym.BackgroundColor = prevSym.BackgroundColor;
                            sym.BorderColor = prevSym.BorderColor;
                            sym.FontFlags = prevSym.FontFlags;
                            sym.FontSize = prevSym.FontSize;
                            sym.TextAlignment = prevSym.TextAlignment;
                            sym.TextColor = prevSym.TextColor;
                        }
                    }
                }
                ((ModePanelItem)sender).ReDraw();

                this.OnChanged();
            }
        }
        #endregion

        #region Thermal methods
        /// <summary>
        /// Clicking a non-thermal item moves the flag to it; clicking the thermal item clears it
        /// and the fallback marks the first item. Example: three items flagged at 1; clicking 2
        /// clears 1, marks 2 and sets Thermal to 2; clicking 1 instead clears it, Thermal stays -1
        /// and becomes 0, so item 0 is marked.
        /// </summary>
        private void SetThermal(object sender, System.EventArgs e)
        {
            if (!this.IsEnabled) return;
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler(this.SetThermal), new object[] {sender, e});
            } else {
                // Reset to -1 so the fallback below can tell whether any item took the flag.
                mode.Thermal = -1;
                for (int i = 0; i < navPages.Count; i++)
                {
                    ModePanelItem item = navPages[i];
                    if (item == sender && !item.Thermal)
                    {
                        item.Thermal = true;
                        item.ReDraw();
                        mode.Thermal = i;
                    }
                    else if (item.Thermal)
                    {
                        item.Thermal = false;
                        item.ReDraw();
                    }
                }
                if (mode.Thermal == -1) 
                {
                    mode.Thermal = 0;
                    if (this.navPages.Count > 0)
                    {
                        this.navPages[0].Thermal = true;
                        this.navPages[0].ReDraw();
                    }
                }
                this.OnChanged();
            }
        }

        /// <summary>
        /// Recomputes mode.Thermal from the item flags after each change, so the index follows the
        /// flagged page when pages above it are inserted, removed or moved. The first flagged item
        /// wins; with none, index 0 is used and the first item is flagged, and with no items
        /// Thermal is still set to 0.
        /// </summary>
        private void RefreshThermalIndex()
        {
            mode.Thermal = -1;
            for (int i = 0; i < navPages.Count; i++)
            {
                if (navPages[i].Thermal)
                {
                    mode.Thermal = i;
                    break;
                }
            }
            if (mode.Thermal == -1)
            {
                mode.Thermal = 0;
                if (this.navPages.Count > 0)
                {
                    this.navPages[0].Thermal = true;
                    this.navPages[0].ReDraw();
                }
            }
        }
        #endregion

        #region Miscellaneous
        private void OnChanged()
        {
            // Changed is raised before the index is recomputed, so handlers see mode.Thermal as it
            // was before the refresh.
            if (Changed != null) Changed(this, EventArgs.Empty);
            this.RefreshThermalIndex();
        }
        #endregion

        #region Mouse/Drag and Drop methods
        private void ItemMouseDown(object sender, MouseEventArgs e)
        {
            if (!this.IsEnabled) return;
            ModePanelItem item = (ModePanelItem)sender;

            // Records the press on the item itself; the drag only begins in ItemMouseMove once the
            // pointer has moved far enough.
            item.DragStartPoint = e.Location;
            item.IsMouseDown = true;
            item.IsDragged = false;
        }

        private void ItemMouseUp(object sender, MouseEventArgs e)
        {
            if (!this.IsEnabled) return;
            ModePanelItem item = (ModePanelItem) sender;
            item.IsMouseDown = false;
        }


        private void ItemMouseMove(object sender, MouseEventArgs e)
        {
            if (!this.IsEnabled || (this.modeType & ModeType.NonEditable) == ModeType.NonEditable) return;
            ModePanelItem item = (ModePanelItem)sender;
            if (item.IsMouseDown)
            {
                if (!item.IsDragged)
                {
                    // A drag starts only after moving more than 10 pixels on either axis, so
                    // ordinary clicks and double-clicks are not turned into drags. Example: press
                    // at (5,5), move to (12,18): the Y distance is 13, so the drag starts.
                    if (Math.Abs(item.DragStartPoint.X - e.X) > 10 || 
                        Math.Abs(item.DragStartPoint.Y - e.Y) > 10)
                    {
                        // Set before DoDragDrop, which blocks until the drop completes, so the
                        // item counts as dragged for the whole operation.
                        item.IsDragged = true;
                        this.DoDragDrop(new DragItemData(this, item), DragDropEffects.Move);
                    }
                }
            }
            else
            {
                // Moving with the button up clears a leftover drag flag.
                if (item.IsDragged)
                {
                    item.IsDragged = false;
                }
            }
        }

        private void panelNavPages_DragDrop(object sender, DragEventArgs e)
        {
            if (this.InvokeRequired) {
                this.Invoke(new DragEventHandler(this.panelNavPages_DragDrop), new object[] {sender, e});
            } else {
                if (!this.IsEnabled || (modeType & ModeType.NonEditable) == ModeType.NonEditable) return;
                // The drop's screen coordinates are mapped into the stack so GetItemAt can compare
                // them with item positions.
                Point p = panelNavPages.PointToClient(new Point(e.X, e.Y));
                ModePanelItem prevItem = GetItemAt(p.X, p.Y);

                // Drops that do not carry item data, or carry it incomplete, are ignored.
                if (!e.Data.GetDataPresent(typeof(DragItemData)) || 
                    ((DragItemData)e.Data.GetData(typeof(DragItemData))).ModePanel == null ||
                    ((DragItemData)e.Data.GetData(typeof(DragItemData))).DragItem == null) return;

                DragItemData dragData = ((DragItemData)e.Data.GetData(typeof(DragItemData).ToString()));

                PageBase page;
                if (prevItem == null)
                {
                    //Add to the bottom
                    page = this.Mode.AddNewPage(dragData.DragItem.Page);
                    ModePanelItem item = new ModePanelItem(page);
                    // The thermal flag travels with the page only inside one panel; a page brought
                    // from another panel arrives unflagged.
                    if (dragData.ModePanel == this && dragData.DragItem.Thermal) item.Thermal = true;
                    
                    this.WireEvents(item);
                    this.navPages.Add(item);
                    // For a move within this panel, relayout and Changed are left to the
                    // RemovePage call below, which does both.
                    if (dragData.ModePanel != this)
                    {
                        this.RepositionPages();
                        this.OnChanged();
                    }
                    
                }
                else
                {
                    //Insert above prevItem
                    int idx = this.navPages.IndexOf(prevItem);
                    // Inserted at the hovered item's index, so the page ends up directly above it.
                    page = this.Mode.InsertNewPage(idx, dragData.DragItem.Page);

                    ModePanelItem item = new ModePanelItem(page);
                    if (dragData.ModePanel == this && dragData.DragItem.Thermal) item.Thermal = true;

                    this.WireEvents(item);
                    this.navPages.Insert(idx, item);
                    if (dragData.ModePanel != this)
                    {
                        this.RepositionPages();
                        this.OnChanged();
                    }
                    

                }
                // Inserting before removing keeps the drop index valid. Example within one panel:
                // A, B, C, D with A dropped above D: the copy goes in at 3 giving A, B, C, A', D,
                // then A is removed, leaving B, C, A', D.
                dragData.ModePanel.RemovePage(dragData.DragItem, EventArgs.Empty);
                // Forgetting the hovered item and invalidating erases the drop marker.
                this.previousItem = null;
                this.panelNavPages.Invalidate();
            }
        }

        /// <summary>
        /// Paints the insertion marker directly on the stack through CreateGraphics on each
        /// DragOver; the marker is not part of normal painting, so any invalidation wipes it.
        /// </summary>
        private void panelNavPages_DragOver(object sender, DragEventArgs e)
        {
            if (this.InvokeRequired) {
                this.Invoke(new DragEventHandler(this.panelNavPages_DragOver), new object[] {sender, e});
            } else {
                if (!e.Data.GetDataPresent(typeof(DragItemData).ToString()) || !this.IsEnabled || (modeType & ModeType.NonEditable) == ModeType.NonEditable)
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    // With no items there is nothing to mark against and the drop is simply
                    // allowed; it will append.
                    if (this.navPages.Count > 0)
                    {
                        Point p = panelNavPages.PointToClient(new Point(e.X, e.Y));
                        ModePanelItem item = GetItemAt(p.X, p.Y);
                        using (Graphics g = this.panelNavPages.CreateGraphics())
                        {
                            g.Clear(panelNavPages.BackColor);
                            // Pointer below the last midpoint: the marker is a line under the last
                            // item with arrowheads at both ends, meaning append.
                            if (item == null)
                            {
                                e.Effect = DragDropEffects.Move;
                                if (previousItem != null)
                                {
                                    previousItem = null;
                                    panelNavPages.Invalidate();
                                }
                                item = this.navPages[this.navPages.Count - 1];
                                g.DrawLine(new Pen(lineColor, 2),
                                    new Point(item.Bounds.Left, item.Bounds.Bottom + 1),
                                    new Point(item.Bounds.Right, item.Bounds.Bottom + 1));
                                g.FillPolygon(new SolidBrush(lineColor),
                                    new Point[] {
                                        new Point(item.Bounds.Left - 3, item.Bounds.Bottom - 3),
                                        new Point(item.Bounds.Left + 1, item.Bounds.Bottom + 1),
                                        new Point(item.Bounds.Left - 3, item.Bounds.Bottom + 5),
                                    });
                                g.FillPolygon(new SolidBrush(lineColor),
                                    new Point[] {
                                        new Point(item.Bounds.Right + 3, item.Bounds.Bottom - 3),
                                        new Point(item.Bounds.Right - 1, item.Bounds.Bottom + 1),
                                        new Point(item.Bounds.Right + 3, item.Bounds.Bottom + 5),
                                    });
                            }
                            else
                            {
                                // The stack is invalidated only when the hovered item changes, so
                                // the old marker is erased without repainting on every mouse move.
                                if ((previousItem != null && previousItem != item) || previousItem == null)
                                {
                                    panelNavPages.Invalidate();
                                }
                                previousItem = item;
                                g.DrawLine(new Pen(lineColor, 2),
                                    new Point(item.Bounds.Left, item.Bounds.Top - 1),
                                    new Point(item.Bounds.Right, item.Bounds.Top - 1));
                                g.FillPolygon(new SolidBrush(lineColor),
                                    new Point[] {
                                        new Point(item.Bounds.Left - 3, item.Bounds.Top - 5),
                                        new Point(item.Bounds.Left + 1, item.Bounds.Top - 1),
                                        new Point(item.Bounds.Left - 3, item.Bounds.Top + 3),
                                    });
                                g.FillPolygon(new SolidBrush(lineColor),
                                    new Point[] {
                                        new Point(item.Bounds.Right + 3, item.Bounds.Top - 5),
                                        new Point(item.Bounds.Right - 1, item.Bounds.Top - 1),
                                        new Point(item.Bounds.Right + 3, item.Bounds.Top + 3),
                                    });

                                DragItemData dragData = ((DragItemData)e.Data.GetData(typeof(DragItemData).ToString()));
                                // Dropping above the dragged item itself, or above the item right
                                // after it in the same panel, would leave the order unchanged, so
                                // such drops are refused while the marker stays drawn.
                                if (item == dragData.DragItem
                                    || (this == dragData.ModePanel && this.navPages.IndexOf(item) == this.navPages.IndexOf(dragData.DragItem) + 1))
                                {
                                    e.Effect = DragDropEffects.None;
                                    return;
                                }
                            }
                        }
                    }
                    e.Effect = DragDropEffects.Move;
                }
            }
        }

        private void panelNavPages_DragEnter(object sender, DragEventArgs e)
        {
            if (!this.IsEnabled) return;
            if (this.InvokeRequired) {
                this.Invoke(new DragEventHandler(this.panelNavPages_DragEnter), new object[] {sender, e});
            } else {
                // Accepts only page drags; DragOver refines the effect for each position.
                if (!e.Data.GetDataPresent(typeof(DragItemData).ToString()))
                {
                    e.Effect = DragDropEffects.None;
                }
                else e.Effect = DragDropEffects.Move;
            }
        }

        private void panelNavPages_DragLeave(object sender, EventArgs e)
        {
            if (!this.IsEnabled) return;
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler(this.panelNavPages_DragLeave), new object[] {sender, e});
            } else {
                // Forgetting the hovered item makes the next DragOver invalidate again.
                if (previousItem != null)
                {
                    previousItem = null;
                }
                panelNavPages.Invalidate();
            }
        }
        
        /// <summary>
        /// Hooked to the stack's Enter and Leave; redraws it and its children when focus moves in
        /// or out.
        /// </summary>
        private void panelNavPages_Repaint(object sender, EventArgs e)
        {
            if (!this.IsEnabled) return;
            panelNavPages.Invalidate(true);
        }

        private void panelNavPages_LostFocus(object sender, EventArgs e)
        {
            this.panelNavPages_DragLeave(sender, e);
        }

        /// <summary>
        /// Only y is used. Returns the first item whose vertical midpoint is at or below y, the
        /// item the pointer sits above the middle of; null means below the last midpoint. Example:
        /// two items 40 high at Top 0 and 40 have midpoints 20 and 60; y 30 gives the second, y 70
        /// gives null.
        /// </summary>
        protected ModePanelItem GetItemAt(int x, int y)
        {
            for (int i = 0; i < navPages.Count; i++)
            {
                if (navPages[i].Top + navPages[i].Height / 2.0 >= y) return navPages[i];
            }
            return null;
        }
        #endregion
        #region Drag and Drop on Mode level
        private void checkModeEnabled_MouseDown(object sender, MouseEventArgs e)
        {
            modeDragStartPoint = e.Location;
            modeIsMouseDown = true;
            modeIsDragged = false;
            // Assumes the panel sits directly in a TableLayoutPanel; the cast throws otherwise.
            // The column is captured now because MouseMove builds the drag data from it.
            TableLayoutPanel panel = (TableLayoutPanel)this.Parent; 
            fromColumn = panel.GetColumn(this);
        }


        private void checkModeEnabled_MouseMove(object sender, MouseEventArgs e)
        {
            if (modeIsMouseDown)
            {
                if (!modeIsDragged)
                {
                    // Same 10-pixel threshold as for page drags.
                    if (Math.Abs(modeDragStartPoint.X - e.X) > 10 ||
                        Math.Abs(modeDragStartPoint.Y - e.Y) > 10)
                    {
                        modeIsDragged = true;
                        this.DoDragDrop(new DragModePanelData(this, fromColumn), DragDropEffects.Move);
                        // DoDragDrop has returned here, so clearing the table's surface wipes the
                        // vertical markers that checkModeEnabled_DragOver drew on it.
                        using (Graphics g = this.panelNavPages.Parent.Parent.CreateGraphics())
                        {
                            g.Clear(this.Parent.Parent.BackColor);
                        }
                    }
                }
            }
            else
            {
                if (modeIsDragged)
                {
                    modeIsDragged = false;
                }
            }
        }

        private void checkModeEnabled_MouseUp(object sender, MouseEventArgs e)
        {
            modeIsMouseDown = false;
        }

        private void checkModeEnabled_DragEnter(object sender, DragEventArgs e)
        {
            if (this.InvokeRequired) {
                this.Invoke(new DragEventHandler(this.checkModeEnabled_DragEnter), new object[] {sender, e});
            } else {
                // Accepts only whole-panel drags; page drags are refused on the header.
                if (!e.Data.GetDataPresent(typeof(DragModePanelData).ToString()))
                {
                    e.Effect = DragDropEffects.None;
                }
                else e.Effect = DragDropEffects.Move;
            }
        }

        private void checkModeEnabled_DragDrop(object sender, DragEventArgs e)
        {
            if (this.InvokeRequired) {
                this.Invoke(new DragEventHandler(this.checkModeEnabled_DragDrop), new object[] {sender, e});
            } else {
                if (!e.Data.GetDataPresent(typeof(DragModePanelData)) ||
                    ((DragModePanelData)e.Data.GetData(typeof(DragModePanelData))).ModePanel == null)
                {
                    return;
                }
                DragModePanelData dragData = ((DragModePanelData)e.Data.GetData(typeof(DragModePanelData).ToString()));
                TableLayoutPanel panel = (TableLayoutPanel)this.Parent;
                TableLayoutPanelCellPosition pos = panel.GetCellPosition(this);
                Point p = this.PointToClient(Control.MousePosition);
                
                // The pointer's half of this panel picks the side. From the right (FromColumn
                // greater), left half takes this column and right half the next; from the left,
                // right half takes this column and left half the previous. Example: column 3 onto
                // 1, right half: toColumn 2; column 0 onto 2, left half: toColumn 1.
                if(dragData.FromColumn > pos.Column)
                    if( !(p.X > this.Width/2)) toColumn = pos.Column; else toColumn = pos.Column + 1; 
                    else if(p.X > this.Width/2) toColumn = pos.Column; else toColumn = pos.Column - 1;
                ((ModesDisplayPanel)this.Parent.Parent).moveControlFromTo(dragData.FromColumn, toColumn);
                // Raised on the target panel after the columns are reordered; it also recomputes
                // that panel's thermal index.
                this.OnChanged();
            }
        }

        private void checkModeEnabled_DragLeave(object sender, EventArgs e)
        {
            if (this.InvokeRequired) {
                this.Invoke(new EventHandler(this.checkModeEnabled_DragLeave), new object[] {sender, e});
            }
        }

        private void checkModeEnabled_DragOver(object sender, DragEventArgs e)
        {
            if (this.InvokeRequired) {
                this.Invoke(new DragEventHandler(this.checkModeEnabled_DragOver), new object[] {sender, e});
            } else {
                if (!e.Data.GetDataPresent(typeof(DragModePanelData).ToString()))
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    // Shares previousItem with page drags, only to decide whether the stack needs
                    // invalidating.
                    Point p = panelNavPages.PointToClient(new Point(e.X, e.Y));
                    ModePanelItem item = GetItemAt(p.X, p.Y);
                    ModePanel prevModePanel = this;
                    Point mouseRelToModePanel = this.PointToClient(Control.MousePosition);
                    using (Graphics g = this.panelNavPages.Parent.Parent.CreateGraphics())
                    {
                        g.Clear(this.Parent.Parent.BackColor);
                        if ((previousItem != null && previousItem != item) || previousItem == null)
                        {
                            this.panelNavPages.Invalidate();
                        }
                        previousItem = item;
                        // Draws a vertical line on the table along the edge of this panel nearest
                        // the pointer, with triangles at top and bottom; the line is 3 pixels wide
                        // at the table's outer edges and 2 elsewhere.
                        if (mouseRelToModePanel.X > this.Width/2)
                        {                            
                            if (this.Right < this.Parent.Width - this.Width)
                            {
                                g.DrawLine(new Pen(lineColor, 2),
                                        new Point(this.Right + 2, 0),
                                        new Point(this.Right + 2, this.Parent.Height));
                            }
                            else 
                                    g.DrawLine(new Pen(lineColor, 3),
                                         new Point(this.Right + 1, 0),
                                         new Point(this.Right + 1, this.Parent.Height));
                            g.FillPolygon(new SolidBrush(lineColor),
                                    new Point[] {
                                        new Point(this.Right - 2, 0),
                                        new Point(this.Right + 6, 0),
                                        new Point(this.Right + 2, 4),
                                    });
                            g.FillPolygon(new SolidBrush(lineColor),
                                    new Point[] {
                                        new Point(this.Right - 3, this.Parent.Height),
                                        new Point(this.Right + 8, this.Parent.Height),
                                        new Point(this.Right + 2, this.Parent.Height - 5),
                                    });
                        }
                        else
                        {
                            if (this.Left > this.Width)
                            {
                                g.DrawLine(new Pen(lineColor, 2),
                                        new Point(this.Left - 2, 0),
                                        new Point(this.Left - 2, this.Parent.Height));
                            }
                            else 
                                g.DrawLine(new Pen(lineColor, 3),
                                    new Point(this.Left - 2, 0),
                                    new Point(this.Left - 2, this.Parent.Height));

                            g.FillPolygon(new SolidBrush(lineColor),
                                    new Point[] {
                                        new Point(this.Left - 6, 0),
                                        new Point(this.Left + 2, 0),
                                        new Point(this.Left - 2, 4),
                                    });
                            g.FillPolygon(new SolidBrush(lineColor),
                                    new Point[] {
                                        new Point(this.Left - 8, this.Parent.Height),
                                        new Point(this.Left + 4, this.Parent.Height),
                                        new Point(this.Left - 2, this.Parent.Height - 5),
                                    });
                        }
                        DragModePanelData dragData = ((DragModePanelData)e.Data.GetData(typeof(DragModePanelData).ToString()));
                        // Dropping a panel onto itself is refused.
                        if (prevModePanel == dragData.ModePanel || this == dragData.ModePanel)
                        {
                            e.Effect = DragDropEffects.None;
                            return;
                        }
                    }
                    e.Effect = DragDropEffects.Move;
                } 
            }
        } 
        #endregion

        #region Enable/Disable panel
        private void checkModeEnabled_Click(object sender, EventArgs e)
        {
            // AutoCheck is off, so the wanted state is the inverse of the current check mark.
            // AlwaysEnabled always resolves to on; for editable modes turning off asks for
            // confirmation and No keeps it on; NonEditable modes switch without asking.
            Boolean enabled = !this.checkModeEnabled.Checked;
            if ((modeType & ModeType.AlwaysEnabled) == ModeType.AlwaysEnabled) {
                enabled = true;
            } else if (!((modeType & ModeType.NonEditable) == ModeType.NonEditable)) {
                if (!enabled)
                {
                    string msg = "Are you sure you want to disable " + this.checkModeEnabled.Text + "? After saving, all pages in that mode will be deleted.";
                    if (MessageBox.Show(msg, "Warning", 
                            MessageBoxButtons.YesNo) == DialogResult.No) enabled = true;
                }
            }
            // Rewiring, check mark, relayout and Changed all happen in the IsEnabled setter.
            this.IsEnabled = enabled;
        }

        #endregion
        #region Chk Home
        /// <summary>
        /// A user check raises HomeSet; a user uncheck is undone at once, so the home mode changes
        /// only by checking another panel. The flag swallows exactly one CheckedChanged, the one
        /// caused by code changing Checked.
        /// </summary>
        private void chkHome_CheckedChanged(object sender, EventArgs e)
        {
             if (this.disableCheckChangedEvent)
            {
                this.disableCheckChangedEvent = false;
            }
            else
            {
                if (this.chkHome.Checked)
                {
                    if (this.HomeSet != null) HomeSet(this, null);
                }
                else
                {
                    // The re-check fires this handler again, and the flag makes that run only
                    // reset itself.
                    this.disableCheckChangedEvent = true;
                    this.chkHome.Checked = true;
                }
            }
            
        }

        public void ResetHome()
        {
            // The flag is set only when Checked really changes; CheckedChanged fires only on a
            // change, so setting it otherwise would leave it armed and swallow the next user
            // click.
            if (this.chkHome.Checked)
            {
                this.disableCheckChangedEvent = true;
                this.chkHome.Checked = false;
            }
            
        }
        #endregion
        public void SetAsHome()
        {
            // Marks this panel as home without raising HomeSet; same guard on the flag as
            // ResetHome.
            if (!chkHome.Checked)
            {
                this.disableCheckChangedEvent = true;
                this.chkHome.Checked = true;
            }
           
        }

        public void EnterPanelEvent()
        {
            // Shows the home button; LeavePanelEvent hides it again unless this panel is home.
            this.chkHome.Visible = true;
        }

        public void LeavePanelEvent()
        {
            // The home panel's button stays visible even when the panel is left.
            if (!this.chkHome.Checked) this.chkHome.Visible = false;
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Declared as PanelEx but created in InitializeComponent as ModePanelPages; it holds the
        /// item controls and is the drop target for page drags.
        /// </summary>
        private PanelEx panelNavPages;
        private System.Windows.Forms.ContextMenuStrip menu;
        private System.Windows.Forms.ToolStripMenuItem menuAddPage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuPaste;
        /// <summary>
        /// AutoCheck is off in InitializeComponent, so Checked changes only through code; the
        /// header is also the drag handle and drop target for whole panels.
        /// </summary>
        private ModeCheckBox checkModeEnabled;
        private System.Windows.Forms.TableLayoutPanel headerPanel;
        public System.Windows.Forms.CheckBox chkHome;
        private System.Windows.Forms.ToolTip tooltipHome;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container owns the context menu and tooltip, which were created with it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuAddPage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.headerPanel = new System.Windows.Forms.TableLayoutPanel();
            this.checkModeEnabled = new GalveDex.GUI.ModeCheckBox();
            this.chkHome = new System.Windows.Forms.CheckBox();
            this.tooltipHome = new System.Windows.Forms.ToolTip(this.components);
            this.panelNavPages = new GalveDex.GUI.ModePanelPages();
            this.menu.SuspendLayout();
            this.headerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // menu
            // 
            this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuAddPage,
            this.toolStripSeparator1,
            this.menuPaste});
            this.menu.Name = "menu";
            this.menu.Size = new System.Drawing.Size(132, 54);
            this.menu.Opening += new System.ComponentModel.CancelEventHandler(this.menu_Opening);
            // 
            // menuAddPage
            // 
            this.menuAddPage.Name = "menuAddPage";
            this.menuAddPage.Size = new System.Drawing.Size(131, 22);
            this.menuAddPage.Text = "&Add Page";
            this.menuAddPage.Click += new System.EventHandler(this.menuAddPage_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(128, 6);
            // 
            // menuPaste
            // 
            this.menuPaste.Name = "menuPaste";
            this.menuPaste.Size = new System.Drawing.Size(131, 22);
            this.menuPaste.Text = "&Paste Page";
            this.menuPaste.Click += new System.EventHandler(this.menuPaste_Click);
            // 
            // headerPanel
            // 
            this.headerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.headerPanel.ColumnCount = 2;
            this.headerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.headerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.headerPanel.Controls.Add(this.checkModeEnabled, 0, 0);
            this.headerPanel.Controls.Add(this.chkHome, 1, 0);
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.RowCount = 1;
            this.headerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.headerPanel.Size = new System.Drawing.Size(186, 29);
            this.headerPanel.TabIndex = 26;
            // 
            // checkModeEnabled
            // 
            this.checkModeEnabled.AllowDrop = true;
            this.checkModeEnabled.AutoCheck = false;
            this.checkModeEnabled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkModeEnabled.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.checkModeEnabled.FlatAppearance.BorderSize = 0;
            this.checkModeEnabled.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Control;
            this.checkModeEnabled.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.checkModeEnabled.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.checkModeEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.checkModeEnabled.Location = new System.Drawing.Point(3, 3);
            this.checkModeEnabled.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.checkModeEnabled.Name = "checkModeEnabled";
            this.checkModeEnabled.Padding = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.checkModeEnabled.Size = new System.Drawing.Size(156, 23);
            this.checkModeEnabled.TabIndex = 23;
            this.checkModeEnabled.Text = "Airport mode";
            this.checkModeEnabled.UseVisualStyleBackColor = false;
            this.checkModeEnabled.Click += new System.EventHandler(this.checkModeEnabled_Click);
            this.checkModeEnabled.DragDrop += new System.Windows.Forms.DragEventHandler(this.checkModeEnabled_DragDrop);
            this.checkModeEnabled.DragEnter += new System.Windows.Forms.DragEventHandler(this.checkModeEnabled_DragEnter);
            this.checkModeEnabled.DragOver += new System.Windows.Forms.DragEventHandler(this.checkModeEnabled_DragOver);
            this.checkModeEnabled.DragLeave += new System.EventHandler(this.checkModeEnabled_DragLeave);
            this.checkModeEnabled.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkModeEnabled_MouseDown);
            this.checkModeEnabled.MouseMove += new System.Windows.Forms.MouseEventHandler(this.checkModeEnabled_MouseMove);
            this.checkModeEnabled.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkModeEnabled_MouseUp);
            // 
            // chkHome
            // 
            this.chkHome.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkHome.BackgroundImage = global::GalveDex.Properties.Resources.house;
            this.chkHome.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.chkHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkHome.Location = new System.Drawing.Point(159, 3);
            this.chkHome.Margin = new System.Windows.Forms.Padding(0, 3, 3, 2);
            this.chkHome.Name = "chkHome";
            this.chkHome.Size = new System.Drawing.Size(24, 24);
            this.chkHome.TabIndex = 25;
            this.tooltipHome.SetToolTip(this.chkHome, "On startup show this mode first.");
            this.chkHome.UseVisualStyleBackColor = true;
            this.chkHome.CheckedChanged += new System.EventHandler(this.chkHome_CheckedChanged);
            // 
            // panelNavPages
            // 
            this.panelNavPages.AllowDrop = true;
            this.panelNavPages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelNavPages.ContextMenuStrip = this.menu;
            this.panelNavPages.Location = new System.Drawing.Point(0, 28);
            this.panelNavPages.Name = "panelNavPages";
            this.panelNavPages.ScrollOffset = 0;
            this.panelNavPages.Size = new System.Drawing.Size(186, 266);
            this.panelNavPages.TabIndex = 22;
            this.panelNavPages.TabStop = true;
            this.panelNavPages.DragDrop += new System.Windows.Forms.DragEventHandler(this.panelNavPages_DragDrop);
            this.panelNavPages.DragEnter += new System.Windows.Forms.DragEventHandler(this.panelNavPages_DragEnter);
            this.panelNavPages.DragOver += new System.Windows.Forms.DragEventHandler(this.panelNavPages_DragOver);
            this.panelNavPages.DragLeave += new System.EventHandler(this.panelNavPages_DragLeave);
            this.panelNavPages.Enter += new System.EventHandler(this.panelNavPages_Repaint);
            this.panelNavPages.Leave += new System.EventHandler(this.panelNavPages_Repaint);
            // 
            // ModePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.panelNavPages);
            this.Name = "ModePanel";
            this.Size = new System.Drawing.Size(186, 294);
            this.menu.ResumeLayout(false);
            this.headerPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
