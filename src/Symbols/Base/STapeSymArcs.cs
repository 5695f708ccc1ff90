using System;
using System.Drawing;

namespace GalveDex.Symbols.Base
{
	/// <summary>
	/// One coloured range drawn beside a tape, from m_dMin to m_dMax. A value type, so the
	/// elements of an arc array can be filled in place.
	/// </summary>
	[Serializable]
	public struct STapeSymArcs
	{
		public double m_dMin;
		public double m_dMax;
		public Color m_color;
		/// <summary>Covers only the outer half of the label column, so it stays clear of the numbers.</summary>
		public bool m_bOverlay;
	}
}
