/*
 * Holds the route-optimization options: number of points, the FAI triangle rule-changing distance
 * and leg-distance factors, the glide ratio time in seconds and whether to reset optimization on
 * engine run. The data is stored as an "optimization" XML element. Setters clamp their values,
 * while Init and Load mostly write the fields directly, so loaded values skip the clamps.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.XPath;
using GalveDex.Core.Converters;


namespace GalveDex.XML.Structure.Settings
{
	[Serializable()]
	public class OptimizationSettings : SettingsBase 
	{

		public const int NLEGS = 6;

		int optLegs;

		[DisplayName("Number of points")]
		[Category(" ")]
		public int OptLegs
		{
			get{ return optLegs;}
			// Values outside 2..5 are pulled into range, e.g. 7 becomes 5.
			set{ optLegs = Math.Min(Math.Max(value, 2), 5);}
		}

		/** the rule changing distance */
		double faiDist;

		[DisplayName("Rule changing distance [m]")]
		[Category("FAI Triangle")]
		public double FaiDist
		{
			get{ return faiDist;}
			// Clamped to 300 000..1 000 000 m; Init's 750 km lies inside that range.
			set{ faiDist = Math.Min(Math.Max(value, 300*1000), 1000*1000);}
		}
	
		double fac28;

		[DisplayName("Smaller min. leg distance [%]")]
		[Category("FAI Triangle")]
		public int Fac28
		{
			// The stored fraction is shown as a whole percent: 0.28 reads as 28, setting 28 stores
			// 0.28, and negative input becomes 0.
			get{ return (int)Math.Round(fac28 * 100);}
			set{ fac28 = Math.Min(Math.Max(value, 0)/100.0, 100.0);}
		}
	
		double fac25;
		
		[DisplayName("Larger min. leg distance [%]")]
		[Category("FAI Triangle")]
		public int Fac25
		{
			get{ return (int)Math.Round(fac25 * 100);}
			set{ fac25 = Math.Min(Math.Max(value, 0)/100.0, 100.0);}
		}
		
		double fac45;

		[DisplayName("Larger max. leg distance [%]")]
		[Category("FAI Triangle")]
		public int Fac45
		{
			get{ return (int)Math.Round(fac45 * 100);}
			set{ fac45 = Math.Min(Math.Max(value, 0)/100.0, 100.0);}
		}
	
		bool optReset;

		[Category(" ")]
		[DisplayName("Reset optimization on engine run")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool OptReset
		{
			get{ return optReset;}
			set{ optReset = value;}
		}

		int glideRatioSeconds;

		[Category("Glider and Track")]
		[DisplayName("Glide ratio [s]")]
		public int GlideRatioSeconds
		{
			get{ return glideRatioSeconds;}
			// Clamped to 10..600 seconds.
			set{ glideRatioSeconds = Math.Min(Math.Max(10, value), 600);}
		}

		public OptimizationSettings(){
			Init();
			this.Text = "Optimization";
		}

		public override void Init(){
			this.optLegs = 5;
			this.glideRatioSeconds = 180;
			this.optReset = true;
			this.FaiDist = 750*1000;
			this.fac28 = 0.28;
			this.fac25 = 0.25;
			this.fac45 = 0.45;
		}
		
		/// <summary>
		/// Reads fields by LocalName without clamping, so a legs value of 9 in the file stays 9;
		/// unknown elements are cloned into OtherChilds for Save.
		/// </summary>
		public override bool Load(XPathNavigator e){
			this.OtherChilds.Clear();
			if(!e.HasChildren){return false;}
			e.MoveToFirstChild();
			do{
				switch ( e.LocalName ) {
					case "legs":
						ReadInt( e, ref this.optLegs );
						break;
					case "faidist":
						ReadDouble( e, ref this.faiDist );
						break;
					case "fac28":
						ReadDouble( e, ref this.fac28 );
						break;
					case "fac25":
						ReadDouble( e, ref this.fac25 );
						break;
					case "fac45":
						ReadDouble( e, ref this.fac45 );
						break;
					case "glideratio":
						ReadInt( e, ref this.glideRatioSeconds );
						break;
					case "resetopt":
						ReadBool( e, ref this.optReset );
						break;
					default:
						OtherChilds.Add(e.Clone());
						break;
					}
			}while( e.MoveToNext() );
			return true;
		}

		public override void Save( XmlWriter e ){
			e.WriteStartElement( "optimization" );
				WriteInt( e, "legs", this.OptLegs );
				WriteDouble( e, "faidist", this.FaiDist );
				// The factors are written as fractions such as 0.28, not as the percent the
				// properties show, which is also what Load reads back.
				WriteDouble( e, "fac28", this.fac28 );
				WriteDouble( e, "fac25", this.fac25 );
				WriteDouble( e, "fac45", this.fac45 );
				WriteInt( e, "glideratio", this.GlideRatioSeconds );
				WriteBool( e, "resetopt", this.OptReset );
				this.SaveOthers( e );
			e.WriteEndElement();
		}

	}



}
