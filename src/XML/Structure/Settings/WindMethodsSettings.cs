/*
 * Holds four yes/no switches for wind methods and round-trips them through a windmethods XML
 * element. The constructor sets every switch to true via Init. Load then overwrites only the
 * switches whose child elements it finds, and keeps each other child as a clone in OtherChilds.
 * Save writes those clones back after the four known elements.
 */
using System;
using System.Drawing.Drawing2D;
using System.Xml.XPath;
using System.Xml;
using GalveDex.Core.Converters;
using System.ComponentModel;
using System.Windows.Forms;
using GalveDex.Symbols.Base;

namespace GalveDex.XML.Structure.Settings
{
	[Serializable]
	public class WindMethodsSettings : SettingsBase
	{
		private bool drift;
		private bool gndSp;
		private bool tasIter;
		private bool compass;

		[Category(" ")]
		[TypeConverter(typeof(YesNoConverter))]
		[DisplayName("Speed difference")]
		public bool GndSp
		{
			get { return gndSp; }
			set { gndSp = value; }
		}

		[DisplayName("Position drift")]
		[Category(" ")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool Drift
		{
			get { return drift; }
			set { drift = value; }
		}

		[TypeConverter(typeof(YesNoConverter))]
		[DisplayName("Combination")]
		[Category(" ")]
		public bool TasIter
		{
			get { return tasIter; }
			set { tasIter = value; }
		}

		[TypeConverter(typeof(YesNoConverter))]
		[DisplayName("Compass")]
		[Category(" ")]
		public bool Compass
		{
			get { return compass; }
			set { compass = value; }
		}
		public WindMethodsSettings()
		{
			Init();
			Text = "Wind Methods";
		}

		public override void Init()
		{
			Drift = true;
			GndSp = true;
			TasIter = true;
			Compass = true;
		}

		/// <summary>
		/// Returns false without touching the switches when the element has no children. ReadBool
		/// writes the backing fields directly, bypassing the property setters. The navigator is
		/// left on the last child, not moved back to e.
		/// </summary>
		public override bool Load(XPathNavigator e)
		{
			OtherChilds.Clear();

			if (!e.HasChildren)
				return false;

			e.MoveToFirstChild();
			do
			{
				string localName = e.LocalName;

				switch (localName)
				{
					case "drift":
						ReadBool(e, ref drift);
						break;
					case "gsp":
						ReadBool(e, ref gndSp);
						break;
					case "tas":
						ReadBool(e, ref tasIter);
						break;
					case "compass":
						ReadBool(e, ref compass);
						break;
					default:
						OtherChilds.Add(e.Clone());
						break;
				}

			} while (e.MoveToNext());

			return true;

		}

		/// <summary>
		/// The element names written here must match the cases in Load, or saved switches fall into
		/// OtherChilds on the next load.
		/// </summary>
		public override void Save(XmlWriter e)
		{
			e.WriteStartElement("windmethods");
			WriteBool(e, "drift", Drift);
			WriteBool(e, "gsp", GndSp);
			WriteBool(e, "tas", TasIter);
			WriteBool(e, "compass", Compass);
			SaveOthers(e);
			e.WriteEndElement();
		}
	}
}
