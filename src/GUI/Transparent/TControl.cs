using System;
using System.Drawing;
using System.Windows.Forms;
using GalveDex.Core;

namespace GalveDex.GUI.Transparent
{
	/// <summary>
	/// Windowless control painted by its parent TPanel. New bounds pass through this control's size
	/// limits first and the parent's edges second.
	/// </summary>
	[Serializable]
	public abstract class TControl
	{
		// the surface this is painted on
		private Rectangle m_rc = new Rectangle(0, 0, 0, 0);
		// name of this TControl
		private string name = "";
		// should this control be painted?
		private bool visible = true;
		// should this control get fire up notifications?
		private bool enabled = true;
		// this control always tries to be square-sized (overwrites Bounds set) - for buttons etc.
		private bool squareSized = false;
		// Min and max size for this control (SetBounds will not excess this)
		private Size minimumSize = Size.Empty, maximumSize = Size.Empty;
		// Events from this control
		[NonSerialized] private MouseEventHandler mouseClick;
		[NonSerialized] private MouseEventHandler mouseDown;
		[NonSerialized] private MouseEventHandler mouseMove;
		[NonSerialized] private MouseEventHandler mouseUp;
		[NonSerialized] private EventHandler mouseEnter;
		[NonSerialized] private EventHandler mouseLeave;
		[NonSerialized] private EventHandler resize;
		[NonSerialized] private EventHandler move;
		[NonSerialized] private EventHandler sizeChanged;
		[NonSerialized] private EventHandler locationChanged;
		[NonSerialized] private EventHandler parentChanged;
		// this controls parent (needed for global invalidation)
		[NonSerialized] private TPanel parent;

		/// <summary>
		/// Explicit add/remove lets the backing delegates carry NonSerialized, so serializing a
		/// control never pulls in its subscribers.
		/// </summary>
		public event MouseEventHandler MouseClick
		{
			add => mouseClick += value;
			remove => mouseClick -= value;
		}
		public event MouseEventHandler MouseDown
		{
			add => mouseDown += value;
			remove => mouseDown -= value;
		}
		public event MouseEventHandler MouseMove
		{
			add => mouseMove += value;
			remove => mouseMove -= value;
		}
		public event MouseEventHandler MouseUp
		{
			add => mouseUp += value;
			remove => mouseUp -= value;
		}
		public event EventHandler MouseEnter
		{
			add => mouseEnter += value;
			remove => mouseEnter -= value;
		}
		public event EventHandler MouseLeave
		{
			add => mouseLeave += value;
			remove => mouseLeave -= value;
		}
		public event EventHandler Resize
		{
			add => resize += value;
			remove => resize -= value;
		}
		public event EventHandler Move
		{
			add => move += value;
			remove => move -= value;
		}
		public event EventHandler SizeChanged
		{
			add => sizeChanged += value;
			remove => sizeChanged -= value;
		}
		public event EventHandler LocationChanged
		{
			add => locationChanged += value;
			remove => locationChanged -= value;
		}
		public event EventHandler ParentChanged
		{
			add => parentChanged += value;
			remove => parentChanged -= value;
		}

		protected TControl() {}

