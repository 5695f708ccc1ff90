/*
 * Tracks which controls are selected, keeping one primary control apart from the rest, and
 * supplies the geometry and painting that go with a selection. Add and Remove keep the primary in
 * Item and the others in Items, promoting a control from Items when the primary changes.
 * BuildRectangles places resize handles around Item from the VisibleHandles flags,
 * InterceptResizeHandles hit-tests a point against them, and ClosestBorderX and ClosestBorderY
 * find the nearest parent or unselected control edge for snapping. Draw and DrawHandles paint the
 * SnapLines, the selection frames and the handles.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using GalveDex.GUI.Transparent;
using GalveDex.Core;

#endregion

namespace GalveDex.GUI
{
  #region SelectionInfo

  /// <summary>
  /// A square hit box of the given size at (x, y), tied to the resize it starts.
  /// </summary>
  public struct ResizeHandle
  {
    public ResizeAction direction;
    public Rectangle box;
    public ResizeHandle(int x, int y, int size, ResizeAction dir)
    {
      box = new Rectangle(x, y, size, size);
      direction = dir;
    }
  }

  /// <summary>
  /// Position is the snapped edge coordinate; RangeMin and RangeMax span, along the other axis, the
  /// controls sharing that edge and the primary item.
  /// </summary>
  public struct SnapInfo
  {
    public int Position;
    public int RangeMin;
    public int RangeMax;

    public SnapInfo(int position, int rangeMin, int rangeMax)
    {
      Position = position;
      RangeMin = rangeMin;
      RangeMax = rangeMax;
    }
  }

  #endregion

  public class ItemSelection
  {
    #region Variable Declaration

    /// <summary>
    /// Holds the selected controls other than Item; Add, Remove and SetItem keep Item out of this
    /// list.
    /// </summary>
    private List<TControl> items = new List<TControl>();


    /// <summary>
    /// Inset alignment keeps the 2-pixel frames inside each control's bounds.
    /// </summary>
    private readonly Pen mainSelectionPen = new Pen(Color.DeepSkyBlue, 2) { Alignment = PenAlignment.Inset };
    private readonly Pen selectionPen = new Pen(SystemColors.Highlight, 2) { Alignment = PenAlignment.Inset };

    // Resize Handles
    public ResizeDirections VisibleHandles = ResizeDirections.None;
    /// <summary>
    /// Corner handles sit fully outside the item bounds; edge handles are centred on their side
    /// using half this size.
    /// </summary>
    public readonly int handleSize = 6;
    public readonly Brush handleBrush = new SolidBrush(Color.White);
    public readonly Pen handlePen = new Pen(Color.Gray) { Alignment = PenAlignment.Inset };
    public bool handlesVisible = true;

    // Snap Lines
    public readonly int SnapDistance = 5;
    private readonly Pen snapLinePen = new Pen(Color.FromArgb(240, 80, 20));
    /// <summary>
    /// Read as consecutive point pairs, one line per pair, so Draw expects an even count.
    /// </summary>
    public List<Point> SnapLines = new List<Point>();

    #endregion Variable Declaration

    #region Properties

    /// <summary>
    /// The primary selected control; null when nothing is selected.
    /// </summary>
    public TControl Item
    {
      get;
      private set;
    }

    public List<TControl> Items
    {
      get { return items; }
    }

    #endregion

    #region Private Functions

    private int SelIndexOf(TControl itm)
    {
      for (int j = 0; j < items.Count; ++j)
      {
        if (items[j] == itm) return j;
      }
      return -1;
    }
    private void SelRemove(TControl itm)
    {
      for (int j = 0; j < items.Count; ++j)
      {
        if (items[j] == itm)
        {
          items.RemoveAt(j);
          return;
        }
      }
    }

    #endregion

    #region Public Functions

    /// <summary>
    /// Makes item the primary. A control already in Items swaps places with the current primary,
    /// which moves to the end of Items; a new control pushes the current primary, if any, into
    /// Items. Null or the current primary is ignored.
    /// </summary>
    public void Add(TControl item)
    {
      if (item == null || item == Item) return;

      int idx = SelIndexOf(item);
      if (idx != -1)
      {
        Items.Add(Item);
        // Items[idx] still finds the promoted control because the Add above appended after idx.
        Item = Items[idx];
        Items.RemoveAt(idx);
      }
      else
      {
        if (Item != null) Items.Add(Item);
        Item = item;
      }
    }

    /// <summary>
    /// Removing the primary promotes the last control in Items, or clears the selection when Items
    /// is empty; any other control is dropped from Items, and controls not selected are ignored.
    /// </summary>
    public void Remove(TControl item)
    {
      if (item == Item)
      {
        if (Items.Count == 0) ClearAll();
        else
        {
          int idx = Items.Count - 1;
          Item = Items[idx];
          Items.RemoveAt(idx);
        }
      }
      else
      SelRemove(item);
    }

    public bool Contains(TControl item)
    {
      if (item == Item) return true;
      for (int i = 0; i < items.Count; ++i) if (items[i] == item) return true;
      return false;
    }

    public void SetItem(TControl item)
    {
      Items.Clear();
      Item = item;
    }

    public void ClearAll()
    {
      Items.Clear();
      Item = null;
    }

    /// <summary>
    /// Union of the bounds of Item and every control in Items; Item must not be null.
    /// </summary>
    public CRect GetBoundingBox()
    {
      CRect box = new CRect(Item.Bounds);
      foreach (TControl i in Items)
      {
        CRect v = new CRect(i.Bounds);
        if (v.Left < box.Left) box.Left = v.Left;
        if (v.Top < box.Top) box.Top = v.Top;
        if (box.Right < v.Right) box.Right = v.Right;
        if (box.Bottom < v.Bottom) box.Bottom = v.Bottom;
      }
      return box;
    }
    #endregion

    #region Resize Handles

    public ResizeHandle[] handles
    {
      get;
      private set;
    }

    /// <summary>
    /// Returns the direction of the first handle, in BuildRectangles' order, whose box contains p,
    /// so earlier handles win where boxes overlap. Handles exist only after BuildRectangles has
    /// run; without them or an item the result is None.
    /// </summary>
    public ResizeAction InterceptResizeHandles(Point p)
    {
      if (Item == null || handles == null)
        return ResizeAction.None;

      foreach (ResizeHandle rh in handles)
      {
        if (rh.box.Contains(p)) return rh.direction;
      }

      return ResizeAction.None;
    }

    /// <summary>
    /// Handles are placed just outside Item's bounds: for bounds (10, 20, 100, 40) and size 6, the
    /// Top box is (57, 14, 6, 6) and the Right box is (110, 37, 6, 6). Corner handles appear only
    /// when both of their sides are in VisibleHandles; handles becomes null without an item or
    /// flags.
    /// </summary>
    public void BuildRectangles()
    {
      if (Item == null || VisibleHandles == ResizeDirections.None)
      {
        handles = null;
        return;
      }

      Point p =
        new Point(Item.Bounds.Left + Item.Bounds.Width / 2,
                  Item.Bounds.Top + Item.Bounds.Height / 2);
      int d = handleSize / 2;

      List<ResizeHandle> lst = new List<ResizeHandle>(8);
      if ((VisibleHandles & ResizeDirections.Top) == ResizeDirections.Top)
      {
        lst.Add(new ResizeHandle(p.X - d, Item.Bounds.Top - handleSize, handleSize, ResizeAction.Top));
        if ((VisibleHandles & ResizeDirections.Left) == ResizeDirections.Left)
          lst.Add(new ResizeHandle(Item.Bounds.Left - handleSize, Item.Bounds.Top - handleSize, handleSize, ResizeAction.TopLeft));
        if ((VisibleHandles & ResizeDirections.Right) == ResizeDirections.Right)
          lst.Add(new ResizeHandle(Item.Bounds.Right, Item.Bounds.Top - handleSize, handleSize, ResizeAction.TopRight));
      }
      if ((VisibleHandles & ResizeDirections.Bottom) == ResizeDirections.Bottom)
      {
        lst.Add(new ResizeHandle(p.X - d, Item.Bounds.Bottom, handleSize, ResizeAction.Bottom));
        if ((VisibleHandles & ResizeDirections.Left) == ResizeDirections.Left)
          lst.Add(new ResizeHandle(Item.Bounds.Left - handleSize, Item.Bounds.Bottom, handleSize, ResizeAction.BottomLeft));
        if ((VisibleHandles & ResizeDirections.Right) == ResizeDirections.Right)
          lst.Add(new ResizeHandle(Item.Bounds.Right, Item.Bounds.Bottom, handleSize, ResizeAction.BottomRight));
      }
      if ((VisibleHandles & ResizeDirections.Left) == ResizeDirections.Left)
        lst.Add(new ResizeHandle(Item.Bounds.Left - handleSize, p.Y - d, handleSize, ResizeAction.Left));
      if ((VisibleHandles & ResizeDirections.Right) == ResizeDirections.Right)
        lst.Add(new ResizeHandle(Item.Bounds.Right, p.Y - d, handleSize, ResizeAction.Right));

      handles = lst.ToArray();
    }

    #endregion

    #region Compute Snap
    /// <summary>
    /// Finds the vertical edge nearest x among the parent's left and right sides and the left and
    /// right edges of each unselected control. A strictly closer edge replaces the current one and
    /// resets the span to that control's top and bottom; an edge at the same coordinate widens the
    /// span, so ties keep the earlier edge. The span is finally widened to include Item; without an
    /// Item or a control list, x returns with a zero span.
    /// </summary>
    public SnapInfo ClosestBorderX(int x, TControl[] items, CRect parentBox)
    {
      if (Item == null || items == null)
        return new SnapInfo(x, 0, 0);

      int clBorder = Math.Abs(parentBox.Left - x) < Math.Abs(parentBox.Right - x) ? parentBox.Left : parentBox.Right;
      int min = parentBox.Top; int max = parentBox.Bottom;

      foreach (TControl i in items)
      {
        // Selected controls are skipped so the selection never snaps to itself.
        if (Contains(i)) continue;

        // Left Border
        if (Math.Abs(i.Bounds.Left - x) < Math.Abs(clBorder - x))
        {
          clBorder = i.Bounds.Left; min = i.Bounds.Top; max = i.Bounds.Bottom;
        }
        else if (i.Bounds.Left == clBorder)
        {
          // With x 103 in a parent 0..300, a left edge at 100 spanning 10..50 wins, and another
          // control's right edge also at 100 spanning 60..90 widens the span to 10..90.
          if (min > i.Bounds.Top) min = i.Bounds.Top;
          if (max < i.Bounds.Bottom) max = i.Bounds.Bottom;
        }
        // Right Border
        if (Math.Abs(i.Bounds.Right - x) < Math.Abs(clBorder - x))
        {
          clBorder = i.Bounds.Right; min = i.Bounds.Top; max = i.Bounds.Bottom;
        }
        else if (i.Bounds.Right == clBorder)
        {
          if (min > i.Bounds.Top) min = i.Bounds.Top;
          if (max < i.Bounds.Bottom) max = i.Bounds.Bottom;
        }
      }

      if (min > Item.Bounds.Top) min = Item.Bounds.Top;
      if (max < Item.Bounds.Bottom) max = Item.Bounds.Bottom;

      return new SnapInfo(clBorder, min, max);
    }

    /// <summary>
    /// Same search as ClosestBorderX along the other axis: top and bottom edges are compared
    /// against y, and spans come from left and right.
    /// </summary>
    public SnapInfo ClosestBorderY(int y, TControl[] items, CRect parentBox)
    {
      if (Item == null || items == null)
        return new SnapInfo(y, 0, 0);

      int clBorder = Math.Abs(parentBox.Top - y) < Math.Abs(parentBox.Bottom - y) ? parentBox.Top : parentBox.Bottom;
      int min = parentBox.Left; int max = parentBox.Right;

      foreach (TControl i in items)
      {
        if (Contains(i)) continue;

        // Top Border
        if (Math.Abs(i.Bounds.Top - y) < Math.Abs(clBorder - y))
        {
          clBorder = i.Bounds.Top; min = i.Bounds.Left; max = i.Bounds.Right;
        }
        else if (i.Bounds.Top == clBorder)
        {
          if (min > i.Bounds.Left) min = i.Bounds.Left;
          if (max < i.Bounds.Right) max = i.Bounds.Right;
        }
        // Bottom Border
        if (Math.Abs(i.Bounds.Bottom - y) < Math.Abs(clBorder - y))
        {
          clBorder = i.Bounds.Bottom; min = i.Bounds.Left; max = i.Bounds.Right;
        }
        else if (i.Bounds.Bottom == clBorder)
        {
          if (min > i.Bounds.Left) min = i.Bounds.Left;
          if (max < i.Bounds.Right) max = i.Bounds.Right;
        }
      }

      if (min > Item.Bounds.Left) min = Item.Bounds.Left;
      if (max < Item.Bounds.Right) max = Item.Bounds.Right;

      return new SnapInfo(clBorder, min, max);
    }
    #endregion

    /// <summary>
    /// Nothing is drawn without a primary item. Snap lines go first so the frames paint over them;
    /// the primary uses the DeepSkyBlue pen and each other selected control the highlight pen.
    /// </summary>
    public void Draw(Graphics g)
    {
      if (Item == null) return;

      // Draw Snap Lines
      int rounds = SnapLines.Count;
      for (int i = 0; i < rounds; i += 2)
        g.DrawLine(snapLinePen, SnapLines[i], SnapLines[i + 1]);

      g.DrawRectangle(mainSelectionPen, Item.Bounds);

      // Mulitselection
      foreach (TControl item in Items)
        g.DrawRectangle(selectionPen, item.Bounds);
    }

    /// <summary>
    /// Passing build as true rebuilds the handle boxes from the current Item bounds before
    /// painting; otherwise the boxes from the last BuildRectangles are reused.
    /// </summary>
    public void DrawHandles(Graphics g, bool build)
    {
      if (build) BuildRectangles();
      if (handles == null) return;

      foreach (ResizeHandle item in handles)
      {
        g.FillRectangle(handleBrush, item.box);
        // The outline rectangle is one pixel smaller than the box because DrawRectangle covers
        // width+1 by height+1 pixels, so the outline stays within the filled box.
        g.DrawRectangle(handlePen, new Rectangle(item.box.X, item.box.Y, item.box.Width - 1, item.box.Height - 1));
      }
    }
  }
}
