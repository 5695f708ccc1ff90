/*
 * Holds the serial link settings, a data channel and a baud rate, plus one on/off flag per NMEA
 * sentence type, shown in the property grid as Yes/No choices and stored as an "nmea" XML element.
 * Init turns every sentence off on the Pc channel at 19200 bps. Load matches child elements by
 * name in any order and reads them into the backing fields. It keeps unknown elements in
 * OtherChilds, so Save can write them back after the known ones.
 */
using System;
using System.ComponentModel;
using GalveDex.Core.Converters;
using System.Xml;
using System.Xml.XPath;

namespace GalveDex.XML.Structure.Settings
{
	[Serializable()]
	public class NmeaSettings : SettingsBase 
	{
		private DataChannel _Port;
		private BaudRate _BaudRate;
		private bool _GPGGA;
		private bool _GPRMC;
		private bool _GPGSA;
		private bool _LXWP0;
		private bool _LXWP1;
		private bool _LXWP2;
		private bool _LXWP3;
		private bool _LXTSK;
		private bool _PFLAU;
		private bool _PFLAA;
		/// <summary>
		/// Every property passes straight through to its field, with no validation.
		/// </summary>
		[Category(" ")]
		public DataChannel Port
		{
			get{ return _Port; }
			set{ _Port = value;}
		}
		[DisplayName("Baud Rate")]
		[Category(" ")]
		public BaudRate BaudRate 
		{
			get{ return _BaudRate; }
			set{ _BaudRate = value;}
		}
		[Category("GPS data")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool GPGGA
		{
			get{ return _GPGGA; }
			set{ _GPGGA = value;}
		}
		[Category("GPS data")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool GPRMC
		{
			get{ return _GPRMC; }
			set{ _GPRMC = value;}
		}
		[Category("GPS data")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool GPGSA
		{
			get{ return _GPGSA; }
			set{ _GPGSA = value;}
		}
		[Category("TALSAVO data")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool LXWP0
		{
			get{ return _LXWP0; }
			set{ _LXWP0 = value;}
		}
		[Category("TALSAVO data")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool LXWP1
		{
			get{ return _LXWP1; }
			set{ _LXWP1 = value;}
		}
		[Category("TALSAVO data")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool LXWP2
		{
			get{ return _LXWP2; }
			set{ _LXWP2 = value;}
		}
		[Category("TALSAVO data")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool LXWP3 
		{
			get{ return _LXWP3; }
			set{ _LXWP3 = value;}
		}
		[Category("TALSAVO data")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool LXTSK 
		{
			get{ return _LXTSK; }
			set{ _LXTSK = value;}
		}
		[Category("Flarm data")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool PFLAU 
		{
			get{ return _PFLAU; }
			set{ _PFLAU = value;}
		}
		[Category("Flarm data")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool PFLAA 
		{
			get{ return _PFLAA; }
			set{ _PFLAA = value;}
		}
	
		public NmeaSettings(){
			Init();
			this.Text = "Nmea";
		}
		



		public override void Init(){
			this.Port = DataChannel.Pc;
			this.BaudRate = BaudRate.bps19200;
			this.GPGGA = false;
			this.GPRMC = false;
			this.GPGSA = false;
			this.LXWP0 = false;
			this.LXWP1 = false;
			this.LXWP2 = false;
			this.LXWP3 = false;
			this.LXTSK = false;
			this.PFLAU = false;
			this.PFLAA = false;
		}


		/// <summary>
		/// OtherChilds is cleared before the empty check, so a node without children returns false
		/// with the list emptied and the flags unchanged. Matching uses Name, the qualified name,
		/// where OptimizationSettings uses LocalName.
		/// </summary>
		public override bool Load(XPathNavigator e){
			this.OtherChilds.Clear();
			if(!e.HasChildren){return false;}
			e.MoveToFirstChild();
			do{
				switch ( e.Name ) {
					case "port":
						// Save writes the port and baud rate as integers, so ReadEnum reads them
						// back from that integer text.
						ReadEnum( e, ref this._Port );
						break;
					case "baudrate":
						ReadEnum( e, ref this._BaudRate );
						break;
					case "gpgga":
						ReadBool( e, ref _GPGGA );
						break;
					case "gprmc":
						ReadBool( e, ref _GPRMC );
						break;
					case "gpgsa":
						ReadBool( e, ref _GPGSA );
						break;
					case "lxwp0":
						ReadBool( e, ref _LXWP0 );
						break;
					case "lxwp1":
						ReadBool( e, ref _LXWP1 );
						break;
					case "lxwp2":
						ReadBool( e, ref _LXWP2 );
						break;
					case "lxwp3":
						ReadBool( e, ref _LXWP3 );
						break;
					case "lxtsk":
						ReadBool( e, ref _LXTSK );
						break;
					case "pflau":
						ReadBool( e, ref _PFLAU );
						break;
					case "pflaa":
						ReadBool( e, ref _PFLAA );
						break;
					default:
						// Cloned because e keeps moving; the clone keeps the unknown element for
						// SaveOthers.
						OtherChilds.Add(e.Clone());
						break;
					}
			}while( e.MoveToNext() );
			return true;
		}

		/// <summary>
		/// gpgsa is written before gprmc; Load is not affected by the order because it switches on
		/// each element's name.
		/// </summary>
		public override void Save( XmlWriter e ){
			e.WriteStartElement( "nmea" );
				WriteInt( e, "port", (int)this.Port );
				WriteInt( e, "baudrate", (int)this.BaudRate );
				WriteBool( e, "gpgga", this.GPGGA );
				WriteBool( e, "gpgsa", this.GPGSA );
				WriteBool( e, "gprmc", this.GPRMC );
				WriteBool( e, "lxwp0", this.LXWP0 );
				WriteBool( e, "lxwp1", this.LXWP1 );
				WriteBool( e, "lxwp2", this.LXWP2 );
				WriteBool( e, "lxwp3", this.LXWP3 );
				WriteBool( e, "lxtsk", this.LXTSK );
				WriteBool( e, "pflau", this.PFLAU );
				WriteBool( e, "pflaa", this.PFLAA );
				this.SaveOthers( e );
			e.WriteEndElement();
		}

	}



}
