using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using GalveDex.Core;
using GalveDex.Core.Converters;
using GalveDex.Core.Enums;
using GalveDex.GUI.Drawing;

namespace GalveDex.GUI.Editors.DataSymEditor
{
	/// <summary>
	/// This control paints a gradient background, a lit or exists overlay, the resource image named
	/// after SymbolType, and the enum description text. Clicking only ever lights it. Turning it
	/// off is left to code that sets IsLit.
	/// </summary>
	[DefaultEvent("Click")]
	class DSTypeButton : Control
	{
		
		private ColorGradient backColor = new ColorGradient(Color.FromArgb(75, 75, 79), Color.FromArgb(50, 51, 52));
		private ColorGradient existsColor = new ColorGradient(Color.FromArgb(125, 125, 129), Color.FromArgb(100, 100, 104));
		private ColorGradient litColor = new ColorGradient(Color.FromArgb(200, 0, 0), Color.DarkRed);
		private bool isMouseInside = false;
		private bool buttonHover = false;
		private bool isLit = false;
		private bool exists = false;
		private DataSymType symType = DataSymType.SYM_NB_LABEL;
		/// <summary>
		/// This is the fraction of the drawable width kept for text before the image may start. At
		/// 0.5 the image never starts before the middle.
		/// </summary>
		private float textImage = 0.5f;
		
		public DSTypeButton() : base()
		{
			// Full user painting with double buffering keeps custom drawing flicker-free.
			// ResizeRedraw is needed because the image and text layout depend on size.
			SetStyle(ControlStyles.AllPaintingInWmPaint
					| ControlStyles.OptimizedDoubleBuffer
					| ControlStyles.ResizeRedraw
					| ControlStyles.UserPaint
					| ControlStyles.SupportsTransparentBackColor, true);
			base.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			base.ForeColor = Color.White;
		}
		#region Public Properties
		/// <summary>
		/// Sets the Foreground color in the DSTypeButton.
		/// </summary>
		[DefaultValue(typeof(Color), "White")]
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}
		
		/// <summary>
		/// Gets or Sets the Background Color Gradient of the DSTypeButton.
		/// </summary>
		[SRCategory("DSTypeButton_Appearance")]
		[DefaultValue(typeof(ColorGradient), "90,90,94 | 50,51,52")]
		[SRDescription("Description_BackgroundColor")]
		public virtual ColorGradient BackColorGradient
		{
			get { return this.backColor; }
			set
			{
				this.backColor = value;
				// Before a handle exists, the first paint will use the new value anyway.
				if (this.IsHandleCreated)
					this.Invalidate();
			}
		}
		
		/// <summary>
		/// Gets or Sets the Lit Color Gradient of the DSTypeButton.
		/// </summary>
		[SRDescription("DSTypeButton_LitColorGradient")]
		[DefaultValue(typeof(ColorGradient), "200,0,0 | DarkRed")]
		[SRCategory("DSTypeButton_Appearance")]
		public ColorGradient LitColor
		{
			get { return this.litColor; }
			set
			{
				this.litColor = value;
				if (this.IsHandleCreated)
					this.Invalidate();
			}
		}
		
		/// <summary>
		/// Get or Sets the <see cref="DataSymType"/> linked with This
		/// <see cref="DSTypeButton"/>.
		/// </summary>
		[SRCategory("DSTypeButton_Appearance")]
		[DefaultValue(typeof(DataSymType), "SYM_NB_LABEL")]
		[SRDescription("DSTypeButton_DataSymbolType")]
		public DataSymType SymbolType
		{
			get { return this.symType; }
			set
			{
				this.symType = value;
				if (this.IsHandleCreated)
					this.Invalidate();
			}
		}
		
		/// <summary>
		/// Gets or Sets if the <see cref="DSTypeButton"/> is Lit.
		/// </summary>
		[DefaultValue(false)]
		[Browsable(false)]
		public bool IsLit
		{
			get { return this.isLit; }
			set
			{
				// The comparison skips a repaint when the value does not change.
				if (this.isLit != value)
				{
					this.isLit = value;
					if (this.IsHandleCreated)
						this.Invalidate();
				}
			}
		}
		
		/// <summary>
		/// Gets or Sets if the <see cref="DSTypeButton"/> represents a definition.
		/// </summary>
		[DefaultValue(false)]
		[Browsable(false)]
		public bool Exists
		{
			get { return this.exists; }
			set
			{
				if (this.exists != value)
				{
					this.exists = value;
					if (this.IsHandleCreated)
						this.Invalidate();
				}
			}
		}
		
		/// <summary>
		/// Gets or Sets the Font of the <see cref="DSTypeButton"/>.
		/// </summary>
		[DefaultValue(typeof(Font), "Microsoft Sans Serif, 6.5pt, style=Regular")]
		public override Font Font
		{
			get { return base.Font; }
			set
			{
				base.Font = value;
				if (this.IsHandleCreated)
				{
					this.Invalidate();
				}
			}
		}
		#endregion
		
