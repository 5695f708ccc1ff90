/*
 * Holds a glider's performance polar, the flight parameters tied to it and the colours of four
 * vario fill bands, exposed as categorised property-grid properties and stored as a "glider" XML
 * element. The setters clamp their input and keep wing area, reference load and reference weight
 * consistent with weight = area × load. Choosing a glider name copies a whole polar from
 * PolarListConverter.FullList, so Init must set the name before the other polar fields. Load
 * writes parsed values straight into the backing fields, bypassing every setter, and keeps unknown
 * child elements in OtherChilds so Save can write them back through SaveOthers.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.XPath;
using GalveDex.Core;
using GalveDex.GUI.Editors.ColorEditor;
using GalveDex.GUI.Drawing;
using System.Drawing;
using GalveDex.Core.Converters;

namespace GalveDex.XML.Structure.Settings
{
	/// <summary>
	/// Value-type record of one polar: coefficients A, B and C, wing area, reference load and the
	/// weights. CompetitionClass is kept as a raw ushort and cast to and from eCclass at the edges.
	/// </summary>
	[Serializable()]
	public struct SPolar {
		public string GliderType;
		public ushort CompetitionClass;
		public float A;
		public float B;
		public float C;
		public float WingArea;
		public float MinLoad;
		public int MinWeight, MaxWeight, EmptyWeight, PilotWeight, CopilotWeight;
		

		// Constructor.
		public SPolar(string type, eCclass cclass, float a, float b, float c, float wingArea, float minLoad, int minW, int maxW, int emptyW, int pilotW, int copilotW)
		{
			this.GliderType = type;
			this.CompetitionClass = (ushort)cclass;
			this.A = a;
			this.B = b;
			this.C = c;
			this.WingArea = wingArea;
			this.MinLoad = minLoad;
			this.MinWeight = minW;
			this.MaxWeight = maxW;
			this.EmptyWeight = emptyW;
			this.PilotWeight =pilotW;
			this.CopilotWeight = copilotW;
		}

		
		/// <summary>
		/// Builds a new SPolar field by field; the GliderType setter uses it to take an entry from
		/// the polar list.
		/// </summary>
		public SPolar Copy() {
			return new SPolar(GliderType, (eCclass)CompetitionClass, A, B, C, WingArea, MinLoad, MinWeight, MaxWeight, EmptyWeight, PilotWeight, CopilotWeight);
		}

	}

	[Serializable()]
	public class GliderSettings : SettingsBase 
	{
		/// <summary>
		/// Each fill band keeps a brush and a pen colour; Init derives every pen colour from its
		/// brush colour.
		/// </summary>
		private SeeFill neg = new SeeFill();
		private SeeFill belowMc = new SeeFill();
		private SeeFill mc = new SeeFill();
		private SeeFill pos = new SeeFill();

		/// <summary>
		/// eteKind and eteUseAlt have no property; only Init and Load set them, and Save writes
		/// them.
		/// </summary>
		eEteKind eteKind;
		bool eteUseAlt;
		SPolar polar;


		double _mc;
		double overload;
		double bugs;
		double stall;




		// ----------- POLAR -----------------------
		[Category("Polar")]
		[DisplayName("Glider Name")]
		[TypeConverter(typeof(PolarListConverter))]
		[RefreshProperties(RefreshProperties.All)]
		public string GliderType
		{
			get{ return polar.GliderType;}
			set{
				// Null becomes an empty name, and longer names are cut to their first 14
				// characters.
				if (value == null) polar.GliderType = "";
				else if (value.Length > 14)
					polar.GliderType = value.Substring(0, 14);
				else
					polar.GliderType = value;
					
				// On an exact name match the whole polar is replaced, so A, B, C, wing area and
				// all weights change too; with no match only the name changes.
				foreach(SPolar gl in PolarListConverter.FullList) {
					if (gl.GliderType == polar.GliderType) {
						polar = gl.Copy();
						break;
					}
				}
			}
		}

		[DisplayName("Class")]
		[Category("Polar")]
		public eCclass CompetitionClass {
			get {
				return (eCclass)polar.CompetitionClass;
			}

			set {
				polar.CompetitionClass = ((UInt16)value);
			}
		}

		[Category("Polar")]
		public float A
		{
			get{ return polar.A;}
			// A and C are clamped to 0..10 and B to -10..10, so setting B to -12 stores -10.
			set{ polar.A = Math.Min(Math.Max(value, 0.0f), 10.0f);}
		}

		[Category("Polar")]
		public float B
		{
			get{ return polar.B;}
			set{ polar.B = Math.Min(Math.Max(value, -10.0f), 10.0f);}
		}

		[Category("Polar")]
		public float C
		{
			get{ return polar.C;}
			set{ polar.C = Math.Min(Math.Max(value, 0.0f), 10.0f);}
		}

		// ---- Glider Polar: minimum load ----
		[DisplayName("Ref. Load [kg/m2]")]
		[Category("Polar")]
		[TypeConverter(typeof(FloatNodataConverter))]
		[RefreshProperties(RefreshProperties.All)]
		public float MinLoad {
			get{ return polar.MinLoad;}
			set{
				// Loads of 5 or less are stored as Globals.NODATA, and larger ones are capped at
				// 60.
				if (value <= 5.0f) polar.MinLoad = Globals.NODATA;
				else polar.MinLoad = Math.Min(value, 60.0f);

				// This runs only for a positive stored load. With a known wing area the weight
				// follows, e.g. 10.5 m2 × 30 kg/m2 = 315 kg; otherwise a known weight gives the
				// area, 315 / 30 = 10.5 m2.
				if (MinLoad > 0.0) {
					if (WingArea > 0.0)
						polar.MinWeight = (int) Math.Round(WingArea * MinLoad);
					else if (MinWeight > 0)
						polar.WingArea = MinWeight / MinLoad;
				}
			}
		}

		// ---- Glider Polar: minimum wing area ----
		[DisplayName("Wing Area [m2]")]
		[Category("Polar")]
		[TypeConverter(typeof(FloatNodataConverter))]
		[RefreshProperties(RefreshProperties.All)]
		public float WingArea {
			get{ return polar.WingArea;}
			set{
				polar.WingArea = value;

				if (WingArea > 0.0) {
					// A known weight takes priority and fixes the load, e.g. 315 kg / 10.5 m2 =
					// 30. This writes polar.MinLoad directly and skips the 5 and 60 limits of the
					// MinLoad setter.
					if (MinWeight > 0)
						polar.MinLoad = MinWeight / WingArea;
					else if (MinLoad > 0.0)
						polar.MinWeight = (int) Math.Round(WingArea * MinLoad);
				}
			}
		}

		// ---- Glider Polar: legally minimum weight ----
		[DisplayName("Ref. Weight [kg]")]
		[Category("Polar")]
		[TypeConverter(typeof(IntNodataConverter))]
		[RefreshProperties(RefreshProperties.All)]
		public int MinWeight {
			get{ return polar.MinWeight;}
			set{
				// Clamped to 0..1000; a weight of 0 leaves area and load untouched.
				polar.MinWeight = Math.Min(Math.Max(value, 0), 1000);
	
				// With a known area the load is recomputed; otherwise a known load gives the area,
				// e.g. 315 kg at 30 kg/m2 gives 10.5 m2.
				if (MinWeight > 0) {
					if (WingArea > 0.0)
						polar.MinLoad = MinWeight / WingArea;
					else if (MinLoad > 0.0)
						polar.WingArea = MinWeight / MinLoad;
				}
			}
		}

		// ---- Glider Polar: max. weight ----
		[DisplayName("Max. Weight [kg]")]
		[Category("Polar")]
		[TypeConverter(typeof(IntNodataConverter))]
		public int MaxWeight {
			get{ return polar.MaxWeight;}
			set{ polar.MaxWeight = Math.Min(Math.Max(value, 0), 1000);}
		}

		// ---- Glider Polar: empty weight ----
		[Category("Polar")]
		[DisplayName("Empty Weight [kg]")]
		[TypeConverter(typeof(IntNodataConverter))]
		public int EmptyWeight {
			get{ return polar.EmptyWeight;}
			set{ polar.EmptyWeight = Math.Min(Math.Max(value, 0), 1000);}
		}
		// ------------ END POLAR ------------------------

		// ------------------ MacCready setting -------------
		[Browsable(false)]
		[DisplayName("MacCready")]
		[Category(" ")]
		public double Mc
		{
			get{ return _mc;}
			// Mc, Overload, Bugs and Stall are hidden from the grid. Their setters clamp Mc to
			// 0..5, Overload to 1..2 and Bugs to 0..30, and keep Stall at 0 or more.
			set{ _mc = Math.Min(Math.Max(value, 0.0), 5.0);}
		}
	
		// ------------------------ BALLAST -------------------
		[DisplayName("Ballast")]
		[Browsable(false)]
		[Category(" ")]
		public double  Overload
		{
			get{ return overload;}
			set{ overload = Math.Min(Math.Max(value, 1.0), 2.0);}
		}
	
		// --------------------- BUGS ---------------------		
		[DisplayName("Bugs")]
		[Browsable(false)]
		[Category(" ")]
		public double Bugs
		{
			get{ return bugs;}
			set{ bugs = Math.Min(Math.Max(value, 0.0),30.0);}
		}
	
		// ------------------------- STALL ----------------------

		[Browsable(false)]
		[DisplayName("Stall")]
		[Category(" ")]
		public double Stall
		{
			get{ return stall;}
			set{ stall = Math.Max(value,0.0);}
		}

		// ---------------------- Vario Fill ------------------
		
		[DisplayName("Neg. Brush")]
		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Vario Fill")]
		public Color VarioFillNegBrush {get {return neg.m_brush;} set{ neg.m_brush = value;}}

		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Neg. Pen")]
		[Category("Vario Fill")]
		public Color VarioFillNegPen {get {return neg.m_pen;} set{ neg.m_pen = value;}}

		[DisplayName("Below Mc. Brush")]
		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Vario Fill")]
		public Color VarioFillBelowMcBrush {get {return belowMc.m_brush;} set{ belowMc.m_brush = value;}}

		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Below Mc. Pen")]
		[Category("Vario Fill")]
		public Color VarioFillBelowMcPen {get {return belowMc.m_pen;} set{ belowMc.m_pen = value;}}
	
		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Vario Fill")]
		[DisplayName("Mc. Brush")]
		public Color VarioFillMcBrush {get {return mc.m_brush;} set{ mc.m_brush = value;}}

		[DisplayName("Mc. Pen")]
		[Category("Vario Fill")]
		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Color VarioFillMcPen {get {return mc.m_pen;} set{ mc.m_pen = value;}}

		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Pos. Brush")]
		[Category("Vario Fill")]
		public Color VarioFillPosBrush {get {return pos.m_brush;} set{ pos.m_brush = value;}}

		[DisplayName("Pos. Pen")]
		[Category("Vario Fill")]
		[Editor(typeof(CustomColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Color VarioFillPosPen {get {return pos.m_pen;} set{ pos.m_pen = value;}}





		public GliderSettings(){
			Init();
			this.Text = "Polar";
		}

		public override void Init() {
			Mc = 0;
			Bugs = 0;
			Overload = 1.0;
			Stall = 20.0;
			eteKind = eEteKind.Mc;
			eteUseAlt = true;

			neg.m_brush = Globals.COLOR_DARKGRAY;
			// Each pen colour is ColorMix of its brush colour with light gray, using 70; the brush
			// keeps the pure colour.
			neg.m_pen = DrawingFunctions.ColorMix(Globals.COLOR_DARKGRAY, Globals.COLOR_LIGHTGRAY, 70);
			belowMc.m_brush = Globals.COLOR_BLUE;
			belowMc.m_pen = DrawingFunctions.ColorMix(Globals.COLOR_BLUE, Globals.COLOR_LIGHTGRAY, 70);
			mc.m_brush = Globals.COLOR_ORANGE;
			mc.m_pen = DrawingFunctions.ColorMix(Globals.COLOR_ORANGE, Globals.COLOR_LIGHTGRAY, 70);
			pos.m_brush = Globals.COLOR_RED;
			pos.m_pen = DrawingFunctions.ColorMix(Globals.COLOR_RED, Globals.COLOR_LIGHTGRAY, 70);

			// A matching list entry would overwrite the class, coefficients and load set below, so
			// the name comes first. Wing area is not set here and keeps whatever the lookup left.
			this.GliderType = "Default";
			this.CompetitionClass = eCclass.Standard;
			this.A = 1.94F;
			this.B = -2.9F;
			this.C = 1.69F;
			// MinLoad may derive MinWeight from the wing area, but the next line replaces that
			// weight with NODATA, which the setter clamps into 0..1000.
			this.MinLoad = 30;
			this.MinWeight = Globals.NODATA;
			this.MaxWeight = Globals.NODATA;
			this.EmptyWeight = Globals.NODATA;
		}
       
        /// <summary>
        /// OtherChilds is cleared before the empty check, so a node without children returns false
        /// with the list emptied and the fields unchanged. When the method returns, nav is left on
        /// the last child it read.
        /// </summary>
        public override bool Load(XPathNavigator nav) {
            OtherChilds.Clear();
            if (!nav.HasChildren) { return false; }
            nav.MoveToFirstChild();
            do {
                switch (nav.LocalName) {
                    case "etecalc":
                        ReadEnum(nav.Value, ref eteKind);
                        break;
                    case "eteusealt":
                        ReadBool(nav.Value, ref eteUseAlt);
                        break;
                    case "polar":
                        // A polar element without attributes is skipped, and the current polar
                        // stays as it was.
                        if (!nav.HasAttributes) { break; }
                        // name, class
                        ReadStringAttr(nav, "name", ref polar.GliderType);
                        ReadUshortAttr(nav, "class", ref polar.CompetitionClass);
                        // Values go straight into the struct, so no setter clamp, load/area/weight
                        // recomputation or polar-list lookup applies.
                        ReadFloatAttr(nav, "a", ref polar.A);
                        ReadFloatAttr(nav, "b", ref polar.B);
                        ReadFloatAttr(nav, "c", ref polar.C);
                        ReadFloatAttr(nav, "minload", ref polar.MinLoad);
                        ReadFloatAttr(nav, "wingarea", ref polar.WingArea);
                        float weight;
                        weight = 0;
                        // Save writes the weights as doubles, so they are parsed as floats and
                        // rounded, e.g. 315.6 becomes 316. A weight is assigned only when the read
                        // reports success.
                        if (ReadFloatAttr(nav, "minwgt", ref weight))
                            polar.MinWeight = (int) Math.Round(weight);
                        weight = 0;
                        if (ReadFloatAttr(nav, "maxwgt", ref weight))
                            polar.MaxWeight = (int)Math.Round(weight);
                        weight = 0;
                        if (ReadFloatAttr(nav, "empty", ref weight))
                            polar.EmptyWeight = (int)Math.Round(weight);
                        break;
                    case "mc":
                        // These also bypass their setter clamps, so an overload of 3 in the file
                        // stays 3.
                        ReadDouble(nav.Value, ref this._mc);
                        break;
                    case "bugs":
                        ReadDouble(nav.Value, ref this.bugs);
                        break;
                    case "overload":
                        ReadDouble(nav.Value, ref this.overload);
                        break;
                    case "stall":
                        ReadDouble(nav.Value, ref this.stall);
                        break;
                    case "fill":
                        // The navigator moves down into the fill children, and MoveToParent
                        // returns it so the outer loop goes on with the siblings of fill. Bands
                        // are matched on Name, and unknown children of fill are neither read nor
                        // kept.
                        if (!nav.HasChildren) { break; }
                        nav.MoveToFirstChild();
                        do {
                            switch (nav.Name) {
                                case "neg":
                                    ReadFill(nav, ref neg);
                                    break;
                                case "belowmc":
                                    ReadFill(nav, ref belowMc);
                                    break;
                                case "mc":
                                    ReadFill(nav, ref mc);
                                    break;
                                case "pos":
                                    ReadFill(nav, ref pos);
                                    break;
                            }

                        } while (nav.MoveToNext());
                        nav.MoveToParent();
                        break;
                    default:
                        // Cloned because nav keeps moving; SaveOthers writes these elements back.
                        OtherChilds.Add(nav.Clone());
                        break;
                }

            } while (nav.MoveToNext());
            return true;
        }
		
        /// <summary>
        /// Uses the same element and attribute names that Load reads, with the ETE kind written as
        /// its integer value. SaveOthers runs just before the glider element is closed, so kept
        /// unknown elements follow the known ones.
        /// </summary>
        public override void Save(XmlWriter e) {
		    e.WriteStartElement("glider");
		        WriteInt(e, "etecalc", (int)eteKind);
		        WriteBool(e, "eteusealt", eteUseAlt);
                e.WriteStartElement("polar");
                    e.WriteAttributeString("name", this.GliderType);
                    WriteIntAttr(e, "class", (int)this.CompetitionClass);
                    WriteDoubleAttr(e, "a", this.A);
                    WriteDoubleAttr(e, "b", this.B);
                    WriteDoubleAttr(e, "c", this.C);
                    WriteDoubleAttr(e, "wingarea", this.WingArea);
                    WriteDoubleAttr(e, "minload", this.MinLoad);
                    WriteDoubleAttr(e, "minwgt", this.MinWeight);
                    WriteDoubleAttr(e, "maxwgt", this.MaxWeight);
                    WriteDoubleAttr(e, "empty", this.EmptyWeight);
                e.WriteEndElement();
                WriteDouble(e, "mc", this.Mc);
                WriteDouble(e, "bugs", this.Bugs);
                WriteDouble(e, "overload", this.Overload);
                WriteDouble(e, "stall", this.Stall);
                e.WriteStartElement("fill");
                    WriteFill(e, "neg", neg);
                    WriteFill(e, "belowmc", belowMc);
                    WriteFill(e, "mc", mc);
                    WriteFill(e, "pos", pos);
                e.WriteEndElement();
				SaveOthers(e);
            e.WriteEndElement();
        }

	}



}
