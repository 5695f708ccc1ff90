/*
 * Draws a round variometer dial and stores its settings as attributes of a variosym XML element.
 * The dial has a tape arc of twice the configured Angle, a zero mark pointing left, mirrored ticks
 * and labels above and below the centre, an m/s caption and four needles. The Angle, TapeSize and
 * TicksColor properties feed PaintCircular through m_angle, m_tapeSize and m_ticks, and each of
 * those setters calls Invalidate. OnPaint prepares the shared canvas before PaintCircular runs,
 * and PaintCircular restores the brush and pen colors it changes. ReadXml and WriteXml use the
 * same attribute names.
 */
using GalveDex.Core.TagReaderExtension;
using GalveDex.Symbols.Base;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using GalveDex.XML.Structure.Base;
using GalveDex.Core;
using GalveDex.GUI.Editors.ColorEditor;
using System.Drawing.Design;
using GalveDex.Core.Enums;
using GalveDex.GUI.Editors.RangeFormatEditor;


namespace GalveDex.Symbols
{
    [Serializable]
    class VarioSym : NavSym
    {        
        /// <summary>
        /// Half-sweep of the dial in radians; the Angle property converts to and from degrees and
        /// keeps this between 1 and 3 radians.
        /// </summary>
        float m_angle;
        /// <summary>
        /// Width of the tape band in pixels. It also scales the needle shapes, which are drawn at
        /// m_tapeSize / 256 of their shape units.
        /// </summary>
        byte m_tapeSize;        
        Color m_ticks;

        [Browsable(true)]
        [DisplayName("Angle")]
        [Category("Appearance")]
        public int Angle
        {
            // Converts radians back to whole degrees: the default 135 degrees is stored as about
            // 2.356 radians and reads back as 135.
            get { return (int)Math.Round(m_angle * 180 / Math.PI); }
            // The clamp works on radians, so the accepted range is about 57 to 172 degrees:
            // entering 200 stores 3 radians, which reads back as 172.
            set { m_angle = (float)(value * Math.PI / 180); m_angle = Math.Max(1, m_angle); m_angle = Math.Min(3, m_angle); Invalidate(); }
        }
                
        [Category("Appearance")]
        [Browsable(true)]
        [DisplayName("Tape Size")]
        public byte TapeSize
        {
            get { return m_tapeSize; }
            // Clamped to 10..50 pixels, so 5 becomes 10 and 80 becomes 50.
            set { m_tapeSize = Math.Max((byte)10, Math.Min(value, (byte)50)); Invalidate(); }
        }

        /// <summary>
        /// Written as the var attribute. This setter, like the one for ScNeedle, does not call
        /// Invalidate.
        /// </summary>
        eVarioNeedle m_varioNeedle;
        [Browsable(true), DisplayName("Vario"), Category("Needle")]
        public eVarioNeedle VarioNeedle
        {
            get { return m_varioNeedle; }
            set { m_varioNeedle = value; }
        }

        eVarioNeedle m_scNeedle;
        [Browsable(true), DisplayName("Sc"), Category("Needle")]
        public eVarioNeedle ScNeedle
        {
            get { return m_scNeedle; }
            set { m_scNeedle = value; }
        }