		#region Hidden Properties
		/// <summary>
		/// Gets or Sets the BackColor, hidded.
		/// </summary>
		[BrowsableAttribute(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}
		
		/// <summary>
		/// Gets or Sets the Text, hidded.
		/// </summary>
		[BrowsableAttribute(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}
		#endregion
		
		#region Overridded Methods
		/// <summary>
		/// Overriding the Paint Background Event, invokes the Parent BackColor drawing
		/// rectangle.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Clearing with the parent's colour lets the area outside the rounded shape blend with
			// the parent. Without a parent nothing is cleared.
			if (this.Parent != null)
				e.Graphics.Clear(this.Parent.BackColor);
		}
		
		/// <summary>
		/// Paint Event of the <see cref="DataSymType"/>.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Any exception stops the rest of the paint without being reported. For example, a
			// symbol type with no image resource gives a null image, and painting stops before the
			// text.
			try
			{
				// Drawing Rectangle
				Rectangle controlRect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
				// This is the width minus 3 px of border. A 120 px control gives 117.
				float drawAvailability = this.Width - 3;
				
				// Antialias Paint
				System.Drawing.Drawing2D.SmoothingMode oldSmoothingMode = e.Graphics.SmoothingMode;
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				
				// Background Color
				using(LinearGradientBrush lgb = new LinearGradientBrush(controlRect, backColor.StartColor, backColor.EndColor, LinearGradientMode.Vertical))
				{
					using(GraphicsPath path = DrawingFunctions.CreateRoundBezierRectangle(controlRect, 4))
						e.Graphics.FillPath(lgb, path);
				}
				
				
				// Lit Color
				if (isLit)
				{
					using(LinearGradientBrush lgb = new LinearGradientBrush(controlRect, litColor.StartColor, litColor.EndColor, LinearGradientMode.Vertical))
					{
						ColorBlend cb = new ColorBlend(3);
						cb.Colors = new Color[]{ litColor.StartColor, litColor.EndColor, Color.FromArgb(150, litColor.EndColor) };
						cb.Positions = new float[]{ 0f, 0.6f, 1f };
						lgb.InterpolationColors = cb;
						
						using(GraphicsPath path = DrawingFunctions.CreateRoundBezierRectangle(controlRect, 4))
							e.Graphics.FillPath(lgb, path);
					}
				}
				else if (exists) // Exists Color
				{
					using(LinearGradientBrush lgb = new LinearGradientBrush(controlRect, existsColor.StartColor, existsColor.EndColor, LinearGradientMode.Vertical))
					{
						ColorBlend cb = new ColorBlend(3);
						cb.Colors = new Color[]{ existsColor.StartColor, existsColor.EndColor, Color.FromArgb(150, existsColor.EndColor) };
						cb.Positions = new float[]{ 0f, 0.6f, 1f };
						lgb.InterpolationColors = cb;
						
						using(GraphicsPath path = DrawingFunctions.CreateRoundBezierRectangle(controlRect, 4))
							e.Graphics.FillPath(lgb, path);
					}
				}
				
				string text = GetButtonText();
				Image img = GetButtonImage();
				
				// New Image
				SizeF newImageSize = img.Size;
				// The aspect ratio is kept so either fit below can recompute the other side.
				float newImageRatio = newImageSize.Width / newImageSize.Height;
				
				// Locations
				float imageLeftLocation = drawAvailability - newImageSize.Width;
				float imageTopLocation = controlRect.Height - newImageSize.Height;
				
				// TextImage
				int textImageWidth = (int)(drawAvailability * this.textImage);
				
				// If the image would start inside the text share, it is narrowed to the rest minus
				// 4 px and placed 2 px after the text share. Example: 117 available gives a text
				// share of 58, so an 80 px image starting at 37 becomes 117 - 58 - 4 = 55 wide at
				// 60.
				if (imageLeftLocation < textImageWidth)
				{
					newImageSize.Width = drawAvailability - textImageWidth - 4;
					newImageSize.Height = newImageSize.Width / newImageRatio;
					imageTopLocation = controlRect.Height - newImageSize.Height;
					imageLeftLocation = textImageWidth + 2;
				}
				
				
				
				// Image Height
				if (imageTopLocation < 4)
				{
					newImageSize.Height = controlRect.Height - 4;
					newImageSize.Width = newImageSize.Height * newImageRatio;
					imageLeftLocation = drawAvailability - newImageSize.Width;
					imageTopLocation = 4;
				}
				
				
				
				// Unable to Paint
				if (imageLeftLocation >= 0 &&
				    imageTopLocation >= 0 &&
				    newImageSize.Height >= 0 &&
				    newImageSize.Width >= 0)
				{
					// Location
					int imageIntLeft = (int)(1 + imageLeftLocation - 2);
					// The cast binds before the division, so this halves the leftover space to
					// centre vertically. Example: 9 px left over gives a top of 4.
					int imageIntTop = (int)imageTopLocation / 2;
					int imageIntWidth = (int)newImageSize.Width;
					int imageIntHeight = (int)newImageSize.Height;
					
					// Drawing
					e.Graphics.DrawImage(img, imageIntLeft, imageIntTop, imageIntWidth, imageIntHeight);
					
					// Exists Overlay
					if ((exists) && (!isLit))
						e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(25, 255, 255, 255)),
					                         imageIntLeft, imageIntTop,
					                         imageIntWidth, imageIntHeight);
				}

