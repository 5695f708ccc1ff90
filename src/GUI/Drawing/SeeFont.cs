/*
 * Holds a font's alignment, flags, size and colour, editable as an expandable node in a property
 * grid. Select pushes these settings onto a canvas before drawing, and SetFrom reads them back
 * from a canvas.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using GalveDex.Core.Enums;
using GalveDex.Core;
using GalveDex.Core.Converters;

namespace GalveDex.GUI.Drawing
{
	[Serializable]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class SeeFont : IFont
	{
		[DisplayName("Alignment")]
		public TextAlign TextAlignment
		{ get { return align; } set { align = value; } }
		[DisplayName("Flags")]
		public FontFlags FontFlags
		{ get { return fflags; } set { fflags = value; } }
		[DisplayName("Size")]
		[TypeConverter( typeof( FontSizeConverter ) )]
		public int FontSize
		{ get { return fontSize; } set { fontSize = Math.Max( value, 8 ); } }
		[Editor( typeof( Editors.ColorEditor.CustomColorEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		public Color Color
		{ get { return colorFont; } set { colorFont = value; } }
		
		public void SetColor( Color clr ) { colorFont = clr; }
		public void SetFlags( byte flags ) { fflags = (FontFlags)flags; }
		public void Select( ref CCanvas cnv )
		{
			cnv.SetTextAlign ( align );
			cnv.SetTextFlags ( fflags );
			// Also stores the size on the canvas itself, so the canvas reports the size that was
			// actually selected.
			cnv.SetFont      ( Globals.GetFont( cnv.fontSize = fontSize ) );
			cnv.SetTextColor ( colorFont );
		}
		public void SetFrom( ref CCanvas cnv )
		{
			align    = cnv.GetTextAlign();
			fflags   = cnv.GetTextFlags();
			// Goes through the property, so a canvas size below 8 is stored as 8.
			FontSize = (int)cnv.GetTextSize();
			colorFont = cnv.GetTextColor();
		}
		/// <summary>
		/// An empty string leaves the collapsed grid row with no summary beside the expandable
		/// node.
		/// </summary>
		public override string ToString() { return ""; }
		#region Inherited from IFont
		public void Invalidate()
		{}
		#endregion

		public TextAlign align;
		public FontFlags fflags;
		public Color     colorFont;
		public int       fontSize = 20;
		public string    fontName;
	}
}