		// when this control gets an OnClick event
		public virtual void OnMouseClick(MouseEventArgs e)
		{
			mouseClick?.Invoke(this, e);
		}
		// when this control gets an OnMouseDown event
		public virtual void OnMouseDown(MouseEventArgs e)
		{
			mouseDown?.Invoke(this, e);
		}
		// when this control gets an OnMouseMove event
		public virtual void OnMouseMove(MouseEventArgs e)
		{
			mouseMove?.Invoke(this, e);
		}
		// when this control gets an OnMouseUp event
		public virtual void OnMouseUp(MouseEventArgs e)
		{
			mouseUp?.Invoke(this, e);
		}
		// when this control gets an OnMouseLeave event
		public virtual void OnMouseLeave(EventArgs e)
		{
			mouseLeave?.Invoke(this, e);
		}
		// when this control gets an OnMouseEnter event
		public virtual void OnMouseEnter(EventArgs e)
		{
			mouseEnter?.Invoke(this, e);
		}
		// called when this control needs to redraw
		protected abstract void OnPaint(Graphics g);
		// called when this control is resized
		protected virtual void OnResize(EventArgs e)
		{
			resize?.Invoke(this, e);
			Invalidate();
		}
		// called when this control is resized
		protected virtual void OnSizeChanged(EventArgs e)
		{
			// Resize fires before SizeChanged, and each size change invalidates the parent once
			// through OnResize.
			OnResize(EventArgs.Empty);
			sizeChanged?.Invoke(this, e);
		}
		// called when this control position changes
		protected virtual void OnMove(EventArgs e)
		{
			move?.Invoke(this, e);
			Invalidate();
		}
		// called when this control position changes
		protected virtual void OnLocationChanged(EventArgs e)
		{
			// Move fires before LocationChanged, and the parent is invalidated through OnMove.
			OnMove(EventArgs.Empty);
			locationChanged?.Invoke(this, e);
		}
		// called when this control ParentChanges
		protected virtual void OnParentChanged(EventArgs e)
		{
			parentChanged?.Invoke(this, e);
		}

		// paints the control
		public void Paint(Graphics g)
		{
			// Hidden controls keep their bounds and events; only painting is skipped.
			if(visible) OnPaint(g);
		}
		// triggers InvalidateNotify on this control - to get painted
		public void Invalidate()
		{
			// Without a parent this does nothing, so changes made before the control is added are
			// not drawn until the parent repaints.
			parent?.Invalidate();
		}
		// triggers RefreshNotify on this control - to repaint
		public void Refresh()
		{
			parent?.Refresh();
		}
		// SetBounds fallback
		public void SetBounds(int x, int y, int width, int height)
		{
			SetBounds(x, y, width, height, BoundsSpecified.All);
		}
		// change the internal rectangle of this control
		public void SetBounds(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// if something doesn't get handed over, use the existing value.
			if((specified & BoundsSpecified.X) == 0)
			{
				// Parts not named in specified keep their current values, so setters like Left can
				// pass zeros for everything else.
				x = m_rc.X;
			}
			if((specified & BoundsSpecified.Y) == 0)
			{
				y = m_rc.Y;
			}
			if((specified & BoundsSpecified.Width) == 0)
			{
				width = m_rc.Width;
			}
			if((specified & BoundsSpecified.Height) == 0)
			{
				height = m_rc.Height;
			}

			// If we are squaresized, then override the provided height/width (one touches the other)
			// We prefer width to height in this case

			// Check our min/max sizes
			if(m_rc.X != x || m_rc.Y != y || m_rc.Width != width || m_rc.Height != height)
			{
				// Size limits are applied before parent clipping, so clipping can still make the
				// control smaller than MinimumSize.
				Rectangle newR = ApplyParentBoundsConstraints(ApplyBoundsConstraints(x, y, width, height, specified));
				UpdateBounds(newR);
				Invalidate();
			}
		}