				// Text Drawing
				TextFormatFlags flags =
					TextFormatFlags.EndEllipsis
					| TextFormatFlags.HorizontalCenter
					| TextFormatFlags.NoClipping
					| TextFormatFlags.VerticalCenter
					| TextFormatFlags.WordBreak
					| TextFormatFlags.NoPadding;
				
				// The text box ends 7 px before the image's left edge, which is computed even when
				// the image itself was skipped.
				TextRenderer.DrawText(
					e.Graphics, text, this.Font,
					new Rectangle(4, 2, (int)imageLeftLocation - 2 - 5, controlRect.Height - 5),
					this.ForeColor, flags);
				
				// Draws HOVER
				if (buttonHover)
				{
					// The hover ring is inset by 1 px with a 5 px semi-transparent pen, so it
					// stays inside the control.
					using(GraphicsPath gp = DrawingFunctions.CreateRoundBezierRectangle(new Rectangle(controlRect.X + 1, controlRect.Y + 1, controlRect.Width - 2, controlRect.Height - 2), 6))
						e.Graphics.DrawPath(new Pen(Color.FromArgb(150, Color.White), 5F), gp);
				}

				// Draws DISABLED
				if (!this.Enabled)
				{
					// A strong white wash covers everything painted so far to show the disabled
					// state.
					using(SolidBrush sb = new SolidBrush(Color.FromArgb(190, Color.White)))
					{
						using(GraphicsPath path = DrawingFunctions.CreateRoundBezierRectangle(controlRect, 4))
							e.Graphics.FillPath(sb, path);
					}
				}
				
				// Restores the SmoothingMode
				e.Graphics.SmoothingMode = oldSmoothingMode;
			}
			catch{}
		}
		#endregion
		
		#region Private Methods
		
		/// <summary>
		/// Gets the button image from the Resources.
		/// </summary>
		/// <returns>An <see cref="Image"/> of the current Enabled <see cref="DataSymType"/>.</returns>
		Image GetButtonImage()
		{
			return TypeImages.ResourceManager.GetObject(symType.ToString()) as Image;
		}
		
		/// <summary>
		/// Gets the button text.
		/// </summary>
		/// <returns>The best text that represents the current Enabled <see cref="DataSymType"/>.
		/// It will return the <see cref="EnumDescConverter"/> description.
		/// It can also return the error <see cref="string"/>, but there must be something wrong.</returns>
		string GetButtonText()
		{
			return EnumDescConverter.GetEnumDescription(this.symType);
		}
		#endregion
		
		#region Events
		/// <summary>
		/// On Mouse Enter implementation.
		/// Sets the MouseEnter boolean to true;
		/// </summary>
		protected override void OnMouseEnter(EventArgs e)
		{
			isMouseInside = true;
			base.OnMouseEnter(e);
		}
		
		/// <summary>
		/// On Mouse Leave, sets the MouseEnter boolean to false, and also the MouseHover.
		/// This is to avoid LXHover to stay while you leave the control.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			isMouseInside = false;
			buttonHover = false;
			this.Invalidate();
			base.OnMouseLeave(e);
		}
		
		/// <summary>
		/// On Mouse Move, if the MouseIsInside, evaluates if the X coordinated belongs to the
		/// drawing area and sets the LXHover.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Hover only tracks while the mouse is inside. With Width 100, e.X from 1 to 98 counts
			// as hover.
			if (isMouseInside)
			{
				float controlWidth = this.Width - 3;
				float mouseX = e.X - 1;
				
				if (mouseX < 0)
				{
					buttonHover = false;
				}
				else if (mouseX > controlWidth)
				{
					buttonHover = false;
				}
				else
				{
					buttonHover = true;
				}
				
				this.Invalidate();
			}
			
			base.OnMouseMove(e);
		}
		
		/// <summary>
		/// OnClick, sets the current state of 'isLit' and invokes a control refresh if the 'isLit' changes.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			// base.OnClick raises Click, and handlers may change IsLit. The button lights only if
			// it was unlit and no handler changed it. The field is set directly, so the repaint is
			// requested here.
			bool oldIsLit = isLit;
			base.OnClick(e);
			
			if (!isLit)
			{
				if (oldIsLit == isLit)
				{
					isLit = true;
					this.Invalidate();
				}
			}
		}
		#endregion
	}
}
