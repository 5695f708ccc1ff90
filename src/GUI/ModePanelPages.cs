/*
 * Shows a vertical list of ModePanelItem controls, one for each page of a CheckListMode. It lets
 * the user add, insert, copy, paste, restyle, remove and drag-reorder those pages. Each change
 * goes to both the child Controls collection and mode.Pages at the same index, so position i in
 * Controls and mode.Pages[i] must always refer to the same page. Per-item events are attached in
 * WireEvents. Drag feedback is drawn straight onto the panel during DragOver and erased by
 * invalidating the panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using GalveDex.Core;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure.Base;
using GalveDex.XML.Structure.Modes;

namespace GalveDex.GUI
{
    public class ModePanelPages : PanelEx
    {
        /// <summary>
        /// Raised by EditPage with the page of the item that was double-clicked or chose Edit.
        /// </summary>
        public delegate void PageEventHandler(object sender, PageBase page);
        public event PageEventHandler PageSelect;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolStripMenuItem toolAddPage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem toolPastePage;
        private System.Windows.Forms.ContextMenuStrip contextMenu;

        /// <summary>
        /// Must be set before any add, insert, remove or drag handler runs, because they all
        /// dereference it.
        /// </summary>
        private CheckListMode mode;
        public CheckListMode Mode { get { return mode; } set { mode = value; } }

        public void PagesClear()
        {
            foreach (ModePanelItem ctrl in Controls)
                UnwireEvents(ctrl);
            Controls.Clear();
        }

        /// <summary>
        /// Only a control is added; mode.Pages is not touched. Callers should pass pages already in
        /// the mode, in their order, so the index pairing holds.
        /// </summary>
        public void PagesAdd(PageBase page)
        {
            ModePanelItem item = new ModePanelItem(page);
            WireEvents(item);
            Controls.Add(item);
        }

        /// <summary>
        /// Shared by every PaintDragHandle call for the insertion marker.
        /// </summary>
        private Brush dragBrush = new SolidBrush(Color.Red);
        private Pen dragPen = new Pen(Color.Red, 2);

        public ModePanelPages()
        {
            InitializeComponent();

            this.AllowDrop = true;
            this.DragDrop += new DragEventHandler(this_DragDrop);
            this.DragEnter += new DragEventHandler(this_DragEnter);
            this.DragOver += new DragEventHandler(this_DragOver);
            this.DragLeave += new EventHandler(this_DragLeave);
        }

        ~ModePanelPages()
        {
            PagesClear();
        }

        /// <summary>
        /// Returns the first child whose vertical midpoint is at or below Y, or the child count if
        /// none is. Example: children at Top 0 and Top 40, each 40 high, have midpoints 20 and 60.
        /// Y=30 gives 1, and Y=100 gives 2, meaning after the last item.
        /// </summary>
        public int GetItemIndex(Point p)
        {
            int Y = p.Y;
            int ctrlCount = this.Controls.Count;
            for (int i = 0; i < ctrlCount; i++)
            {
                if (this.Controls[i].Top + (this.Controls[i].Height / 2.0) >= Y)
                    return i;
            }
            return ctrlCount;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // Raises DragLeave so a marker left on screen is repainted away when focus goes.
            this.OnDragLeave(e);
        }

        protected override void OnResize(EventArgs eventargs)
        {
            RepositionControls();
            base.OnResize(eventargs);
        }

        /// <summary>
        /// Only ModePanelItem data is accepted. Other payloads return here without changing
        /// anything.
        /// </summary>
        private void this_DragDrop(object sender, DragEventArgs e)
        {
            ModePanelItem draggedItem = (ModePanelItem)e.Data.GetData(typeof(ModePanelItem));
            if (draggedItem == null)
                return;
            int point = GetItemIndex(this.PointToClient(new Point(e.X, e.Y)));

            int index = this.Controls.IndexOf(draggedItem);
            if (index >= 0)
            {
                if (index != point)
                {
                    // Removing the dragged item first shifts every later index down by one, so a
                    // target after it is decremented. Example: dragging A of A,B,C,D (index 0) to
                    // point 3 gives point 2, and the result is B,C,A,D in both the controls and
                    // the pages.
                    if (index < point)
                        point--;
                    this.Controls.RemoveAt(index);
                    this.Controls.Add(draggedItem);
                    this.Controls.SetChildIndex(draggedItem, point);
                    // Fix page Order
                    mode.Pages.RemoveAt(index);
                    mode.Pages.Insert(point, draggedItem.Page);
                    RepositionControls();
                }
            }
            // Repaints the panel in every case, erasing the marker drawn during DragOver.
            this.Invalidate();
        }

        private void this_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ModePanelItem)))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
                e.Effect = DragDropEffects.None;
        }

        private void this_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(ModePanelItem)))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            // The page count is used to index Controls, which relies on the two lists staying
            // paired. With no pages there is nothing to mark.
            int itemCount = mode.Pages.Count;
            if (itemCount <= 0)
                return;
            int point = GetItemIndex(this.PointToClient(new Point(e.X, e.Y)));

            // Draws directly on the panel surface. Clearing to the back color first removes the
            // marker from the previous DragOver.
            using (Graphics g = this.CreateGraphics())
            {
                g.Clear(this.BackColor);
                e.Effect = DragDropEffects.Move;
                ModePanelItem item;
                if (point < itemCount)
                {
                    item = (ModePanelItem)Controls[point];
                    PaintDragHandle(g, item.Bounds.Top - 1, item.Bounds.Left, item.Bounds.Right);
                }
                else
                {
                    // A point past the last item puts the marker just below the bottom item.
                    item = (ModePanelItem)Controls[itemCount - 1];
                    PaintDragHandle(g, item.Bounds.Bottom + 1, item.Bounds.Left, item.Bounds.Right);
                }
            }
        }

        private void this_DragLeave(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void AddPage(PageBase page)
        {
            // A null page asks the mode for a fresh page. Otherwise the given page, such as one
            // from the clipboard, is passed to AddNewPage, and its return value is what gets
            // shown.
            if (page == null)
                page = mode.AddNewPage();
            else
                page = mode.AddNewPage(page);
            ModePanelItem item = new ModePanelItem(page);
            WireEvents(item);
            Controls.Add(item);
            RepositionControls();
        }

        private void InsertPage(ModePanelItem sender, bool before, PageBase page)
        {
            int index = Controls.IndexOf(sender);
            // Inserting after the sender targets the next slot. Example: a sender at index 2 puts
            // the new page at 3.
            if (!before)
                index++;

            if (page == null)
                page = mode.InsertNewPage(index);
            else
                page = mode.InsertNewPage(index, page);
            ModePanelItem item = new ModePanelItem(page);
            WireEvents(item);
            Controls.Add(item);
            // Controls.Add appends, so the child is then moved to the same index the page was
            // given in mode.Pages.
            Controls.SetChildIndex(item, index);
            RepositionControls();
        }

        private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Paste is enabled only when the clipboard holds a PageBase under its full type name,
            // the same format CopyPage writes.
            PageBase page = Clipboard.GetData(typeof(PageBase).FullName) as PageBase;
            toolPastePage.Enabled = (page != null);
        }

        private void toolAddPage_Click(object sender, EventArgs e)
        {
            AddPage(null);
        }

        private void toolPastePage_Click(object sender, EventArgs e)
        {
            PageBase page = Clipboard.GetData(typeof(PageBase).FullName) as PageBase;
            if (page != null)
                AddPage(page);
        }

        /// <summary>
        /// Change events on each control
        /// </summary>
        /// <param name="item"></param>
        public void WireEvents(ModePanelItem item)
        {
            // Double-click and the Edit menu share the EditPage handler.
            item.DoubleClick += new EventHandler(EditPage);
            item.MenuEditClicked += new EventHandler(EditPage);
            item.MenuAddAfterClicked += new EventHandler(AddPageAfter);
            item.MenuAddBeforeClicked += new EventHandler(AddPageBefore);
            item.MenuRemoveClicked += new EventHandler(RemovePage);
            item.MenuCopyClicked += new EventHandler(CopyPage);
            item.MenuPastePageClicked += new System.EventHandler(PastePage);
            item.MenuPasteStyleClicked += new System.EventHandler(PasteStyle);
            item.MouseDown += new MouseEventHandler(ItemMouseDown);
            item.MouseMove += new MouseEventHandler(ItemMouseMove);
            item.MouseUp += new MouseEventHandler(ItemMouseUp);
            item.AllowThermal = false;
        }

        /// <summary>
        /// Remove events from control.
        /// </summary>
        /// <param name="item"></param>
        public void UnwireEvents(ModePanelItem item)
        {
            // Removal works with new delegate instances because delegates compare equal when they
            // have the same target and method.
            item.DoubleClick -= new EventHandler(EditPage);
            item.MenuEditClicked -= new EventHandler(EditPage);
            item.MenuAddAfterClicked -= new EventHandler(AddPageAfter);
            item.MenuAddBeforeClicked -= new EventHandler(AddPageBefore);
            item.MenuRemoveClicked -= new EventHandler(RemovePage);
            item.MenuCopyClicked -= new EventHandler(CopyPage);
            item.MenuPastePageClicked -= new System.EventHandler(PastePage);
            item.MenuPasteStyleClicked -= new System.EventHandler(PasteStyle);
            item.MouseDown -= new MouseEventHandler(ItemMouseDown);
            item.MouseMove -= new MouseEventHandler(ItemMouseMove);
            item.MouseUp -= new MouseEventHandler(ItemMouseUp);
        }

        private void EditPage(object sender, EventArgs e)
        {
            ModePanelItem item = (ModePanelItem)sender;
            // A double-click that arrives while the item is marked as dragged does not open the
            // page.
            if (item.IsDragged)
                return;

            PageBase pageObject = item.Page;
            if (pageObject == null)
                return;

            if (PageSelect != null)
                PageSelect(this, pageObject);
        }

        private void AddPageBefore(object sender, EventArgs e)
        {
            ModePanelItem item = (ModePanelItem)sender;
            InsertPage(item, true, null);
        }

        private void AddPageAfter(object sender, EventArgs e)
        {
            ModePanelItem item = (ModePanelItem)sender;
            InsertPage(item, false, null);
        }

        protected void RemovePage(object sender, EventArgs e)
        {
            ModePanelItem item = (ModePanelItem)sender;

            // Remove Page
            int index = this.Controls.IndexOf(item);
            // The page is removed by the control's index before the control itself is removed,
            // while that index is still valid.
            mode.Pages.RemoveAt(index);

            // Remove Item
            UnwireEvents(item);
            this.Controls.RemoveAt(index);
            RepositionControls();
        }

        private void CopyPage(object sender, EventArgs e)
        {
            ModePanelItem item = (ModePanelItem)sender;
            // Stores a clone, not the page itself, under the PageBase full type name read by both
            // paste paths.
            Clipboard.SetData(typeof(PageBase).FullName, item.Page.Clone());
        }

        private void PastePage(object sender, EventArgs e)
        {
            ModePanelItem item = (ModePanelItem)sender;
            // The pasted page is inserted right after the item whose menu was used.
            PageBase page = (PageBase)Clipboard.GetData(typeof(PageBase).FullName);
            if (page != null)
                InsertPage(item, false, page);
        }

        private void PasteStyle(object sender, EventArgs e)
        {
            ModePanelItem item = (ModePanelItem)sender;
            PageBase pageItem = item.Page;
            PageBase pageClip = (PageBase)Clipboard.GetData(typeof(PageBase).FullName);

            if ((pageItem != null) && (pageClip != null))
            {
                // Page-level styles are deep-cloned so the target page shares no style objects
                // with the clipboard page.
                pageItem.BackgroundColor = GalveDex.Core.Tools.DeepClone<ColorStyle>(pageClip.BackgroundColor);
                pageItem.DataStyle = GalveDex.Core.Tools.DeepClone<Style>(pageClip.DataStyle);
                pageItem.SingleStyle = GalveDex.Core.Tools.DeepClone<Style>(pageClip.SingleStyle);
                pageItem.TitleStyle = GalveDex.Core.Tools.DeepClone<Style>(pageClip.TitleStyle);

                System.Collections.Generic.List<NavSym> symbols = pageClip.Symbols;
                int idx;
                NavSym nsSrc;
                foreach (NavSym nsDst in pageItem.Symbols)
                {
                    // Make sure this sym is up to date with appropiate parent
                    nsDst.UpdateStyle();

                    // List.IndexOf matches symbols with NavSym's equality, not by position. Target
                    // symbols with no match in the clipboard page keep their own style.
                    idx = symbols.IndexOf(nsDst);
                    if (idx >= 0)
                    {
                        // Matching symbol found
                        nsSrc = symbols[idx];
                        nsDst.UseParentStyle = nsSrc.UseParentStyle;
                        // Individual style values are copied only when the symbol does not follow
                        // its parent style.
                        if (!nsDst.UseParentStyle)
                        {
                            nsDst.BackgroundColor = nsSrc.BackgroundColor;
                            nsDst.BorderColor = nsSrc.BorderColor;
                            nsDst.FontFlags = nsSrc.FontFlags;
                            nsDst.FontSize = nsSrc.FontSize;
                            nsDst.TextAlignment = nsSrc.TextAlignment;
                            nsDst.TextColor = nsSrc.TextColor;
                        }
                    }
                }

                // Redraws the item so the copied styles are shown at once.
                item.ReDraw();
            }
        }

        private void ItemMouseDown(object sender, MouseEventArgs e)
        {
            ModePanelItem item = (ModePanelItem)sender;
            // Records where the press started, for the drag threshold in ItemMouseMove. The
            // previous drag flag is also cleared.
            item.DragStartPoint = e.Location;
            item.IsMouseDown = true;
            item.IsDragged = false;
        }

        private void ItemMouseMove(object sender, MouseEventArgs e)
        {
            ModePanelItem item = (ModePanelItem)sender;
            if (item.IsMouseDown)
            {
                if (!item.IsDragged)
                {
                    // A drag starts only after the pointer moves more than 10 pixels on either
                    // axis. Example: a press at (5,5) followed by a move to (5,16) differs by 11
                    // on Y, so the drag begins.
                    if ((Math.Abs(item.DragStartPoint.X - e.X) > 10) || (Math.Abs(item.DragStartPoint.Y - e.Y) > 10))
                    {
                        item.IsDragged = true;
                        // DoDragDrop does not return until the drop or cancel has finished. The
                        // drop itself is handled by this panel's DragDrop handler.
                        DoDragDrop(item, DragDropEffects.Move);
                    }
                }
            }
            else
            {
                // A move with the button up clears the drag flag, so later double-clicks can edit
                // again.
                if (item.IsDragged)
                    item.IsDragged = false;
            }
        }

        private void ItemMouseUp(object sender, MouseEventArgs e)
        {
            ModePanelItem item = (ModePanelItem)sender;
            // The drag flag is left set here, so the double-click that follows a drag is still
            // ignored by EditPage.
            item.IsMouseDown = false;
        }

        // Used to Draw visual aid for draging something :D
        private void PaintDragHandle(Graphics g, int y, int left, int right)
        {
            g.DrawLine(dragPen, new Point(left, y), new Point(right, y));
            // Small triangles at each end point inward toward the line, with tips at left+1 and
            // right-1, each 8 pixels tall.
            g.FillPolygon(dragBrush, new Point[] { new Point(left-3,y-4), new Point(left + 1, y), new Point(left-3, y+4) });
            g.FillPolygon(dragBrush, new Point[] { new Point(right + 3, y - 4), new Point(right - 1, y), new Point(right + 3, y + 4) });
        }

        /// <summary>
        /// Builds the panel's context menu of Add Page and Paste Page. Its Opening handler sets
        /// whether Paste is enabled each time the menu opens.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolAddPage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolPastePage = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolAddPage
            // 
            this.toolAddPage.Name = "toolAddPage";
            this.toolAddPage.Size = new System.Drawing.Size(131, 22);
            this.toolAddPage.Text = "&Add Page";
            this.toolAddPage.Click += new System.EventHandler(this.toolAddPage_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(128, 6);
            // 
            // toolPastePage
            // 
            this.toolPastePage.Name = "toolPastePage";
            this.toolPastePage.Size = new System.Drawing.Size(131, 22);
            this.toolPastePage.Text = "&Paste Page";
            this.toolPastePage.Click += new System.EventHandler(this.toolPastePage_Click);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolAddPage,
            this.toolStripSeparator1,
            this.toolPastePage});
            this.contextMenu.Name = "contextMenuStrip1";
            this.contextMenu.Size = new System.Drawing.Size(132, 54);
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            this.ContextMenuStrip = this.contextMenu;
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