		/// <summary>
		/// With SquareSized, a specified width wins over height; setting Width to 30 on a 20x20
		/// control gives 30x30.
		/// </summary>
		private Rectangle ApplyBoundsConstraints(int suggestedX, int suggestedY, int proposedWidth, int proposedHeight, BoundsSpecified specified)
		{
			//do this here since we have to use the result of our calculation (applying min/max)
			if(SquareSized == true && proposedWidth != proposedHeight)
			{
				if((specified & BoundsSpecified.Width) == BoundsSpecified.Width)
					proposedHeight = proposedWidth;
				else if((specified & BoundsSpecified.Height) == BoundsSpecified.Height)
					proposedWidth = proposedHeight;
			}

			// Both limits empty means the proposed rectangle passes through unchanged.
			if(maximumSize == Size.Empty && minimumSize == Size.Empty)
			{
				return new Rectangle(suggestedX, suggestedY, proposedWidth, proposedHeight);
			}
			Size minMaxApplied = LayoutUtils.IntersectSizes(new Size(proposedWidth, proposedHeight), LayoutUtils.ConvertZeroToUnbounded(maximumSize));
			minMaxApplied = LayoutUtils.UnionSizes(minMaxApplied, minimumSize);

			// no adjustment, return
			if(minMaxApplied.Width == proposedWidth && minMaxApplied.Height == proposedHeight)
			{
				return new Rectangle(suggestedX, suggestedY, proposedWidth, proposedHeight);
			}

			// adjust x, if necessary
			else if(minMaxApplied.Width == proposedWidth)
			{
				// When only the height was clamped, a new Y is taken from the old bottom edge, so
				// the bottom stays put: top 100, height 50, clamped to 40 gives Y 110.
				if((specified & BoundsSpecified.Y) == BoundsSpecified.Y)
					suggestedY = m_rc.Top + m_rc.Height - minMaxApplied.Height;
				return new Rectangle(suggestedX, suggestedY, proposedWidth, minMaxApplied.Height);
			}

			// adjust y, if necessary
			else if(minMaxApplied.Height == proposedHeight)
			{
				// Same rule for width: the old right edge stays fixed and the suggested X is
				// dropped.
				if((specified & BoundsSpecified.X) == BoundsSpecified.X)
					suggestedX = m_rc.Left + m_rc.Width - minMaxApplied.Width;
				return new Rectangle(suggestedX, suggestedY, minMaxApplied.Width, proposedHeight);
			}

			// adjust for both, use our own min/max size values.
			else
			{
				if((specified & BoundsSpecified.X) == BoundsSpecified.X)
					suggestedX = m_rc.Left + m_rc.Width - minMaxApplied.Width;
				if((specified & BoundsSpecified.Y) == BoundsSpecified.Y)
					suggestedY = m_rc.Top + m_rc.Height - minMaxApplied.Height;
				return new Rectangle(suggestedX, suggestedY, minMaxApplied.Width, minMaxApplied.Height);
			}
		}

