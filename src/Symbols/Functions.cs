/*
 * Axis-scaling helpers: CalcMinTickDistance returns the first step in the series 1, 2, 5, 10, 20,
 * 50, … larger than a pixel spacing converted into value units, and TranslateRange maps a value
 * linearly, giving the target midpoint when either range is empty.
 */
namespace GalveDex.Symbols
{
	internal class Functions
	{
		public static int CalcMinTickDistance(float valueRange, float visibleRange, float minDist)
		{
			float fMinDistVal = (minDist / visibleRange) * valueRange;
			int fCurMax = 1;
			while (true)
			{
				if (fCurMax > fMinDistVal)
					return fCurMax;
				fCurMax *= 2;
				if (fCurMax > fMinDistVal)
					return fCurMax;
				fCurMax += fCurMax + (fCurMax >> 1);
				if (fCurMax > fMinDistVal)
					return fCurMax;
				fCurMax *= 2;
			}
		}

		public static float TranslateRange(float srcVal, float src1, float src2, float dst1, float dst2)
		{
			if (src1 == src2 || dst1 == dst2)
				return (dst1 + dst2) / 2;
			return dst1 + ((srcVal - src1) * (dst2 - dst1) / (src2 - src1));
		}
	}
}
