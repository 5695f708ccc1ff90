using System;
using System.ComponentModel;
using GalveDex.Core.Converters;

namespace GalveDex.Symbols
{
	#region Pointer shapes

	/// <summary>
	/// All pointer shapes. The first four are drawn rotated on an arc, the last four moved along a
	/// bar. Stored as its number in the "shape" attribute of the gauge pointer.
	/// </summary>
	public enum GaugePointerShape
	{
		Long,
		Obelisk,
		Deltoid,
		Arrow,
		Rectangle,
		LowerTriangle,
		UpperTriangle,
		House
	}

	/// <summary>
	/// The pointer shapes offered for arc display.
	/// </summary>
	public enum GaugeArcPointerShape
	{
		Long,
		Obelisk,
		Deltoid,
		Arrow
	}

	/// <summary>
	/// The pointer shapes offered for bar display.
	/// </summary>
	public enum GaugeBarPointerShape
	{
		Rectangle,
		LowerTriangle,
		UpperTriangle,
		House
	}

	#endregion

	#region Gauge display

	/// <summary>
	/// Stored as its number in the "display" attribute.
	/// </summary>
	[TypeConverter(typeof(EnumDescConverter))]
	public enum GaugeDisplayType
	{
		[Description("Bar")]
		Bar,
		[Description("Arc")]
		Arc,
		[Description("Text Only")]
		TextOnly
	}

	/// <summary>
	/// How the value text takes the colour of the range it lies in. Stored as its number in the
	/// "valcol" attribute.
	/// </summary>
	[TypeConverter(typeof(EnumDescConverter))]
	public enum GaugeTextColoring
	{
		[Description("None")]
		None,
		[Description("Text")]
		TextAll,
		[Description("Text, except green")]
		TextNoGreen,
		[Description("Background")]
		BackAll,
		[Description("Background, except green")]
		BackNoGreen
	}

	#endregion

	#region Data source

	/// <summary>
	/// Stored as its number in the "source" attribute.
	/// </summary>
	[TypeConverter(typeof(EnumDescConverter))]
	public enum eGaugeDataSource
	{
		[Description("Auto")]
		Auto,
		[Description("EBox")]
		EBox,
		[Description("Transponder Assembly")]
		TransponderAssembly
	}

	/// <summary>
	/// Lane bits of the data source. Stored as its number in the "lane" attribute.
	/// </summary>
	[Flags]
	[TypeConverter(typeof(EnumDescConverter))]
	public enum eGaugeDataLane
	{
		[Description("None")]
		None = 0,
		[Description("Lane A")]
		LaneA = 1,
		[Description("Lane B")]
		LaneB = 2,
		[Description("Lanes A and B")]
		LaneAB = LaneA | LaneB
	}

	/// <summary>
	/// The same lane bits as eGaugeDataLane, named for the fuel flow / RPM gauge on the EBox.
	/// </summary>
	[Flags]
	[TypeConverter(typeof(EnumDescConverter))]
	public enum eGaugeDataLaneAlternative
	{
		[Description("None")]
		None = eGaugeDataLane.None,
		[Description("Fuel Flow")]
		FuelFlow = eGaugeDataLane.LaneA,
		[Description("RPM")]
		Rpm = eGaugeDataLane.LaneB,
		[Description("Fuel Flow and RPM")]
		FuelFlowRpm = eGaugeDataLane.LaneAB
	}

	#endregion

	#region Vario

	/// <summary>
	/// Needle sources of the vario dial. Stored as its number in the "var" and "sc" attributes.
	/// </summary>
	public enum eVarioNeedle
	{
		Vario,
		Sc
	}

	#endregion
}