		private Rectangle ApplyParentBoundsConstraints(Rectangle newR)
		{
			if(Parent != null)
			{
				int pw = Parent.Width;
				int ph = Parent.Height;
				if(SquareSized == true)
				{
					// Square controls are moved inside the parent, clipped to it, then cut to the
					// shorter side. Example: 90x90 at 0,0 in a 100x80 parent becomes 90x80, then
					// 80x80.
					if(newR.X < 0)
						newR.X = 0;
					else if(newR.X > pw - newR.Width)
						newR.X = pw - newR.Width;

					if(newR.Y < 0)
						newR.Y = 0;
					else if(newR.Y > ph - newR.Height)
						newR.Y = ph - newR.Height;

					newR.Intersect(new Rectangle(0, 0, pw, ph));
					// make it square-sized
					if(newR.Width > newR.Height) newR.Width = newR.Height;
					else if(newR.Height > newR.Width) newR.Height = newR.Width;
				}
				// shrink size and move coordinates if needed
				if(newR.X < 0) newR.X = 0;
				else if(newR.X > pw - newR.Width) newR.X = Math.Max(0, pw - newR.Width);
				if(newR.Y < 0) newR.Y = 0;
				else if(newR.Y > ph - newR.Height) newR.Y = Math.Max(0, ph - newR.Height);
				// don't exceed parents boundaries
				if(newR.X + newR.Width > pw) newR.Width = pw - newR.X;
				if(newR.Y + newR.Height > ph) newR.Height = ph - newR.Y;
			}
			return newR;
		}
		// updating values to newR
		public void UpdateBounds(Rectangle newR)
		{
			// Both flags must be read before m_rc is overwritten. Size events fire before location
			// events.
			bool locationChanging = !(m_rc.X == newR.X && m_rc.Y == newR.Y);
			bool sizeChanging = !(m_rc.Width == newR.Width && m_rc.Height == newR.Height);

			m_rc = newR; //update values

			if (sizeChanging) OnSizeChanged(EventArgs.Empty);
			if (locationChanging) OnLocationChanged(EventArgs.Empty);
		}
		// for debugging
		public override string ToString()
		{
			return name;
		}
		// returns the Bounds of this control
		[SRCategory("Category_Layout")]
		public Rectangle Bounds
		{
			get => m_rc;
			set => SetBounds(value.X, value.Y, value.Width, value.Height, BoundsSpecified.All);
		}
		// sets or returns the left edge of this control
		[SRCategory("Category_Layout")]
		public int Left
		{
			get => m_rc.X;
			// Only X is marked as specified, so the zero width and height are ignored.
			set => SetBounds(value, 0, 0, 0, BoundsSpecified.X);
		}
		// sets or returns the top edge of this control
		[SRCategory("Category_Layout")]
		public int Top
		{
			get => m_rc.Y;
			set => SetBounds(0, value, 0, 0, BoundsSpecified.Y);
		}
		// returns the right edge of this control
		[SRCategory("Category_Layout")]
		public int Right => m_rc.X + m_rc.Width;
		// returns the bottom edge of this control
		[SRCategory("Category_Layout")]
		public int Bottom => m_rc.Y + m_rc.Height;
		// sets or returns the width of this control
		[SRCategory("Category_Layout")]
		public int Width
		{
			get => m_rc.Width;
			set => SetBounds(0, 0, value, 0, BoundsSpecified.Width);
		}
		// sets or returns the height of this control
		[SRCategory("Category_Layout")]
		public int Height
		{
			get => m_rc.Height;
			set => SetBounds(0, 0, 0, value, BoundsSpecified.Height);
		}
		// sets or returns the location of this control
		[SRDisplayName("Property_Location")]
		[SRCategory("Category_Layout")]
		public Point Location
		{
			get => m_rc.Location;
			set => SetBounds(value.X, value.Y, 0, 0, BoundsSpecified.Location);
		}
		// sets or returns the size of this control
		[SRDisplayName("Property_Size")]
		[SRCategory("Category_Layout")]
		public Size Size
		{
			get => m_rc.Size;
			set => SetBounds(0, 0, value.Width, value.Height, BoundsSpecified.Size);
		}
		// minimum and maximum size of this control
		public System.Drawing.Size MinimumSize
		{
			get => minimumSize;
			set
			{
				if(value != minimumSize)
				{
					minimumSize = value;
					// A larger minimum grows the current size right away. A smaller one leaves the
					// size as it is.
					SetBounds(0, 0, Math.Max(m_rc.Width, value.Width), Math.Max(m_rc.Height, value.Height), BoundsSpecified.Size);
				}
			}
		}
		public System.Drawing.Size MaximumSize
		{
			get => maximumSize;
			set
			{
				if (value != maximumSize)
				{
					maximumSize = value;
					SetBounds(0, 0, value.Width > 0 ? Math.Min(m_rc.Width, value.Width) : m_rc.Width, value.Height > 0 ? Math.Min(m_rc.Height, value.Height) : m_rc.Height, BoundsSpecified.Size);
				}
			}
		}
		// sets or returns wether this TControl is able to get any get any notifications
		public bool Enabled
		{
			get => enabled;
			set => enabled = value;
		}
		// sets or returns wether this TControl is visible or not
		public bool Visible
		{
			get => visible;
			set => visible = value;
		}
		// sets or returns the parent of this control
		public TPanel Parent
		{
			get => parent;
			set
			{
				parent = value;
				// Fires on every assignment, even if the same parent is set again.
				OnParentChanged(EventArgs.Empty);
			}
		}
		// sets or returns the name of this control
		public virtual string Name
		{
			get => name;
			set => name = value;
		}
		// if this control is created -> if it has a parent which it has if it is added to any parents children list
		public bool Created => parent != null;

		// this control always tries to be square-sized
		public bool SquareSized
		{
			get => squareSized;
			set => squareSized = value;
		}

		//Invokes the delegate
		public object Invoke(Delegate method)
		{
			return Invoke(method, null);
		}

		//Invokes the specified delegate with the specified list of arguments.
		public object Invoke(Delegate method, object[] args)
		{
			// DynamicInvoke runs on the calling thread with no marshaling. Exceptions from the
			// delegate arrive wrapped in TargetInvocationException.
			return method.DynamicInvoke(args);
		}
    }
}
