namespace GalveDex.XML.Structure.Settings
{
	/// <summary>Flarm hardware mode, attribute "mode" of "flarm".</summary>
	public enum FlarmMode
	{
		Off,
		On
	}

	/// <summary>How the bearing to a Flarm target is given, attribute "brg" of "flarm".</summary>
	public enum FlarmBrgMode
	{
		Relative,
		Absolute
	}

	/// <summary>Lowest Flarm alarm level to show; Load raises anything below Low to Low.</summary>
	public enum FlarmAlarm
	{
		Low = 1,
		Important = 2,
		Urgent = 3
	}

	/// <summary>Which Flarm targets get paths or labels on the map.</summary>
	public enum FlarmGUI
	{
		None,
		Selected,
		All
	}

	/// <summary>AAT isolines and fill on the map.</summary>
	public enum AatStyle
	{
		None,
		Simple,
		Detailed
	}

	/// <summary>Map orientation in flight and in circling.</summary>
	public enum MapOrientation
	{
		North,
		Track,
		Heading,
		Target
	}

	/// <summary>Map zoom style; Pan is never loaded from a file.</summary>
	public enum eZoomStyle
	{
		Normal,
		Pan
	}

	/// <summary>Terrain quality.</summary>
	public enum TerrainResolution
	{
		Low,
		Medium,
		High
	}

	/// <summary>Terrain colour scheme.</summary>
	public enum AltColors
	{
		Standard,
		Gray
	}

	/// <summary>Flight path style.</summary>
	public enum FltColor
	{
		Solid,
		Vario,
		Altitude
	}

	/// <summary>Waypoint label contents, attributes "lb1" and "lb2".</summary>
	public enum WpLabel
	{
		None,
		Name,
		Code,
		Elevation
	}

	/// <summary>Waypoint label length, attribute "len".</summary>
	public enum WpLenOptions
	{
		Short,
		Complete
	}

	/// <summary>Direction of an observation zone, attribute "style".</summary>
	public enum OzStyle
	{
		Unknown,
		Symmetric,
		Next,
		Prev
	}

	/// <summary>Competition class of a polar, attribute "class".</summary>
	public enum eCclass
	{
		Club,
		Standard,
		Racing,
		Meter18,
		Open,
		TwoSeater
	}

	/// <summary>How the time en route is worked out, element "etecalc".</summary>
	public enum eEteKind
	{
		Mc,
		Speed
	}

	/// <summary>Port of the NMEA output.</summary>
	public enum DataChannel
	{
		Pc,
		Flarm
	}

	/// <summary>Baud rate of the NMEA output.</summary>
	public enum BaudRate
	{
		bps4800,
		bps9600,
		bps19200,
		bps38400,
		bps57600,
		bps115200
	}

	/// <summary>Vario audio mode, element "audio".</summary>
	public enum AudioVarioMode
	{
		Linear,
		LinearPos
	}

	/// <summary>Speed command audio mode, element "audiosc".</summary>
	public enum AudioSCMode
	{
		SC1,
		SC2
	}

	/// <summary>Speed command volume, element "scaudio".</summary>
	public enum AudioSCVol
	{
		Low,
		High
	}

	/// <summary>Vario range; each value is twice the range, so Range5 is 10.</summary>
	public enum CustomVarioRange
	{
		Range2_5 = 5,
		Range5 = 10,
		Range10 = 20
	}

	/// <summary>Automatic speed command indication.</summary>
	public enum CustomAutoSc
	{
		ScOFF,
		ScON
	}

	/// <summary>Smart vario filter.</summary>
	public enum CustomSmartVar
	{
		OFF,
		ON
	}

	/// <summary>Beep at the maximum of a thermal.</summary>
	public enum CustomTAVar
	{
		OFF,
		ON
	}

	/// <summary>Whether the thermal beep comes a time or an angle before the maximum.</summary>
	public enum eTASound
	{
		Second,
		Angle
	}

	/// <summary>Unit preset.</summary>
	public enum UnitSystem
	{
		Metric,
		Imperial,
		Custom
	}

	/// <summary>Distance units offered; numbers equal those of UnitsDistance.</summary>
	public enum CustomDistanceUnits
	{
		Km = 0,
		Nm = 1
	}

	/// <summary>Altitude units offered; numbers equal those of UnitsDistance.</summary>
	public enum CustomAltitudeUnits
	{
		M = 3,
		Ft = 4
	}

	/// <summary>Unit of the ballast dump rate.</summary>
	public enum UnitsDumpRate
	{
		PerMinute,
		PerSecond
	}
}
