using System;
using System.Drawing;

namespace GalveDex.GUI.Editors.ColorEditor
{
    /// <summary>
    /// A colour given by hue, saturation and luminosity, converted to an opaque RGB colour.
    /// </summary>
    public class HSLColor
    {
        private double hue;
        private double saturation;
        private double luminosity;

        /// <summary>
        /// Creates the colour.
        /// </summary>
        /// <param name="hue">Hue in degrees, 0..360.</param>
        /// <param name="saturation">Saturation, 0..1.</param>
        /// <param name="luminosity">Luminosity, 0..1; 0.5 gives the pure hue.</param>
        public HSLColor(double hue, double saturation, double luminosity)
        {
            this.hue = hue;
            this.saturation = saturation;
            this.luminosity = luminosity;
        }

        /// <summary>
        /// The opaque RGB colour.
        /// </summary>
        public Color Color
        {
            get
            {
                double r, g, b;
                if (saturation == 0)
                {
                    r = g = b = luminosity;
                }
                else
                {
                    double q = luminosity < 0.5 ? luminosity * (1 + saturation) : luminosity + saturation - luminosity * saturation;
                    double p = 2 * luminosity - q;
                    double h = hue / 360.0;
                    r = HueToRgb(p, q, h + 1.0 / 3.0);
                    g = HueToRgb(p, q, h);
                    b = HueToRgb(p, q, h - 1.0 / 3.0);
                }
                return Color.FromArgb(255, ToByte(r), ToByte(g), ToByte(b));
            }
        }

        private static double HueToRgb(double p, double q, double t)
        {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            if (t < 1.0 / 6.0) return p + (q - p) * 6 * t;
            if (t < 1.0 / 2.0) return q;
            if (t < 2.0 / 3.0) return p + (q - p) * (2.0 / 3.0 - t) * 6;
            return p;
        }

        private static int ToByte(double v)
        {
            return (int)Math.Round(Math.Max(0, Math.Min(1, v)) * 255);
        }
    }
}
