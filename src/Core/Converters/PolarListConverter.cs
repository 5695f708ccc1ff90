using System.ComponentModel;
using GalveDex.XML.Structure.Settings;

namespace GalveDex.Core.Converters
{
	/// <summary>
	/// Offers the names of the known glider polars for GliderSettings.GliderType. Choosing one
	/// copies its polar (GliderSettings looks it up in FullList); any other name may be typed.
	/// </summary>
	public class PolarListConverter : StringConverter
	{
		/// <summary>
		/// Known polars. A, B, C give the sink rate in m/s as A*v*v + B*v + C for v in units of
		/// 100 km/h, at the reference load. Names are at most 14 characters.
		/// </summary>
		public static readonly SPolar[] FullList =
		{
			new SPolar("ASK 21",        eCclass.TwoSeater, 1.75f, -2.21f, 1.31f, 17.95f, 26.1f, 468, 600, 360, 90, 90),
			new SPolar("Duo Discus",    eCclass.TwoSeater, 1.36f, -2.28f, 1.53f, 16.4f,  37.5f, 615, 700, 410, 90, 90),
			new SPolar("Astir CS",      eCclass.Club,      2.18f, -3.46f, 2.01f, 12.4f,  26.6f, 330, 450, 255, 90, 0),
			new SPolar("LS4",           eCclass.Club,      1.91f, -2.94f, 1.73f, 10.5f,  34.4f, 361, 525, 235, 90, 0),
			new SPolar("Discus",        eCclass.Standard,  1.47f, -2.07f, 1.27f, 10.58f, 32.1f, 340, 525, 233, 90, 0),
			new SPolar("LS8",           eCclass.Standard,  1.53f, -2.24f, 1.36f, 10.5f,  31.0f, 325, 525, 250, 90, 0),
			new SPolar("ASW 28",        eCclass.Standard,  1.48f, -2.14f, 1.28f, 10.5f,  29.5f, 310, 525, 235, 90, 0),
			new SPolar("ASW 27",        eCclass.Racing,    1.17f, -1.70f, 1.11f, 9.0f,   37.8f, 340, 500, 245, 90, 0),
			new SPolar("Ventus 2a",     eCclass.Racing,    1.26f, -1.89f, 1.22f, 9.67f,  36.2f, 350, 525, 240, 90, 0),
			new SPolar("ASG 29",        eCclass.Meter18,   1.09f, -1.58f, 1.03f, 10.5f,  36.2f, 380, 600, 275, 90, 0),
			new SPolar("Ventus 2cx 18", eCclass.Meter18,   1.15f, -1.67f, 1.08f, 11.03f, 34.5f, 380, 565, 280, 90, 0),
			new SPolar("ASW 22",        eCclass.Open,      1.08f, -1.54f, 0.95f, 16.7f,  37.7f, 630, 750, 445, 90, 0),
			new SPolar("Nimbus 4",      eCclass.Open,      1.05f, -1.54f, 0.96f, 17.8f,  40.4f, 720, 800, 500, 90, 0),
		};

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return false;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			string[] names = new string[FullList.Length];
			for (int i = 0; i < FullList.Length; i++)
				names[i] = FullList[i].GliderType;
			return new StandardValuesCollection(names);
		}
	}
}
