using System;
using System.ComponentModel;
using System.Xml.Serialization;

using GalveDex.Core.Converters;

namespace GalveDex.XML.Structure.Settings
{
	/// <summary>
	/// Time alarm action settings
	/// </summary>
	[Serializable()]
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class CTimeAlarmSettings
	{
		/// <summary>
		/// Specifies the options for CTimeAlarmSettings
		/// </summary>
		[TypeConverter(typeof(GalveDex.Core.Converters.EnumDescConverter))]
		public enum AlarmMode
		{
			/// <summary>Time trigger not active</summary>
			Off,
			/// <summary>Periodic time trigger</summary>
			Periodic,
			/// <summary>Fixed time trigger</summary>
			[Description("Fixed time")] FixedTime
		}

		/// <summary>Time trigger enabled</summary>
		public bool enabled;
		/// <summary>Periodic execution period [min] (If less than 1 min, fixed time trigger is used)</summary>
		public int period;
		/// <summary>Execution hour (fixed time trigger only)</summary>
		public int iHours;
		/// <summary>Execution minute (fixed time trigger only)</summary>
		public int iMinutes;
		private string name;

		/// <summary>
		/// Initializes a new instance of the CTimeAlarmSettings class
		/// </summary>
		public CTimeAlarmSettings()
		{
			enabled = false;
			Name = "";
			period = 0;
			// -16384 marks an unset hour or minute and is shown as "--".
			iHours = Core.Globals.NODATA;
			iMinutes = Core.Globals.NODATA;
		}

		/// <summary>Operation mode</summary>
		[RefreshProperties(RefreshProperties.All)]
		public AlarmMode Mode
		{
			get
			{
				if (enabled)
					return (period > 0) ? AlarmMode.Periodic : AlarmMode.FixedTime;

				return AlarmMode.Off;
			}
			set
			{
				switch (value)
				{
					case AlarmMode.FixedTime:
						enabled = true;
						// Negating keeps the stored length, so switching back to Periodic restores
						// it; a zero period also reads as FixedTime.
						period = -Period;
						break;
					case AlarmMode.Periodic:
						enabled = true;
						// At least 1, so the positive sign marks Periodic mode.
						period = Math.Max(1, Period);
						break;
					default:
						enabled = false;
						break;
				}
			}
		}

		/// <summary>Trigger name</summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>Periodic Execution period in minutes</summary>
		[DisplayName("Period [min]")]
		[RefreshProperties(RefreshProperties.All)]
		public int Period
		{
			get { return Math.Abs(period); }
			// Always stores a positive value from 1 to 720, so Mode reads Periodic afterwards
			// whenever enabled.
			set { period = Math.Min(Math.Max(value, 1), 720); }
		}

		/// <summary>Hours and Minutes (00:00-23:59)</summary>
		[RefreshProperties(RefreshProperties.All)]
		[DisplayName("Hours and minutes")]
		public string HoursMinutes
		{
			get { return formatTimePart(iHours) + ":" + formatTimePart(iMinutes); }
			set
			{
				string p = value.Trim();

				if (String.IsNullOrEmpty(p))
				{
					iHours = Core.Globals.NODATA;
					iMinutes = Core.Globals.NODATA;
				}
				else
				{
					// Both "7:5" and "7 5" give hour 7 and minute 5, shown as "07:05";
					// out-of-range values are clamped, so "99:75" gives "23:59".
					string[] hmArray = p.Split(new char[] { ':', ' ' });
					int result;

					if (hmArray.Length >= 1)
					{
						result = Core.Globals.NODATA;
						if (int.TryParse(hmArray[0], out result))
							iHours = Math.Min(Math.Max(0, result), 23);
						else
							iHours = Core.Globals.NODATA;

					}
					// With only an hour given, the minute keeps its previous value.
					if (hmArray.Length >= 2)
					{
						result = Core.Globals.NODATA;
						if (int.TryParse(hmArray[1], out result))
							iMinutes = Math.Min(Math.Max(0, result), 59);
						else
							iMinutes = Core.Globals.NODATA;
					}
				}
			}
		}

		private static string formatTimePart(int part)
		{
			if (part < 0)
				return "--";

			if (part < 10)
				return "0" + part;
			
			return part.ToString();
		}

		/// <summary>
		/// Returns a friendly description of this action
		/// </summary>
		/// <returns>Description of the trigger schedule</returns>
		public override string ToString()
		{
			if (enabled)
			{
				// A positive period means Periodic; zero or negative means FixedTime.
				if (period > 0)
					return "Every " + Period + "min";
				
				return "At " + HoursMinutes;
			}

			return "Off";
		}
	}
}