        /// <summary>
        /// Pen color for the tick marks, saved as the ticks attribute in hex.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Marks")]
        [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
        [SRCategory("Category_Color")]
        public Color TicksColor
        {
            get { return m_ticks; }
            set { m_ticks = value; Invalidate(); }
        }

        /// <summary>
        /// Outline of the green needle. PaintCircular rotates these shape units by the needle
        /// angle, scales them by m_tapeSize / 256 and moves them onto the needle point.
        /// </summary>
        public Point[] ptrShapeThermal = new[]
        {
            new Point(-124, 90),
            new Point(-90, 90),
            new Point(-90, 18),
            new Point(20, 18),
            new Point(20, -18),
            new Point(-90, -18),
            new Point(-90, -90),
            new Point(-124, -90)
        };

        /// <summary>
        /// Outline of the blue needle, transformed in PaintCircular the same way as the other
        /// shapes.
        /// </summary>
        public Point[] ptrShapeMc = new[]
        {
            new Point(-105, 65),
            new Point(40, 0),
            new Point(-105, -65)
        };

        // Variometer needle arrow
        public Point[] ptrShapeAVar = new[]
        {
            new Point(-25, 50),
            new Point(50,0),
            new Point(-25, -50),
            new Point(-100, 0)
        };

        // Variometer needle shape
        public Point[] ptrShapeVario = new[]
        {
            new Point(120, 50),
            new Point(55, 45),
            new Point(-30, 30),
            new Point(-90, 5),
            new Point(-90, -5),
            new Point(-30, -30),
            new Point(55, -45),
            new Point(120, -50)
        };

        /// <summary>
        /// Starts from a 100×100 base and then resizes to 220×220 at the same position. Angle is
        /// not in visibleProperties.
        /// </summary>
        public VarioSym(PageBase parentPage)
            : base(parentPage, false, 0, 0, 100, 100)
        {
            visibleProperties.Clear();
            visibleProperties.AddRange(new []
            {
                "Location",
                "Size",
                "TapeSize",
                "VarioNeedle",
                "ScNeedle",
                "FontSize",
                "FontFlags",
                "TextColor",
                "BackgroundColor",
                "BorderColor",
                "TicksColor"
            });

            MinimumSize = new Size(50, 25);
            // Keeps X and Y and sets a 220×220 box, which PaintCircular turns into a 109-pixel
            // radius.
            this.Bounds = new Rectangle(this.Bounds.X, this.Bounds.Y, 200 + 20, 200 + 20);

            // Assigned through the setter, so the value is converted to radians, clamped and
            // invalidated. m_tapeSize and m_ticks below are set on the fields directly, skipping
            // the TapeSize clamp.
            Angle = 135;
            m_tapeSize = 40;
            m_ticks = Globals.COLOR_WHITE;
            VarioNeedle = eVarioNeedle.Vario;
            ScNeedle = eVarioNeedle.Sc;

            FontSize = Device.GUI_TEXT_BTNSIZE;
            m_canvas.SetTextColor(Globals.COLOR_WHITE);
            m_canvas.SetTextFlags(FontFlags.FF_OUTLINE);
        }


        #region XmlConfigurable Members

        /// <summary>
        /// An empty element returns before anything is read, which leaves the constructor defaults
        /// in place. Each attribute falls back to the current value when it is missing.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            if (reader.IsEmptyElement)
                return;

            reader.MoveToContent();

            ReadBaseAttr(reader);
            ReadColorAttr(reader);

            VarioNeedle = reader.ReadEnumAttrDef<eVarioNeedle>("var", this.VarioNeedle);
            ScNeedle = reader.ReadEnumAttrDef<eVarioNeedle>("sc", this.ScNeedle);

            // Goes through the Angle setter, so a stored value outside about 57..172 degrees is
            // clamped on load.
            Angle = reader.ReadIntAttrDef("ang", Angle);
            // The int is cast to byte before the TapeSize setter clamps it. In the default
            // unchecked context 300 first wraps to 44 and then stays 44, while 5 becomes 10.
            TapeSize = (byte)reader.ReadIntAttrDef("size", TapeSize);

            // Assigned to the field directly, so this line raises no Invalidate.
            m_ticks = reader.ReadColorAttrDef("ticks", m_ticks);
            ReadFontXml(reader);
        }

        /// <summary>
        /// Enums are written as their integer values, Angle in whole degrees and the tick color in
        /// hex, under the names ReadXml looks for.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("variosym");
            WriteBaseAttr(writer);
            WriteColorAttr(writer);
            writer.WriteAttributeString("var", ((int)VarioNeedle).ToString());
            writer.WriteAttributeString("sc", ((int)ScNeedle).ToString());
            writer.WriteAttributeString("ang", Angle.ToString());
            writer.WriteAttributeString("size", TapeSize.ToString());

            writer.WriteAttributeString("ticks", Tools.ConvertToHex(m_ticks));
            
            WriteFontXml(writer);

            writer.WriteEndElement();
        }

        #endregion
                
