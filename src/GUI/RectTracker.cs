/*
 * Overlays the selected TControl with a control holding its resize handles. RefreshControl sizes
 * it to the item's bounds grown by handleSize on every side. It shapes the Region to the handle
 * rectangles only. OnPaint and the mouse overrides share one mapping: tracker point = panel point
 * − (Item.X − handleSize, Item.Y − handleSize).
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GalveDex.GUI.Transparent;

namespace GalveDex.GUI {
    public class RectTracker : Control {
        ItemSelection selection = new ItemSelection();
        
        public RectTracker() {
            // Double buffering and all-in-WM_PAINT drawing avoid flicker when the panel content is
            // repainted under the handles.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw
                     | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }
        
        public void SetSelection(ItemSelection sel) {
            selection = sel;
        }
        
        public TControl TrackedControl { get { return selection.Item; } }
        
        public void RefreshControl() {
            // With no item, a zero size hides the tracker.
            if (selection == null || selection.Item == null) {
                Size = new Size(0, 0);
                return;
            }
            
            // The origin is the item's top-left moved out by handleSize. It is taken through
            // screen coordinates because the item's parent and the tracker's parent may differ.
            Point point = Parent.PointToClient(selection.Item.Parent.PointToScreen(
                new Point(selection.Item.Bounds.X - selection.handleSize, selection.Item.Bounds.Y  - selection.handleSize)));
            int height = selection.Item.Bounds.Height + selection.handleSize * 2;
            int width = selection.Item.Bounds.Width + selection.handleSize * 2;
            
            this.SetBounds(point.X, point.Y, width, height);
            
            GraphicsPath path = new GraphicsPath(); 
            Rectangle box;
            
            // An empty path gives an empty Region, so the tracker neither shows nor receives
            // clicks while handles are hidden.
            if (!selection.handlesVisible) {
                Region = new Region(path);
                return;
            }
            
            selection.BuildRectangles();
            foreach (ResizeHandle h in selection.handles) {
                box = h.box;
                // This shifts panel coordinates to tracker coordinates. For example, with Item at
                // (50,30) and handleSize 4, a box at (46,26) lands at (0,0).
                box.X += (selection.handleSize - selection.Item.Bounds.X);
                box.Y += (selection.handleSize - selection.Item.Bounds.Y);
                path.AddRectangle(box);
            }
            
            Region = new Region(path);
            // The tracker is kept above the item so its handles stay on top.
            BringToFront();
        }

        protected override void OnPaint(PaintEventArgs e) {
            if (selection == null || selection.Item == null 
                || selection.handles == null) return;
            
            // The translation uses the same mapping, so everything below can be drawn in panel
            // coordinates.
            e.Graphics.TranslateTransform(-selection.Item.Bounds.X + selection.handleSize, -selection.Item.Bounds.Y + selection.handleSize);

            // Mono keeps child windows rectangular and only clips painting to Region, so the
            // tracker would hide the item under it: the panel beneath is painted over the whole
            // tracker first, as TPanel paints it (where Region shapes the window, it is cut away).
            TPanel panel = selection.Item.Parent;
            if (panel != null) {
                e.Graphics.ResetClip();
                // Save/Restore undoes any transform or clip change left by the controls' Paint
                // calls. This keeps the selection drawing on the tracker's translation.
                GraphicsState state = e.Graphics.Save();
                using (SolidBrush back = new SolidBrush(panel.BackColor))
                    e.Graphics.FillRectangle(back, new Rectangle(Point.Empty, panel.Size));
                foreach (TControl ctl in panel.Controls)
                    ctl.Paint(e.Graphics);
                if (panel.Overlay != null && panel.Overlay.Visible)
                    panel.Overlay.Paint(e.Graphics);
                e.Graphics.Restore(state);
                selection.Draw(e.Graphics);
            }
            selection.DrawHandles(e.Graphics, false);
        }
        
        protected override void OnMouseDown(MouseEventArgs e) {
            // With no item, the event passes on unchanged, and the refresh collapses the tracker.
            if (selection.Item == null) {
                base.OnMouseDown(e);
                RefreshControl(); return;
            }
            
            Point cPoint = selection.Item.Parent.PointToScreen(new Point(0, 0));
            // This maps the tracker point back to panel coordinates. With Item at (50,30) and
            // handleSize 4, a press at (2,2) reports (48,28).
            MouseEventArgs ndown = new MouseEventArgs(e.Button, e.Clicks, selection.Item.Left + (e.X - selection.handleSize), selection.Item.Top + (e.Y - selection.handleSize), e.Delta);            
            base.OnMouseDown(ndown);
        }
        
        protected override void OnMouseUp(MouseEventArgs e) {
            if (selection.Item == null) {
                base.OnMouseUp(e);
                RefreshControl(); return;
            }
            
            Point cPoint = selection.Item.Parent.PointToScreen(new Point(0, 0));
            // The same mapping as in OnMouseDown applies, so listeners see panel coordinates.
            MouseEventArgs nup = new MouseEventArgs(e.Button, e.Clicks, selection.Item.Left + (e.X - selection.handleSize), selection.Item.Top + (e.Y - selection.handleSize), e.Delta);            
            base.OnMouseUp(nup);
        }
        
        protected override void OnMouseMove(MouseEventArgs e) {
            if (selection.Item == null) {
                base.OnMouseMove(e);
                RefreshControl(); return;
            }
            
            Point cPoint = selection.Item.Parent.PointToScreen(new Point(0, 0));
            // Moves are translated the same way, so drag code receives positions in the item's
            // parent coordinates.
            MouseEventArgs nmove = new MouseEventArgs(e.Button, e.Clicks, selection.Item.Left + (e.X - selection.handleSize), selection.Item.Top + (e.Y - selection.handleSize), e.Delta);            
            base.OnMouseMove(nmove);
        }
    }
}
