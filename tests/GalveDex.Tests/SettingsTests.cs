using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using GalveDex.XML.Structure;
using GalveDex.XML.Structure.Settings;
using Xunit;

namespace GalveDex.Tests
{
	public class SettingsTests
	{
		/// <summary>
		/// Grid values the file does not hold: Load reads no night vision, the unit system is kept
		/// whatever units the file holds, and fills store no pen style.
		/// </summary>
		private static readonly string[] NotStored = new[] { "DisplaySettings.NightVision", "UnitsSettings.System" }
			.Concat(new[] { "Path", "CurTrk", "Target", "Rng", "Enl", "OptFill", "Task", "Oz", "FlownTask", "Radar" }.Select(f => "MapSettings." + f + "Style")).ToArray();

		public static IEnumerable<object[]> SettingsElements()
		{
			return new Profile().Settings.Select(s => new object[] { s.GetType().Name });
		}

		/// <summary>
		/// Every value the settings grid shows is changed, saved, and read into fresh settings,
		/// which must show the same values and save the same text.
		/// </summary>
		[Theory]
		[MemberData(nameof(SettingsElements))]
		public void EditedSettingsReadBackEqualAndStoreEnumsAsNumbers(string name)
		{
			SettingsBase edited = Find(new Profile(), name);
			string defaults = Save(edited);
			GridEdits.Edit(edited);
			string saved = Save(edited);

			SettingsBase reloaded = Find(new Profile(), name);
			XPathNavigator nav = new XPathDocument(new StringReader(saved)).CreateNavigator();
			nav.MoveToFirstChild();
			reloaded.Load(nav);

			Assert.NotEqual(defaults, saved);
			Assert.Equal(GridEdits.Shown(edited, name, null, NotStored), GridEdits.Shown(reloaded, name, null, NotStored));
			Assert.Equal(saved, Save(reloaded));
			GridEdits.AssertEnumsStoredByNumber(saved);
		}

		private static SettingsBase Find(Profile profile, string name)
		{
			return profile.Settings.Single(s => s.GetType().Name == name);
		}

		private static string Save(SettingsBase settings)
		{
			StringBuilder text = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
				settings.Save(writer);
			return text.ToString();
		}
	}
}
