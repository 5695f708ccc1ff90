/*
 * Abstract polygon symbol that sets a fixed arrow outline once in its constructor, keeps itself
 * square with a 19-pixel minimum, and paints filled black with the canvas text color as its pen.
 */
using System;
using System.Drawing;
using GalveDex.Core;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols.Base
{
	[Serializable]
	public abstract class WindBaseSym : PolySym
	{
		static private short[] org_wind = new short[] { 
			0,70,
			30,20,
			5,20,
			5,-70,
			-5,-70,
			-5,20,
			-30,20,
			0,70
		};
		public WindBaseSym(PageBase parentPage)
			: base(parentPage, true, 34, 34)
		{
			MinimumSize = new Size(19, 19);
			SquareSized = true;
			SetPoints(org_wind);
		}

		protected override void OnPaint(Graphics g)
		{
			// Both colors are set before base.OnPaint so they apply to the outline drawn in this
			// call.
			m_canvas.SetBrushColor(Color.Black);
			m_canvas.SetPenColor(m_canvas.GetTextColor());
			base.OnPaint(g);
		}
	}
}
