/*
 * A scrollable WinForms panel that draws one edited dialog and lets the user select, move and
 * resize its items with the mouse, snapping edges to nearby borders. It also handles keyboard
 * moves, delete, hide, rename and horizontal centering. Mouse coordinates are converted to dialog
 * coordinates by subtracting offset, which OnResize recomputes whenever the scroll position or
 * size changes. OnMouseDown sets the drag state (moving, resizing, actionOffset, singleSelected),
 * OnMouseMove applies it, and OnMouseUp or OnMouseEnter clears it. Each editing action first calls
 * SaveDialogState so RevertDialogState can pop it back, and EditedDialog must be set before items
 * can be hit or edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalveDex.GUI;
using GalveDex.Core;
using System.Drawing.Drawing2D;
using GalveDex.Dialogs.Items;
using GalveDex.GUI.Transparent;

namespace GalveDex.Dialogs
{
    public class DialogEditorPanel : ScrollableControl
    {
        /// <summary>
        /// Holds the current selection. The code treats Selection.Item as the main item and
        /// Selection.Items as the additional ones, counting them as Items.Count + 1 when deleting.
        /// </summary>
        ItemSelection Selection = new ItemSelection();
        /// <summary>
        /// Smallest width or height, in dialog units, that a resize may leave an item with.
        /// </summary>
        readonly int minSize = 5;
        string info = "";
        bool grid = false;
        bool border = false;
        /// <summary>
        /// Translation from control pixels to dialog coordinates, set in OnResize: dialog point =
        /// mouse point - offset, and OnPaint translates by the same amount.
        /// </summary>
        Point offset = new Point(0, 0);
        /// <summary>
        /// Distance from the mouse to the dragged edge or the main item's top-left corner, captured
        /// on mouse down so later moves keep the grab point fixed.
        /// </summary>
        Point actionOffset;
        Pen borderPen = new Pen(Color.Green) { DashStyle = DashStyle.Dash };
        /// <summary>
        /// True from a mouse down on an item until mouse up or re-entry, and drives the move branch
        /// of OnMouseMove.
        /// </summary>
        bool moving;
        /// <summary>
        /// Set when an already-selected item is clicked without Ctrl. If no drag clears it, mouse
        /// up collapses the selection to this item alone.
        /// </summary>
        BaseItem singleSelected;
        /// <summary>
        /// Edge flags being dragged, or None. They come from the selection's resize handles on
        /// mouse down.
        /// </summary>
        ResizeAction resizing;
        private bool CtrlPressed { get { return (ModifierKeys & Keys.Control) == Keys.Control; } }
        private bool ShiftPressed { get { return (ModifierKeys & Keys.Shift) == Keys.Shift; } }
        /// <summary>
        /// Returns the union of the screen area and the dialog box, so the scroll area covers both.
        /// For example, screen 320x240 and box (-10,0)-(300,400) give (-10,0)-(320,400).
        /// </summary>
        Rectangle GetBoundingBox()
        {
            CRect bounds = new CRect(0, 0, DialogsGlobals.ScreenWidth, DialogsGlobals.ScreenHeight);
            if (EditedDialog != null)
            {
                CRect box = editedDialog.Box;
                if (box.Top < bounds.Top) bounds.Top = box.Top;
                if (box.Left < bounds.Left) bounds.Left = box.Left;
                if (box.Bottom > bounds.Bottom) bounds.Bottom = box.Bottom;
                if (box.Right > bounds.Right) bounds.Right = box.Right;
            }
            return bounds.ToRectangle();
        }
        /// <summary>
        /// Left button only. A press on a resize handle starts a resize. Otherwise the press
        /// updates the selection from the clicked item and the modifier keys and starts a move. A
        /// press on empty space clears the selection unless Ctrl is held.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            Point p = new Point(e.X - offset.X, e.Y - offset.Y);
            resizing = Selection.InterceptResizeHandles(p);
            if (resizing != ResizeAction.None)
            {
                SaveDialogState();
                // actionOffset is chosen so that mouse - actionOffset is the dragged edge. With
                // Right at 100 and a click at 98, xoffset is -2. For a Left drag with Right 100
                // and Width 40, a click at 61 gives 61-100+40 = 1, so newpos tracks the left edge
                // at 60.
                int xoffset = p.X - Selection.Item.Bounds.Right;
                if ((resizing & ResizeAction.Left) == ResizeAction.Left)
                    xoffset += Selection.Item.Bounds.Width;
                int yoffset = p.Y - Selection.Item.Bounds.Bottom;
                if ((resizing & ResizeAction.Top) == ResizeAction.Top)
                    yoffset += Selection.Item.Bounds.Height;
                actionOffset = new Point(xoffset, yoffset);
                Cursor.Current = GetResizeCursor(resizing);
            }
            else
            {
                BaseItem found = HitTest(p);
                if (found != null)
                {
                    // Ctrl+Shift removes the clicked item, Ctrl alone adds it, and neither cancels
                    // a pending collapse.
                    if (CtrlPressed)
                    {
                        if (ShiftPressed)
                        {
                            Selection.Remove(found);
                            SelectionChanged(GetSelectedIndexes());
                        }
                        else
                        {
                            Selection.Add(found);
                            SelectionChanged(GetSelectedIndexes());
                        }
                        singleSelected = null;
                    }
                    else if (Selection.Contains(found))
                    {
                        // Clicking an item that is already selected keeps the whole group so it
                        // can be dragged together, but remembers the item so a plain click without
                        // a drag narrows the selection on mouse up.
                        Selection.Add(found);
                        singleSelected = found;
                        SelectionChanged(GetSelectedIndexes());
                    }
                    else
                    {
                        Selection.SetItem(found);
                        SelectionChanged(GetSelectedIndexes());
                    }

                    // Any click that leaves a main item pushes an undo state and arms the move,
                    // even if the mouse never moves.
                    if (Selection.Item != null)
                    {
                        SaveDialogState();
                        actionOffset = new Point(p.X - Selection.Item.Bounds.X, p.Y - Selection.Item.Bounds.Y);
                        moving = true;
                    }
                }
                else
                {
                    if (!CtrlPressed)
                    {
                        Selection.ClearAll();
                        SelectionChanged(GetSelectedIndexes());
                    }
                }
                BaseItem res = Selection.Item as BaseItem;
                if (res != null)
                    Selection.VisibleHandles = (ResizeDirections)((res.ResizeableHorizontaly ? 12 : 0) | (res.ResizeableVerticaly ? 3 : 0));
                Invalidate();
            }
        }
        /// <summary>
        /// Does nothing without a main item. While resizing, it moves the dragged edges of the main
        /// item with clamping and snapping, then copies those edges to the other selected items.
        /// While moving, it shifts the main item, keeping the group inside the dialog and snapping,
        /// then moves the others by the same vector.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            BaseItem selected = Selection.Item as BaseItem;
            if (selected == null) return;

            Point p = new Point(e.X - offset.X, e.Y - offset.Y);
            // Snap guide lines are rebuilt on every move, so old guides vanish when no snap
            // applies.
            Selection.SnapLines.Clear();
            if (resizing != ResizeAction.None)
            {
                Point newpos = new Point(p.X - actionOffset.X, p.Y - actionOffset.Y);
                Cursor.Current = GetResizeCursor(resizing);
                CRect previousBounds = new CRect(selected.Box.ToRectangle());
                TControl[] rightItems = editedDialog.itemList.ToArray();
                // Finds the nearest vertical and horizontal borders of sibling items or the dialog
                // box to the dragged edge position. These are used for snapping below.
                SnapInfo nearX = Selection.ClosestBorderX(newpos.X, rightItems, editedDialog.Box);
                SnapInfo nearY = Selection.ClosestBorderY(newpos.Y, rightItems, editedDialog.Box);
                if ((resizing & ResizeAction.Top) == ResizeAction.Top)
                {
                    // The top edge is kept inside the dialog and at least minSize above the
                    // bottom. With Bottom 50 and a drag to 48, the top becomes 45. Holding Shift
                    // disables snapping, and a snap is taken only if it lies above the bottom.
                    if (newpos.Y < editedDialog.Box.Top) newpos.Y = editedDialog.Box.Top;
                    if (previousBounds.Bottom - minSize <= newpos.Y) newpos.Y = previousBounds.Bottom - minSize;
                    if (!ShiftPressed && Math.Abs(nearY.Position - newpos.Y) < Selection.SnapDistance
                        && nearY.Position < previousBounds.Bottom)
                    {
                        previousBounds.Top = nearY.Position;
                        // Guides for top and left edges are drawn one unit before the border
                        // position. Guides for bottom and right edges are drawn at the position
                        // itself.
                        Selection.SnapLines.Add(new Point(nearY.RangeMin, nearY.Position - 1));
                        Selection.SnapLines.Add(new Point(nearY.RangeMax, nearY.Position - 1));
                    }
                    else
                        previousBounds.Top = newpos.Y;
                    info += "top ";
                }
                else if ((resizing & ResizeAction.Bottom) == ResizeAction.Bottom)
                {
                    // The mirror rule for the bottom edge: it stays inside the dialog and at least
                    // minSize below the top. It snaps only to a border below the top.
                    if (newpos.Y > editedDialog.Box.Bottom) newpos.Y = editedDialog.Box.Bottom;
                    if (newpos.Y <= previousBounds.Top + minSize) newpos.Y = previousBounds.Top + minSize;
                    if (!ShiftPressed && Math.Abs(nearY.Position - newpos.Y) < Selection.SnapDistance
                        && previousBounds.Top < nearY.Position)
                    {
                        previousBounds.Bottom = nearY.Position;
                        Selection.SnapLines.Add(new Point(nearY.RangeMin, nearY.Position));
                        Selection.SnapLines.Add(new Point(nearY.RangeMax, nearY.Position));
                    }
                    else
                        previousBounds.Bottom = newpos.Y;
                    info += "bottom ";
                }
                if ((resizing & ResizeAction.Left) == ResizeAction.Left)
                {
                    // The left edge is clamped and snapped the same way on the X axis. Top/bottom
                    // and left/right are each exclusive pairs, so a corner handle adjusts one edge
                    // of each axis.
                    if (newpos.X < editedDialog.Box.Left) newpos.X = editedDialog.Box.Left;
                    if (previousBounds.Right - minSize <= newpos.X) newpos.X = previousBounds.Right - minSize;
                    if (!ShiftPressed && Math.Abs(nearX.Position - newpos.X) < Selection.SnapDistance
                        && nearX.Position < previousBounds.Right)
                    {
                        previousBounds.Left = nearX.Position;
                        Selection.SnapLines.Add(new Point(nearX.Position - 1, nearX.RangeMin));
                        Selection.SnapLines.Add(new Point(nearX.Position - 1, nearX.RangeMax));
                    }
                    else
                        previousBounds.Left = newpos.X;
                    info += "left ";
                }
                else if ((resizing & ResizeAction.Right) == ResizeAction.Right)
                {
                    if (newpos.X > editedDialog.Box.Right) newpos.X = editedDialog.Box.Right;
                    if (newpos.X <= previousBounds.Left + minSize) newpos.X = previousBounds.Left + minSize;
                    if (!ShiftPressed && Math.Abs(nearX.Position - newpos.X) < Selection.SnapDistance
                        && previousBounds.Left < nearX.Position)
                    {
                        previousBounds.Right = nearX.Position;
                        Selection.SnapLines.Add(new Point(nearX.Position, nearX.RangeMin));
                        Selection.SnapLines.Add(new Point(nearX.Position, nearX.RangeMax));
                    }
                    else
                        previousBounds.Right = newpos.X;
                    info += "Right ";
                }
                // The main item takes the new box first. Each other selected item then gets the
                // same edges through ResizeItem, which applies them only on axes that item can
                // resize and enforces minSize per item.
                selected.Box = previousBounds;

                foreach (TControl moveItem in Selection.Items)
                {
                    BaseItem bi = (BaseItem)moveItem;
                    ResizeItem(bi, resizing, previousBounds, minSize);
                }
                Invalidate();
            }
            else
                Cursor.Current = GetResizeCursor(Selection.InterceptResizeHandles(p));

            if (moving)
            {
                Point newpos = new Point(p.X - actionOffset.X, p.Y - actionOffset.Y);
                Cursor.Current = Cursors.SizeAll;
                // Any real drag cancels the click-to-collapse set on mouse down.
                singleSelected = null;

                CRect currentBounds = Selection.GetBoundingBox();
                CRect currentPosition = new CRect(Selection.Item.Bounds);
                // moveRange is the dialog box shrunk by how far the selection's bounding box
                // sticks out beyond the main item on each side. The main item is then clamped to
                // it so the whole group stays inside. For example, with dialog Left 0, group left
                // 10 and main item left 30, moveRange.Left is 20.
                CRect moveRange = new CRect(editedDialog.Box.ToRectangle());
                moveRange.Left += currentPosition.Left - currentBounds.Left;
                moveRange.Top += currentPosition.Top - currentBounds.Top;
                moveRange.Right -= currentBounds.Right - currentPosition.Right;
                moveRange.Bottom -= currentBounds.Bottom - currentPosition.Bottom;
                if (newpos.X < moveRange.Left) newpos.X = moveRange.Left;
                else if (moveRange.Right - selected.Bounds.Width <= newpos.X) newpos.X = moveRange.Right - selected.Bounds.Width;
                if (newpos.Y < moveRange.Top) newpos.Y = moveRange.Top;
                else if (moveRange.Bottom - selected.Bounds.Height <= newpos.Y) newpos.Y = moveRange.Bottom - selected.Bounds.Height;
                if (!ShiftPressed)
                {
                    TControl[] siblings = editedDialog.itemList.ToArray();
                    Selection.SnapLines.Clear();
                    SnapInfo leftX = Selection.ClosestBorderX(newpos.X, siblings, editedDialog.Box);
                    int leftXDif = newpos.X - leftX.Position;
                    // Both the left and right edges of the main item are tested against the
                    // nearest borders, and the closer one wins. With newpos.X 97, width 20 and
                    // borders at 100 and 120, both differences are -3. The tie shifts X by 3 and
                    // shows guides on both sides, provided 3 is under SnapDistance.
                    SnapInfo rightX = Selection.ClosestBorderX(newpos.X + Selection.Item.Width, siblings, editedDialog.Box);
                    int rightXDif = newpos.X - rightX.Position + Selection.Item.Width;
                    if (Math.Abs(leftXDif) < Math.Abs(rightXDif))
                    {
                        if (Math.Abs(leftXDif) < Selection.SnapDistance)
                        {
                            newpos.X -= leftXDif;
                            Selection.SnapLines.Add(new Point(leftX.Position - 1, leftX.RangeMin));
                            Selection.SnapLines.Add(new Point(leftX.Position - 1, leftX.RangeMax));
                        }
                    }
                    else if (leftXDif == rightXDif)
                    {
                        if (Math.Abs(leftXDif) < Selection.SnapDistance)
                        {
                            newpos.X -= leftXDif;
                            Selection.SnapLines.Add(new Point(leftX.Position - 1, leftX.RangeMin));
                            Selection.SnapLines.Add(new Point(leftX.Position - 1, leftX.RangeMax));
                            Selection.SnapLines.Add(new Point(rightX.Position, rightX.RangeMin));
                            Selection.SnapLines.Add(new Point(rightX.Position, rightX.RangeMax));
                        }
                    }
                    else
                    {
                        if (Math.Abs(rightXDif) < Selection.SnapDistance)
                        {
                            newpos.X -= rightXDif;
                            Selection.SnapLines.Add(new Point(rightX.Position, rightX.RangeMin));
                            Selection.SnapLines.Add(new Point(rightX.Position, rightX.RangeMax));
                        }
                    }
                    // The vertical snap repeats the horizontal rule using the top and bottom
                    // edges.
                    SnapInfo topY = Selection.ClosestBorderY(newpos.Y, siblings, editedDialog.Box);
                    int topYdif = newpos.Y - topY.Position;
                    SnapInfo bottomY = Selection.ClosestBorderY(newpos.Y + Selection.Item.Height, siblings, editedDialog.Box);
                    int bottomYdif = newpos.Y - bottomY.Position + Selection.Item.Height;
                    if (Math.Abs(topYdif) < Math.Abs(bottomYdif))
                    {
                        if (Math.Abs(topYdif) < Selection.SnapDistance)
                        {
                            newpos.Y -= topYdif;
                            Selection.SnapLines.Add(new Point(topY.RangeMin, topY.Position - 1));
                            Selection.SnapLines.Add(new Point(topY.RangeMax, topY.Position - 1));
                        }
                    }
                    else if (topYdif == bottomYdif)
                    {
                        if (Math.Abs(topYdif) < Selection.SnapDistance)
                        {
                            newpos.Y -= topYdif;
                            Selection.SnapLines.Add(new Point(topY.RangeMin, topY.Position - 1));
                            Selection.SnapLines.Add(new Point(topY.RangeMax, topY.Position - 1));
                            Selection.SnapLines.Add(new Point(bottomY.RangeMin, bottomY.Position));
                            Selection.SnapLines.Add(new Point(bottomY.RangeMax, bottomY.Position));
                        }
                    }
                    else
                    {
                        if (Math.Abs(bottomYdif) < Selection.SnapDistance)
                        {
                            newpos.Y -= bottomYdif;
                            Selection.SnapLines.Add(new Point(bottomY.RangeMin, bottomY.Position));
                            Selection.SnapLines.Add(new Point(bottomY.RangeMax, bottomY.Position));
                        }
                    }

                    info = "p: " + newpos.ToString() + ",  L: " + leftX.Position + " " + leftXDif
                        + ",  R: " + rightX.Position + " " + rightXDif
                        + ",  T: " + topY.Position + " " + topYdif
                        + ",  B: " + bottomY.Position + " " + bottomYdif;
                }
                CRect previousBoundary = new CRect(selected.Box.ToRectangle());
                // Only the main item is placed at newpos directly. The others receive the main
                // item's actual displacement, new minus old top-left, through MoveItem, which
                // clamps each to the dialog separately.
                selected.Box = new CRect(new Rectangle(newpos, selected.Box.Size));
                foreach (TControl moveItem in Selection.Items)
                {
                    BaseItem bi = (BaseItem)moveItem;
                    Point moveVector = new Point(-(previousBoundary.Left - selected.Bounds.Left), -(previousBoundary.Top - selected.Bounds.Top));
                    MoveItem(bi, moveVector, editedDialog.Box);
                }
                Invalidate();
            }
        }
        /// <summary>
        /// Ends any move or resize on left-button release. If the press was a plain click on an
        /// already-selected item, the selection is reduced to that item here.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left) return;
            moving = false;
            if (singleSelected != null)
            {
                Selection.SetItem(singleSelected);
                singleSelected = null;
                SelectionChanged(GetSelectedIndexes());
            }
            resizing = ResizeAction.None;
            Invalidate();
        }
        /// <summary>
        /// Drops any drag state still set when the pointer enters the panel, so a later mouse move
        /// does not continue an old drag.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (moving || resizing != ResizeAction.None)
            {
                moving = false;
                resizing = ResizeAction.None;
                Invalidate();
            }
        }
        /// <summary>
        /// Walks the item list from last to first. OnPaint draws in list order, so the last-drawn
        /// item under the point wins. Hidden items are skipped, and with no dialog the result is
        /// null.
        /// </summary>
        BaseItem HitTest(Point p)
        {
            if (EditedDialog == null) return null;
            for (int i = (editedDialog.itemList.Count) - 1; i >= 0; i--)
            {
                BaseItem bi = editedDialog.itemList[i];
                if (bi.Displayed && bi.Bounds.Contains(p)) return bi;
            }
            return null;
        }
        /// <summary>
        /// Combined flags map to diagonal cursors. None and any unlisted combination get the
        /// default arrow.
        /// </summary>
        Cursor GetResizeCursor(ResizeAction action)
        {
            switch (action)
            {
                default: return Cursors.Default;
                case ResizeAction.Bottom:
                case ResizeAction.Top: return Cursors.SizeNS;
                case ResizeAction.Left:
                case ResizeAction.Right: return Cursors.SizeWE;
                case ResizeAction.TopLeft:
                case ResizeAction.BottomRight: return Cursors.SizeNWSE;
                case ResizeAction.BottomLeft:
                case ResizeAction.TopRight: return Cursors.SizeNESW;
            }
        }
        public delegate void SelectionChangedHandler(int[] selectedIndexes);
        /// <summary>
        /// Lists the main item's index first, then the others, as list positions in the edited
        /// dialog. IndexOf gives -1 for an item not in the list.
        /// </summary>
        private int[] GetSelectedIndexes()
        {
            List<int> indexes = new List<int>();
            if (Selection.Item != null)
                indexes.Add(editedDialog.itemList.IndexOf(Selection.Item as BaseItem));
            foreach (BaseItem b in Selection.Items)
                indexes.Add(editedDialog.itemList.IndexOf(b));
            return indexes.ToArray();
        }

        /// <summary>
        /// Scrolling changes AutoScrollPosition, so the drawing offset is recomputed through
        /// OnResize. The wheel handler does the same.
        /// </summary>
        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            OnResize(EventArgs.Empty);
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            OnResize(EventArgs.Empty);
        }
        /// <summary>
        /// Sets offset to the scroll position plus an 8-unit margin, shifted right or down by how
        /// far the dialog box extends into negative coordinates. Unscrolled, with box Left -10,
        /// offset.X is 18, so dialog x -10 is drawn at pixel 8.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            int x = 0;
            int y = 0;
            if (editedDialog != null)
            {
                x = Math.Min(editedDialog.Box.Left, 0);
                y = Math.Min(editedDialog.Box.Top, 0);
            }
            offset = new Point(AutoScrollPosition.X + 8 - x, AutoScrollPosition.Y + 8 - y);
            info = AutoScrollPosition.X + ", " + AutoScrollPosition.Y;
        }

        public Dialog EditedDialog
        {
            get { return editedDialog; }
            // Replacing the dialog clears the selection, recomputes the offset, and sizes the
            // scroll area to the bounding box plus 16 units, which is the 8-unit margin on each
            // side.
            set
            {
                editedDialog = value;
                Selection.ClearAll();
                OnResize(EventArgs.Empty);
                if (value != null)
                {
                    Rectangle box = GetBoundingBox();
                    AutoScrollMinSize = new Size(box.Size.Width + 16, box.Size.Height + 16);
                }
                else
                    AutoScrollMinSize = new Size(0, 0);
                Invalidate();
            }
        }
        /// <summary>
        /// Used by keyboard moves and centering. It pushes an undo state, then moves the main item
        /// and every other selected item by the vector, each clamped to the dialog box on its own,
        /// so items already at a border stop while the rest go on.
        /// </summary>
        public void MoveSelected(Point vector)
        {
            BaseItem selected = Selection.Item as BaseItem;
            if (selected == null)
                return;
            SaveDialogState();
            info = "keyboard move: " + vector.ToString();
            MoveItem(Selection.Item as BaseItem, vector, EditedDialog.Box);
            foreach (BaseItem b in Selection.Items)
                MoveItem(b, vector, EditedDialog.Box);
            Invalidate();
        }
        /// <summary>
        /// Replaces the selection with the items at the given list indexes. The previous main item
        /// is re-added last if its index is still in the list; otherwise the first given index is
        /// re-added. For example, old main index 3 with [1,3,5] re-adds item 3, and old main index
        /// 2 re-adds item 1. An empty list returns right after clearing.
        /// </summary>
        public void SelectIndexes(List<int> indexes)
        {
            int currentIndex = editedDialog.itemList.IndexOf(Selection.Item as BaseItem);
            Selection.ClearAll();
            if (indexes.Count == 0)
                return;
            foreach (int i in indexes)
                Selection.Add(editedDialog.itemList[i]);
            int newIndex = indexes.IndexOf(currentIndex) == -1 ? 0 : indexes.IndexOf(currentIndex);
            info = "new main index: " + newIndex;
            Selection.Add(editedDialog.itemList[indexes[newIndex]]);
            BaseItem res = Selection.Item as BaseItem;
            if (res != null)
                Selection.VisibleHandles = (ResizeDirections)((res.ResizeableHorizontaly ? 12 : 0) | (res.ResizeableVerticaly ? 3 : 0));
            Invalidate();
        }
        public void DeselectAll()
        {
            Selection.ClearAll();
            Invalidate();
        }
        /// <summary>
        /// Asks for confirmation, with a count of the main item plus the others, before removing
        /// them. On Yes it pushes an undo state first, then removes the items, clears the selection
        /// and raises ItemsChanged.
        /// </summary>
        public void DeleteSelected()
        {
            if (Selection.Item == null) return;
            string msg = "Do you really want to delete ";
            int n = Selection.Items.Count + 1;
            if (n == 1)
                msg += "this item?";
            else if (n == 2)
                msg += "both 2 items?";
            else
                msg += "all " + n + " items?";
            DialogResult result = MessageBox.Show(msg, "Confirm your action.", MessageBoxButtons.YesNo);
            if (result != DialogResult.Yes) return;
            SaveDialogState();
            EditedDialog.itemList.Remove(Selection.Item as BaseItem);
            foreach (BaseItem b in Selection.Items)
                EditedDialog.itemList.Remove(b);
            Selection.ClearAll();
            Invalidate();
            ItemsChanged(this, EventArgs.Empty);
        }

        public bool Grid
        {
            get { return grid; }
            set { grid = value; Invalidate(); }
        }
        public bool Border
        {
            get { return border; }
            set { border = value; Invalidate(); }
        }
        /// <summary>
        /// Renames every item to its XmlTag plus its list position, so tags Button and Label at
        /// positions 0 and 1 become Button0 and Label1. It is undoable through the pushed state.
        /// </summary>
        public void RemakeNames()
        {
            if (editedDialog == null || editedDialog.itemList == null) return;
            SaveDialogState();
            int i = 0;
            foreach (BaseItem b in editedDialog.itemList)
                b.ItemName = b.XmlTag + i++;
            Invalidate();
        }
        /// <summary>
        /// Moves the selection so the midpoint of its horizontal extent meets the dialog's
        /// midpoint. With dialog 0..320 and selection 10..50, delta is (320-60)/2 = 130, giving
        /// 140..180. Integer division truncates, and MoveSelected supplies undo and clamping.
        /// </summary>
        public void CenterSelectionHorizontaly()
        {
            if (editedDialog == null || Selection.Item == null) return;
            int xmin = Selection.Item.Bounds.Left;
            int xmax = Selection.Item.Bounds.Right;
            foreach (BaseItem b in Selection.Items)
            {
                if (b.Bounds.Left < xmin)
                    xmin = b.Bounds.Left;
                if (b.Bounds.Right > xmax)
                    xmax = b.Bounds.Right;
            }
            if (xmin >= xmax) return;
            int delta = (editedDialog.Box.Left + editedDialog.Box.Right - xmin - xmax) / 2;
            MoveSelected(new Point(delta, 0));
        }
        /// <summary>
        /// Hidden items are skipped by HitTest and item painting, but the Border outlines in
        /// OnPaint still draw them.
        /// </summary>
        public void HideSelectedElemets()
        {
            if (editedDialog == null || Selection.Item == null) return;
            (Selection.Item as BaseItem).Displayed = false;
            foreach (BaseItem b in Selection.Items)
                b.Displayed = false;
            Invalidate();
        }
        public void UnhideAllElements()
        {
            if (editedDialog == null) return;
            foreach (BaseItem b in editedDialog.itemList)
                b.Displayed = true;
            Invalidate();
        }
        public event SelectionChangedHandler SelectionChanged;
        public event EventHandler ItemsChanged;

        /// <summary>
        /// Shifts an item by the vector, then clamps its top-left so it stays inside parentBox.
        /// Right and bottom are checked last, so an item wider than the parent ends up left of it:
        /// width 120 in 0..100 gives x -20.
        /// </summary>
        static void MoveItem(BaseItem item, Point vector, CRect parentBox)
        {
            if (item == null) return;
            CRect current = new CRect(item.Bounds);
            int newx = current.Left + vector.X;
            int newy = current.Top + vector.Y;
            if (newy < parentBox.Top) newy = parentBox.Top;
            if (newx < parentBox.Left) newx = parentBox.Left;
            if (parentBox.Bottom < newy + current.Height) newy = parentBox.Bottom - current.Height;
            if (parentBox.Right < newx + current.Width) newx = parentBox.Right - current.Width;
            item.Box = new CRect(newx, newy, newx + item.Box.Width, newy + item.Box.Height);
        }
        /// <summary>
        /// Copies the dragged edges from resizeBox onto the item, only on the axes where the item
        /// is resizable. If the moved edge would leave less than minimumSize, it is pulled back to
        /// exactly minimumSize from the opposite edge.
        /// </summary>
        static void ResizeItem(BaseItem item, ResizeAction action, CRect resizeBox, int minimumSize)
        {
            CRect current = new CRect(item.Box.ToRectangle());
            if (item.ResizeableVerticaly)
            {
                if ((action & ResizeAction.Top) == ResizeAction.Top)
                {
                    current.Top = resizeBox.Top;
                    if (current.Bottom - minimumSize <= current.Top) current.Top = current.Bottom - minimumSize;
                }
                else if ((action & ResizeAction.Bottom) == ResizeAction.Bottom)
                {
                    current.Bottom = resizeBox.Bottom;
                    if (current.Bottom <= current.Top + minimumSize) current.Bottom = current.Top + minimumSize;
                }
            }
            if (item.ResizeableHorizontaly)
            {
                if ((action & ResizeAction.Left) == ResizeAction.Left)
                {
                    current.Left = resizeBox.Left;
                    if (current.Right - minimumSize <= current.Left) current.Left = current.Right - minimumSize;
                }
                else if ((action & ResizeAction.Right) == ResizeAction.Right)
                {
                    current.Right = resizeBox.Right;
                    if (current.Right <= current.Left + minimumSize) current.Right = current.Left + minimumSize;
                }
            }
            item.Box = current;
        }

        IContainer components = null;
        /// <summary>
        /// User painting with double buffering and ResizeRedraw keeps the custom OnPaint
        /// flicker-free, and repaints the control when it is resized.
        /// </summary>
        public DialogEditorPanel()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }
        /// <summary>
        /// Paints in dialog coordinates after translating by offset: the screen area, the dialog,
        /// an optional grid, each visible item clipped to its own bounds in list order, optional
        /// outlines, an overflow bar, the Buttons rectangles, and finally the selection and its
        /// handles on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (EditedDialog == null) return;
            Graphics graphics = pe.Graphics;
            graphics.TranslateTransform(offset.X, offset.Y);
            graphics.FillRectangle(Brushes.DarkGray, 0, 0, DialogsGlobals.ScreenWidth, DialogsGlobals.ScreenHeight);
            editedDialog.Draw(graphics);
            if (Grid)
            {
                int density = 5;
                Pen p = new Pen(Color.FromArgb(50, Color.LightGray));
                // Grid lines every 5 units start at the dialog edge rounded down to a multiple of
                // 5 by integer division, and run just past the far edge.
                for (int x = editedDialog.Box.Left / density * density; x < (editedDialog.Box.Right / density + 1) * density; x += density)
                    graphics.DrawLine(p, x, editedDialog.Box.Top, x, editedDialog.Box.Bottom);
                for (int y = editedDialog.Box.Top / density * density; y < (editedDialog.Box.Bottom / density + 1) * density; y += density)
                    graphics.DrawLine(p, editedDialog.Box.Left, y, editedDialog.Box.Right, y);
            }

            foreach (BaseItem bi in EditedDialog.itemList)
            {
                if (bi.Displayed)
                {
                    graphics.SetClip(bi.Bounds);
                    bi.Paint(graphics);
                }
            }
            graphics.ResetClip();
            if (Border)
            {
                foreach (BaseItem bi in EditedDialog.itemList)
                {
                    // Outlines are drawn one unit smaller than the bounds so they stay inside each
                    // item.
                    graphics.DrawRectangle(new Pen(Color.FromArgb(128, Color.GreenYellow)),
                        new Rectangle(bi.Bounds.Left, bi.Bounds.Top, bi.Bounds.Width - 1, bi.Bounds.Height - 1));
                }
            }
            // When the dialog runs below the screen, a bar is drawn along its right edge with
            // length scaled by screen height over dialog bottom. With screen height 240, a text
            // height of 14 and bottom 480, mid is 240*(240-2-14)/480 = 112. The screen area also
            // gets the dashed outline.
            if (DialogsGlobals.ScreenHeight < EditedDialog.Box.Bottom)
            {
                int height = (int)DialogsGlobals.MidTextFont.GetHeight() + 2;
                int mid = (DialogsGlobals.ScreenHeight * (DialogsGlobals.ScreenHeight - 2 - height)) / (EditedDialog.Box.Bottom);
                Rectangle sbar = new Rectangle(editedDialog.Box.Right - 4, height, 4, mid);
                graphics.FillRectangle(new SolidBrush(Color.FromArgb(63, 63, 63)), sbar);
                graphics.DrawRectangle(borderPen, -1, -1, DialogsGlobals.ScreenWidth + 1, DialogsGlobals.ScreenHeight + 1);
            }
            if (Buttons != null)
                foreach (Rectangle r in Buttons)
                    graphics.FillRectangle(Brushes.White, r);
            Selection.Draw(graphics);
            Selection.DrawHandles(graphics, true);
        }
        /// <summary>
        /// Rectangles filled in white on top of the dialog, in dialog coordinates.
        /// </summary>
        public List<Rectangle> Buttons = new List<Rectangle>();

        /// <summary>
        /// Pushes the dialog's current state and raises HistoryChanged, which is raised even when
        /// no dialog is set.
        /// </summary>
        public void SaveDialogState()
        {
            if (editedDialog != null)
                editedDialog.PushState();
            OnHistoryChanged(null);
        }
        /// <summary>
        /// Pops the last saved state, clears the selection, repaints and raises HistoryChanged.
        /// </summary>
        public void RevertDialogState()
        {
            if (editedDialog != null)
                editedDialog.PopState();
            Selection.ClearAll();
            Invalidate();
            OnHistoryChanged(null);
        }
        /// <summary>
        /// True only when a dialog is set and it reports saved states to pop.
        /// </summary>
        public bool HasDialogStates
        {
            get { return editedDialog != null && editedDialog.HasSavedStates; }
        }
        public event EventHandler HistoryChanged;
        protected void OnHistoryChanged(System.EventArgs e)
        {
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot cause a null invocation.
            EventHandler handler = HistoryChanged;
            if (handler != null)
                handler(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// AutoScroll is what makes AutoScrollMinSize, set in EditedDialog, and AutoScrollPosition,
        /// read in OnResize, take effect.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScroll = true;
            ResumeLayout(false);
        }
        /// <summary>
        /// Backing field for EditedDialog. Many members read it directly and return early when it
        /// is null.
        /// </summary>
        Dialog editedDialog = null;
    }
}
