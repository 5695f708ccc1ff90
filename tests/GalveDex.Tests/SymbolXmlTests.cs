using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.Devices;
using GalveDex.Symbols;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure;
using GalveDex.XML.Structure.Base;
using GalveDex.XML.Structure.Pages;
using Xunit;

namespace GalveDex.Tests
{
	public class SymbolXmlTests
	{
		/// <summary>
		/// Every symbol class a page offers, as the page editor finds them: concrete, in
		/// GalveDex.Symbols, with a constructor that takes the page; MsgSym belongs to the mode.
		/// </summary>
		public static IEnumerable<object[]> SymbolClasses()
		{
			return typeof(NavSym).Assembly.GetTypes()
				.Where(t => t.Namespace == "GalveDex.Symbols" && !t.IsAbstract && typeof(NavSym).IsAssignableFrom(t) && t != typeof(MsgSym)
					&& t.GetConstructor(new[] { typeof(PageBase) }) != null)
				.Select(t => new object[] { t.Name });
		}

		/// <summary>
		/// Editor state, values written only for gauge types that show several gauges, and the
		/// trim tape widths, which the symbols' XML holds no attribute for.
		/// </summary>
		private static readonly string[] NotStored = { "PlaneSym.EditPos", "GaugeSym.MultiLegend", "GaugeSym.MultiLabels", "GaugeSym.MultiSnap",
			"TrimPitchSym.TapeWidth", "TrimRollSym.TapeWidth" };

		[Theory]
		[MemberData(nameof(SymbolClasses))]
		public void EditedSymbolOnAPageReadsBackToTheSameValuesAndXml(string name)
		{
			LXFontLoader.Load();
			Profile profile = NewProfile();
			NavPage page = new NavPage { Parent = profile.AppMain.Aptmode };
			Type type = typeof(NavSym).Assembly.GetType("GalveDex.Symbols." + name);
			NavSym symbol = (NavSym)Activator.CreateInstance(type, page);
			page.Symbols.Add(symbol);
			GridEdits.Edit(symbol, symbol.VisibleProperties);

			// The first reading may normalise values once (font flags 0 become smooth), so the
			// second and third writes are compared.
			NavPage second = Read(Write(page), profile);
			NavPage third = Read(Write(second), profile);

			NavSym read = Assert.Single(second.Symbols);
			Assert.IsType(type, read);
			Assert.Equal(GridEdits.Shown(symbol, name, symbol.VisibleProperties, NotStored), GridEdits.Shown(read, name, read.VisibleProperties, NotStored));
			Assert.Equal(Write(second), Write(third));
			GridEdits.AssertEnumsStoredByNumber(Write(second));
		}

		[Fact]
		public void UnknownSymbolElementIsRefused()
		{
			Profile profile = NewProfile();
			string xml = "<navpage name=\"page1\"><childs><nosuchsym left=\"0\" /></childs></navpage>";

			Assert.Throws<XmlException>(() => Read(xml, profile));
		}

		private static Profile NewProfile()
		{
			Profile profile = new Profile();
			LXDevice.SetProfileDevice(profile, LXDeviceType.LX9000Landscape);
			return profile;
		}

		private static string Write(PageBase page)
		{
			StringBuilder text = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true }))
				page.WriteXml(writer, 1);
			return text.ToString();
		}

		private static NavPage Read(string xml, Profile profile)
		{
			NavPage page = new NavPage { Parent = profile.AppMain.Aptmode };
			XPathNavigator nav = new XPathDocument(new StringReader(xml)).CreateNavigator();
			nav.MoveToFirstChild();
			page.ReadXml(nav);
			return page;
		}
	}
}
