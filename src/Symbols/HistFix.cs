using System;
using GalveDex.Core.Enums;
using GalveDex.Symbols.Base;

namespace GalveDex.Symbols
{
	/// <summary>
	/// One fix of the flight history: time, altitudes and turn flags.
	/// </summary>
	[Serializable]
	struct HistFix
	{
		/// <summary>Time of the fix in days.</summary>
		public double m_dtUTC;
		public float m_dAirAlt;
		public float TerrainElevation;
		public ePlaneTurn m_flag;
	}
}
