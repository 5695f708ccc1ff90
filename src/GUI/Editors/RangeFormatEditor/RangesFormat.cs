/*
 * Parses a compact text format into ordered, colored numeric ranges plus an optional unit, and
 * converts fill colors between packed uint values, Colors and text codes. A string such as
 * "0G50Y80R100[km]" holds a start number, then for each range a fill code, an optional '!' flag
 * and the end number, then an optional bracketed unit. Assigning Format runs ParseFormatString,
 * which threads one index through ParseNumber, ParseFill, ParseFlag and ParseUnit. MinBound and
 * MaxBound are optional limits kept apart from the ranges: MinTape and MaxTape widen the extent to
 * them, while PrepareDrawTape clips each range to them for drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using GalveDex.GUI.Drawing;

namespace GalveDex.GUI.Editors.RangeFormatEditor
{
  #region RangesFormat -> generic, flexible custom range

  [Serializable]
  public class RangesFormat
  {
    /// <summary>
    /// Holds the last accepted format string, or "" when parsing yielded no ranges.
    /// </summary>
    private string format = "";
    /// <summary>
    /// Null until Format is first assigned; GetSize reports that as zero, but GetAt, GetIndexAt and
    /// GetRangeAt need Format to have been set first.
    /// </summary>
    private List<FilledRange> ranges = null;
    /// <summary>
    /// fMinRange and fMaxRange are copied from the first range's min and the last range's max on
    /// each Format assignment, and reset to 0 when parsing gives no ranges.
    /// </summary>
    private float fMinRange = 0.0f;
    /// <summary>
    /// NODATA means no bound is set; MinTape, MaxTape and PrepareDrawTape all test for it.
    /// </summary>
    private float fMinBound = Core.Globals.NODATA;
    private float fMaxRange = 0.0f;
    private float fMaxBound = Core.Globals.NODATA;
    private string unit = "";

    public RangesFormat()
    {

    }

    /// <summary>
    /// A string that fails to parse, or parses to zero ranges, resets format, unit and both extents
    /// instead of keeping the old values, and ranges becomes an empty list.
    /// </summary>
    public string Format
    {
      get { return format; }
      set
      {
        ParseFormatString(value, out ranges, out unit);
        if (ranges.Count > 0)
        {
          format = value;
          fMinRange = ranges[0].min;
          fMaxRange = ranges[ranges.Count - 1].max;
        }
        else
        {
          format = "";
          fMinRange = fMaxRange = 0.0f;
          unit = "";
        }
      }
    }

    public float MinTape
    {
      get
      {
        // Widens the range start down to MinBound when one is set, never narrowing it: with ranges
        // 0..100, MinBound -10 gives -10 but MinBound 20 still gives 0.
        return fMinBound == Core.Globals.NODATA ? fMinRange : Math.Min(fMinBound, fMinRange);
      }
    }

    public float MaxTape
    {
      get
      {
        // Mirror of MinTape: the larger of MaxBound and the last range end, or the range end alone
        // when MaxBound is NODATA.
        return fMaxBound == Core.Globals.NODATA ? fMaxRange : Math.Max(fMaxBound, fMaxRange);
      }
    }

    public float MinRange { get { return fMinRange; } }
    public float MaxRange { get { return fMaxRange; } }

    public float MinBound
    {
      get { return fMinBound; }
      set { fMinBound = value; }
    }
    public float MaxBound
    {
      get { return fMaxBound; }
      set { fMaxBound = value; }
    }

    public string Unit { get { return unit; } }
    string[] allowedUnits;
    public string[] AllowedUnits
    {
      get =>
      allowedUnits;

      set =>
      allowedUnits = value;
    }
    public FilledRange GetAt(int i)
    {
      return ranges[i];
    }

    public int GetSize()
    {
      return ranges == null ? 0 : ranges.Count;
    }

    /// <summary>
    /// Returns false with an empty list when the string does not start with a number, a fill is not
    /// followed by a number, or an end number is below its range start. Each range runs from the
    /// previous end number to the next, so ranges are contiguous and ascending; a lone number
    /// succeeds with no ranges. Reading stops at the first character that is not a fill code, only
    /// then is "[unit]" looked for, and anything after it is ignored.
    /// </summary>
    public static bool ParseFormatString(string format, out List<FilledRange> list, out string unit)
    {
      list = new List<FilledRange>();
      unit = "";

      float number = 0.0f;
      int index = 0;

      if (!ParseNumber(format, ref index, ref number)) return false;

      uint data = 0;
      float number_next = 0.0f;
      while (index < format.Length)
      {
        if (!ParseFill(format, ref index, ref data)) break;

        eRangeFlag flag = eRangeFlag.None;
        ParseFlag(format, ref index, ref flag);

        if (!ParseNumber(format, ref index, ref number_next))
        {
          list.Clear(); return false;
        }
        if (number > number_next)
        {
          list.Clear(); return false;
        }
        // The packed fill is decoded to a Color here, so each range keeps only the Color.
        list.Add(new FilledRange(DecodeColor(data), number, number_next, flag));
        number = number_next;
      }

      ParseUnit(format, ref index, ref unit);

      format = format.Substring(0, index);
      return true;
    }

    /// <summary>
    /// Reads an optional sign, integer digits and an optional '.' with fraction digits, collecting
    /// all digits into one integer and dividing by ten per fraction digit: "-12.5" gives 125 / 10 =
    /// 12.5, then negated. On success index moves past the number; on failure index is unchanged,
    /// though number may already have been written. No exponent form is read.
    /// </summary>
    public static bool ParseNumber(string str, ref int index, ref float number)
    {
      int i = index, length = str.Length;
      if (i >= length) return false;

      bool bNegative = false;
      int intpart = 0;
      bool bIsFloat = false;
      int decpartpow = 1;

      char ch = str[i];
      if (ch == '-') { ++i; bNegative = true; }
      else if (ch == '+') { ++i; }

      for (; i < length; ++i)
      {
        ch = str[i];
        if ('0' <= ch && ch <= '9')
          intpart = intpart * 10 + (ch - '0');
        else
        {
          if (ch == '.') { bIsFloat = true; ++i; }
          break;
        }
      }
      if (bIsFloat)
      {
        for (; i < length; ++i)
        {
          ch = str[i];
          if ('0' <= ch && ch <= '9')
          {
            intpart = intpart * 10 + (ch - '0');
            decpartpow *= 10;
          }
          else
          {
            break;
          }
        }
        number = (float)intpart / decpartpow;
      }
      else
      {
        number = intpart;
      }

      // Fails when nothing was read or only a '.' was read; "5." is accepted as 5 and ".5" as 0.5.
      if (i == index || (i == index + 1 && bIsFloat))
        return false;
      index = i;
      if (bNegative) number = -number;
      return true;
    }

    /// <summary>
    /// Reads one fill code: ' ' for no fill, one of R, Y, G, B, W, O, L for a named RangeFill, or a
    /// hex color in angle brackets. Named fills are stored as the enum value itself, hex colors as
    /// 0xAARRGGBB; DecodeColor treats a value whose top byte is zero as an enum member.
    /// </summary>
    public static bool ParseFill(string str, ref int index, ref uint data)
    {
      int length = str.Length;
      if (index >= length) return false;

      char ch = str[index];
      switch (ch)
      {
        case ' ': data = (uint)RangeFill.NoFill; break;

        case '<':
          {
            int pos = index + 1;
            uint color = 0;
            char code;

            // Digits are shifted in four bits at a time, so "<FF8000>" yields 0xFF8000 before
            // alpha is added; any non-hex character other than '>' fails the whole fill.
            for (; pos < length; ++pos)
            {
              code = str[pos];
              
              if ('0' <= code && code <= '9')
                color = (uint)(code - '0') | (color << 4);
              else if ('a' <= code && code <= 'f')
                color = (uint)(code - 'a' + 10) | (color << 4);
              else if ('A' <= code && code <= 'F')
                color = (uint)(code - 'A' + 10) | (color << 4);
              else
              {
                if (pos < length && str[pos] == '>')
                {
                  break;
                }
                return false;
              }
            }
            int dataLength = pos - (index + 1);

            // Six digits are RRGGBB and get full alpha (0xFF8000 becomes 0xFFFF8000); eight are
            // AARRGGBB, and a zero alpha collapses the value to 0; any other digit count fails.
            if (dataLength == 6) color = 0xFF000000 | color;
            else if (dataLength == 8)
            {
              if ((color & 0xFF000000) == 0) color = 0;
            }
            else return false;

            data = color;
            // Moves index onto the closing '>', and the shared ++index below steps past it.
            index += dataLength + 1;
            break;
          }

        // Colors

        case 'R': data = (uint)RangeFill.Red; break;
        case 'Y': data = (uint)RangeFill.Yellow; break;
        case 'G': data = (uint)RangeFill.Green; break;
        case 'B': data = (uint)RangeFill.Blue; break;
        case 'W': data = (uint)RangeFill.White; break;
        case 'O': data = (uint)RangeFill.Orange; break;
        case 'L': data = (uint)RangeFill.Lime; break;

        default:
          return false;
      }

      ++index;
      return true;
    }

    /// <summary>
    /// Always returns true; a '!' adds Overwrap and any other character is left for ParseNumber.
    /// </summary>
    public static bool ParseFlag(string str, ref int index, ref eRangeFlag flag)
    {
      int length = str.Length;
      if (index >= length) return true;

      if (str[index] == '!')
      {
        flag |= eRangeFlag.Overwrap;
        ++index;
      }
      return true;
    }

    /// <summary>
    /// On "[text]" sets unit to the text between the brackets and moves index past ']'; without a
    /// leading '[' or a closing ']' it returns false and leaves index and unit as they were.
    /// </summary>
    public static bool ParseUnit(string str, ref int index, ref string unit)
    {
      int start = index, end = str.Length;
      if (start >= end) return false;

      if (str[start] == '[')
      {
        for (int i = start; ++i != end; )
          if (str[i] == ']')
          {
            index += 1;
            unit = str.Substring(index, i - index);
            index = i + 1;
            return true;
          }
      }
      return false;
    }

    /// <summary>
    /// Inverse of the packing in ParseFill: a non-zero top byte is read as ARGB, otherwise the
    /// whole value is cast to RangeFill and mapped through GetColorFromEnum.
    /// </summary>
    public static Color DecodeColor(uint data)
    {
      uint alpha = (data >> 24) & 0xFF;
      if (alpha != 0) return Color.FromArgb(
        (int)alpha,
        (int)(data >> 16) & 0xFF,
        (int)(data >> 8) & 0xFF,
        (int)(data) & 0xFF);
      else return GetColorFromEnum((RangeFill)data);
    }

    public static uint ConvertColor(Color c)
    {
      // Any color with zero alpha packs to 0, whatever its RGB.
      if (c.A == 0) return 0;
      else return ((uint)c.A << 24)
          + ((uint)c.R << 16)
          + ((uint)c.G << 8)
          + (uint)c.B;
    }

    public static uint ConvertEnumeration(RangeFill mc)
    {
      return ConvertColor(GetColorFromEnum(mc));
    }

    /// <summary>
    /// Produces the code ParseFill accepts: a letter for a named fill (a space for any other
    /// zero-alpha value), "&lt;RRGGBB&gt;" for opaque colors and "&lt;AARRGGBB&gt;" otherwise, so
    /// 0xFFFF8000 gives "&lt;FF8000&gt;".
    /// </summary>
    public static string GetColorString(uint fill)
    {
      uint alpha = (fill >> 24) & 0xFF;
      if (alpha == 0)
        switch ((RangeFill)fill)
        {
          case RangeFill.Red: return "R";
          case RangeFill.Yellow: return "Y";
          case RangeFill.Green: return "G";
          case RangeFill.Blue: return "B";
          case RangeFill.White: return "W";
          case RangeFill.Orange: return "O";
          case RangeFill.Lime: return "L";
          default: return " ";
        }
      else if (alpha == 255)
        return "<"
             + ((fill >> 16) & 0xFF).ToString("X2")
             + ((fill >> 8) & 0xFF).ToString("X2")
             + ((fill) & 0xFF).ToString("X2")
            + ">";
      else
        return "<"
             + (alpha).ToString("X2")
             + ((fill >> 16) & 0xFF).ToString("X2")
             + ((fill >> 8) & 0xFF).ToString("X2")
             + ((fill) & 0xFF).ToString("X2")
            + ">";
    }

    /// <summary>
    /// Values without a case here, NoFill among them, give Color.Transparent.
    /// </summary>
    public static Color GetColorFromEnum(RangeFill mc)
    {
      switch (mc)
      {
        case RangeFill.Red: return Color.FromArgb(255, 51, 51);
        case RangeFill.Yellow: return Color.FromArgb(255, 238, 0);
        case RangeFill.Green: return Color.FromArgb(51, 153, 51);
        case RangeFill.Blue: return Color.FromArgb(0, 136, 238);
        case RangeFill.White: return Color.FromArgb(255, 255, 255);
        case RangeFill.Orange: return Color.FromArgb(255, 170, 0);
        case RangeFill.Lime: return Color.FromArgb(17, 238, 17);
        default: return Color.Transparent;
      }
    }

    /// <summary>
    /// Ranges are half-open, min inclusive and max exclusive; with expandToInf, values below the
    /// first range map to 0 and values at or above the end map to the last index. For ranges [0,50)
    /// and [50,80): 50 gives 1, and 80 gives false, or 1 with expandToInf. On false, index is left
    /// untouched.
    /// </summary>
    public bool GetIndexAt(float val, ref int index, bool expandToInf)
    {
      if (expandToInf && ranges.Count > 0)
      {
        if (val < ranges[0].min) { index = 0; return true; }
        if (ranges[ranges.Count - 1].max <= val) { index = ranges.Count - 1; return true; }
      }
      for (int i = 0; i < ranges.Count; ++i)
      {
        if (ranges[i].min <= val && val < ranges[i].max)
        {
          index = i;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Same search as GetIndexAt, returning the range itself instead of its position.
    /// </summary>
    public bool GetRangeAt(float val, ref FilledRange range, bool expandToInf)
    {
      if (expandToInf && ranges.Count > 0)
      {
        if (val < ranges[0].min) { range = ranges[0]; return true; }
        if (ranges[ranges.Count - 1].max <= val) { range = ranges[ranges.Count - 1]; return true; }
      }
      for (int i = 0; i < ranges.Count; ++i)
      {
        FilledRange r = ranges[i];
        if (r.min <= val && val < r.max)
        {
          range = r;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Appends to outlist without clearing it, clipping each range to MinBound and MaxBound when
    /// they are set; colors that are not fully opaque are passed with back to
    /// CCanvas.ColorPaintOver first.
    /// </summary>
    public static void PrepareDrawTape(ref RangesFormat src, ref List<FilledRange> outlist, Color back)
    {
      for (int i = 0, sz = src.GetSize(); i < sz; ++i)
      {
        FilledRange v = src.GetAt(i);
        if (src.MinBound != Core.Globals.NODATA && v.min < src.MinBound) v.min = src.MinBound;
        if (src.MaxBound != Core.Globals.NODATA && src.MaxBound < v.max) v.max = src.MaxBound;
        // A range wholly outside the bounds ends with min above max and is skipped: with MaxBound
        // 90, [80,100] becomes [80,90] while [95,100] is dropped.
        if (v.min <= v.max)
        {
          if (v.color.A != 255) v.color = CCanvas.ColorPaintOver(v.color, back);
          outlist.Add(v);
        }
      }
    }


  }

  #endregion RangesFormat -> generic, flexible custom range

}