        /// <summary>
        /// Binds the canvas to this Graphics first. PaintCircular draws and reads colors through
        /// m_canvas and relies on the pen width and the centred, baseline text alignment set here.
        /// </summary>
        protected override void OnPaint(Graphics g)
        {
            m_canvas.SetSurface(g);
            m_canvas.SetPenWidth(2);
            m_canvas.SetTextAlign(TextAlign.TA_CENTER | TextAlign.TA_BASELINE);

            //Draw the circular version
            PaintCircular();
        }

        public void PaintCircular()
        {
            // Saved so they can be put back at the end, because the caption and the needles change
            // both the brush and the pen color.
            Color backColor = m_canvas.GetBrushColor();
            Color foreColor = m_canvas.GetPenColor();

            // Half the smaller side minus one, so 220×220 gives 109. Below 10 the method returns
            // before any color has been changed.
            int radius = (Math.Min(Bounds.Width, Bounds.Height) / 2) -1;

            if (radius < 10)
                return;


            // Full-scale value of the dial: ticks, labels and needles cover 0..5 on each side of
            // the zero mark.
            double vod = 5;
            // Radians per unit of value. With Angle 135 this is 2.356 / 5 ≈ 0.471, so a value of 5
            // lands on the end of the sweep.
            double m_fVoD2p = m_angle / vod;
            double val_range = vod;
            // Same radians-per-unit as m_fVoD2p, used for the ticks and the m/s caption.
            double range2p = m_angle / val_range;

            // Center point
            Point ptCentre = new CRect(Bounds).CenterPoint();

            // Point of the middle outer tick 
            double fx = radius - m_tapeSize - (m_canvas.GetTextSize() * 0.7);
            // The loop picks the smallest step from 1, 2, 5, 10, 20, 50… that gives at most about
            // five steps across val_range. With val_range 5, the first test (5 / 1 = 5 < 5.01)
            // stops at mark 1.
            int mark;
            int decade = 1;
            while (true)
            {
                mark = decade;
                if (val_range / mark < 5.01)
                    break;

                mark = 2 * decade;
                if (val_range / mark < 5.01)
                    break;

                mark = 5 * decade;
                if (val_range / mark < 5.01)
                    break;

                decade *= 10;
            }

            double angle, cosDial, sinDial;

            int tick_number;

            var lbl_rect = new CRect();
            // A single zone from 0 to 1 in the current brush color fills the whole tape.
            var range = new FilledRange(m_canvas.GetBrushColor(), 0, 1, eRangeFlag.None);
            var zones = new List<FilledRange>();
            zones.Add(range);
            var tapeProperties = new TapeProperties
            {
                width = m_tapeSize,
                shaded = true,
                startCap = true,
                endCap = true
            };

            // The arc starts at -90 - intAngle and sweeps 2 × intAngle, so 135 gives a start of
            // -225 and a 270-degree sweep.
            int intAngle = (int)Math.Round((m_angle * 180) / Math.PI);
            var bitmap = TapeRenderer.DrawArc(zones, tapeProperties, radius, -90 - intAngle, intAngle +  intAngle, foreColor);
            // DrawArc may return null, in which case no tape is drawn. The bitmap's top-left
            // corner is placed radius pixels up and left of the centre.
            if (bitmap != null)
                m_canvas.GetSurface().DrawImage(bitmap, ptCentre.X - radius, ptCentre.Y - radius);
                                    
            // The zero mark sits straight left of the centre (cos -1, sin 0) and is drawn once
            // rather than mirrored.
            cosDial = -1;
            sinDial = 0;
            
            // Collapses the label box onto the point at label radius fx, then widens it by a pixel
            // or two so ExtTextOut gets a non-empty rectangle.
            lbl_rect.Right = lbl_rect.Left = (int)(ptCentre.X + (cosDial * fx));
            lbl_rect.Bottom = lbl_rect.Top = (int)(ptCentre.Y + (sinDial * fx));
            lbl_rect.Top -= 2;
            lbl_rect.Left -= 1;
            lbl_rect.Right += 1;
            

            // Tick lines run from the outer edge of the tape (radius) to its inner edge (radius -
            // m_tapeSize).
            m_canvas.SetPenColor(TicksColor);            
            m_canvas.MoveTo((int)Math.Round(ptCentre.X + (cosDial * radius)), (int)Math.Round(ptCentre.Y + (sinDial * radius)));
            m_canvas.LineTo((int)Math.Round(ptCentre.X + (cosDial * (radius - m_tapeSize))), (int)Math.Round(ptCentre.Y + (sinDial * (radius - m_tapeSize))));
            m_canvas.ExtTextOut(false, lbl_rect.ToRectangle(),  "0");

            // Each tick adds mark × range2p to the angle, and the loop stops once the angle passes
            // m_angle. With mark 1 and Angle 135, the ticks start at 0.471 radians, step by 0.471
            // and are labelled 1, 2, and so on.
            tick_number = mark;
            for (angle = range2p * mark; angle <= m_angle; angle += range2p * mark)
            {
                // Angles are measured from the left-pointing zero. The negated sine puts this tick
                // above the centre in screen coordinates, where Y grows downward.
                cosDial = Math.Cos(Math.PI - angle);
                sinDial = -Math.Sin(Math.PI - angle);

                //Left horizontally aligned
                m_canvas.MoveTo((int)(Math.Round(ptCentre.X + (cosDial * radius))), (int)(Math.Round(ptCentre.Y + (sinDial * radius))));
                m_canvas.LineTo((int)(Math.Round(ptCentre.X + (cosDial * (radius - m_tapeSize)))), (int)(Math.Round(ptCentre.Y + (sinDial * (radius - m_tapeSize)))));

                //Right horizontally aligned
                m_canvas.MoveTo((int)(Math.Round(ptCentre.X + (cosDial * radius))), (int)(Math.Round(ptCentre.Y - (sinDial * radius))));
                // Mirror image below the centre: the Y offset is subtracted instead of added, so
                // both halves carry the same number.
                m_canvas.LineTo((int)(Math.Round(ptCentre.X + (cosDial * (radius - m_tapeSize)))), (int)(Math.Round(ptCentre.Y - (sinDial * (radius - m_tapeSize)))));



                // Read before the increment, so the first tick is labelled mark and each later
                // tick one mark higher.
                string label = (tick_number).ToString();
                tick_number += mark;

                lbl_rect.Right = lbl_rect.Left = (int)Math.Round(ptCentre.X + (cosDial * fx));
                lbl_rect.Bottom = lbl_rect.Top = (int)Math.Round(ptCentre.Y + (sinDial * fx));
                lbl_rect.Top -= 4;
                // Grows the point into a 100-pixel box so the centred text has room; the upper
                // label was also raised 4 pixels just above.
                lbl_rect.InflateRect(50, 50);
                m_canvas.ExtTextOut(false, lbl_rect.ToRectangle(), label);

                lbl_rect.Right = lbl_rect.Left = (int)Math.Round(ptCentre.X + (cosDial * fx));
                lbl_rect.Bottom = lbl_rect.Top = (int)Math.Round(ptCentre.Y - (sinDial * fx));
                lbl_rect.InflateRect(50, 50);
                m_canvas.ExtTextOut(false, lbl_rect.ToRectangle(), label);
            }

            //Display of the "m/s"

            m_canvas.SetPenColor(Globals.COLOR_TRANSPARENT);
            // Places the caption half a step before the last whole step on the upper side, midway
            // across the tape. With val_range 5 and mark 1 the angle is π + 0.471 × 4.5, which
            // falls between the upper ticks 4 and 5.
            angle = Math.PI + (range2p * (((int)(val_range / mark) * mark) - (mark * 0.5f)));

            double unitX = ptCentre.X + (Math.Cos(angle) * (radius - (m_tapeSize * 0.5)));
            double unitY = ptCentre.Y + (Math.Sin(angle) * (radius - (m_tapeSize * 0.5)));

            lbl_rect.SetRect((int)Math.Round(unitX - 2.0), (int)Math.Round(unitY - 1.0), (int)Math.Round(unitX), (int)Math.Round(unitY + 1.0));
            m_canvas.ExtTextOut(false, lbl_rect.ToRectangle(), "m/s");

            // Needle anchor points lie on the middle of the tape band.
            double needleRadius = radius - m_tapeSize / 2.0;

            double displayVal;
            var ptA = new Point();

            //! Manage the different types of needles
            //! Primary
            displayVal = 1;
            // Each needle takes a fixed value (1, 2, 0.5 and 1.6), clamps it to ±vod and turns it
            // into an angle with m_fVoD2p. Its anchor is then found on needleRadius the same way
            // the upper ticks are placed.
            if (!(displayVal == INVALID_NEEDLE_VALUE))
            {
                // Values beyond ±5 are pinned to the ends, so 7 would be drawn at 5.
                displayVal = Math.Max(-vod, Math.Min(displayVal, vod));

                angle = displayVal * m_fVoD2p;
                ptA.X = (int)Math.Round(ptCentre.X + (Math.Cos(Math.PI - angle) * needleRadius));
                ptA.Y = (int)Math.Round(ptCentre.Y - (Math.Sin(Math.PI - angle) * needleRadius));

                // Rotation by the needle angle: a shape point (x, y) becomes (x cos − y sin, x sin
                // + y cos).
                cosDial = Math.Cos(angle);
                sinDial = Math.Sin(angle);

                int nPoints = ptrShapeVario.Length;
                Point[] ptBuff2 = new Point[nPoints];
                for (int i = 0; i < nPoints; i++)
                {
                    Point point = ptrShapeVario[i];
                    // Rotates, scales by m_tapeSize / 256 and shifts the point onto ptA. With tape
                    // size 40 and angle 0, the shape point (120, 50) lands at ptA + (19, 8).
                    ptBuff2[i].X = (int)Math.Round((point.X * cosDial - (point.Y * sinDial)) * m_tapeSize / 256 + ptA.X);
                    ptBuff2[i].Y = (int)Math.Round((point.X * sinDial + (point.Y * cosDial)) * m_tapeSize / 256 + ptA.Y);
                }

                // Drawn with the transparent pen set before the m/s caption, so only the fill
                // shows.
                m_canvas.SetBrushColor(Globals.COLOR_ORANGERED);
                m_canvas.Polygon(ptBuff2);


                // Outline color with alpha 0xDF (223 of 255) at width 4. It is drawn first so the
                // thinner text-color stroke lies on top of it.
                m_canvas.SetPenColor(Color.FromArgb(0xDF, m_canvas.GetOutlineColor()));
                m_canvas.SetPenWidth(4);

                // Moves the arrow glyph half a radius right of the centre. ptCentre is a local
                // value the later needles still use, so it is moved back afterwards.
                ptCentre.X += radius / 2;
                // A diagonal stroke ending in a corner made of a vertical and a horizontal
                // segment, forming an arrow that points down and right.
                m_canvas.MoveTo(ptCentre.X - 9, ptCentre.Y - 9);
                m_canvas.LineTo(ptCentre.X + 8, ptCentre.Y + 8);
                m_canvas.MoveTo(ptCentre.X + 8, ptCentre.Y - 1);
                m_canvas.LineTo(ptCentre.X + 8, ptCentre.Y + 8);
                m_canvas.LineTo(ptCentre.X + 10, ptCentre.Y + 8);
                m_canvas.LineTo(ptCentre.X - 1, ptCentre.Y + 8);

                // The same arrow drawn again in the text color at width 2, over the wider outline.
                m_canvas.SetPenColor(m_canvas.GetTextColor());
                m_canvas.SetPenWidth(2);
                m_canvas.MoveTo(ptCentre.X - 8, ptCentre.Y - 8);
                m_canvas.LineTo(ptCentre.X + 8, ptCentre.Y + 8);
                m_canvas.MoveTo(ptCentre.X + 8, ptCentre.Y);
                m_canvas.LineTo(ptCentre.X + 8, ptCentre.Y + 8);
                m_canvas.LineTo(ptCentre.X, ptCentre.Y + 8);
                // Restores the centre for the remaining needles.
                ptCentre.X -= radius / 2;

                m_canvas.SetPenColor(Globals.COLOR_TRANSPARENT);

            }

            //
            // secondary needle
            //
            displayVal = 2;
            {
                // Red needle drawn from ptrShapeAVar, using the same clamp, anchor and transform
                // as the primary needle.
                displayVal = Math.Max(-vod, Math.Min(displayVal, vod));
                angle = displayVal * m_fVoD2p;
                ptA.X = (int)(Math.Round(ptCentre.X + (Math.Cos(Math.PI - angle) * needleRadius)));
                ptA.Y = (int)(Math.Round(ptCentre.Y - (Math.Sin(Math.PI - angle) * needleRadius)));

                cosDial = Math.Cos(angle);
                sinDial = Math.Sin(angle);

                int nPoints = ptrShapeAVar.Length;
                Point[] ptBuff2 = new Point[nPoints];
                for (int i = 0; i < nPoints; i++)
                {
                    Point point = ptrShapeAVar[i];
                    ptBuff2[i].X = (int)Math.Round(((point.X * cosDial - (point.Y * sinDial)) * m_tapeSize) / 256 + ptA.X);
                    ptBuff2[i].Y = (int)Math.Round(((point.X * sinDial + (point.Y * cosDial)) * m_tapeSize) / 256 + ptA.Y);
                }

                m_canvas.SetBrushColor(Globals.COLOR_RED);
                m_canvas.Polygon(ptBuff2);
            }

            // Blue needle drawn from ptrShapeMc at value 0.5, about 0.236 radians from zero with
            // Angle 135.
            displayVal = 0.5;
            if (displayVal != INVALID_NEEDLE_VALUE)
            {
                displayVal = Math.Max(-vod, Math.Min(displayVal, vod));
                angle = displayVal * m_fVoD2p;
                ptA.X = (int)(Math.Round(ptCentre.X + (Math.Cos(Math.PI - angle) * needleRadius)));
                ptA.Y = (int)(Math.Round(ptCentre.Y - (Math.Sin(Math.PI - angle) * needleRadius)));

                cosDial = Math.Cos(angle);
                sinDial = Math.Sin(angle);

                int nPoints = ptrShapeMc.Length;
                Point[] ptBuff2 = new Point[nPoints];
                for (int i = 0; i < nPoints; i++)
                {
                    Point point = ptrShapeMc[i];
                    ptBuff2[i].X = (int)Math.Round(((point.X * cosDial - (point.Y * sinDial)) * m_tapeSize) / 256 + ptA.X);
                    ptBuff2[i].Y = (int)Math.Round(((point.X * sinDial + (point.Y * cosDial)) * m_tapeSize) / 256 + ptA.Y);
                }

                m_canvas.SetBrushColor(Globals.COLOR_BLUE);
                m_canvas.Polygon(ptBuff2);
            }

            //
            // third needle
            //
            displayVal = 1.6;
            // Green needle drawn from ptrShapeThermal. It is drawn last, so it covers the earlier
            // needles where they overlap.
            if (displayVal != INVALID_NEEDLE_VALUE)
            {
                displayVal = Math.Max(-vod, Math.Min(displayVal, vod));

                angle = displayVal * m_fVoD2p;
                ptA.X = (int)Math.Round(ptCentre.X + (Math.Cos(Math.PI - angle) * needleRadius));
                ptA.Y = (int)Math.Round(ptCentre.Y - (Math.Sin(Math.PI - angle) * needleRadius));

                cosDial = Math.Cos(angle);
                sinDial = Math.Sin(angle);

                int nPoints = ptrShapeThermal.Length;
                Point[] ptBuff2 = new Point[nPoints];
                for (int i = 0; i < nPoints; i++)
                {
                    Point point = ptrShapeThermal[i];
                    ptBuff2[i].X = (int)Math.Round(((point.X * cosDial - (point.Y * sinDial)) * m_tapeSize) / 256 + ptA.X);
                    ptBuff2[i].Y = (int)Math.Round(((point.X * sinDial + (point.Y * cosDial)) * m_tapeSize) / 256 + ptA.Y);
                }

                m_canvas.SetBrushColor(Globals.COLOR_GREEN);
                m_canvas.Polygon(ptBuff2);
            }

            // Leaves the canvas with the brush and pen colors it had on entry.
            m_canvas.SetBrushColor(backColor);
            m_canvas.SetPenColor(foreColor);
        }

        
        /// <summary>
        /// No parent style is supplied for this symbol.
        /// </summary>
        protected internal override Style GetParentStyle()
        {
            return null;
        }

        public override string ToString()
        {
            return "Vario Indicator";
        }
    }
}
