/*
 * Draws one configurable instrument gauge (an arc dial, a bar or plain text) for a quantity picked
 * by GaugeSymType, edited in a property grid and stored as a "gaugesym" XML element. Init loads
 * per-kind defaults. Most setters update visibleProperties, which decides the grid rows shown, and
 * call UpdateLayout, which splits Bounds into m_gaugeBox, m_labelBox and m_valueBox and drops the
 * cached tape bitmaps. OnPaint reads those boxes, converts the value through m_unit and calls
 * PaintArc or PaintBar plus PaintText; in multi-value mode it shifts the boxes per slot and
 * restores them afterwards. ReadXml runs Init for the stored kind first, so absent attributes keep
 * that kind's defaults.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.Core.Converters;
using GalveDex.XML.Structure.Base;
using GalveDex.XML.Structure.Reader;
using GalveDex.XML.Structure.Writer;
using GalveDex.GUI.Drawing;
using GalveDex.GUI.Forms;
using GalveDex.GUI.Editors;
using GalveDex.GUI.Editors.ColorEditor;
using GalveDex.GUI.Editors.RangeFormatEditor;
using GalveDex.Symbols.Base;

namespace GalveDex.Symbols
{
	[Serializable]
	public class GaugeSym : NavSym
	{
		#region Subclasses

		/// <summary>
		/// Placement of a text relative to the gauge box. Nowhere hides the text. Center is kept
		/// only for Arc gauges, because the LabelSnap, ValueSnap and MultiSnap getters turn it into
		/// Nowhere for any other display type.
		/// </summary>
		[TypeConverter(typeof(GaugeTextSnapEnumConverter))]
		public enum GaugeTextSnap {
			Nowhere,
			Left,
			Top,
			Right,
			Bottom,
			Center
		}

		/// <summary>
		/// Used only by multi-value bar gauges. Before and After reserve a strip one tape width
		/// thick above/left or below/right of the slots, for a flat legend bar drawn in OnPaint;
		/// Hide reserves nothing.
		/// </summary>
		public enum LegendVisibility {
			Hide,
			Before,
			After
		}
		
		/// <summary>
		/// Flags tested by PaintBar. Full, or Pointer with a value, draws the whole tape image;
		/// anything else uses cut mode. The pointer is drawn for Pointer or Both. Full is zero and
		/// hidden from the grid; OnPaint uses it for the legend bar.
		/// </summary>
		[Flags]
		public enum BarGaugeStyle {
			[Browsable(false)]
			Full	= 0x00,
			Pointer = 0x01,
			Cut		= 0x02,
			Both	= Pointer | Cut,
		}
		#endregion

		#region Internals

		#region Members

		private const bool SHOW_HIDDEN = false;

		/// <summary>
		/// Kind of measured quantity. The SymType setter, Init and ReadXml mirror its unsigned
		/// number into Name, which is how the kind is persisted and recovered.
		/// </summary>
		protected	GaugeSymType		m_iSymType	     = GaugeSymType.SYM_GAUGE;

		#endregion
		
		#region Properties

		/// <summary>
		/// Changing the kind rewrites Name and shows the UseGlobalUnit row only when the kind has
		/// at least one unit. The same list goes to m_ranges as its allowed units. Example:
		/// SYM_GAUGE gets null from GetUnitList, so the row is removed; SYM_GM_RPM gets one unit,
		/// so the row is added, and only once.
		/// </summary>
		[Category(" ")]
		[Browsable(false)]
		[DisplayName("Symbol Type")]
		public GaugeSymType SymType {
			get { return m_iSymType; }
			set
			{
				m_iSymType = value;
				Name = ((UInt32)m_iSymType).ToString();
				string[] units = GetUnitList(m_iSymType);
				if (units == null || units.Length == 0) {
					visibleProperties.Remove("UseGlobalUnit");
				}
				else {
					if (!visibleProperties.Contains("UseGlobalUnit"))
						visibleProperties.Add("UseGlobalUnit");
				}
				m_ranges.AllowedUnits = units;
				UpdateLayout();
			}
		}

		#region Apperance

		/// <summary>
		/// Backing field written directly by Init and by the temporary Bar switch in UpdateLayout;
		/// the snap getters also read it. Writing it directly skips the grid-row update, so Init
		/// reassigns DisplayType at its end.
		/// </summary>
		private	GaugeDisplayType	displayType;
		/// <summary>
		/// Switching style shows the arc-only rows for Arc, the bar-only rows for Bar, and the
		/// shared pointer, tape and marker rows for either; TextOnly hides all three groups. The
		/// Contains checks keep each name in visibleProperties at most once when the same style is
		/// set again.
		/// </summary>
		[TypeConverter(typeof(EnumDescConverter))]
		[Category("Apperance")]
		[DisplayName("Display Style")]
		[Browsable(true)]
		public GaugeDisplayType DisplayType {
			get	{ return displayType; }
			set
			{
				displayType = value;

				string name;
				foreach (string p in arcProperties) {
					name = p;
					if (displayType == GaugeDisplayType.Arc) {
						if (!visibleProperties.Contains(name))
							visibleProperties.Add(name);
					}
					else
						visibleProperties.Remove(name);
				}

				foreach (string p in barProperties) {
					name = p;
					if (displayType == GaugeDisplayType.Bar) {
						if (!visibleProperties.Contains(name))
							visibleProperties.Add(name);
					}
					else
						visibleProperties.Remove(name);
				}
				
				foreach (string p in arcbarProperties) {
					name = p;
					if (displayType == GaugeDisplayType.Arc || displayType == GaugeDisplayType.Bar) {
						if (!visibleProperties.Contains(name))
							visibleProperties.Add(name);
					}
					else
						visibleProperties.Remove(name);
				}

				UpdateLayout();
			}
		}

		#endregion

		#region Multiples

		// for all multi-value gauge
		private	byte			m_iMultiMax		 =   1;
		/// <summary>
		/// Upper limit on slots. Init fixes it per kind (6 for EGT, 2 for battery temperature) and
		/// the grid cannot set it. WriteXml writes the multi element only when it exceeds 1.
		/// </summary>
		[Browsable(false)]
		[DisplayName("Max")]
		[Category("Multiples")]
		public byte MultiMax { get { return m_iMultiMax; } }

		/// <summary>
		/// Requested slot count as stored. The MultiCount getter and CountMultiples both clamp it
		/// to m_iMultiMax, so a stored 4 reads as 1 for a kind whose maximum is 1.
		/// </summary>
		private	byte			m_iMultiCount	 =   1;
		[Browsable(true)]
		[DisplayName("Gauges")]
		[Category("Multiples")]
		public byte MultiCount { get { return (byte)Math.Min(m_iMultiCount, m_iMultiMax); } set { m_iMultiCount = value; UpdateLayout(); } }

		/// <summary>
		/// Legend choice; it changes the layout only when the display style is Bar.
		/// </summary>
		private	LegendVisibility m_eMultiLegend	 = LegendVisibility.Hide;
		[Category("Multiples")]
		[DisplayName("Legend Visibility")]
		[Browsable(true)]
		public LegendVisibility MultiLegend { get { return m_eMultiLegend; } set { m_eMultiLegend = value; UpdateLayout(); } }

		/// <summary>
		/// Comma-separated per-slot captions read by GetMultiLabelAt; slots without an entry fall
		/// back to their number.
		/// </summary>
		private	string			m_csMultiLabels	 = "";
		[DisplayName("Multi Labels")]
		[Browsable(true)]
		[Category("Multiples")]
		public string MultiLabels { get { return m_csMultiLabels; } set { m_csMultiLabels = value; UpdateLayout(); } }

		/// <summary>
		/// Snap of the one shared caption (LabelText) in multi-value mode. UpdateLayout uses it as
		/// the label snap when it lays out the outer box.
		/// </summary>
		private GaugeTextSnap m_eMultiSnap = GaugeTextSnap.Top;
		[DisplayName("Main Label Snap")]
		[Browsable(true)]
		[Category("Multiples")]
		public GaugeTextSnap MultiSnap { get { return m_eMultiSnap == GaugeTextSnap.Center && displayType != GaugeDisplayType.Arc ? GaugeTextSnap.Nowhere : m_eMultiSnap; } set { m_eMultiSnap = value; UpdateLayout(); } }

		#endregion

		#region Ranges

		private	RangesFormat		m_ranges		 = new RangesFormat();
		/// <summary>
		/// Replacing the whole ranges object rebuilds m_unit from its unit and redoes the layout
		/// for the new value text width. It also recentres Value between the new tape limits.
		/// </summary>
		[Category(" ")]
		[Browsable(true)]
		[DisplayName("Format")]
		[TypeConverter(typeof(RangeFormatConverter))]
		[Editor(typeof(RangeFormatEditorNonEmpty), typeof(UITypeEditor))]
		public RangesFormat Ranges {
			get { return m_ranges; }
			set
			{
				m_ranges = value;
				m_unit = GetSi2Unit(m_iSymType, m_ranges.Unit);
				UpdateLayout();
				UpdateVal();
			}
		}

		/// <summary>
		/// String form of the ranges, used by the XML code and Init. If the assigned format gives
		/// fewer than one entry, "0 1" is stored instead. m_unit is rebuilt only after the format
		/// is final, so it reflects m_ranges.Unit for the stored format.
		/// </summary>
		private string RangeFormat {
			get { return m_ranges.Format; }
			set { m_ranges.Format = value; if (m_ranges.GetSize() < 1) m_ranges.Format = "0 1"; m_unit = GetSi2Unit(m_iSymType, m_ranges.Unit); UpdateLayout(); UpdateVal(); }
		}

		/// <summary>
		/// Tape bounds live inside m_ranges. Setting one recentres Value but does not redo the
		/// layout. WriteXml omits a bound equal to NODATA, and the FloatNodataConverter edits it in
		/// the grid.
		/// </summary>
		[TypeConverter(typeof(FloatNodataConverter))]
		[Category(" ")]
		[DisplayName("Tape Min bound")]
		[Browsable(true)]
		public float MinBound {
			get { return m_ranges.MinBound; }
			set { m_ranges.MinBound = value; UpdateVal(); }
		}

		[TypeConverter(typeof(FloatNodataConverter))]
		[DisplayName("Tape Max Bound")]
		[Category(" ")]
		[Browsable(true)]
		public float MaxBound {
			get { return m_ranges.MaxBound; }
			set { m_ranges.MaxBound = value; UpdateVal(); }
		}

		/// <summary>
		/// Only repaints. The flag is stored as the "globalunit" attribute, and its row is shown
		/// only for kinds with a unit list.
		/// </summary>
		private bool m_bUseGlobalUnit = false;
		[DisplayName("Display Global Units")]
		[TypeConverter(typeof(YesNoConverter))]
		[Category(" ")]
		[Browsable(true)]
		public bool UseGlobalUnit { get { return m_bUseGlobalUnit; } set { m_bUseGlobalUnit = value; Invalidate(); } }

		#endregion

		#region Pointer

		/// <summary>
		/// Pointer settings shared by the Arc and Bar styles; Init replaces the instance. The
		/// pointer setters below only invalidate, because the pointer is drawn on each paint rather
		/// than baked into surGauge.
		/// </summary>
		protected GaugePointer		pointer			 = new GaugePointer();
		[DisplayName("Offset")]
		[Browsable(true)]
		[Category("Pointer")]
		public short PointerOffset { get { return pointer.Offset; } set { pointer.Offset = value; Invalidate(); } }
		[Browsable(true)]
		[DisplayName("Fill")]
		[Category("Pointer")]
		[Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
		public Color PointerFill { get { return pointer.fill; } set { pointer.fill = value; Invalidate(); } }
		[DisplayName("Outline")]
		[Category("Pointer")]
		[Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
		[Browsable(true)]
		public Color PointerOutline { get { return pointer.outline; } set { pointer.outline = value; Invalidate(); } }
		[DisplayName("Is Filled")]
		[Browsable(true)]
		[Category("Pointer")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool PointerFilled { get { return pointer.filled; } set { pointer.filled = value; Invalidate(); } }
		/// <summary>
		/// Arc view of the shared pointer.Shape. Shapes outside the arc subset, such as Rectangle,
		/// read as Long, but pointer.Shape itself stays unchanged until this setter runs. Unknown
		/// inputs to the setter also become Long.
		/// </summary>
		[DisplayName("Shape")]
		[Category("Pointer")]
		[Browsable(true)]
		public GaugeArcPointerShape PointerShapeArc {
			get {
				switch (pointer.Shape) {
					default:
					case GaugePointerShape.Long:		return GaugeArcPointerShape.Long;
					case GaugePointerShape.Obelisk:		return GaugeArcPointerShape.Obelisk;
					case GaugePointerShape.Deltoid:		return GaugeArcPointerShape.Deltoid;
					case GaugePointerShape.Arrow:		return GaugeArcPointerShape.Arrow;
				}
			}
			set {
				switch (value) {
					default:
					case GaugeArcPointerShape.Long:		pointer.Shape = GaugePointerShape.Long;		break;
					case GaugeArcPointerShape.Obelisk:	pointer.Shape = GaugePointerShape.Obelisk;	break;
					case GaugeArcPointerShape.Deltoid:	pointer.Shape = GaugePointerShape.Deltoid;	break;
					case GaugeArcPointerShape.Arrow:	pointer.Shape = GaugePointerShape.Arrow;	break;
				}
				Invalidate();
			}
		}
		/// <summary>
		/// Bar view of pointer.Shape, with the same pattern as PointerShapeArc; Rectangle is the
		/// fallback for shapes and inputs outside the bar subset.
		/// </summary>
		[DisplayName("Shape")]
		[Browsable(true)]
		[Category("Pointer")]
		public GaugeBarPointerShape PointerShapeBar {
			get {
				switch (pointer.Shape) {
					default:
					case GaugePointerShape.Rectangle:		return GaugeBarPointerShape.Rectangle;
					case GaugePointerShape.LowerTriangle:	return GaugeBarPointerShape.LowerTriangle;
					case GaugePointerShape.UpperTriangle:	return GaugeBarPointerShape.UpperTriangle;
					case GaugePointerShape.House:			return GaugeBarPointerShape.House;
				}
			}
			set {
				switch (value) {
					default:
					case GaugeBarPointerShape.Rectangle:		pointer.Shape = GaugePointerShape.Rectangle;		break;
					case GaugeBarPointerShape.LowerTriangle:	pointer.Shape = GaugePointerShape.LowerTriangle;	break;
					case GaugeBarPointerShape.UpperTriangle:	pointer.Shape = GaugePointerShape.UpperTriangle;	break;
					case GaugeBarPointerShape.House:			pointer.Shape = GaugePointerShape.House;			break;
				}
				Invalidate();
			}
		}
		/// <summary>
		/// Size factor in percent: Init sets 100, and the lambda kind sets 200.
		/// </summary>
		[DisplayName("Scale [%]")]
		[Browsable(true)]
		[Category("Pointer")]
		public short PointerScale { get { return pointer.Scale; } set { pointer.Scale = value; Invalidate(); } }
		#endregion

		#region Tape

		/// <summary>
		/// Tape geometry used by both cached images and by the layout; Init creates it. Its width
		/// also sets the legend strip, the cap offsets in PaintBar and the minimum gauge box size
		/// in UpdateLayout.
		/// </summary>
		private	TapeProperties		tape;
		/// <summary>
		/// The width setter refreshes the pointer. In multi-value mode, where the legend strip
		/// depends on the width, it redoes the whole layout; otherwise it only drops the cached
		/// images.
		/// </summary>
		[Category("Tape")]
		[Browsable(true)]
		[DisplayName("Thickness")]
		public ushort TapeWidth { get { return tape.width; }
			set {
				tape.width = value;
				pointer.Refresh();
				if (IsMulti()) UpdateLayout();
				else FreeImage();
			}
		}
		/// <summary>
		/// Shading is baked into the cached tape image, so only the cache is dropped.
		/// </summary>
		[TypeConverter(typeof(YesNoConverter))]
		[Browsable(true)]
		[DisplayName("Shaded")]
		[Category("Tape")]
		public bool TapeShaded { get { return tape.shaded; } set { tape.shaded = value; FreeImage(); } }
		/// <summary>
		/// Maps to tape.startCap. True draws a half-round cap at the minimum-value end and makes
		/// PaintBar reserve half a tape width there. In multi-value mode the legend box is trimmed
		/// too, so the layout is redone. The end property below does the same for tape.endCap.
		/// </summary>
		[Browsable(true)]
		[DisplayName("Rounded Start")]
		[Category("Tape")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool TapeFlatStart { get { return tape.startCap; } set { tape.startCap = value; if (IsMulti()) UpdateLayout(); else FreeImage(); } }
		[TypeConverter(typeof(YesNoConverter))]
		[Browsable(true)]
		[DisplayName("Rounded End")]
		[Category("Tape")]
		public bool TapeFlatEnd { get { return tape.endCap; } set { tape.endCap = value; if (IsMulti()) UpdateLayout(); else FreeImage(); } }

		#endregion

		#region Marks

		/// <summary>
		/// Line, tick and tick label settings. They are drawn on each paint, so their setters only
		/// invalidate.
		/// </summary>
		private	GaugeMarkers		markers			 = new GaugeMarkers();
		/// <summary>
		/// Each read of BackgroundColor drops both cached bitmaps without invalidating, so the next
		/// paint rebuilds them with the current colours.
		/// </summary>
		public override Color BackgroundColor { get { FreeImageNoInval(); return base.BackgroundColor; } set { base.BackgroundColor = value; } }
		[TypeConverter(typeof(YesNoConverter))]
		[Category("Line")]
		[Browsable(true)]
		[DisplayName("Show")]
		public bool ShowLine { get { return markers.lineShow; } set { markers.lineShow = value; Invalidate(); } }
		[DisplayName("Offset")]
		[Category("Line")]
		[Browsable(true)]
		public sbyte LineOffset { get { return markers.lineOffset; } set { markers.lineOffset = value; Invalidate(); } }
		[Category("Ticks")]
		[Browsable(true)]
		[DisplayName("Distance")]
		public ushort TickDistance { get { return markers.tickDistance; } set { markers.tickDistance = value; Invalidate(); } }
		[DisplayName("Offset")]
		[Category("Ticks")]
		[Browsable(true)]
		public sbyte TickOffset { get { return markers.tickOffset; } set { markers.tickOffset = value; Invalidate(); } }
		[Category("Ticks")]
		[Browsable(true)]
		[DisplayName("Size")]
		public ushort TickSize { get { return markers.tickSize; } set { markers.tickSize = value; Invalidate(); } }
		[Browsable(true)]
		[DisplayName("Decimals")]
		[Category("Ticks")]
		public byte TickDecimals { get { return markers.tickDecimals; } set { markers.tickDecimals = value; Invalidate(); } }
		[Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
		[DisplayName("Color")]
		[Category("Ticks")]
		[Browsable(true)]
		public Color MarkersColor { get { return markers.color; } set { markers.color = value; Invalidate(); } }
		[Browsable(true)]
		[Category("Tick Labels")]
		[DisplayName("Period")]
		public byte TickLblPeriod { get { return markers.textPeriod; } set { markers.textPeriod = value; Invalidate(); } }
		[DisplayName("Offset")]
		[Browsable(true)]
		[Category("Tick Labels")]
		public short TickLblOffset { get { return markers.textOffset; } set { markers.textOffset = value; Invalidate(); } }

		#endregion

		#region Arc

		/// <summary>
		/// The setter keeps the start angle in 0..359: -90 % 360 is -90, and adding 360 gives 270;
		/// 450 becomes 90. The flaps case in Init writes the field directly and so keeps -90.
		/// </summary>
		private int arcStartAngle;
		[Category("Arc")]
		[Browsable(true)]
		[DisplayName("Start Angle")]
		public int ArcStartAngle {
			get { return arcStartAngle; }
			set { arcStartAngle = value % 360; if (arcStartAngle < 0) arcStartAngle += 360; UpdateLayout(); }
		}

		/// <summary>
		/// Sweep in degrees; the sign is kept, and CalcArcBox counts a negative sweep back from the
		/// start. The setter only reduces it modulo 360, so -450 becomes -90 and 360 becomes 0.
		/// </summary>
		private int arcAngle;
		[Browsable(true)]
		[Category("Arc")]
		[DisplayName("Angle Range")]
		public int ArcAngle {
			get { return arcAngle; }
			set { arcAngle = value % 360; UpdateLayout(); }
		}
		#endregion

		#region Bar

		/// <summary>
		/// The default draws the full tape with a pointer; Init sets Cut for several kinds.
		/// </summary>
		private	BarGaugeStyle barStyle = BarGaugeStyle.Pointer;
		[Category("Bar")]
		[DisplayName("Style")]
		[Browsable(true)]
		public BarGaugeStyle BarStyle { get { return barStyle; } set { barStyle = value; Invalidate(); } }
		/// <summary>
		/// True lays the bar out left to right, false bottom to top. The setter reassigns
		/// pointer.Shape to its own value, so GaugePointer's Shape setter runs again after the
		/// direction change, and then it redoes the layout.
		/// </summary>
		private	bool barHorizontal;
		[Browsable(true)]
		[Category("Bar")]
		[TypeConverter(typeof(HorVertConverter))]
		[DisplayName("Direction")]
		public bool BarHorizontal { get { return barHorizontal; } set { barHorizontal = value; pointer.Shape = pointer.Shape; UpdateLayout(); } }

		#endregion

		#region TextSnap

		private	GaugeTextSnap	labelSnap	= GaugeTextSnap.Bottom;
		[Browsable(true)]
		[DisplayName("Label Snap")]
		[Category("Text")]
		public GaugeTextSnap LabelSnap {
			// Center is reported as Nowhere unless the style is Arc. UpdateLayout therefore hides
			// a centred label on bar and text gauges, while the stored labelSnap is kept and
			// written to XML unchanged.
			get { return labelSnap == GaugeTextSnap.Center && displayType != GaugeDisplayType.Arc ? GaugeTextSnap.Nowhere : labelSnap; }
			set { labelSnap = value; UpdateLayout(); }
		}

		/// <summary>
		/// "---" matches the fallback of GetDefaultLabelText. WriteXml stores the text only when it
		/// differs from the default for the current kind.
		/// </summary>
		private string				labelText		 = "---";
		[Category("Text")]
		[Browsable(true)]
		[DisplayName("Label Text")]
		public string LabelText { get { return labelText; } set { labelText = value; UpdateLayout(); } }
		/// <summary>
		/// Same Center-to-Nowhere rule as LabelSnap.
		/// </summary>
		[DisplayName("Value Snap")]
		[Category("Text")]
		[Browsable(true)]
		public GaugeTextSnap ValueSnap { get { return valueSnap == GaugeTextSnap.Center && displayType != GaugeDisplayType.Arc ? GaugeTextSnap.Nowhere : valueSnap; } set { valueSnap = value; UpdateLayout(); } }
		/// <summary>
		/// Toggles the unit suffix that FormatValueText appends. The layout is redone because the
		/// widest value text changes width.
		/// </summary>
		[TypeConverter(typeof(ShowHideConverter))]
		[Category("Text")]
		[DisplayName("Value Unit")]
		[Browsable(true)]
		public bool ShowUnit { get { return valueUnit; } set { valueUnit = value; UpdateLayout(); } }
		[TypeConverter(typeof(EnumDescConverter))]
		[DisplayName("Value Coloring")]
		[Category("Text")]
		[Browsable(true)]
		public GaugeTextColoring ValueColoring { get { return valueColoring; } set { valueColoring = value; Invalidate(); } }
		/// <summary>
		/// The number of decimals changes the width of the widest value text measured in
		/// UpdateLayout, so the layout is redone.
		/// </summary>
		[DisplayName("Value Decimal Places")]
		[Browsable(true)]
		[Category("Text")]
		public byte ValueDecimals {
			get { return m_iValueDecimals; }
			set { m_iValueDecimals = value; UpdateLayout(); FontSize = 4; }
		}
		/// <summary>
		/// These font wrappers make font changes redo the layout, since text extents size the label
		/// and value boxes.
		/// </summary>
		[TypeConverter(typeof(FontSizeConverter))]
		[SRDisplayName("DisplayName_FontSize")]
		[Browsable(true)]
		[SRCategory("Category_Font")]
		public int GaugeFontSize {
			get { return FontSize; }
			set { FontSize = value; UpdateLayout(); }
		}
		[SRDisplayName("DisplayName_FontStyle")]
		[Browsable(true)]
		[SRCategory("Category_Font")]
		public FontFlags GaugeFontFlags {
			get { return FontFlags; }
			set { FontFlags = value; UpdateLayout(); }
		}

		#endregion

		#region Value

		/// <summary>
		/// Backing fields for the Text category. Init and ReadXml write them directly to avoid one
		/// layout pass per field.
		/// </summary>
		private GaugeTextSnap valueSnap;
		private bool valueUnit;
		private GaugeTextColoring valueColoring;
		private byte m_iValueDecimals;

		/// <summary>
		/// Value shown by the symbol. GetNewestValue returns it for every slot.
		/// </summary>
		private	float				_value			 = 0;
		[Category(" ")]
		[DisplayName("Value")]
		[Browsable(false)]
		public float Value {
			get { return _value; }
			set { SetProperty<float>("Value", ref _value, value); Invalidate(); }
		}
		/// <summary>
		/// Recentres the value on the middle of the tape: MinTape 0 and MaxTape 50 give 25. Runs
		/// when the ranges or the bounds change.
		/// </summary>
		private void UpdateVal() {
			Value = (m_ranges.MinTape + m_ranges.MaxTape) / 2;
		}

		#endregion

		#region DataSource

		/// <summary>
		/// Choosing a source shows or hides the DataLane row, depending on whether the source uses
		/// lanes.
		/// </summary>
		[Category(" ")]
		[DisplayName("Data Source")]
		[Browsable(true)]
		[TypeConverter(typeof(EnumDescConverter))]
		public eGaugeDataSource DataSource {
			get { return m_dataSource.selected; }
			set { m_dataSource.selected = value; setAttrVisibility(m_dataSource.showLanes(), "DataLane"); UpdateLayout(); }
		}
		/// <summary>
		/// DataLane and DataLaneAlt share m_dataSource.lane. The alternative enum is cast from the
		/// same integer, so only the names offered in the grid differ.
		/// </summary>
		[TypeConverter(typeof(EnumDescConverter))]
		[DisplayName("Data Source Lane")]
		[Browsable(true)]
		[Category(" ")]
		public eGaugeDataLane DataLane {
			get { return m_dataSource.lane; }
			set { m_dataSource.lane = value; ShowHideDataLane(); }
		}
		[DisplayName("Data Source Lane")]
		[Category(" ")]
		[TypeConverter(typeof(EnumDescConverter))]
		[Browsable(true)]
		public eGaugeDataLaneAlternative DataLaneAlt {
			get { return (eGaugeDataLaneAlternative)m_dataSource.lane; }
			set { m_dataSource.lane = (eGaugeDataLane)value; ShowHideDataLane(); }
		}

		/// <summary>
		/// When the source uses lanes, exactly one of the two lane rows is shown: DataLaneAlt for
		/// the fuel-flow kind on the EBox source, and DataLane otherwise. Without lanes both are
		/// hidden.
		/// </summary>
		private void ShowHideDataLane() { 
			if (m_dataSource.showLanes()) {
				bool doFuelFlowHack = m_iSymType == GaugeSymType.SYM_GM_FUELFLOWRPM && DataSource == eGaugeDataSource.EBox;

				setAttrVisibility(!doFuelFlowHack, "DataLane");
				setAttrVisibility(doFuelFlowHack, "DataLaneAlt");
			} else {
				setAttrVisibility(false, "DataLane");
				setAttrVisibility(false, "DataLaneAlt");
			}

			UpdateLayout();
		}

		/// <summary>
		/// Adds or removes a grid row name. Repeated calls leave exactly one entry or none.
		/// </summary>
		private void setAttrVisibility(bool on, string name) {
			if (on) {
				if (!visibleProperties.Contains(name))
					visibleProperties.Add(name);
			}
			else {
				if (visibleProperties.Contains(name))
					visibleProperties.Remove(name);
			}
		}

		#endregion

		/// <summary>
		/// Data source and lane selection, serialized as "source" and "lane".
		/// </summary>
		private sGaugeDataSource m_dataSource = new sGaugeDataSource();
		/// <summary>
		/// Boxes filled by UpdateLayout and read by the paint methods. Multi-value painting shifts
		/// them temporarily and restores them afterwards.
		/// </summary>
		private CRect m_gaugeBox = new CRect(), m_labelBox = new CRect(), m_valueBox = new CRect();
		/// <summary>
		/// UpdateLayout clears these when a snap resolves to Nowhere, and PaintText then skips the
		/// hidden text.
		/// </summary>
		private bool m_bShowLabelText = true, m_bShowValueText = true;
		/// <summary>
		/// Outer caption box and legend strip for multi-value mode, kept apart from the per-slot
		/// boxes.
		/// </summary>
		private CRect m_multiLabelBox = new CRect(), m_multiLegendBox = new CRect();
		/// <summary>
		/// Unit wrapper built by GetSi2Unit from the ranges unit. OnPaint converts each value
		/// through it, once for the pointer and once for the text.
		/// </summary>
		private SGaugeUnit m_unit = new SGaugeUnit();

		#endregion

		#endregion
		
		#region Cache
		/// <summary>
		/// Cached tape images; null means they are rebuilt on the next paint. surGauge is reused by
		/// every bar slot, since all slots have the same size, and surLegend holds the legend bar.
		/// </summary>
		private Bitmap surGauge = null;
		private Bitmap surLegend = null;
		#endregion

		#region Constructor

		/// <summary>
		/// Defaults to the generic SYM_GAUGE kind.
		/// </summary>
		public GaugeSym(PageBase pageBase) : this(pageBase, GaugeSymType.SYM_GAUGE) { }
		/// <summary>
		/// Replaces the base list of grid rows with this symbol's rows before Init runs. Init's
		/// setters add and remove rows, and clearing the list afterwards would wipe those changes.
		/// </summary>
		public GaugeSym(PageBase pageBase, GaugeSymType type)
			: base(pageBase, SHOW_HIDDEN, 0, 0, 150, 140)
		{
			visibleProperties.Clear();
			visibleProperties.AddRange(new string[] {
				"Size", "Location", "BackgroundColor", "BorderColor", "GaugeFontFlags", "GaugeFontSize", "TextColor",
				"SymType", "DisplayType", "Value", "Ranges", "DataSource", "MinBound", "MaxBound", "ValueSnap",
				"LabelText", "LabelSnap", "ShowUnit", "ValueColoring", "ValueDecimals",
				"MultiMax", "MultiCount", "MultiLegend", "MultiLabels", "MultiSnap" });

			MinimumSize = new Size(15, 15);
			
			Init(type);
			
			multipleAllowed = true;

			// The SymType and DataSource rows stay visible only for the two device types tested
			// here; with no Device they stay visible too.
			if (Device!=null)
			{
				bool isCopilot = (Device.DeviceType == LXDeviceType.eCopilot7)
						|| (Device.DeviceType == LXDeviceType.eCopilot10);

				if (!isCopilot)
				{
					visibleProperties.Remove("SymType");
					visibleProperties.Remove("DataSource");
				}
			}
		}
		
		/// <summary>
		/// Row groups toggled by the DisplayType setter: arc-only rows, bar-only rows, and rows
		/// shared by both styles.
		/// </summary>
		static readonly string[] arcProperties = { "ArcStartAngle", "ArcAngle", "PointerShapeArc" };
		static readonly string[] barProperties = { "BarStyle", "BarHorizontal", "PointerShapeBar" };
		static readonly string[] arcbarProperties = { "PointerOffset", "PointerFill", "PointerOutline", "PointerFilled", "PointerScale",
			"TapeWidth", "TapeShaded", "TapeFlatStart", "TapeFlatEnd", "ShowLine", "LineOffset", "TickDistance", "TickOffset", "TickSize",
			"TickDecimals", "MarkersColor", "TickLblPeriod", "TickLblOffset", "LegendVisibility" };

		#endregion
		#region Methods

		/// <summary>
		/// Returns the page's SingleStyle as this symbol's parent style.
		/// </summary>
		protected internal override Style GetParentStyle() {
			return ParentPage.SingleStyle;
		}

		#region Xml

		/// <summary>
		/// Reads the base attributes (including Name), derives the kind from Name and runs Init for
		/// it. It then overrides the defaults with whatever attributes and child elements are
		/// present; each read falls back to the current value. Many fields are written directly to
		/// skip per-field layout, and a single UpdateLayout runs at the end.
		/// </summary>
		public override void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			ReadBaseAttr(reader);

			// A Name that does not parse, or is not a defined GaugeSymType number, leaves the kind
			// at SYM_GAUGE without running Init. For example, "abc" throws in uint.Parse, the
			// exception is caught, and Name is rewritten to the SYM_GAUGE number.
			m_iSymType = GaugeSymType.SYM_GAUGE;
			try {
				uint type = uint.Parse(Name);
				if (Enum.IsDefined(typeof(GaugeSymType), type))
					Init((GaugeSymType)type);
			}
			catch {
			}
			Name = ((UInt32)m_iSymType).ToString();

			ReadColorAttr(reader);
			DisplayType = Tools.ReadEnumAttrDef<GaugeDisplayType>(reader, "display", DisplayType);
			RangeFormat = Tools.ReadStringAttrDef(reader, "ranges", RangeFormat);
			UseGlobalUnit = Tools.ReadBoolAttrDef(reader, "globalunit", UseGlobalUnit);
			MinBound = Tools.ReadFloatAttrDef(reader, "boundmin", MinBound);
			MaxBound = Tools.ReadFloatAttrDef(reader, "boundmax", MaxBound);
			// The source is read before the lane, so the visibility of the lane row is decided
			// with the stored source.
			DataSource = Tools.ReadEnumAttrDef<eGaugeDataSource>(reader, "source", DataSource);
			DataLane = Tools.ReadEnumAttrDef<eGaugeDataLane>(reader, "lane", DataLane);

			// Walks the child elements. The loop ends at the first node that is not a start
			// element, such as the closing gaugesym tag.
			while (reader.Read()) {
				if (!reader.IsStartElement())
					break;

				switch (reader.Name) {
					case "pointer":
						PointerOffset = Tools.ReadShortAttrDef(reader, "off", PointerOffset);
						pointer.fill = Tools.ReadColorAttrDef(reader, "brush", pointer.fill);
						pointer.outline = Tools.ReadColorAttrDef(reader, "outline", pointer.outline);
						pointer.filled = Tools.ReadBoolAttrDef(reader, "filled", pointer.filled);
						// The shape is stored directly, so either an arc shape or a bar shape
						// survives as written.
						pointer.Shape = Tools.ReadEnumAttrDef<GaugePointerShape>(reader, "shape", pointer.Shape);
						PointerScale = (short)Tools.ReadIntAttrDef(reader, "scale", PointerScale);
						break;
					case "tape":
						tape.width = (ushort)Tools.ReadIntAttrDef(reader, "width", tape.width);
						tape.shaded = Tools.ReadBoolAttrDef(reader, "shaded", tape.shaded);
						tape.startCap = Tools.ReadBoolAttrDef(reader, "cap0", tape.startCap);
						tape.endCap = Tools.ReadBoolAttrDef(reader, "cap1", tape.endCap);
						break;
					case "markers":
						markers.ReadXmlAttributes(reader);
						break;
					case "bar":
						// Bar settings are written to their fields directly. The arc values below
						// go through the setters, so the start angle is normalized.
						barHorizontal = Tools.ReadBoolAttrDef(reader, "h", barHorizontal);
						barStyle = Tools.ReadEnumAttrDef<BarGaugeStyle>(reader, "style", barStyle);
						break;
					case "arc":
						ArcStartAngle = Tools.ReadIntAttrDef(reader, "start", arcStartAngle);
						ArcAngle = Tools.ReadIntAttrDef(reader, "range", arcAngle);
						break;
					case "text":
						labelSnap = Tools.ReadEnumAttrDef<GaugeTextSnap>(reader, "lblsnap", labelSnap);
						labelText = Tools.ReadStringAttrDef(reader, "lbltext", labelText);
						valueSnap = Tools.ReadEnumAttrDef<GaugeTextSnap>(reader, "valsnap", valueSnap);
						valueColoring = Tools.ReadEnumAttrDef<GaugeTextColoring>(reader, "valcol", valueColoring);
						valueUnit = Tools.ReadBoolAttrDef(reader, "valunit", valueUnit);
						m_iValueDecimals = (byte)Tools.ReadIntAttrDef(reader, "valdec", m_iValueDecimals);
						break;
					case "multi":
						m_iMultiCount = (byte)Tools.ReadIntAttrDef(reader, "num", m_iMultiCount);
						m_eMultiLegend = (LegendVisibility)Tools.ReadIntAttrDef(reader, "legend", (int)m_eMultiLegend);
						m_csMultiLabels = Tools.ReadStringAttrDef(reader, "labels", m_csMultiLabels);
						m_eMultiSnap = Tools.ReadEnumAttrDef<GaugeTextSnap>(reader, "lblsnap", m_eMultiSnap);
						break;
					case "font":
						ReadFontAttributes(reader);
						break;
					// Unknown child names are only logged and then skipped.
					default:
						Console.WriteLine("should not happen");
						break;
				}
			}
			UpdateLayout();
		}

		/// <summary>
		/// Writes one "gaugesym" element, with enums as integers and booleans through
		/// BoolToString01. Pointer, tape and marker children are written only for Bar and Arc, the
		/// bar and arc children only for their own style, and the multi child only when the kind
		/// allows more than one slot. When the kind parses, ReadXml's Init call supplies defaults
		/// for anything omitted.
		/// </summary>
		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("gaugesym");
			WriteBaseAttr(writer);
			WriteColorAttr(writer);
			writer.WriteAttributeString("display", ((int)DisplayType).ToString());
			writer.WriteAttributeString("ranges", RangeFormat);
			writer.WriteAttributeString("globalunit", Tools.BoolToString01(m_bUseGlobalUnit));
			// NODATA bounds are left out, so on reading the value set by Init is kept.
			if (MinBound != Globals.NODATA) writer.WriteAttributeString("boundmin", MinBound.ToString());
			if (MaxBound != Globals.NODATA) writer.WriteAttributeString("boundmax", MaxBound.ToString());
			writer.WriteAttributeString("source", ((int)DataSource).ToString());
			// The lane is written only for the sources that use one.
			if (DataSource == eGaugeDataSource.EBox || DataSource == eGaugeDataSource.Auto)
				writer.WriteAttributeString("lane", ((int)DataLane).ToString());

			if (displayType == GaugeDisplayType.Bar || displayType == GaugeDisplayType.Arc) {
				writer.WriteStartElement("pointer");
				writer.WriteAttributeString("off", PointerOffset.ToString());
				writer.WriteAttributeString("brush", Tools.ConvertToHex(pointer.fill));
				writer.WriteAttributeString("outline", Tools.ConvertToHex(pointer.outline));
				writer.WriteAttributeString("filled", Tools.BoolToString01(pointer.filled));
				writer.WriteAttributeString("shape", ((int)pointer.Shape).ToString());
				writer.WriteAttributeString("scale", PointerScale.ToString());
				writer.WriteEndElement();

				writer.WriteStartElement("tape");
				writer.WriteAttributeString("width", TapeWidth.ToString());
				writer.WriteAttributeString("shaded", Tools.BoolToString01(TapeShaded));
				writer.WriteAttributeString("cap0", Tools.BoolToString01(tape.startCap));
				writer.WriteAttributeString("cap1", Tools.BoolToString01(tape.endCap));
				writer.WriteEndElement();

				markers.WriteXmlNode(writer);
			}

			if (displayType == GaugeDisplayType.Bar) {
				writer.WriteStartElement("bar");
				writer.WriteAttributeString("h", Tools.BoolToString01(barHorizontal));
				writer.WriteAttributeString("style", ((int)barStyle).ToString());
				writer.WriteEndElement();
			}

			if (displayType == GaugeDisplayType.Arc) {
				writer.WriteStartElement("arc");
				writer.WriteAttributeString("start", ArcStartAngle.ToString());
				writer.WriteAttributeString("range", ArcAngle.ToString());
				writer.WriteEndElement();
			}

			writer.WriteStartElement("text");
			writer.WriteAttributeString("lblsnap", ((int)labelSnap).ToString());
			// The label text is written only when it differs from the kind's default.
			if (labelText != GetDefaultLabelText(m_iSymType))
				writer.WriteAttributeString("lbltext", labelText);
			writer.WriteAttributeString("valsnap", ((int)valueSnap).ToString());
			writer.WriteAttributeString("valcol", ((int)valueColoring).ToString());
			writer.WriteAttributeString("valunit", Tools.BoolToString01(valueUnit));
			writer.WriteAttributeString("valdec", m_iValueDecimals.ToString());
			writer.WriteEndElement();

			if (m_iMultiMax > 1) {
				writer.WriteStartElement("multi");
				writer.WriteAttributeString("num", m_iMultiCount.ToString());
				writer.WriteAttributeString("legend", ((int)m_eMultiLegend).ToString());
				writer.WriteAttributeString("labels", m_csMultiLabels);
				writer.WriteAttributeString("lblsnap", ((int)m_eMultiSnap).ToString());
				writer.WriteEndElement();
			}

			WriteFontXml(writer);
			writer.WriteEndElement();
		}

		#endregion

		#region Layout

		/// <summary>
		/// Measures the widest value text from the range and tape limits. It then lays out either
		/// one gauge or, in multi-value mode, the outer caption, one slot and the legend strip. It
		/// ends by refreshing the pointer and dropping the cached images.
		/// </summary>
		private void UpdateLayout() {
			string textMax, textMin;
			{
				// Largest value to show: MaxRange, or the larger of MaxRange and MaxTape when
				// MaxTape is set; the min side mirrors this. Whichever string measures wider,
				// before any unit, is formatted with the unit. Example: limits 0 and 50 with one
				// decimal give "50.0" against "0.0", so "50.0" plus any unit sizes the value box.
				float maxval = m_ranges.MaxTape == Globals.NODATA ? m_ranges.MaxRange : Math.Max(m_ranges.MaxRange, m_ranges.MaxTape);
				textMax = maxval.ToString("F" + ValueDecimals.ToString());
				int maxvalw = m_canvas.GetTextExtent(textMax).Width;
				float minval = m_ranges.MinTape == Globals.NODATA ? m_ranges.MinRange : Math.Min(m_ranges.MinRange, m_ranges.MinTape);
				textMin = minval.ToString("F" + ValueDecimals.ToString());
				int minvalw = m_canvas.GetTextExtent(textMin).Width;
				textMax = FormatValueText(maxvalw > minvalw ? maxval : minval);
			}

			// Multi-value layout runs in two passes: first the outer caption around the whole
			// Bounds, then one slot inside the remaining area.
			if (IsMulti()) {
				// convert the multi-values to single again for the sake of easier layout computation
				GaugeTextSnap savedLabelSnap = labelSnap, savedValueSnap = valueSnap;
				GaugeDisplayType savedDisplayType = displayType;
				// Temporarily uses the multi caption snap, hides the value and pretends Bar style,
				// so the single-gauge layout reserves only the caption. A Center snap thereby
				// becomes Nowhere, and the value size is measured from an empty string.
				labelSnap = m_eMultiSnap;
				valueSnap = GaugeTextSnap.Nowhere;
				displayType = GaugeDisplayType.Bar;
				// compute single layout
				UpdateLayout(Bounds, m_canvas.GetTextExtent(LabelText), m_canvas.GetTextExtent(""));
				labelSnap = savedLabelSnap;
				valueSnap = savedValueSnap;
				displayType = savedDisplayType;
				// Keeps the caption box from the first pass, because the second pass overwrites
				// m_labelBox with the per-slot label.
				m_multiLabelBox = m_labelBox;
				// set multi-layout based on single layout
				CRect multiArea = new CRect(m_gaugeBox.ToRectangle());
				m_multiLegendBox = new CRect(m_gaugeBox.ToRectangle());
				int multiLegendD = 0;
				if (DisplayType == GaugeDisplayType.Bar) {
					switch (m_eMultiLegend) {
						case LegendVisibility.Before:
							// Before and After reserve a full tape width on the side chosen by the
							// direction, while the legend itself is only half a tape width thick
							// (multiLegendD).
							multiLegendD = tape.width / 2;
							if (barHorizontal) multiArea.Top += tape.width; else multiArea.Left += tape.width;
							break;
						case LegendVisibility.After:
							multiLegendD = tape.width / 2;
							if (barHorizontal) multiArea.Bottom -= tape.width; else multiArea.Right -= tape.width;
							break;
					}
				}
				// Shrinks the area to the first slot. Example: height 120, a Before legend with
				// tape 15 and 4 slots: Top moves down 15, leaving 105, and the slot is 105 / 4 =
				// 26 pixels tall.
				if (barHorizontal) multiArea.Bottom = multiArea.Top + multiArea.Height / CountMultiples(); else multiArea.Right = multiArea.Left + multiArea.Width / CountMultiples();
				
				Size multiLabelSize = new Size(0, 0);
				// The per-slot label size is the largest width and the largest height over all
				// slot captions, so every slot gets the same layout.
				for (int i = 0, c = CountMultiples(); i < c; ++i) {
					Size size = m_canvas.GetTextExtent(GetMultiLabelAt(i));
					if (multiLabelSize.Width < size.Width) multiLabelSize.Width = size.Width;
					if (multiLabelSize.Height < size.Height) multiLabelSize.Height = size.Height;
				}
				// compute for the main gauge area
				UpdateLayout(multiArea.ToRectangle(), multiLabelSize, m_canvas.GetTextExtent(textMax));
				// adjust the legend location
				if (DisplayType == GaugeDisplayType.Bar) {
					multiArea = m_gaugeBox;
					// Half the legend thickness, rounded up, is cut off at each capped end so the
					// legend lines up with the straight part of the tape. Tape 15 gives
					// multiLegendD 7 and legendCenter 7 - 3 = 4.
					int legendCenter = multiLegendD - multiLegendD / 2;
					if (barHorizontal) {
						if (MultiLegend == LegendVisibility.Before) m_multiLegendBox.SetRect(multiArea.Left, m_multiLegendBox.Top, multiArea.Right, m_multiLegendBox.Top + multiLegendD);
						else m_multiLegendBox.SetRect(multiArea.Left, m_multiLegendBox.Bottom - multiLegendD, multiArea.Right, m_multiLegendBox.Bottom);
						if (tape.startCap) m_multiLegendBox.Left += legendCenter;
						if (tape.endCap) m_multiLegendBox.Right -= legendCenter;
					} else {
						if (MultiLegend == LegendVisibility.Before) m_multiLegendBox.SetRect(m_multiLegendBox.Left, multiArea.Top, m_multiLegendBox.Left + multiLegendD, multiArea.Bottom);
						else m_multiLegendBox.SetRect(m_multiLegendBox.Right - multiLegendD, multiArea.Top, m_multiLegendBox.Right, multiArea.Bottom);
						// Vertical bars start at the bottom, so the end cap trims the top and the
						// start cap trims the bottom.
						if (tape.endCap) m_multiLegendBox.Top += legendCenter;
						if (tape.startCap) m_multiLegendBox.Bottom -= legendCenter;
					}
				}
			} else {
				UpdateLayout(Bounds, m_canvas.GetTextExtent(labelText), m_canvas.GetTextExtent(textMax));
			}
			pointer.Refresh();
			FreeImage();
		}

		[Flags]
		private enum Position {
			None = 0,
			L = 0x01,
			T = 0x02,
			R = 0x04,
			B = 0x08
		}
		
		/// <summary>
		/// Splits rect into gauge, label and value boxes from the snaps and text sizes. All three
		/// boxes start as the whole rect and both texts start visible; a snap that resolves to
		/// Nowhere hides its text.
		/// </summary>
		private void UpdateLayout(Rectangle rect, Size labelSize, Size valueSize)
		{			
			m_gaugeBox = new CRect(rect);
			m_labelBox = new CRect(rect);
			m_valueBox = new CRect(rect);
			m_bShowLabelText = true;
			m_bShowValueText = true;

			bool isBarH = displayType == GaugeDisplayType.Bar && barHorizontal;
			bool isBarV = displayType == GaugeDisplayType.Bar && !barHorizontal;
			
			// The text-only style places texts in a grid of 3 rows by 4 columns, indexed
			// row*4+col. Left is row 1 col 0, Top is row 0 col 1, Right is row 1 col 2 and Bottom
			// is row 2 col 1. The label slot holds 1 and the value slot holds 2.
			if (displayType == GaugeDisplayType.TextOnly) {
				// compute the grid
				// 0 1 2 3 4
				// 4 5 6 7 4
				// 8 9 0 1 8
				byte[] slot = new byte[3 * 4];
				int i;
				for (i = 0; i < 3 * 4; ++i) slot[i] = 0;
				switch (LabelSnap) {
					case GaugeTextSnap.Left:	slot[4 + 0] = 1; break;
					case GaugeTextSnap.Top:		slot[0 + 1] = 1; break;
					case GaugeTextSnap.Right:	slot[4 + 2] = 1; break;
					case GaugeTextSnap.Bottom:	slot[8 + 1] = 1; break;
					default: m_bShowLabelText = false; break;
				}
				switch (ValueSnap) {
					case GaugeTextSnap.Left:	i = 4 + 0; break;
					case GaugeTextSnap.Top:		i = 0 + 1; break;
					case GaugeTextSnap.Right:	i = 4 + 2; break;
					case GaugeTextSnap.Bottom:	i = 8 + 1; break;
					default: m_bShowValueText = false; break;
				}
				if (m_bShowValueText) {
					// On a clash the value moves one column right, so the label keeps its place.
					// With label and value both at Bottom, the label takes index 9 and the value
					// index 10.
					if (slot[i] != 0) ++i; // preferr label
					slot[i] = 2;
				}
				
				// compute positions for every column and row
				byte xc = 0; // number of used columns
				// Only used columns and rows share the rect, evenly; unused ones take no space.
				// Continuing the example, columns 1 and 2 and row 2 are used, so a 150 by 140 rect
				// gives two cells 75 wide and 140 high, label left and value right.
				bool[] xused = new bool[4];
				for (int x = 0; x < 4; ++x) {
					xused[x] = (slot[x] | slot[x + 4] | slot[x + 8]) != 0;
					if (xused[x]) ++xc;
				}
				int xw = xc == 0 ? 0 : (rect.Width / xc);
				byte yc = 0; // number of used rows
				bool[] yused = new bool[3];
				for (int y = 0; y < 3; ++y) {
					int p = y * 4;
					yused[y] = (slot[p + 0] | slot[p + 1] | slot[p + 2] | slot[p + 3]) != 0;
					if (yused[y]) ++yc;
				}
				int yh = yc == 0 ? 0 : (rect.Height / yc);

				// distribute
				// left:	x * xw = rect.left
				// top:		y * yh = rect.top
				int posy = rect.Top;
				// Texts are centred vertically in their cell and span its full width. posx and
				// posy advance only past used columns and rows.
				for (int y = 0; y < 3; ++y) {
					int posx = rect.Left;
					int p = y * 4;
					for (int x = 0; x < 4; ++x) {
						if (xused[x]) {
							if (slot[p + x] == 1) {
								int th = posy + yh / 2 - labelSize.Height / 2;
								m_labelBox = new CRect(posx, th, posx + xw, th + labelSize.Height);
							}
							else if (slot[p + x] == 2) {
								int th = posy + yh / 2 - valueSize.Height / 2;
								m_valueBox = new CRect(posx, th, posx + xw, th + valueSize.Height);
							}
							posx += xw;
						}
					}
					if (yused[y]) posy += yh;
				}
			}
			else {
				// texts snapped around the gauge
				bool centerLabelV = false, centerLabelH = false;
				// A label snapped to a side cuts its width or height off the gauge box. Further
				// down it is centred along the other axis.
				switch (LabelSnap) {
					case GaugeTextSnap.Left:
						m_gaugeBox.Left += labelSize.Width;
						m_labelBox.Right = m_gaugeBox.Left;
						centerLabelV = true;
						break;
					case GaugeTextSnap.Top:
						m_gaugeBox.Top += labelSize.Height;
						m_labelBox.Bottom = m_gaugeBox.Top;
						centerLabelH = true;
						break;
					case GaugeTextSnap.Right:
						m_gaugeBox.Right -= labelSize.Width;
						m_labelBox.Left = m_gaugeBox.Right;
						centerLabelV = true;
						break;
					case GaugeTextSnap.Bottom:
						m_gaugeBox.Bottom -= labelSize.Height;
						m_labelBox.Top = m_gaugeBox.Bottom;
						centerLabelH = true;
						break;
					case GaugeTextSnap.Center:
						centerLabelH = centerLabelV = true;
						break;
					default:
						m_bShowLabelText = false;
						break;
				}
				bool centerValueV = false, centerValueH = false;
				// Value snapped to a side. Along the bar's own direction (Left/Right on a
				// horizontal bar, Top/Bottom on a vertical one) it is cut off after any label
				// strip, so the two sit in a row. Otherwise the gauge edge is measured from rect,
				// overlapping a label strip on the same side, and the pair is split further down.
				switch (ValueSnap) {
					case GaugeTextSnap.Left:
						if (isBarH) m_gaugeBox.Left += valueSize.Width;
						else m_gaugeBox.Left = rect.Left + valueSize.Width;
						m_valueBox.Right = m_gaugeBox.Left;
						m_valueBox.Left = m_valueBox.Right - valueSize.Width;
						centerValueV = true;
						break;
					case GaugeTextSnap.Top:
						if (isBarV) m_gaugeBox.Top += valueSize.Height;
						else m_gaugeBox.Top = rect.Top + valueSize.Height;
						m_valueBox.Bottom = m_gaugeBox.Top;
						m_valueBox.Top = m_valueBox.Bottom - valueSize.Height;
						centerValueH = true;
						break;
					case GaugeTextSnap.Right:
						if (isBarH) m_gaugeBox.Right -= valueSize.Width;
						else m_gaugeBox.Right = rect.Right - valueSize.Width;
						m_valueBox.Left = m_gaugeBox.Right;
						m_valueBox.Right = m_valueBox.Left + valueSize.Width;
						centerValueV = true;
						break;
					case GaugeTextSnap.Bottom:
						if (isBarV) m_gaugeBox.Bottom -= valueSize.Height;
						else m_gaugeBox.Bottom = rect.Bottom - valueSize.Height;
						m_valueBox.Top = m_gaugeBox.Bottom;
						m_valueBox.Bottom = m_valueBox.Top + valueSize.Height;
						centerValueH = true;
						break;
					case GaugeTextSnap.Center:
						centerValueH = centerValueV = true;
						break;
					default:
						m_bShowValueText = false;
						break;
				}
			
				// Centre of the final gauge box, used to centre snapped texts across their strip.
				int centerX = (m_gaugeBox.Left + m_gaugeBox.Right) / 2;
				int centerY = (m_gaugeBox.Top + m_gaugeBox.Bottom) / 2;
				int labelHalfW = labelSize.Width / 2, labelHalfH = labelSize.Height / 2;
				int valueHalfW = valueSize.Width / 2, valueHalfH = valueSize.Height / 2;
				if (centerLabelV) {
					m_labelBox.Top = centerY - labelHalfH;
					m_labelBox.Bottom = m_labelBox.Top + labelSize.Height;
				}
				if (centerLabelH) {
					m_labelBox.Left = centerX - labelHalfW;
					m_labelBox.Right = m_labelBox.Left + labelSize.Width;
				}
				if (centerValueV) {
					m_valueBox.Top = centerY - valueHalfH;
					m_valueBox.Bottom = m_valueBox.Top + valueSize.Height;
				}
				if (centerValueH) {
					m_valueBox.Left = centerX - valueHalfW;
					m_valueBox.Right = m_valueBox.Left + valueSize.Width;
				}
				
				// When both texts share a side they are split around the centre line. Example for
				// Left on a gauge that is not a horizontal bar: the label moves up half its height
				// and the value moves down, so the label ends at centreY and the value starts
				// there. Top and Bottom split them left and right instead.
				if (ValueSnap == LabelSnap) {
					switch (ValueSnap) {
						case GaugeTextSnap.Nowhere:
							break;
						case GaugeTextSnap.Left:
							if (!isBarH) {
								m_labelBox.OffsetRect(0, -labelHalfH);
								m_valueBox.OffsetRect(0, valueSize.Height - valueHalfH);
							}
							break;
						case GaugeTextSnap.Top:
							if (!isBarV) {
								m_labelBox.OffsetRect(-labelHalfW, 0);
								m_valueBox.OffsetRect(valueSize.Width - valueHalfW, 0);
							}
							break;
						case GaugeTextSnap.Right:
							// On a horizontal bar the label strip was cut first at the far right,
							// so the value sits on its inner side, and the offsets swap the two.
							// Example: rect right 150, label 30 wide, value 40 wide: label
							// 120..150 and value 80..120; offsets -40 and +30 give label 80..110
							// and value 110..150.
							if (isBarH) {
								// swap the places of value and label
								int yoff = m_labelBox.Right - m_valueBox.Right, xoff = m_valueBox.Left - m_labelBox.Left;
								m_labelBox.OffsetRect(xoff, 0);
								m_valueBox.OffsetRect(yoff, 0);
							}
							else {
								m_labelBox.OffsetRect(0, -labelHalfH);
								m_valueBox.OffsetRect(0, valueSize.Height - valueHalfH);
							}
							break;
						case GaugeTextSnap.Bottom:
							// The same swap, done vertically, for a Bottom pair on a vertical bar.
							if (isBarV) {
								// swap the places of value and label
								int yoff = m_labelBox.Bottom - m_valueBox.Bottom, xoff = m_valueBox.Top - m_labelBox.Top;
								m_labelBox.OffsetRect(0, xoff);
								m_valueBox.OffsetRect(0, yoff);
							}
							else {
								m_labelBox.OffsetRect(-labelHalfW, 0);
								m_valueBox.OffsetRect(valueSize.Width - valueHalfW, 0);
							}
							break;
						// Both centred, which happens only on an Arc: the label goes above the
						// centre line and the value below it.
						case GaugeTextSnap.Center:
							m_labelBox.OffsetRect(0, -labelHalfH);
							m_valueBox.OffsetRect(0, valueSize.Height - valueHalfH);
							break;
					}
				}
							
				// Centred texts on an arc move from the box centre to a point half a radius from
				// the arc centre, opposite the middle of the sweep. Example: start 240 and sweep
				// 220 give (-360 + 220) / 2 = -70, so the direction is 170 degrees clockwise from
				// straight up, opposite the sweep middle at 350.
				bool arcLblCnt = LabelSnap == GaugeTextSnap.Center, arcValCnt = ValueSnap == GaugeTextSnap.Center;
				if (arcLblCnt || arcValCnt) {
					// instruments with Center snapping will be placed to the actual center of the gauge
					int arcX, arcY, arcR;
					CalcArcBox(out arcX, out arcY, out arcR);
					double val = (arcStartAngle + ((arcAngle >= 0 ? -360 : +360) + arcAngle) / 2) * (Math.PI / 180.0);
					int ofs = arcR / 2;
					// Sin gives the x part and -cos the y part, because screen y points down.
					int arcOffX = -centerX + arcX + (int)Math.Round(Math.Sin(val) * ofs), lblOffX = arcOffX, valOffX = arcOffX;
					int arcOffY = -centerY + arcY + (int)Math.Round(-Math.Cos(val) * ofs), lblOffY = arcOffY, valOffY = arcOffY;
					if (arcLblCnt) m_labelBox.OffsetRect(lblOffX, lblOffY);
					if (arcValCnt) m_valueBox.OffsetRect(valOffX, valOffY);
					
					// all parts may be placed now, a final check prevents that all parts are outside the visible area
					lblOffX = lblOffY = valOffX = valOffY = 0;
					// Pushes centred texts back inside the gauge box. When both are centred they
					// are stacked, so a label sticking out at the top moves both down, and a value
					// sticking out at the bottom moves both up.
					if (arcLblCnt) {
						if (m_labelBox.Left < m_gaugeBox.Left)	lblOffX += (m_gaugeBox.Left - m_labelBox.Left);
						else if (m_gaugeBox.Right < m_labelBox.Right) lblOffX += (m_gaugeBox.Right - m_labelBox.Right);
						if (m_labelBox.Top < m_gaugeBox.Top) {
							int t = m_gaugeBox.Top - m_labelBox.Top;
							lblOffY += t;
							if (arcValCnt) valOffY += t;
						}
						else if (m_gaugeBox.Bottom < m_labelBox.Bottom) {
							if (!arcValCnt) lblOffY += (m_gaugeBox.Bottom - m_labelBox.Bottom);
						}
					}
					if (arcValCnt) {
						if (m_valueBox.Left < m_gaugeBox.Left)	valOffX += (m_gaugeBox.Left - m_valueBox.Left);
						else if (m_gaugeBox.Right < m_valueBox.Right) valOffX += (m_gaugeBox.Right - m_valueBox.Right);
						if (m_valueBox.Top < m_gaugeBox.Top) {
							if (!arcLblCnt) valOffY += (m_gaugeBox.Top - m_valueBox.Top);
						}
						else if (m_gaugeBox.Bottom < m_valueBox.Bottom) {
							int t = m_gaugeBox.Bottom - m_valueBox.Bottom;
							valOffY += t;
							if (arcLblCnt) lblOffY += t;
						}
					}

					if (arcLblCnt) m_labelBox.OffsetRect(lblOffX, lblOffY);
					if (arcValCnt) m_valueBox.OffsetRect(valOffX, valOffY);
				}
				// Finally both texts are clipped to rect.
				m_labelBox.Left = Math.Max(m_labelBox.Left, rect.Left);
				m_labelBox.Right = Math.Min(m_labelBox.Right, rect.Right);
				m_labelBox.Top = Math.Max(m_labelBox.Top, rect.Top);
				m_labelBox.Bottom = Math.Min(m_labelBox.Bottom, rect.Bottom);
				m_valueBox.Left = Math.Max(m_valueBox.Left, rect.Left);
				m_valueBox.Right = Math.Min(m_valueBox.Right, rect.Right);
				m_valueBox.Top = Math.Max(m_valueBox.Top, rect.Top);
				m_valueBox.Bottom = Math.Min(m_valueBox.Bottom, rect.Bottom);
				// Keeps the gauge box at least one tape width thick by growing it away from the
				// rect edge it still touches. Example: rect 30 high with a 20-high label at Bottom
				// leaves a 10-high gauge at the top, so its Bottom becomes rect.Top + 15.
				if (m_gaugeBox.Height < tape.width) {
					if (m_gaugeBox.Top == rect.Top) m_gaugeBox.Bottom = Math.Min(rect.Bottom, rect.Top + tape.width);
					if (m_gaugeBox.Bottom == rect.Bottom) m_gaugeBox.Top = Math.Max(rect.Top, rect.Bottom - tape.width - 1);
				}
				if (m_gaugeBox.Width < tape.width) {
					if (m_gaugeBox.Left == rect.Left) m_gaugeBox.Right = Math.Min(rect.Right, rect.Left + tape.width);
					if (m_gaugeBox.Right == rect.Right) m_gaugeBox.Left = Math.Max(rect.Left, rect.Right - tape.width - 1);
				}
			}
		}
		
		/// <summary>
		/// Drops both cached bitmaps and requests a repaint. FreeImageNoInval only drops them.
		/// </summary>
		protected void FreeImage() { FreeImageNoInval(); Invalidate(); }
		protected void FreeImageNoInval() { surGauge = null; surLegend = null; }
		/// <summary>
		/// Size and position feed Bounds, so both handlers recompute the layout.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			UpdateLayout();
		}
		protected override void OnMove(EventArgs e)
		{
			UpdateLayout();
		}

		/// <summary>
		/// Draws a red cross 5 pixels inside rect to mark a missing value, then restores the pen
		/// width and colour.
		/// </summary>
		protected void PaintNodata(ref CCanvas cnv, CRect rect) {
			Color oldPenColor = cnv.GetPenColor();
			float oldPenWidth = cnv.GetPenWidth();
			rect.InflateRect(-5, -5);
			cnv.SetPenWidth(3);
			cnv.SetPenColor(Globals.COLOR_RED);
			cnv.MoveTo(rect.Left, rect.Top);
			cnv.LineTo(rect.Right, rect.Bottom);
			cnv.MoveTo(rect.Right, rect.Top);
			cnv.LineTo(rect.Left, rect.Bottom);
			cnv.SetPenWidth(oldPenWidth);
			cnv.SetPenColor(oldPenColor);
		}

		#endregion
		
		#region OnPaint

		/// <summary>
		/// Draws through m_canvas bound to g. Pen colour, pen width and brush colour are saved at
		/// the start and restored at the end.
		/// </summary>
		protected override void OnPaint(Graphics g)
		{
			m_canvas.SetSurface(g);
			
			Color oldPenColor = m_canvas.GetPenColor();
			float oldPenWidth = m_canvas.GetPenWidth();
			Color oldBrushColor = m_canvas.GetBrushColor();

			float val;
			// Single gauge: the raw value is converted once for the pointer and once for the text.
			// NODATA skips both conversions and adds the red cross. TextOnly draws only text.
			if (!IsMulti()) {
				// draw the gauge(s)

				val = GetNewestValue(m_iSymType);
				float valptr = (float) (val == Globals.NODATA ? Globals.NODATA : m_unit.ToPointerUnit(val));
				switch (displayType) {
					case GaugeDisplayType.Arc:
						PaintArc(ref m_canvas, ref surGauge, valptr);
						if (val == Globals.NODATA) PaintNodata(ref m_canvas, m_gaugeBox);
						break;
					case GaugeDisplayType.Bar:
						PaintBar(ref m_canvas, ref surGauge, valptr);
						if (val == Globals.NODATA) PaintNodata(ref m_canvas, m_gaugeBox);
						break;
					case GaugeDisplayType.TextOnly:
						break;
				}

				val = (float)(val == Globals.NODATA ? Globals.NODATA : m_unit.ToTextUnit(val));
				PaintText(ref m_canvas, LabelText, FormatValueText(val), val);
			}
			else {
				int max = CountMultiples();
				if (displayType == GaugeDisplayType.Bar) {
					// The shared caption is painted once in m_multiLabelBox by forcing the show
					// flags and the label box, which are then restored. Center and Nowhere snaps
					// skip it.
					if (m_eMultiSnap != GaugeTextSnap.Nowhere && m_eMultiSnap != GaugeTextSnap.Center) {
						bool b = m_bShowLabelText, v = m_bShowValueText;
						CRect mainLabelBox = m_labelBox;
						m_bShowLabelText = true; m_bShowValueText = false;
						m_labelBox = m_multiLabelBox;
						PaintText(ref m_canvas, labelText, "", Globals.NODATA);
						m_bShowLabelText = b; m_bShowValueText = v;
						m_labelBox = mainLabelBox;
					}
					float fromX = 0.0f, fromY = 0.0f;
					float dx, dy;
					// Slot step: the usable side, minus the legend strip and the caption strip,
					// divided by the number of slots.
					if (barHorizontal) {
						int usableSpace = MultiLegend == LegendVisibility.Before || MultiLegend == LegendVisibility.After ? Bounds.Height - tape.width : Bounds.Height;
						if (m_eMultiSnap == GaugeTextSnap.Top || m_eMultiSnap == GaugeTextSnap.Bottom) usableSpace -= m_canvas.GetTextExtent(labelText).Height;
						dx = 0;
						dy = (float)usableSpace / (float)max;
					} else {
						int usableSpace = MultiLegend == LegendVisibility.Before || MultiLegend == LegendVisibility.After ? Bounds.Width - tape.width : Bounds.Width;
						if (m_eMultiSnap == GaugeTextSnap.Left || m_eMultiSnap == GaugeTextSnap.Right) usableSpace -= m_canvas.GetTextExtent(labelText).Width;
						dx = (float)usableSpace / (float)max;
						dy = 0;
					}
					// Each slot is painted from the same boxes, shifted by the running offset. The
					// boxes are restored afterwards so the layout holds for the next paint.
					CRect oldGaugeBox = m_gaugeBox, oldValueBox = m_valueBox, oldLabelBox = m_labelBox;
					for (int i = 0; i < max; ++i) {
						val = GetNewestValue(SymType, i);
						float valptr = (float) (val == Globals.NODATA ? Globals.NODATA : m_unit.ToPointerUnit(val));
						PaintBar(ref m_canvas, ref surGauge, valptr);
						if (val == Globals.NODATA) PaintNodata(ref m_canvas, m_gaugeBox);
						
						val = (float) (val == Globals.NODATA ? Globals.NODATA : m_unit.ToTextUnit(val));
						PaintText(ref m_canvas, GetMultiLabelAt(i), FormatValueText(val), val);
						// Offsets are taken from truncated running totals so that rounding does
						// not pile up. A step of 26.25 gives 26, 26, 26, 27, ending exactly at
						// 105.
						int ofsX = (int)(fromX + dx) - (int)fromX, ofsY = (int)(fromY + dy) - (int)fromY;
						fromX += dx; fromY += dy;
						m_gaugeBox.OffsetRect(ofsX, ofsY);
						m_valueBox.OffsetRect(ofsX, ofsY);
						m_labelBox.OffsetRect(ofsX, ofsY);
					}
					m_gaugeBox = oldGaugeBox;
					m_valueBox = oldValueBox;
					m_labelBox = oldLabelBox;
					
					// Legend: a flat Full bar, half the tape thick and without ticks, drawn into
					// the legend box from its own cache. It is passed NODATA, so no pointer is
					// drawn. Every tweaked field is restored afterwards.
					if (MultiLegend == LegendVisibility.Before || MultiLegend == LegendVisibility.After) {
						// prepare flat bar gauge
						BarGaugeStyle oldBarStyle = BarStyle;
						ushort oldTapeWidth = tape.width;
						ushort oldMarkerSize = markers.tickSize;
						CRect oldGaugeBox2 = m_gaugeBox;
						
						barStyle = BarGaugeStyle.Full;
						tape.width /= 2;
						markers.tickSize = 0;
						m_gaugeBox = m_multiLegendBox;
						
						PaintBar(ref m_canvas, ref surLegend, Globals.NODATA);
						
						barStyle = oldBarStyle;
						tape.width = oldTapeWidth;
						markers.tickSize = oldMarkerSize;
						m_gaugeBox = oldGaugeBox2;
					}
				}
				else if (displayType == GaugeDisplayType.TextOnly) {
					// Text-only multi: the step is Bounds divided by the slot count in integer
					// arithmetic before it becomes a float, e.g. 140 / 3 = 46. No legend or
					// caption strip is subtracted.
					CRect oldValueBox = m_valueBox, oldLabelBox = m_labelBox;
					if (m_eMultiSnap != GaugeTextSnap.Nowhere && m_eMultiSnap != GaugeTextSnap.Center) {
						bool b = m_bShowLabelText, v = m_bShowValueText;
						m_bShowLabelText = true; m_bShowValueText = false;
						m_labelBox = m_multiLabelBox;
						PaintText(ref m_canvas, labelText, "", Globals.NODATA);
						m_bShowLabelText = b; m_bShowValueText = v;
						m_labelBox = oldLabelBox;
					}
					float fromX = 0, fromY = 0;
					float dx, dy;
					if (barHorizontal) {
						dx = 0; dy = Bounds.Height / max;
					} else {
						dx = Bounds.Width / max; dy = 0;
					}
					for (int i = 0; i < max; ++i) {
						val = GetNewestValue(SymType, i);
						val = (float) (val == Globals.NODATA ? Globals.NODATA : m_unit.ToTextUnit(val));
						PaintText(ref m_canvas, GetMultiLabelAt(i), FormatValueText(val), val);
						int ofsX = (int)(fromX + dx) - (int)fromX, ofsY = (int)(fromY + dy) - (int)fromY;
						fromX += dx; fromY += dy;
						m_valueBox.OffsetRect(ofsX, ofsY);
						m_labelBox.OffsetRect(ofsX, ofsY);
					}
					m_valueBox = oldValueBox;
					m_labelBox = oldLabelBox;
				}
			}
			
			m_canvas.SetPenColor(oldPenColor);
			m_canvas.SetPenWidth(oldPenWidth);
			m_canvas.SetBrushColor(oldBrushColor);
		}

		#region Arc

		/// <summary>
		/// Draws the cached arc tape around the arc centre, markers at radius r minus half the
		/// tape, and the pointer rotated to the value. Nothing is drawn when the radius is 5 or
		/// less.
		/// </summary>
		protected void PaintArc(ref CCanvas g, ref Bitmap img, float value)
		{
			int x, y, r;
			CalcArcBox(out x, out y, out r);
			
			if (r > 5) {
				//prepare tape background image
				if (img == null) {
					// The tape image is built only when the cache is empty, filled from the ranges
					// with the current brush colour.
					List<FilledRange> list = new List<FilledRange>();
					RangesFormat.PrepareDrawTape(ref m_ranges, ref list, g.GetBrushColor());
					img = TapeRenderer.DrawArc(list, tape, r, arcStartAngle, arcAngle, m_canvas.GetPenColor());
				}
				//draw tape background image
				if (img != null) {
					m_canvas.GetSurface().DrawImage(img, x - r, y - r);

					float valMin = m_ranges.MinTape, valMax = m_ranges.MaxTape;
					// Degrees per value unit: a sweep of 220 over the range 0..50 gives 4.4.
					float stepsPerAngle = arcAngle / (valMax - valMin);
	
					// draw markers
					m_canvas.SetPenWidth(1);
					markers.DrawCircular(ref m_canvas, new Point(x, y), arcStartAngle, arcStartAngle + arcAngle, r - TapeWidth / 2, valMin, valMax, stepsPerAngle);

					// draw pointer
					if (pointer.NeedsPrepare())
						pointer.PrepareForRotation(r);

					value = MapValueToRange(valMin, value, valMax);
					// Continuing the example, value 25 maps to 25 * 4.4 + 240 - 180 = 170 for
					// DrawRotated.
					var angle = (value - valMin) * stepsPerAngle + arcStartAngle - 180;

					pointer.DrawRotated(ref m_canvas, new Point(x, y), angle);
				}
			}
		}
		#endregion

		#region Bar

		/// <summary>
		/// Draws one bar in m_gaugeBox: the tape image, cached in img, either in full or cut at the
		/// value, then its border, markers and pointer. Pen and brush are restored at the end.
		/// </summary>
		protected void PaintBar(ref CCanvas cnv, ref Bitmap img, float value)
		{
			Color oldPenColor = cnv.GetPenColor();
			Color brush = cnv.GetBrushColor();
			float valMin = m_ranges.MinTape, valMax = m_ranges.MaxTape;
			float tapeScale = valMax - valMin;
			float halfTapeWidth = tape.width / 2f;
			
			int halfTapeWidthI = (int) halfTapeWidth;
			int startCapOffset = halfTapeWidthI * Convert.ToInt32(tape.startCap);
			int endCapOffset = halfTapeWidthI * Convert.ToInt32(tape.endCap);
			// Pixels along the bar available for values: 2 fewer than the box, less half a tape
			// width per rounded cap. Example: box 150 wide, tape 15, both caps: 148 - 7 - 7 = 134.
			int usableLength = (barHorizontal ? m_gaugeBox.Width : m_gaugeBox.Height) - 2;
			usableLength -= startCapOffset + endCapOffset;
			
			if (img == null) {
				List<FilledRange> list = new List<FilledRange>();
				RangesFormat.PrepareDrawTape(ref m_ranges, ref list, brush);
				img = TapeRenderer.DrawBar(list, tape, usableLength, barHorizontal);
			}
			
			if (img != null) {
				PointF gauge = new PointF((m_gaugeBox.Left + m_gaugeBox.Right) / 2.0f, (m_gaugeBox.Top + m_gaugeBox.Bottom) / 2.0f);
				PointF imgPt = new PointF((float)img.Width / 2.0f, (float)img.Height / 2.0f);
				int imgOfsX = (int)(gauge.X - imgPt.X), imgOfsY = (int)(gauge.Y - imgPt.Y);

				// The image is centred in the gauge box. startPosVertical is the first usable
				// pixel: left of the start cap on a horizontal bar, or at the top after the end
				// cap on a vertical bar, where values grow upward.
				int startPosVertical = barHorizontal ? imgOfsX + startCapOffset : imgOfsY + endCapOffset;
				int endPosVertical = startPosVertical + usableLength - 1;
				// Pixels per value unit. Continuing the example with range 0..50: 133 / 50 = 2.66,
				// and value 25 gives 66.5, which Math.Round takes to the even 66.
				float stepsPerPixel = (usableLength - 1) / tapeScale;
				value = MapValueToRange(valMin, value, valMax);
				int valuePos = (int)Math.Round((value - valMin) * stepsPerPixel);

				// draw only a part of the full bar image
				if (barStyle == BarGaugeStyle.Full || barStyle == BarGaugeStyle.Pointer && value != Globals.NODATA) {
					// Reached for Full style, or for Pointer style with a value. Every other case,
					// including Pointer with NODATA, uses cut mode below: the background first,
					// then only the part of the image up to the value.
					cnv.GetSurface().DrawImage(img, imgOfsX, imgOfsY);
				} else {
					// cut-mode
					cnv.SetPenColor(Color.Transparent);
					
					if (barHorizontal) {
						// Shaded background: a shade across the usable length, plus one shaded
						// column per pixel of each cap with half height w = sqrt(r² - i²) at
						// distance i. With half width 7.5 and i = 3, w is about 6.87.
						if (tape.shaded) {
							CRect imgBox = new CRect(startPosVertical, imgOfsY, startPosVertical + usableLength, imgOfsY + img.Height);
							
							TapeRenderer.DrawVerticalShade(cnv.GetSurface(), imgBox, brush);
							
							float rSqr = halfTapeWidth * halfTapeWidth;
							float center = imgBox.Top + halfTapeWidth;
							float w;
							if (tape.startCap)
								for (int i = 1; i < halfTapeWidthI; ++i) {
									w = (float)Math.Sqrt(rSqr - i * i);
									TapeRenderer.DrawVerticalShade(cnv.GetSurface(), imgBox.Left - i, (int)Math.Round(center - w), (int)Math.Round(center + w), brush);
								}
							if (tape.endCap)
								for (int i = 1; i < halfTapeWidthI; ++i) {
									w = (float)Math.Sqrt(rSqr - i * i);
									TapeRenderer.DrawVerticalShade(cnv.GetSurface(), imgBox.Right - 1 + i, (int)Math.Round(center - w), (int)Math.Round(center + w), brush);
								}
						}
						else {
							// Unshaded background: a rectangle, plus an ellipse at each capped end
							// clipped to its half; the old clip is restored each time.
							cnv.Rectangle(new Rectangle(startPosVertical, imgOfsY, usableLength, img.Height));
							if (tape.startCap) {
								Graphics gc = cnv.GetSurface();
								Region oldClip = gc.Clip;
								Rectangle clipRect = new Rectangle(imgOfsX, imgOfsY, halfTapeWidthI, (int)tape.width);
								gc.Clip = new Region(clipRect);
								cnv.Ellipse(imgOfsX, imgOfsY, imgOfsX + tape.width, imgOfsY + tape.width);
								gc.Clip = oldClip;
							}
							if (tape.endCap) {
								Graphics gc = cnv.GetSurface();
								Region oldClip = gc.Clip;
								int endX = imgOfsX + img.Width;
								Rectangle clipRect = new Rectangle(endX - halfTapeWidthI, imgOfsY, halfTapeWidthI, img.Height);
								gc.Clip = new Region(clipRect);
								cnv.Ellipse(endX - tape.width, imgOfsY, endX, imgOfsY + tape.width);
								gc.Clip = oldClip;
							}
						}
						// Only the part of the image from its left edge to the value is copied;
						// NODATA leaves just the background.
						if (value != Globals.NODATA)
							cnv.GetSurface().DrawImage(img, imgOfsX, imgOfsY, new Rectangle(0, 0, startCapOffset + valuePos, img.Height), GraphicsUnit.Pixel);
					}
					else {
						// vertical
						if (tape.shaded) {
							// Vertical version of the same background: the start cap lies below
							// endPosVertical and the end cap above the top of the box.
							CRect imgBox = new CRect(imgOfsX, startPosVertical, imgOfsX + img.Width, startPosVertical + usableLength);
							TapeRenderer.DrawHorizontalShade(cnv.GetSurface(), imgBox, brush);
							
							float rSqr = halfTapeWidth * halfTapeWidth;
							float center = imgBox.Left + halfTapeWidth;
							if (tape.startCap)
								for (int i = 1; i < halfTapeWidthI; ++i) {
									float w = (float)Math.Sqrt(rSqr - i * i);
									TapeRenderer.DrawHorizontalShade(cnv.GetSurface(), (int)Math.Round(center - w), (int)Math.Round(center + w), endPosVertical + i, brush);
								}
							if (tape.endCap)
								for (int i = 1; i < halfTapeWidthI; ++i) {
									float w = (float)Math.Sqrt(rSqr - i * i);
									TapeRenderer.DrawHorizontalShade(cnv.GetSurface(), (int)Math.Round(center - w), (int)Math.Round(center + w), imgBox.Top - i, brush);
								}
						}
						else {
							CRect imgBox = new CRect(imgOfsX, startPosVertical, imgOfsX + img.Width, startPosVertical + usableLength);
							cnv.Rectangle(imgBox.ToRectangle());
							if (tape.startCap) {
								Graphics gc = cnv.GetSurface();
								Region oldClip = gc.Clip;
								int startY = imgOfsY + img.Height;
								Rectangle clipRect = new Rectangle(imgOfsX, startY - halfTapeWidthI, (int)tape.width, halfTapeWidthI);
								gc.Clip = new Region(clipRect);
								cnv.Ellipse(imgOfsX, startY - tape.width, imgOfsX + tape.width, startY);
								gc.Clip = oldClip;
							}
							if (tape.endCap) {
								Graphics gc = cnv.GetSurface();
								Region oldClip = gc.Clip;
								Rectangle clipRect = new Rectangle(imgOfsX, imgOfsY, (int)tape.width, halfTapeWidthI);
								gc.Clip = new Region(clipRect);
								cnv.Ellipse(imgOfsX, imgOfsY, imgOfsX + tape.width, imgOfsY + tape.width);
								gc.Clip = oldClip;
							}
						}
						// Vertical bars fill from the bottom, so the copied strip starts at
						// img.Height minus the cap and value length.
						if (value != Globals.NODATA) {
							int from = img.Height - (startCapOffset + valuePos);
							cnv.GetSurface().DrawImage(img, imgOfsX, imgOfsY + from, new Rectangle(0, from, img.Width, startCapOffset + valuePos), GraphicsUnit.Pixel);
						}
					}
				}
				// draw border
				cnv.SetPenColor(oldPenColor);
				// Border: straight long sides and half circles at capped ends. The pen moves after
				// each arc so the outline continues.
				cnv.SetBrushColor(Globals.COLOR_TRANSPARENT);
				if (barHorizontal) {
					cnv.MoveTo(startPosVertical, imgOfsY);
					cnv.LineTo(endPosVertical, imgOfsY);
					if (tape.endCap) {
						cnv.Arc(endPosVertical, (imgOfsY + imgPt.Y) - 0.5f, imgPt.Y, 0, (float)Math.PI);
						cnv.MoveTo(endPosVertical, imgOfsY + img.Height - 1);
					} else cnv.LineTo(endPosVertical, imgOfsY + img.Height - 1);
					cnv.LineTo(startPosVertical, imgOfsY + img.Height - 1);
					if (tape.startCap) cnv.Arc(startPosVertical, (imgOfsY + imgPt.Y) - 0.5f, imgPt.Y, 0, (float)-Math.PI);
					else cnv.LineTo(startPosVertical, imgOfsY);

					// draw markers
					markers.DrawHorizontal(ref cnv, startPosVertical, endPosVertical, gauge.Y, valMin, valMax, stepsPerPixel);
	
					// draw pointer
					if (value != Globals.NODATA && (barStyle == BarGaugeStyle.Pointer || barStyle == BarGaugeStyle.Both)) {
						// The pointer is drawn only with a value and a pointer style. It is
						// prepared for the tape width when needed, then placed at the value
						// position, offset across the bar by PointerOffset.
						if (pointer.NeedsPrepare()) pointer.PrepareForHorizontal(tape.width);
						pointer.DrawMoved(ref cnv, new Point(startPosVertical + valuePos, (int)gauge.Y + PointerOffset));
					}
				} else {
					float deg90 = (float)(Math.PI / 2.0);
					cnv.MoveTo(imgOfsX, startPosVertical);
					cnv.LineTo(imgOfsX, endPosVertical);
					if (tape.startCap) {
						cnv.Arc(imgOfsX + imgPt.X - 0.5f, endPosVertical, imgPt.X, deg90, (float)Math.PI + deg90);
						cnv.MoveTo(imgOfsX + img.Width - 1, endPosVertical);
					} else cnv.LineTo(imgOfsX + img.Width - 1, endPosVertical);
					cnv.LineTo(imgOfsX + img.Width - 1, startPosVertical);
					if (tape.endCap) cnv.Arc(imgOfsX + imgPt.X - 0.5f, startPosVertical, imgPt.X, deg90, -deg90);
					else cnv.LineTo(imgOfsX, startPosVertical);
					
					// draw markers
					markers.DrawVertical(ref cnv, startPosVertical, endPosVertical, gauge.X, valMin, valMax, stepsPerPixel);

					// draw pointer
					if (value != Globals.NODATA && (barStyle == BarGaugeStyle.Pointer || barStyle == BarGaugeStyle.Both)) {
						if (pointer.NeedsPrepare()) pointer.PrepareForVertical(tape.width);
						// On a vertical bar the pointer's y is counted up from the bottom of the
						// usable length.
						pointer.DrawMoved(ref cnv, new Point((int)gauge.X + PointerOffset, startPosVertical + usableLength - valuePos));
					}
				}
			}
			cnv.SetPenColor(oldPenColor);
			cnv.SetBrushColor(brush);
		}
		#endregion

		#region Text

		/// <summary>
		/// Text counts as readable on a background only when the summed RGB difference exceeds 100
		/// and the gray difference exceeds 70. For example, text (200,0,0) on (150,0,0) sums to 50
		/// and fails.
		/// </summary>
		private bool IsTextReadable(Color text, Color back) {
			int differenceAll = Math.Abs(text.R - back.R) + Math.Abs(text.G - back.G) + Math.Abs(text.B - back.B);
			int differenceGray = Math.Abs(CCanvas.ColorToGray(text) - CCanvas.ColorToGray(back));
			return differenceGray > 70 && differenceAll > 100;
		}

		/// <summary>
		/// Draws the label and the value into their boxes when they are shown, centred on the
		/// baseline; the value may take the colour of the range it falls in.
		/// </summary>
		private void PaintText(ref CCanvas cnv, string labelText, string valueText, float value)
		{
			cnv.SetTextAlign(TextAlign.TA_CENTER | TextAlign.TA_BASELINE);
			if (m_bShowLabelText) {
				cnv.ExtTextOut(true, m_labelBox.ToRectangle(), labelText);
			}
			if (m_bShowValueText) {
				// Back modes fill the value box with the range colour. When the font has no
				// outline and the text is hard to read on that colour, they swap the shadow for an
				// outline. Text modes colour the text instead. The NoGreen modes skip colours with
				// red below 70, green above 120 and blue below 70, though TextNoGreen still
				// applies such a colour when its alpha is 30 or less. Flags and text colour are
				// restored after drawing.
				switch (valueColoring) {
					case GaugeTextColoring.BackAll:
					case GaugeTextColoring.BackNoGreen:
					{
						FontFlags oldFlags = cnv.GetTextFlags();
						FilledRange r = new FilledRange();
						if (m_ranges.GetRangeAt(value, ref r, true) && (valueColoring != GaugeTextColoring.BackNoGreen || r.color.R >= 70 || r.color.G <= 120 || r.color.B >= 70)) {
							cnv.FillSolidRect(m_valueBox.ToRectangle(), r.color);
							if ((oldFlags & (FontFlags.FF_OUTLINE | FontFlags.FF_OUTLINE2)) == 0 && !IsTextReadable(r.color, cnv.GetTextColor()))
								cnv.SetTextFlags((oldFlags & ~FontFlags.FF_SHADOW) | FontFlags.FF_OUTLINE);
						}
						cnv.ExtTextOut(true, m_valueBox.ToRectangle(), valueText);
						cnv.SetTextFlags(oldFlags);
					}
						break;
					case GaugeTextColoring.TextAll:
					case GaugeTextColoring.TextNoGreen:
					{
						// Every caller passes m_canvas, so cnv and m_canvas are the same object
						// here.
						Color oldTextColor = m_canvas.GetTextColor();
						FilledRange r = new FilledRange();
						if (m_ranges.GetRangeAt(value, ref r, true) && (valueColoring != GaugeTextColoring.TextNoGreen || r.color.R >= 70 || r.color.G <= 120 || r.color.B >= 70 || r.color.A <= 30))
							m_canvas.SetTextColor(r.color);
						cnv.ExtTextOut(true, m_valueBox.ToRectangle(), valueText);
						cnv.SetTextColor(oldTextColor);
					}
						break;
					default:
						cnv.ExtTextOut(true, m_valueBox.ToRectangle(), valueText);
						break;
				}
			}
		}

		#endregion

		#endregion

		/// <summary>
		/// Returns the description text of the kind through EnumDescConverter.
		/// </summary>
		public override string ToString() {
			return EnumDescConverter.GetEnumDescription(m_iSymType);
		}

		/// <summary>
		/// Resets the settings to generic defaults, then applies the kind's overrides in the
		/// switch. Many overrides write backing fields directly, so the final block replays Name,
		/// DisplayType, DataLane and ValueDecimals through their setters to refresh the grid rows,
		/// then redoes the layout. Each RangeFormat assignment also recentres Value.
		/// </summary>
		public void Init(GaugeSymType type)
		{
			// init all parameters to their corresponding default values
			SymType = type;
			DataSource = eGaugeDataSource.EBox;
			DataLane = eGaugeDataLane.None;
			
			// Pointer, tape and markers get new objects, so nothing from the previous kind carries
			// over.
			pointer = new GaugePointer();
			PointerOffset = 0;
			PointerScale = 100;
			pointer.Shape = GaugePointerShape.Rectangle;
			PointerFill = Color.FromArgb(153,153,153);
			PointerOutline = Color.FromArgb(79,255,255,255);
			PointerFilled = true;

			tape = new TapeProperties();
			tape.width = 15;
			tape.shaded = true;
			tape.startCap = true;
			tape.endCap = true;

			markers = new GaugeMarkers();
			markers.Init();

			ArcStartAngle = 240;
			ArcAngle = 220;
			barStyle = BarGaugeStyle.Pointer;
			barHorizontal = true;

			labelSnap = GaugeTextSnap.Bottom;
			labelText = GetDefaultLabelText(type);
			valueSnap = GaugeTextSnap.Bottom;
			valueUnit = true;
			m_iValueDecimals = 1;
			valueColoring = GaugeTextColoring.None;			
			
			// Multi settings are reset so that switching away from a multi kind such as EGT does
			// not keep its slots.
			m_iMultiCount = 1; m_iMultiMax = 1;
			m_eMultiLegend = LegendVisibility.Hide;
			m_csMultiLabels = "";
			m_eMultiSnap = GaugeTextSnap.Top;

			// reset visual properties
			displayType = GaugeDisplayType.Bar;
			FontSize = 15;
			BorderColor = Color.FromArgb(112, 183, 183, 183);
			BackgroundColor = Color.FromArgb(91, 91, 91);
			
			// kind specific defaults
			switch (type) {
				case GaugeSymType.SYM_GM_VOLTAGE:
					RangeFormat = "10R11Y12G14Y15R16[V]";
					break;
				case GaugeSymType.SYM_GM_VOLTAGE2:
					RangeFormat = "10R11Y12G14Y15R16[V]";
					break;
				case GaugeSymType.SYM_GM_VOLTAGEMIN:
					RangeFormat = "10R11Y12G14Y15R16[V]";
					break;
				case GaugeSymType.SYM_GM_VOLTAGEMAX:
					RangeFormat = "10R11Y12G14Y15R16[V]";
					break;
				case GaugeSymType.SYM_GM_CURRENT:
					RangeFormat = "0R168Y180G222R252";
					break;
				case GaugeSymType.SYM_GM_POWER:
					RangeFormat = "0G40Y50";
					displayType = GaugeDisplayType.Arc;
					pointer.Shape = GaugePointerShape.Long;
					break;
				case GaugeSymType.SYM_GM_TEMPENGINE:
					RangeFormat = "0G80Y95R120";
					break;
				case GaugeSymType.SYM_GM_TEMPCONTROLLER:
					RangeFormat = "0G70Y75R80";
					break;
				case GaugeSymType.SYM_GM_RPM:
					RangeFormat = "0G5600Y5800R6000[u/min]";
					m_dataSource.lane = eGaugeDataLane.LaneAB;
					displayType = GaugeDisplayType.Arc;
					pointer.Shape = GaugePointerShape.Long;
					m_iValueDecimals = 0;
					break;
				case GaugeSymType.SYM_GM_EGT:
					RangeFormat = "400R420Y550G885Y900R930[°C]";
					m_dataSource.lane = eGaugeDataLane.LaneAB;
					// EGT is a multi kind, showing 4 of up to 6 slots with a legend before the
					// bars. MultiLegend goes through its setter, which also lays out.
					m_iMultiMax = 6; m_iMultiCount = 4;
					markers.tickDistance = 100;
					tape.endCap = tape.startCap = false;
					labelSnap = GaugeTextSnap.Left; valueSnap = GaugeTextSnap.Right;
					m_iValueDecimals = 0;
					barStyle = BarGaugeStyle.Cut;
					MultiLegend = LegendVisibility.Before;
					break;
				case GaugeSymType.SYM_GM_CHT:
					RangeFormat = "0G10Y20G30";
					m_iMultiMax = 6;
					break;
				case GaugeSymType.SYM_GM_GP1:
					RangeFormat = "0G10Y20G30";
					break;
				case GaugeSymType.SYM_GM_GP2:
					RangeFormat = "0G10Y20G30";
					break;
				case GaugeSymType.SYM_GM_GP3:
					RangeFormat = "0G10Y20G30";
					break;
				case GaugeSymType.SYM_GM_GP4:
					RangeFormat = "0G10Y20G30";
					break;
				case GaugeSymType.SYM_GM_MANIFOLDPRESSURE:
					RangeFormat = "0G28Y29.92R35[inHg]";
					displayType = GaugeDisplayType.Arc;
					pointer.Shape = GaugePointerShape.Long;
					m_dataSource.lane = eGaugeDataLane.LaneAB;
					m_iValueDecimals = 0;
					break;
				case GaugeSymType.SYM_GM_OILPRESSURE:
					RangeFormat = "0R1Y1.4G6.2Y6.6R6.8[bar]";
					displayType = GaugeDisplayType.Arc;
					pointer.Shape = GaugePointerShape.Long;
					m_dataSource.lane = eGaugeDataLane.LaneAB;
					break;
				case GaugeSymType.SYM_GM_FUELPRESSURE:
					RangeFormat = "2.7R2.8Y2.9G3.1Y3.2R3.3[bar]";
					displayType = GaugeDisplayType.Arc;
					pointer.Shape = GaugePointerShape.Long;
					m_dataSource.lane = eGaugeDataLane.LaneAB;
					m_iValueDecimals = 0;
					break;
				case GaugeSymType.SYM_GM_FUELTOTALSENSOR:
				case GaugeSymType.SYM_GM_FUELFRONTCALC:
				case GaugeSymType.SYM_GM_FUELLEFTCALC:
				case GaugeSymType.SYM_GM_FUELRIGHTCALC:
				case GaugeSymType.SYM_GM_FUELTOTALCALC:
				case GaugeSymType.SYM_GM_FUELLEFTSENSOR:
				case GaugeSymType.SYM_GM_FUELRIGHTSENSOR:
					RangeFormat = "0R6G60[L]";
					m_iValueDecimals = 0;
					labelSnap = GaugeTextSnap.Top;
					barStyle = BarGaugeStyle.Cut;
					// The BarHorizontal setter runs here, so the pointer shape and layout follow
					// the vertical direction; the trimmer and lambda kinds write barHorizontal
					// directly.
					BarHorizontal = false;
					break;
				case GaugeSymType.SYM_GM_OILTEMP:
					RangeFormat = "50Y77G110Y130R140[°C]";
					displayType = GaugeDisplayType.Arc;
					pointer.Shape = GaugePointerShape.Long;
					m_dataSource.lane = eGaugeDataLane.LaneAB;
					m_iValueDecimals = 0;
					break;
				case GaugeSymType.SYM_GM_GPTHERMO:
					RangeFormat = "0G10Y20G30";
					break;
				case GaugeSymType.SYM_GM_SHUNT:
					RangeFormat = "-15R-14Y-10G+15Y+25R+30[A]";
					m_iValueDecimals = 0;
					break;
				case GaugeSymType.SYM_GM_FUELFLOWRPM:
					RangeFormat = "0R6G60[L]";
					m_iValueDecimals = 0;
					labelSnap = GaugeTextSnap.Top; valueSnap = GaugeTextSnap.Top;
					BarHorizontal = false;
					m_dataSource.lane = eGaugeDataLane.LaneAB;
					break;
				case GaugeSymType.SYM_GM_TCOOLTEMP:
					RangeFormat = "0Y40G90Y120R130[°C]";
					m_dataSource.lane = eGaugeDataLane.LaneAB;
					barStyle = BarGaugeStyle.Cut;
					m_iValueDecimals = 0;
					break;
				case GaugeSymType.SYM_GM_DIGITALINPUTGPIO:
					RangeFormat = "0G10Y20G30";
					break;
				case GaugeSymType.SYM_GM_FLAPS:
					RangeFormat = "-30 30";
					displayType = GaugeDisplayType.Arc;
					tape.endCap = true; tape.startCap = true;
					pointer.Shape = GaugePointerShape.Long;
					// Start -90 and sweep -90 are written directly, bypassing normalization. The
					// negative sweep runs back from the start, and CalcArcBox turns it into the
					// span -180..-90.
					arcAngle = -90; arcStartAngle = -90;
					labelSnap = GaugeTextSnap.Top;
					valueSnap = GaugeTextSnap.Center;
					break;
				case GaugeSymType.SYM_GM_PACKAGE_TEMP:
				case GaugeSymType.SYM_GM_BMS_TEMP:
					RangeFormat = "0G100";
					m_iMultiMax = 6;
					break;
				case GaugeSymType.SYM_GM_OUTAIRTEMP:
					RangeFormat = "0Y10G40Y50";
					break;
				case GaugeSymType.SYM_GM_ECUBUSVOLT:
					RangeFormat = "10R11Y12G14Y15R16[V]";
					m_dataSource.lane = eGaugeDataLane.LaneAB;
					break;
				case GaugeSymType.SYM_GM_ENGHOURS:
					RangeFormat = "0Y10G40Y50";
					m_dataSource.lane = eGaugeDataLane.LaneAB;
					break;
				case GaugeSymType.SYM_GM_ECUHOURS:
					RangeFormat = "0Y10G40Y50";
					break;
				case GaugeSymType.SYM_GM_THROTTLE:
					RangeFormat = "0R20Y40G100";
					break;
				case GaugeSymType.SYM_GM_BATTERYTEMP:
					RangeFormat = "0G100";
					m_iMultiMax = 2; m_iMultiCount = 2;
					break;
				case GaugeSymType.SYM_GM_BATTERYLEVEL:
					RangeFormat = "0R10Y20G100";
					break;
				case GaugeSymType.SYM_GM_CARBTEMP:
					RangeFormat = "0G100";
					break;
				case GaugeSymType.SYM_GM_TRIMMER0:
				case GaugeSymType.SYM_GM_TRIMMER1:
				case GaugeSymType.SYM_GM_TRIMMER2:
				case GaugeSymType.SYM_GM_TRIMMER3:
				case GaugeSymType.SYM_GM_TRIMMER4:
				case GaugeSymType.SYM_GM_TRIMMER5:
				case GaugeSymType.SYM_GM_TRIMMER6:
					RangeFormat = "0 10000";
					tape.width = 15;
					tape.endCap = true; tape.startCap = true;
					barHorizontal = false;
					markers.tickSize = 8; markers.tickDistance = 1000;
					labelSnap = GaugeTextSnap.Top;
					valueSnap = GaugeTextSnap.Bottom;
					m_iValueDecimals = 0;
					break;
				case GaugeSymType.SYM_GM_LAMBDA:
					barHorizontal = false;
					labelSnap = GaugeTextSnap.Top; valueSnap = GaugeTextSnap.Bottom;
					m_iValueDecimals = 2;
					RangeFormat = "0.89Y0.99G1.01Y1.11";
					tape.width = 13;
					tape.endCap = false;
					tape.startCap = false;
					markers.color = Globals.COLOR_WHITE;
					markers.tickDistance = 5;
					markers.tickSize = 8;
					markers.tickDecimals = 2;
					markers.textPeriod = 2;
					markers.textOffset = 18;
					pointer.Shape = GaugePointerShape.UpperTriangle;
					pointer.fill = Globals.COLOR_DARKGRAY;
					pointer.outline = Globals.COLOR_LIGHTGRAY;
					pointer.Scale = 200;
					break;
				case GaugeSymType.SYM_GAUGE:
				default:
					RangeFormat = "0Y10G40Y50";
					break;
			}
			// Replays the setters whose side effects the switch skipped.
			Name = ((UInt32)m_iSymType).ToString();
			DisplayType = displayType;
			DataLane = m_dataSource.lane;
			ValueDecimals = m_iValueDecimals;
			UpdateLayout();
		}
		
		/// <summary>
		/// Slot 0 of the indexed overload.
		/// </summary>
		public float GetNewestValue(GaugeSymType sym) {
			return GetNewestValue(sym, 0);
		}

		/// <summary>
		/// Returns Value for every slot index, so all slots show the same number.
		/// </summary>
		public float GetNewestValue(GaugeSymType sym, int i) {
			// default impl
			return Value;
		}

		/// <summary>
		/// NODATA becomes "---". Otherwise the value gets fixed decimals, then a space and the unit
		/// when valueUnit is set and the unit is non-empty. Example: 12.345 with one decimal and
		/// unit V gives "12.3 V".
		/// </summary>
		private string FormatValueText(float val) {
			string s;
			if (val == Globals.NODATA) s = "---"; else s = val.ToString("F" + m_iValueDecimals.ToString());
			if (valueUnit && m_unit.str.Length != 0) s += " " + m_unit.str;
			return s;
		}
		
		/// <summary>
		/// Default caption per kind. Kinds not listed get "---", matching the initial labelText.
		/// </summary>
		public string GetDefaultLabelText(GaugeSymType type) {
			switch (type) {
				case GaugeSymType.SYM_GM_VOLTAGE: return "BATT";
				case GaugeSymType.SYM_GM_VOLTAGE2: return "BKP BATT";
				case GaugeSymType.SYM_GM_VOLTAGEMIN: return "Umin";
				case GaugeSymType.SYM_GM_VOLTAGEMAX: return "Umax";
				case GaugeSymType.SYM_GM_CURRENT: return "CURRENT";
				case GaugeSymType.SYM_GM_POWER: return "PWR";
				case GaugeSymType.SYM_GM_TEMPENGINE: return "Tmot";
				case GaugeSymType.SYM_GM_TEMPCONTROLLER: return "Tctrl";
				case GaugeSymType.SYM_GM_EGT: return "EGT";
				case GaugeSymType.SYM_GM_CHT: return "CHT";
				case GaugeSymType.SYM_GM_GP1: return "GP1";
				case GaugeSymType.SYM_GM_GP2: return "GP2";
				case GaugeSymType.SYM_GM_GP3: return "GP3";
				case GaugeSymType.SYM_GM_GP4: return "GP4";
				case GaugeSymType.SYM_GM_MANIFOLDPRESSURE: return "MAP";
				case GaugeSymType.SYM_GM_OILPRESSURE: return "OIL";
				case GaugeSymType.SYM_GM_FUELPRESSURE: return "FUEL";
				case GaugeSymType.SYM_GM_FUELTOTALCALC: return "Fuel Total Calc";
				case GaugeSymType.SYM_GM_FUELFRONTCALC: return "Fuel Front Calc";
				case GaugeSymType.SYM_GM_FUELLEFTCALC: return "Fuel Left Calc";
				case GaugeSymType.SYM_GM_FUELRIGHTCALC: return "Fuel Right Calc";
				case GaugeSymType.SYM_GM_FUELTOTALSENSOR: return "Fuel Total Sensor";
				case GaugeSymType.SYM_GM_FUELLEFTSENSOR: return "Fuel Left Sensor";
				case GaugeSymType.SYM_GM_FUELRIGHTSENSOR: return "Fuel Right Sensor";
				case GaugeSymType.SYM_GM_OILTEMP: return "OIL";
				case GaugeSymType.SYM_GM_GPTHERMO: return "GP Thermo";
				case GaugeSymType.SYM_GM_SHUNT: return "LOAD";
				case GaugeSymType.SYM_GM_FUELFLOWRPM: return "FLOW";
				case GaugeSymType.SYM_GM_RPM: return "RPM";
				case GaugeSymType.SYM_GM_TCOOLTEMP: return "Coolant";
				case GaugeSymType.SYM_GM_DIGITALINPUTGPIO: return "Digital Input GPIO";
				case GaugeSymType.SYM_GM_FLAPS: return "FLAPS";
				case GaugeSymType.SYM_GM_PACKAGE_TEMP: return "Package Temp";
				case GaugeSymType.SYM_GM_BMS_TEMP: return "BMS Temp";
				case GaugeSymType.SYM_GM_OUTAIRTEMP: return "OAT";
				case GaugeSymType.SYM_GM_ECUBUSVOLT: return "ECU";
				case GaugeSymType.SYM_GM_ENGHOURS: return "ENGh";
				case GaugeSymType.SYM_GM_ECUHOURS: return "ECUh";
				case GaugeSymType.SYM_GM_THROTTLE: return "Throttle";
				case GaugeSymType.SYM_GM_BATTERYTEMP: return "Batt.Temp";
				case GaugeSymType.SYM_GM_BATTERYLEVEL: return "Batt.Lvl";
				case GaugeSymType.SYM_GM_CARBTEMP: return "Carb.Temp";
				case GaugeSymType.SYM_GM_TRIMMER0: return "Trimmer 0";
				case GaugeSymType.SYM_GM_TRIMMER1: return "Trimmer 1";
				case GaugeSymType.SYM_GM_TRIMMER2: return "Trimmer 2";
				case GaugeSymType.SYM_GM_TRIMMER3: return "Trimmer 3";
				case GaugeSymType.SYM_GM_TRIMMER4: return "Trimmer 4";
				case GaugeSymType.SYM_GM_TRIMMER5: return "Trimmer 5";
				case GaugeSymType.SYM_GM_TRIMMER6: return "Trimmer 6";
				case GaugeSymType.SYM_GM_LAMBDA: return "Lambda";
				default: return "---";
			}
		}
		
		/// <summary>
		/// Builds the unit wrapper from the unit string of the ranges alone.
		/// </summary>
		private SGaugeUnit GetSi2Unit(GaugeSymType sym, string unit) {
			SGaugeUnit si2unit = new SGaugeUnit();
			si2unit.str = unit;
			return si2unit;
		}

		/// <summary>
		/// Units the kind can be shown in. Kinds without units get null, which makes the SymType
		/// setter hide the UseGlobalUnit row.
		/// </summary>
		public string[] GetUnitList(GaugeSymType type) {
			switch (type) {
				case GaugeSymType.SYM_GM_VOLTAGE:
				case GaugeSymType.SYM_GM_VOLTAGEMIN:
				case GaugeSymType.SYM_GM_VOLTAGEMAX:
				case GaugeSymType.SYM_GM_VOLTAGE2:
				case GaugeSymType.SYM_GM_ECUBUSVOLT:
					return new string[] { "V", "mV" };
				case GaugeSymType.SYM_GM_CURRENT:
				case GaugeSymType.SYM_GM_SHUNT:
					return new string[] { "A", "mA" };
				case GaugeSymType.SYM_GM_POWER:
					return new string[] { "W", "kW" };
				case GaugeSymType.SYM_GM_TEMPENGINE:
				case GaugeSymType.SYM_GM_TEMPCONTROLLER:
				case GaugeSymType.SYM_GM_EGT:
				case GaugeSymType.SYM_GM_CHT:
				case GaugeSymType.SYM_GM_OILTEMP:
				case GaugeSymType.SYM_GM_GPTHERMO:
				case GaugeSymType.SYM_GM_TCOOLTEMP:
				case GaugeSymType.SYM_GM_PACKAGE_TEMP:
				case GaugeSymType.SYM_GM_BMS_TEMP:
				case GaugeSymType.SYM_GM_OUTAIRTEMP:
				case GaugeSymType.SYM_GM_BATTERYTEMP:
				case GaugeSymType.SYM_GM_CARBTEMP:
					return new string[]{ "°C", "°F" };
				case GaugeSymType.SYM_GM_RPM:
					return new string[] { "u/min" };
				case GaugeSymType.SYM_GM_FUELFLOWRPM:
					return new string[] { "l/h", "gal/h" };
				case GaugeSymType.SYM_GM_MANIFOLDPRESSURE:
				case GaugeSymType.SYM_GM_OILPRESSURE:
				case GaugeSymType.SYM_GM_FUELPRESSURE:
					return new string[] { "Pa", "bar", "inHg", "psi" };
				case GaugeSymType.SYM_GM_FUELTOTALSENSOR:
				case GaugeSymType.SYM_GM_FUELFRONTCALC:
				case GaugeSymType.SYM_GM_FUELLEFTCALC:
				case GaugeSymType.SYM_GM_FUELRIGHTCALC:
				case GaugeSymType.SYM_GM_FUELTOTALCALC:
				case GaugeSymType.SYM_GM_FUELLEFTSENSOR:
				case GaugeSymType.SYM_GM_FUELRIGHTSENSOR:
					return new string[] { "l", "gal" };
				case GaugeSymType.SYM_GM_FLAPS:
					return new string[] { "°" };
				case GaugeSymType.SYM_GM_ENGHOURS:
				case GaugeSymType.SYM_GM_ECUHOURS:
					return new string[] { "h" };
				case GaugeSymType.SYM_GM_THROTTLE:
				case GaugeSymType.SYM_GM_BATTERYLEVEL:
					return new string[] { "%" };
				case GaugeSymType.SYM_GM_LAMBDA:
					return new string[] { "λ", "AFR" };
				default: return null;
			}
		}
		#endregion

		#region Utils

		/// <summary>
		/// Returns both the sine and the cosine of one angle in radians.
		/// </summary>
		private void sincos(double angle, ref double sin, ref double cos) {
			sin = Math.Sin(angle); cos = Math.Cos(angle);
		}
		
		/// <summary>
		/// Finds the arc centre and radius so that the swept arc, together with its centre, fills
		/// as much as possible of the gauge box after a margin of half a tape width. Angles run
		/// clockwise from straight up.
		/// </summary>
		private void CalcArcBox(out int x, out int y, out int radius)
		{
			{
				// a and b are the ends of the sweep with a <= b; a negative sweep is counted back
				// from the start.
				int a = ArcStartAngle, b = ArcStartAngle;
				if (ArcAngle < 0) a += ArcAngle; else b += ArcAngle;
				
				double ssx = 0, ssy = 0, sex = 0, sey = 0;
				// Taking sincos of 90 degrees minus the angle gives cos to the x variables (the
				// upward part) and sin to the y variables (the rightward part). So maxX and minX
				// span vertically, and minY and maxY span horizontally.
				sincos(90.0f * (Math.PI / 180.0f) - a * (Math.PI / 180.0f), ref ssx, ref ssy);
				sincos(90.0f * (Math.PI / 180.0f) - b * (Math.PI / 180.0f), ref sex, ref sey);
				
				double maxX, minY, maxY, minX;
				if (ssx < sex) { maxX = sex; minX = ssx; } else { maxX = ssx; minX = sex; }
				if (ssy < sey) { minY = ssy; maxY = sey; } else { minY = sey; maxY = ssy; }
				
				// Each multiple of 90 from a up to, but not including, b reaches the unit circle:
				// 0 (up) sets maxX, 90 (right) maxY, 180 (down) minX and 270 (left) minY. The & 3
				// maps negative multiples the same way, so -180 gives 2.
				int start = (int)Math.Ceiling(a / 90.0);
				for (; start * 90 < b; ++start) {
					switch (start & 3) {
					case 0: maxX = 1.0; break;
					case 1: maxY = 1.0; break;
					case 2: minX = -1.0; break;
					case 3: minY = -1.0; break;
					}
				}
				// The extents always include the centre, which sits at zero.
				if (minY > 0.0) minY = 0.0;
				if (maxX < 0.0) maxX = 0.0;
				if (maxY < 0.0) maxY = 0.0;
				if (minX > 0.0) minX = 0.0;

				CRect gauge = new CRect(m_gaugeBox.ToRectangle());
				gauge.InflateRect(-(TapeWidth / 2), -(TapeWidth / 2));

				// Example: start 240 and sweep 220 give ends 240 and 460, plus 270, 360 and 450,
				// so w = 2 and h = 1.5. In a 120 by 100 inner box, d = min(60, 66.7) = 60, and
				// with tape 15 the radius is round(60 + 7) = 67.
				double w = maxY - minY, h = maxX - minX;
				if (w > 0 && h > 0 && gauge.Width > 0 && gauge.Height > 0) {
					double d = Math.Min(gauge.Width / w, gauge.Height / h);
					// Centres the arc's bounding box in the inner box, then offsets by the left
					// and top extents to reach the arc centre.
					x = (int) Math.Round((gauge.Left + gauge.Right - w * d) / 2.0 - minY * d);
					y = (int) Math.Round((gauge.Top + gauge.Bottom - h * d) / 2.0 + maxX * d);
					radius = (int) Math.Round(d + TapeWidth / 2);
				}
				else {
					// For degenerate sizes, falls back to the box centre and half its smaller
					// side.
					x = m_gaugeBox.CenterPoint().X; y = m_gaugeBox.CenterPoint().Y;
					radius = Math.Min(m_gaugeBox.Width, m_gaugeBox.Height) / 2;
				}
			}
		}
		
		/// <summary>
		/// Number of slots in use; the same clamp as the MultiCount getter.
		/// </summary>
		private byte CountMultiples() {
			return (byte) Math.Min(m_iMultiMax, m_iMultiCount);
		}
		
		/// <summary>
		/// An Arc gauge always renders a single value, whatever the slot count.
		/// </summary>
		private bool IsMulti() {
			return displayType != GaugeDisplayType.Arc && CountMultiples() > 1;
		}

		/// <summary>
		/// Clamps val to min..max and passes NODATA through unchanged; with min 0 and max 50, a
		/// value of 60 gives 50.
		/// </summary>
		public static float MapValueToRange(float min, float val, float max) {
			if (val == Globals.NODATA) return val;
			else if (val < min) return min;
			else if (max < val) return max;
			else return val;
		}

		/// <summary>
		/// Caption for slot i from the comma list, or i + 1 when the list has no entry i. With
		/// "A,B" and 4 slots the captions are A, B, 3, 4. An empty list splits into one empty
		/// entry, so slot 0 gets an empty caption.
		/// </summary>
		private string GetMultiLabelAt(int i) {
			List<string> labels = new List<string>(m_csMultiLabels.Split(','));
			string label;
			if (i < Math.Max(labels.Count, 0)) label = labels[i]; else label = (i + 1).ToString();
			return label;
		}

		#endregion
	}
}
