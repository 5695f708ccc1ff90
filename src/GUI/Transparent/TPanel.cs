/*
 * Provides a design surface that keeps NavSym symbols in its own collection, paints them itself,
 * and lets the user select, move and resize them with the left mouse button. Mouse down either
 * starts a resize from a selection handle or hit-tests and updates the selection, and it stores
 * actionOffset for the drag. Mouse move then resizes or moves the selected items, keeps them
 * inside the panel and snaps edges to nearby borders unless Shift is held. Mouse up raises
 * ChangedEvent once if bounds changed and settles a pending single selection. Two selection states
 * are kept side by side: the ItemSelection used for drawing and handles, and the SelectedSymbols
 * list, which rebuilds the former whenever it reports a modification.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using GalveDex.Core;
using GalveDex.Symbols;
using GalveDex.Symbols.Base;

namespace GalveDex.GUI.Transparent
{
    public class TPanel : UserControl
    {
        /// <summary>
        /// Whenever this list raises CollectionModified, the ItemSelection is rebuilt from its
        /// TControl entries, so entries of other types are listed here but never get handles.
        /// </summary>
        public ObjectCollection<IPropertyFilter> SelectedSymbols;
        private ObjectCollection<NavSym> controls;
        /// <summary>
        /// Painted after every symbol and hit-tested before any of them, so a visible overlay sits
        /// on top for both drawing and clicking.
        /// </summary>
        private MsgSym overlay;

        public event EventHandler ChangedEvent;
        public event SelectionChangedHandler SelectionChanged;
        /// <summary>
        /// Set by a plain click on an item that is already selected. If the mouse is released
        /// without a real drag, the selection collapses to this item. A Ctrl-click or the start of
        /// a move clears it.
        /// </summary>
        public TControl singleSelected;

        public delegate void SelectionChangedHandler();

        /// <summary>
        /// Reads the global keyboard state at the moment of the call, not the modifiers carried by
        /// a mouse event.
        /// </summary>
        private bool CtrlPressed { get { return (Control.ModifierKeys & Keys.Control) == Keys.Control; } }
        private bool ShiftPressed { get { return (Control.ModifierKeys & Keys.Shift) == Keys.Shift; } }

        private Size originalSize = new Size(320, 240);

        /// <summary>
        /// Holds the primary Item, the full set of Items, the handle drawing, the snap lines and
        /// the nearest-border queries used while dragging.
        /// </summary>
        public ItemSelection selection = new ItemSelection();

        /// <summary>
        /// True from a left-button press on an item until the release; the resize path never sets
        /// it.
        /// </summary>
        private bool moving = false;
        /// <summary>
        /// Flags for the edges being dragged. It is tested bit by bit, so a corner handle drives
        /// one vertical and one horizontal edge.
        /// </summary>
        private ResizeAction resizing = ResizeAction.None;
        /// <summary>
        /// During a resize, the pointer's distance from the dragged edge; during a move, the
        /// pointer's offset from the primary item's top-left corner.
        /// </summary>
        private Point actionOffset;
        /// <summary>
        /// Set when any bounds actually change during a drag, so ChangedEvent fires once per drag
        /// and not once per mouse move.
        /// </summary>
        private bool changed = false;
        /// <summary>
        /// Blocks moving until the pointer leaves its grab position, so a simple click neither
        /// nudges items nor cancels singleSelected.
        /// </summary>
        private bool ignoreMove = false;

        public TPanel() {
            // The panel draws every symbol in OnPaint with double buffering and repaints fully on
            // resize, because symbols are not child windows.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();

            controls = new ObjectCollection<NavSym>();
            SelectedSymbols = new ObjectCollection<IPropertyFilter>();
            // Each added symbol gets this panel as its Parent; any modification of the list
            // triggers a repaint.
            controls.ObjectAdded += new ObjectAddedHandler(controls_ObjectAdded);
            controls.CollectionModified += new EventHandler(controls_CollectionModified);

            SelectedSymbols.CollectionModified += new EventHandler(SelectedSymbols_CollectionModified);

            selection.VisibleHandles = ResizeDirections.All;
        }
        /// <summary>
        /// The symbol collection is disposed only on an explicit dispose, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                controls.Dispose();
                controls = null;
            }
            base.Dispose(disposing);
        }

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // Any translucent color is forced opaque while keeping its RGB; for example ARGB
                // (128, 10, 20, 30) is stored as (255, 10, 20, 30).
                if (value.A != 255)
                    base.BackColor = Color.FromArgb(255, value);
                else
                    base.BackColor = value;
            }
        }
        /// <summary>
        /// Hides the inherited WinForms Controls member, so TPanel.Controls returns the symbol list
        /// that this panel paints and hit-tests itself. It is excluded from designer serialization.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObjectCollection<NavSym> Controls {
            get { return controls; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MsgSym Overlay {
            get { return overlay; }
            set { overlay = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size OriginalSize {
            get { return originalSize; }
            set { originalSize = value; }
        }

        /// <summary>
        /// Clears the handle selection and refills it in SelectedSymbols order. The item that was
        /// primary before is then added once more if it survived, so it is the last one added.
        /// </summary>
        private void SelectedSymbols_CollectionModified(object sender, EventArgs e) {
            TControl tmp = selection.Item;

            selection.ClearAll();
            foreach (IPropertyFilter filter in SelectedSymbols)
                if (filter is TControl) {
                    TControl control = filter as TControl;
                    selection.Add(control);
                }
            if (selection.Contains(tmp))
                selection.Add(tmp);
            Invalidate();
        }
        private void controls_CollectionModified(object sender, EventArgs e) {
            Invalidate();
        }
        private void controls_ObjectAdded(object sender, object obj) {
            ((NavSym)obj).Parent = this;
        }
        /// <summary>
        /// Symbols are painted in collection order, so later ones appear on top, and the overlay is
        /// painted last. The graphics state is restored before selection.Draw so that handles use
        /// the panel's own transform and clip, whatever the symbols changed. SelectionChanged is
        /// raised on every paint, not only when the selection changes.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            System.Drawing.Drawing2D.GraphicsState osave = e.Graphics.Save();
            foreach (TControl ctl in controls)
                ctl.Paint(e.Graphics);

            if (overlay != null && overlay.Visible)
                overlay.Paint(e.Graphics);
            
            e.Graphics.Restore(osave);

            selection.Draw(e.Graphics);
            
            if (SelectionChanged != null)
                SelectionChanged();
        }
        /// <summary>
        /// Linear search by reference equality; returns -1 when the object is absent, and callers
        /// use that to avoid duplicates.
        /// </summary>
        private int IndexOfObj(IPropertyFilter itm) {
            for (int i = 0; i < SelectedSymbols.Count; i++) {
                if (SelectedSymbols[i] == itm)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Only the left button acts. Handles stay hidden during the drag, and OnMouseUp shows them
        /// again.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;

            Point ptl = new Point(e.X, e.Y);

            selection.handlesVisible = false;

            // If the point is on a handle of the primary item, a resize starts and the selection
            // is left untouched.
            resizing = selection.InterceptResizeHandles(ptl);
            if (resizing != ResizeAction.None) {
                // Stores the pointer's offset from the dragged edge. Example: the item has X 100
                // and Width 50 (Right 150), and the pointer is at 152 on the right handle, so x is
                // 2; OnMouseMove's ptl.X - 2 is then the new right edge. On the left handle at 98,
                // x is 98 - 150 + 50 = -2, and ptl.X + 2 is the new left edge.
                int x = ptl.X - selection.Item.Bounds.Right;
                if ((resizing & ResizeAction.Left) == ResizeAction.Left)
                    x += selection.Item.Bounds.Width;
                int y = ptl.Y - selection.Item.Bounds.Bottom;
                if ((resizing & ResizeAction.Top) == ResizeAction.Top)
                    y += selection.Item.Bounds.Height;
                actionOffset = new Point(x, y);

                Cursor.Current = GetResizeCursor(resizing);

                Invalidate();
            } else {
                // With Ctrl, a click toggles the item's membership. A plain click on a selected
                // item keeps the group for dragging but remembers the item in singleSelected. A
                // plain click on an unselected item replaces the whole selection.
                TControl hit = HitTest(ptl);
                if (hit != null) {
                    if (CtrlPressed) {
                        if (selection.Contains(hit)) {
                            selection.Remove(hit);
                            // Both selection states drop the item. SelectionChanged is raised
                            // directly only on this deselect path.
                            int i = IndexOfObj(hit as IPropertyFilter);
                            if (i >= 0)
                                SelectedSymbols.RemoveAt(i);
                            if (SelectionChanged != null)
                                SelectionChanged();
                        } else {
                            selection.Add(hit);
                            if (IndexOfObj(hit as IPropertyFilter) < 0)
                                SelectedSymbols.Add(hit as IPropertyFilter);
                        }
                        singleSelected = null;
                    } else if (selection.Contains(hit)) {
                        // The item is already selected. Adding it again goes through
                        // selection.Add, and SelectedSymbols gets it only if it is missing.
                        selection.Add(hit);
                        if (IndexOfObj(hit as IPropertyFilter) < 0)
                            SelectedSymbols.Add(hit as IPropertyFilter);
                        singleSelected = hit;
                    } else {
                        selection.SetItem(hit);
                        SelectedSymbols.Clear();
                        SelectedSymbols.Add(hit as IPropertyFilter);
                    }
                    // Move offset relative to the primary item; for example, an item at (40, 60)
                    // clicked at (45, 70) gives (5, 10).
                    if (selection.Item != null) {
                        actionOffset = new Point(ptl.X - selection.Item.Bounds.X, ptl.Y - selection.Item.Bounds.Y);
                        moving = ignoreMove = true;
                    }
                } else if (!CtrlPressed) {
                    selection.ClearAll();
                    SelectedSymbols.Clear();
                }

                Invalidate();
            }
        }
        /// <summary>
        /// Ends any drag started by a left press: raises ChangedEvent if bounds changed, then
        /// resets moving and resizing.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left)
                return;

            selection.handlesVisible = true;

            if (changed) {
                EventHandler handler = ChangedEvent;
                if (handler != null)
                    handler(this, EventArgs.Empty);
                changed = false;
            }

            moving = false;
            // A non-null value means no move happened after a plain click on a selected item, so
            // the selection collapses to that item in both states.
            if (singleSelected != null) {
                selection.SetItem(singleSelected);
                SelectedSymbols.Clear();
                SelectedSymbols.Add(singleSelected as IPropertyFilter);
                singleSelected = null;
            }
            resizing = ResizeAction.None;
            Invalidate();
        }
        /// <summary>
        /// Runs for every mouse move, pressed or not. Without a primary item it does nothing.
        /// Otherwise it either resizes, updates the hover cursor from the handles, or moves the
        /// selection, and it rebuilds the snap lines each time.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);

            TControl item = selection.Item;

            if (item == null)
                return;

            Point ptl = new Point(e.X, e.Y);

            selection.SnapLines.Clear();
            // Bounds that every move or resize is clamped to: the panel's area from (0, 0) to
            // (Width, Height).
            CRect parentBox = new CRect(0, 0, this.Width, this.Height);

            if (resizing != ResizeAction.None) {
                // The pointer minus the stored offset gives the candidate position of the dragged
                // edge or edges.
                Point move = new Point(ptl.X - actionOffset.X, ptl.Y - actionOffset.Y);
                CRect resizeBox = new CRect(item.Bounds);
                Size minSize = selection.Item.MinimumSize;

                // This local array hides the field of the same name and is what the nearest-border
                // queries search.
                TControl[] controls = this.controls.ToArray();

                Cursor.Current = GetResizeCursor(resizing);

                // if the control is resized very close to a border, we create a snap

                SnapInfo closestX = selection.ClosestBorderX(move.X, controls, parentBox);
                // The nearest borders to the dragged edge on each axis, chosen among the other
                // symbols and the panel.
                SnapInfo closestY = selection.ClosestBorderY(move.Y, controls, parentBox);

                // The top edge is clamped to the panel top and kept at least minSize.Height above
                // the bottom. It snaps to the nearest border when Shift is not held, that border
                // is closer than SnapDistance and it lies above the bottom. For example, a
                // candidate of 103 near a border at 100 becomes 100 when SnapDistance is greater
                // than 3. The snap line is recorded as two endpoints one pixel above the border.
                if ((resizing & ResizeAction.Top) == ResizeAction.Top) {
                    if (move.Y < parentBox.Top)
                        move.Y = parentBox.Top;
                    if (move.Y > (resizeBox.Bottom - minSize.Height))
                        move.Y = resizeBox.Bottom - minSize.Height;

                    if (!ShiftPressed && Math.Abs(closestY.Position - move.Y) < selection.SnapDistance && closestY.Position < resizeBox.Bottom) {
                        resizeBox.Top = closestY.Position;
                        selection.SnapLines.Add(new Point(closestY.RangeMin, closestY.Position - 1));
                        selection.SnapLines.Add(new Point(closestY.RangeMax, closestY.Position - 1));
                    } else
                        resizeBox.Top = move.Y;
                } else if ((resizing & ResizeAction.Bottom) == ResizeAction.Bottom) {
                    // Mirror of the top case: the bottom is clamped to the panel bottom, kept at
                    // least the minimum height below the top, and snaps only to a border below the
                    // top.
                    if (move.Y > parentBox.Bottom)
                        move.Y = parentBox.Bottom;
                    if (move.Y < (resizeBox.Top + minSize.Height))
                        move.Y = resizeBox.Top + minSize.Height;

                    if (!ShiftPressed && Math.Abs(closestY.Position - move.Y) < selection.SnapDistance && resizeBox.Top < closestY.Position) {
                        resizeBox.Bottom = closestY.Position;
                        selection.SnapLines.Add(new Point(closestY.RangeMin, closestY.Position));
                        selection.SnapLines.Add(new Point(closestY.RangeMax, closestY.Position));
                    } else
                        resizeBox.Bottom = move.Y;
                }

                // Handled separately from the vertical edges, so corner handles adjust both axes
                // in the same move.
                if ((resizing & ResizeAction.Left) == ResizeAction.Left) {
                    if (move.X < parentBox.Left)
                        move.X = parentBox.Left;
                    if (move.X > (resizeBox.Right - minSize.Width))
                        move.X = resizeBox.Right - minSize.Width;

                    if (!ShiftPressed && Math.Abs(closestX.Position - move.X) < selection.SnapDistance && closestX.Position < resizeBox.Right) {
                        resizeBox.Left = closestX.Position;
                        selection.SnapLines.Add(new Point(closestX.Position - 1, closestX.RangeMin));
                        selection.SnapLines.Add(new Point(closestX.Position - 1, closestX.RangeMax));
                    } else
                        resizeBox.Left = move.X;
                } else if ((resizing & ResizeAction.Right) == ResizeAction.Right) {
                    if (move.X > parentBox.Right)
                        move.X = parentBox.Right;
                    if (move.X < (resizeBox.Left + minSize.Width))
                        move.X = resizeBox.Left + minSize.Width;

                    if (!ShiftPressed && Math.Abs(closestX.Position - move.X) < selection.SnapDistance && resizeBox.Left < closestX.Position) {
                        resizeBox.Right = closestX.Position;
                        selection.SnapLines.Add(new Point(closestX.Position, closestX.RangeMin));
                        selection.SnapLines.Add(new Point(closestX.Position, closestX.RangeMax));
                    } else
                        resizeBox.Right = move.X;
                }

                // If the primary item's bounds would not change, the method returns with no
                // repaint and no change flag.
                if (item.Bounds.Left != resizeBox.Left
                    || item.Bounds.Top != resizeBox.Top
                    || item.Bounds.Right != resizeBox.Right
                    || item.Bounds.Bottom != resizeBox.Bottom) {

                    // With Ctrl, every selected item receives the same absolute edge positions,
                    // each limited by its own size limits.
                    if (CtrlPressed) {
                        ResizeItem(item, resizing, resizeBox);

                        foreach (TControl ctl in selection.Items) {
                            item = ctl;
                            ResizeItem(item, resizing, resizeBox);
                        }
                    } else {

                        // The delta is taken before the primary item is resized, because
                        // ResizeItem replaces item.Bounds. Example: the primary item's right edge
                        // moves from 150 to 160, so delta.Right is 10, and another item with Right
                        // 300 goes to 310, capped at the panel width.
                        CRect delta = new CRect(
                            resizeBox.Left - item.Bounds.Left,
                            resizeBox.Top - item.Bounds.Top,
                            resizeBox.Right - item.Bounds.Right,
                            resizeBox.Bottom - item.Bounds.Bottom);

                        ResizeItem(item, resizing, resizeBox);

                        foreach (TControl ctl in selection.Items) {
                            item = ctl;
                            // Only the edges named by resizing are copied from resizeBox by
                            // ResizeItem, so the other coordinates set here are ignored.
                            resizeBox.SetRect(
                                Math.Max(item.Left + delta.Left, parentBox.Left),
                                Math.Max(item.Top + delta.Top, parentBox.Top),
                                Math.Min(item.Right + delta.Right, parentBox.Right),
                                Math.Min(item.Bottom + delta.Bottom, parentBox.Bottom)
                                );

                            ResizeItem(item, resizing, resizeBox);
                        }
                    }

                    changed = true;
                    Invalidate();
                } else
                    return;
            } else
                Cursor.Current = GetResizeCursor(selection.InterceptResizeHandles(ptl));

            // A move is attempted only while a left press that started on an item is held down.
            if (moving) {
                Point newLocation = new Point(ptl.X - actionOffset.X, ptl.Y - actionOffset.Y);

                // Until the proposed position differs from the item's current corner, nothing
                // moves and singleSelected stays set.
                if (ignoreMove && (newLocation.X != item.Left || newLocation.Y != item.Top))
                    ignoreMove = false;

                if (!ignoreMove) {
                    Cursor.Current = Cursors.SizeAll;
                    // A real drag has started, so releasing the mouse keeps the whole group
                    // selected.
                    singleSelected = null;

                    // Restrict the location of the moving selection to the parent container
                    
                    CRect selBox = selection.GetBoundingBox();
                    // Shrinks the panel by how far the selection's bounding box extends past the
                    // primary item on each side, so clamping the primary item keeps the whole
                    // group inside. Example: panel left 0, group left 20 and item left 50 give
                    // restriction.Left 30.
                    CRect itemBox = new CRect(selection.Item.Bounds);
                    CRect restriction = new CRect(parentBox.ToRectangle());
                    restriction.Left += itemBox.Left - selBox.Left;
                    restriction.Top += itemBox.Top - selBox.Top;
                    restriction.Right -= selBox.Right - itemBox.Right;
                    restriction.Bottom -= selBox.Bottom - itemBox.Bottom;

                    // The item's left edge is limited to restriction.Left and its right edge to
                    // restriction.Right; for each axis, only one of the two clamps can apply.
                    if (newLocation.X < restriction.Left)
                        newLocation.X = restriction.Left;
                    else if (newLocation.X >= restriction.Right - item.Bounds.Width)
                        newLocation.X = restriction.Right - item.Bounds.Width;
                    if (newLocation.Y < restriction.Top)
                        newLocation.Y = restriction.Top;
                    else if (newLocation.Y >= restriction.Bottom - item.Bounds.Height)
                        newLocation.Y = restriction.Bottom - item.Bounds.Height;

                    // if the control is moved very close to a border, we create a snap
                    
                    if (!ShiftPressed) {
                        // Left and right edges are each measured against their nearest border, and
                        // only the closer one snaps if it is within SnapDistance. Example: left
                        // 103 near 100 gives dx 3, and right 153 near 160 gives dxr -7, so the
                        // left edge snaps and X becomes 100.
                        TControl[] controls = this.controls.ToArray();
                        selection.SnapLines.Clear();

                        SnapInfo closestX = selection.ClosestBorderX(newLocation.X, controls, parentBox);
                        int dx = newLocation.X - closestX.Position;

                        SnapInfo closestXR = selection.ClosestBorderX(newLocation.X + selection.Item.Width, controls, parentBox);
                        int dxr = newLocation.X - closestXR.Position + selection.Item.Width;

                        if (Math.Abs(dx) < Math.Abs(dxr)) {
                            if (Math.Abs(dx) < selection.SnapDistance) {
                                newLocation.X -= dx;
                                selection.SnapLines.Add(new Point(closestX.Position - 1, closestX.RangeMin));
                                selection.SnapLines.Add(new Point(closestX.Position - 1, closestX.RangeMax));
                            }
                        } else if (dx == dxr) {
                            if (Math.Abs(dx) < selection.SnapDistance) {
                                newLocation.X -= dx;
                                selection.SnapLines.Add(new Point(closestX.Position - 1, closestX.RangeMin));
                                selection.SnapLines.Add(new Point(closestX.Position - 1, closestX.RangeMax));
                                selection.SnapLines.Add(new Point(closestXR.Position, closestXR.RangeMin));
                                selection.SnapLines.Add(new Point(closestXR.Position, closestXR.RangeMax));
                            }
                        } else {
                            if (Math.Abs(dxr) < selection.SnapDistance) {
                                newLocation.X -= dxr;
                                selection.SnapLines.Add(new Point(closestXR.Position, closestXR.RangeMin));
                                selection.SnapLines.Add(new Point(closestXR.Position, closestXR.RangeMax));
                            }
                        }

                        // The same closest-edge choice is made for the top and bottom edges.
                        SnapInfo closestY = selection.ClosestBorderY(newLocation.Y, controls, parentBox);
                        int dy = newLocation.Y - closestY.Position;

                        SnapInfo closestYB = selection.ClosestBorderY(newLocation.Y + selection.Item.Height, controls, parentBox);
                        int dyb = newLocation.Y - closestYB.Position + selection.Item.Height;

                        if (Math.Abs(dy) < Math.Abs(dyb)) {
                            if (Math.Abs(dy) < selection.SnapDistance) {
                                newLocation.Y -= dy;
                                selection.SnapLines.Add(new Point(closestY.RangeMin, closestY.Position - 1));
                                selection.SnapLines.Add(new Point(closestY.RangeMax, closestY.Position - 1));
                            }
                        } else if (dy == dyb) {
                            if (Math.Abs(dy) < selection.SnapDistance) {
                                newLocation.Y -= dy;
                                selection.SnapLines.Add(new Point(closestY.RangeMin, closestY.Position - 1));
                                selection.SnapLines.Add(new Point(closestY.RangeMax, closestY.Position - 1));
                                selection.SnapLines.Add(new Point(closestYB.RangeMin, closestYB.Position));
                                selection.SnapLines.Add(new Point(closestYB.RangeMax, closestYB.Position));
                            }
                        } else {
                            if (Math.Abs(dyb) < selection.SnapDistance) {
                                newLocation.Y -= dyb;
                                selection.SnapLines.Add(new Point(closestYB.RangeMin, closestYB.Position));
                                selection.SnapLines.Add(new Point(closestYB.RangeMax, closestYB.Position));
                            }
                        }
                    }
                    // The primary item is placed first. The group delta is then measured from
                    // where it actually landed after clamping and snapping.
                    CRect oldLocation = new CRect(item.Bounds);
                    item.Bounds = new Rectangle(newLocation, item.Size);

                    Point delta = new Point(-(oldLocation.Left - item.Left),
                        -(oldLocation.Top - item.Top));

                    // If the primary item did not move, the rest of the selection is left as is
                    // and nothing is repainted.
                    if (delta.X == 0 && delta.Y == 0) return;
                    // Each selected item is shifted by the same delta and clamped into the panel
                    // on its own by MoveItem.
                    foreach (TControl ctl in selection.Items)
                        MoveItem(ctl, delta, parentBox);

                    changed = true;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Checks the overlay first, then the symbols from last to first so the top-most painted
        /// one wins. MsgSym entries in the list and disabled symbols are skipped. Returns null when
        /// nothing is hit.
        /// </summary>
        protected TControl HitTest(Point p) {
            if (overlay != null && overlay.Visible && overlay.Enabled && overlay.Bounds.Contains(p))
                return overlay;
            for (int i = controls.Count - 1; i >= 0; i--) {
                if (controls[i] as MsgSym != null)
                    continue;
                if (controls[i].Enabled && controls[i].Bounds.Contains(p))
                    return controls[i];
            }
            return null;
        }
        /// <summary>
        /// Maps a handle to its double-arrow cursor. None and any combination not listed get the
        /// default cursor.
        /// </summary>
        private Cursor GetResizeCursor(ResizeAction action) {
            switch (action) {
                case ResizeAction.Top:
                case ResizeAction.Bottom:
                    return Cursors.SizeNS;
                case ResizeAction.Left:
                case ResizeAction.Right:
                    return Cursors.SizeWE;
                case ResizeAction.TopLeft:
                case ResizeAction.BottomRight:
                    return Cursors.SizeNWSE;
                case ResizeAction.BottomLeft:
                case ResizeAction.TopRight:
                    return Cursors.SizeNESW;
            }
            return Cursors.Default;
        }
        /// <summary>
        /// Shifts the item by vector while keeping its size. Top and left are clamped before bottom
        /// and right, so an item larger than the panel ends up aligned to the bottom or right.
        /// Example: height 300 in a 240-high panel gives y 0, then 240 - 300 = -60.
        /// </summary>
        private static void MoveItem(TControl item, Point vector, CRect parentBox) {
            if (item == null)
                return;
            CRect rc = new CRect(item.Bounds);
            int x = rc.Left + vector.X, y = rc.Top + vector.Y;

            if (y < parentBox.Top)
                y = parentBox.Top;
            if (x < parentBox.Left)
                x = parentBox.Left;
            if (y + rc.Height > parentBox.Bottom)
                y = parentBox.Bottom - rc.Height;
            if (x + rc.Width > parentBox.Right)
                x = parentBox.Right - rc.Width;

            item.Bounds = new Rectangle(x, y, item.Width, item.Height);
        }
        /// <summary>
        /// Copies only the edges named by action from resizeBox. Each copied edge is then pulled
        /// back to respect the item's MinimumSize and its MaximumSize, where 0 means no limit, so
        /// the opposite edge never moves.
        /// </summary>
        private void ResizeItem(TControl item, ResizeAction action, CRect resizeBox) {
            CRect rc = new CRect(item.Bounds);
            if ((action & ResizeAction.Top) == ResizeAction.Top) {
                rc.Top = resizeBox.Top;
                if (rc.Height < item.MinimumSize.Height)
                    rc.Top = rc.Bottom - item.MinimumSize.Height;
                else if (item.MaximumSize.Height != 0 && rc.Height > item.MaximumSize.Height)
                    rc.Top = rc.Bottom - item.MaximumSize.Height;
            } else if ((action & ResizeAction.Bottom) == ResizeAction.Bottom) {
                rc.Bottom = resizeBox.Bottom;
                if (rc.Height < item.MinimumSize.Height)
                    rc.Bottom = rc.Top + item.MinimumSize.Height;
                else if (item.MaximumSize.Height != 0 && rc.Height > item.MaximumSize.Height)
                    rc.Bottom = rc.Top + item.MaximumSize.Height;
            }
            if ((action & ResizeAction.Left) == ResizeAction.Left) {
                rc.Left = resizeBox.Left;
                if (rc.Width < item.MinimumSize.Width)
                    rc.Left = rc.Right - item.MinimumSize.Width;
                else if (item.MaximumSize.Width != 0 && rc.Width > item.MaximumSize.Width)
                    rc.Left = rc.Right - item.MaximumSize.Width;
            } else if ((action & ResizeAction.Right) == ResizeAction.Right) {
                rc.Right = resizeBox.Right;
                if (rc.Width < item.MinimumSize.Width)
                    rc.Right = rc.Left + item.MinimumSize.Width;
                else if (item.MaximumSize.Width != 0 && rc.Width > item.MaximumSize.Width)
                    rc.Right = rc.Left + item.MaximumSize.Width;
            }

            // Forces a square. Edge handles set the other dimension from the dragged one, centered
            // on the box's center. Corner handles use the larger side and keep the opposite corner
            // fixed. Example: a 50 by 80 box resized from the bottom-right becomes 80 by 80 from
            // the same top-left corner.
            if (item.SquareSized) {
                int centerX = rc.Left + rc.Width / 2;
                int centerY = rc.Top + rc.Height / 2;
                int half;
                switch (action) {
                    case ResizeAction.Top:
                        half = rc.Height / 2;
                        rc.Left = centerX - half;
                        rc.Right = centerX + half + rc.Height % 2;
                        break;
                    case ResizeAction.TopRight:
                        half = Math.Max(rc.Height, rc.Width);
                        rc.Right = rc.Left + half;
                        rc.Top = rc.Bottom - half;
                        break;
                    case ResizeAction.Right:
                        half = rc.Width / 2;
                        rc.Top = centerY - half;
                        rc.Bottom = centerY + half + rc.Height % 2;
                        break;
                    case ResizeAction.BottomRight:
                        half = Math.Max(rc.Height, rc.Width);
                        rc.Right = rc.Left + half;
                        rc.Bottom = rc.Top + half;
                        break;
                    case ResizeAction.Bottom:
                        half = rc.Height / 2;
                        rc.Left = centerX - half;
                        rc.Right = centerX + half + rc.Height % 2;
                        break;
                    case ResizeAction.BottomLeft:
                        half = Math.Max(rc.Height, rc.Width);
                        rc.Left = rc.Right - half;
                        rc.Bottom = rc.Top + half;
                        break;
                    case ResizeAction.Left:
                        half = rc.Width / 2;
                        rc.Top = centerY - half;
                        rc.Bottom = centerY + half + rc.Height % 2;
                        break;
                    case ResizeAction.TopLeft:
                        half = Math.Max(rc.Height, rc.Width);
                        rc.Left = rc.Right - half;
                        rc.Top = rc.Bottom - half;
                        break;
                }
            }
            item.Bounds = rc.ToRectangle();
        }

        /// <summary>
        /// Lets another control forward its mouse events here; the event's coordinates are used as
        /// if they were relative to this panel.
        /// </summary>
        public void DoMouseDown(object sender, MouseEventArgs e) {
            OnMouseDown(e);
        }
        public void DoMouseUp(object sender, MouseEventArgs e) {
            OnMouseUp(e);
        }
        public void DoMouseMove(object sender, MouseEventArgs e) {
            OnMouseMove(e);
        }
    }
}
