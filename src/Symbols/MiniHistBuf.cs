/*
 * Builds the same 42 history fixes on every construction from trigonometric formulas: times
 * stepping by 0.001 from 40000.5, air altitude, terrain elevation and left or right turn flags. It
 * then scans all fixes for the lowest and highest altitude and elevation. Readers use GetCount and
 * GetAt with indices 0..41, and m_minFix and m_maxFix hold the extremes.
 */
using System;
using GalveDex.Symbols.Base;
using GalveDex.Core.Enums;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Symbols
{
	#region MiniHistBuf
	[Serializable]
	class MiniHistBuf
	{
		private HistFix[] data = new HistFix[42];
		private const int COUNT = 42;
		public HistFix m_minFix;
		public HistFix m_maxFix;
		public int GetCount() 
		{ 
			return COUNT; 
		}
		public HistFix GetAt(int i)
		{ 
			return data[i]; 
		}

		public MiniHistBuf()
		{
			for(int i = 0; i <COUNT; i++) 
			{
				data[i].m_dtUTC = 40000.5 + i * 0.001;
				// The tangent term is clamped to -20..20 so that its poles stay bounded.
				data[i].m_dAirAlt = (float)(Math.Sin(i * 0.7 + 1.8) * 5.0 + Math.Cos(i * 0.5 - 0.81) * 20.0 + Math.Max(Math.Min(Math.Tan(i * 7.7 - 49.35), 20),-20)) + (float)Math.Sin(i / (float)COUNT * 0.5) * 500 + 25;
				data[i].TerrainElevation = (float)(Math.Sin(i * 0.4 + 1.9) * 10.0 + Math.Cos(i * 0.15 - 2.94) * 20.0 + Math.Cos(i * 8.8 - 1.94) * 2.0) + 40.0f;

				// The cast truncates toward zero, so the flag is set only where the sine times 7
				// lies strictly between -1 and 1.
				if( ((int)(Math.Sin(i * 10.0 - 5.0) * 7.0)) == 0)
					data[i].m_flag |= ePlaneTurn.PD_FLAG_LEFT;
				if( ((int)(Math.Sin(i * 12.0 - 50.0) * 10.0)) == 0)
					data[i].m_flag |= ePlaneTurn.PD_FLAG_RIGHT;				
			} 

			// Init min max -->
			m_minFix.m_dtUTC = data[0].m_dtUTC;
			m_maxFix.m_dtUTC = data[41].m_dtUTC;

			HistFix hf;
			m_minFix.m_dAirAlt = m_maxFix.m_dAirAlt = data[0].m_dAirAlt;
			m_minFix.TerrainElevation = m_maxFix.TerrainElevation = data[0].TerrainElevation;

			for(int i = 1; i < COUNT; i++)
			{
				hf = data[i];
				if(m_minFix.m_dAirAlt>hf.m_dAirAlt) m_minFix.m_dAirAlt = hf.m_dAirAlt;
				if(m_minFix.TerrainElevation>hf.TerrainElevation) m_minFix.TerrainElevation = hf.TerrainElevation;
				if(m_maxFix.m_dAirAlt<hf.m_dAirAlt) m_maxFix.m_dAirAlt = hf.m_dAirAlt;
				if(m_maxFix.TerrainElevation<hf.TerrainElevation) m_maxFix.TerrainElevation = hf.TerrainElevation;
			}
			// Init min max <--
		}
	}
	#endregion MiniHistBuf

}
