/*
 * Static helpers for sizes: a zero width or height is turned into Int32.MaxValue to mean
 * unbounded, and two sizes combine by taking the per-dimension minimum (intersect) or maximum
 * (union).
 */
using System;
using System.Drawing;

namespace GalveDex.GUI.Transparent
{
    class LayoutUtils {
        /// <summary>
        /// For example, (0, 50) becomes (Int32.MaxValue, 50); nonzero values, negatives included,
        /// come back unchanged.
        /// </summary>
        public static Size ConvertZeroToUnbounded(Size size) {
            if (size.Width == 0) {
                size.Width = Int32.MaxValue;
            }
            if (size.Height == 0) {
                size.Height = Int32.MaxValue;
            }
            return size;
        }

        public static Size IntersectSizes(Size a, Size b) {
            return new Size(Math.Min(a.Width, b.Width), Math.Min(a.Height, b.Height));
        }

        public static Size UnionSizes(Size a, Size b) {
            return new Size(Math.Max(a.Width, b.Width), Math.Max(a.Height, b.Height));
        }
    }
}
