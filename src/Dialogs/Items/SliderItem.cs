/*
 * Paints a "slider" preview using fixed sample values: range 0 to 100, value 40. It draws a
 * rounded track split at the thumb position and a grey thumb on top. The layout is horizontal when
 * the box is at least as wide as tall, otherwise vertical. Thumb sizes come from MinTextFont's
 * size, and the default box is 150 by 25.
 */
using System.Xml;
using System.Drawing;
using GalveDex.Core;

namespace GalveDex.Dialogs.Items
{
	internal class SliderItem : BaseItem
	{
		public const string xmlTag = "slider";

		public SliderItem(Dialog parent, XmlNode node, bool setDefaults)
			: base(parent, node)
		{
			if (setDefaults)
				Box = new CRect(Box.Left, Box.Top, Box.Left + 150, Box.Top + 25);
		}

		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);

			// Samples
			// range=0:40:100
			// style="TB_HORZ"
			// style="TB_VERT"

			double max = 100;
			double min = 0;
			// The values are fixed, so the thumb always sits 40% along the track and rangeSize is
			// never zero.
			double val = 40;

			// The thumb is half the font size thick, with a quarter as margin; size 8 gives width
			// 4, margin 2, height 8 and half-height 4.
			int thumbWidth = (int)DialogsGlobals.MinTextFont.Size >> 1;
			int thumbMargin = thumbWidth >> 1;
			int thumbHeight = (int)DialogsGlobals.MinTextFont.Size;
			int thumbHalfHeight = thumbHeight >> 1;

			Point center = new Point((Bounds.Left + Bounds.Right) / 2, (Bounds.Top + Bounds.Bottom) / 2);

			CRect scrollRect = new CRect();
			CRect thumbRect = new CRect();
			CRect scrollRectFilled = new CRect();
			CRect scrollRectEmpty = new CRect();

			double rangeSize = max - min;
			double rangeVal = val - min;

			// A square box takes the horizontal layout.
			bool horizontal = Bounds.Width >= Bounds.Height;
			if (horizontal) {
				scrollRect.Left = Bounds.Left + thumbMargin;
				scrollRect.Right = Bounds.Right - thumbMargin - 1;   // One "lost" pixel bevel above slider for style.
				scrollRect.Top = center.Y - thumbMargin;
				scrollRect.Bottom = scrollRect.Top + thumbWidth;

				// The value is mapped onto the track width; for a track 100 wide, 40 of 100 puts
				// the thumb centre 40 pixels from the track's left edge.
				center.X = scrollRect.Left + (int)(rangeVal * ((double)scrollRect.Width / rangeSize));

				thumbRect.Left = center.X - thumbMargin;
				thumbRect.Right = thumbRect.Left + thumbWidth;
				thumbRect.Top = center.Y - thumbHalfHeight;
				thumbRect.Bottom = thumbRect.Top + thumbHeight;

				scrollRectFilled = scrollRect;
				scrollRectEmpty = scrollRect;
				// Both halves start as the whole track and split at the thumb centre: the part
				// left of it is drawn as empty and the part right of it as filled.
				scrollRectEmpty.Right = scrollRectFilled.Left = center.X;
			} else {
				scrollRect.Left = center.X - thumbMargin;
				scrollRect.Right = scrollRect.Left + thumbWidth;
				scrollRect.Top = Bounds.Top + thumbMargin;
				scrollRect.Bottom = Bounds.Bottom - thumbMargin - 1;   // One "lost" pixel bevel above slider for style.

				// In the vertical layout the value runs downward from the track top, so 40% lies
				// 40% of the height below it.
				center.Y = scrollRect.Top + (int)(rangeVal * ((double)scrollRect.Height / rangeSize));

				thumbRect.Left = center.X - thumbHalfHeight;
				thumbRect.Right = thumbRect.Left + thumbHeight;
				thumbRect.Top = center.Y - thumbMargin;
				thumbRect.Bottom = thumbRect.Top + thumbWidth;

				scrollRectFilled = scrollRect;
				scrollRectEmpty = scrollRect;
				// Here the empty part lies above the thumb and the filled part below it.
				scrollRectEmpty.Bottom = scrollRectFilled.Top = center.Y;
			}

			// Draw empty sliderbar.
			m_canvas.SetBrushColor(Color.FromArgb(32, 32, 32));
			// The empty part gets a grey outline; the filled part is outlined in its own fill
			// colour, so it shows no visible border.
			m_canvas.SetPenColor(Color.FromArgb(128, 128, 128));
			m_canvas.RoundRect(scrollRectEmpty.ToRectangle(), 4);

			// Draw filled sliderbar.
			m_canvas.SetBrushColor(Color.FromArgb(32, 32, 32));
			m_canvas.SetPenColor(Color.FromArgb(32, 32, 32));
			m_canvas.RoundRect(scrollRectFilled.ToRectangle(), 4);

			// Draw slider thumb.
			g.FillRectangle(new SolidBrush(Color.FromArgb(128, 128, 128)), thumbRect.ToRectangle());
			g.DrawRectangle(new Pen(Color.FromArgb(128, 128, 128), 1), thumbRect.ToRectangle());
		}
	}
}
