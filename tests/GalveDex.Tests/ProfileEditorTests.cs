/*
 * Builds a profile editor on the default LX9000 landscape profile and drives its page thumbnails
 * through their context menus. It then writes the profile to XML to check what a save would write.
 * The Apt mode panel is looked up once in the constructor. Items collects the thumbnails one level
 * below a panel, in display order. The tests cover adding, removing, copying and pasting pages,
 * the thermal page, disabled and static modes, the home flag and the mode order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.GUI;
using GalveDex.XML;
using GalveDex.XML.Structure;
using GalveDex.XML.Structure.Base;
using Xunit;

namespace GalveDex.Tests
{
	/// <summary>
	/// The profile editor as the main window creates it for a new profile; commands run through the
	/// page thumbnails' context menus, as a user's clicks run them.
	/// </summary>
	public class ProfileEditorTests
	{
		private readonly ProfileEditor editor;
		private readonly ModePanel apt;

		public ProfileEditorTests()
		{
			LXFontLoader.Load();
			editor = new ProfileEditor(XmlTool.LoadDefaultProfile(LXDeviceType.LX9000Landscape));
			apt = editor.ModesPanel.ModePanels.First(p => p.Mode == editor.CurrentProfile.AppMain.Aptmode);
		}

		private List<ModePanelItem> Items(ModePanel panel)
		{
			return panel.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<ModePanelItem>()).ToList();
		}

		private static void Click(ModePanelItem item, string menuItem)
		{
			item.ContextMenuStrip.Items.Find(menuItem, false)[0].PerformClick();
		}

		/// <summary>
		/// Writes the profile to a string and parses it back, so the XPath queries see exactly what
		/// WriteXml produces.
		/// </summary>
		private XmlDocument ProfileXml()
		{
			StringWriter text = new StringWriter();
			using (XmlWriter writer = XmlWriter.Create(text))
				editor.CurrentProfile.WriteXml(writer);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(text.ToString());
			return doc;
		}

		private int AptPagesInXml()
		{
			// The default Apt mode starts with one page.
			return ProfileXml().SelectNodes("/profile/aptmode/childs/navpage").Count;
		}

		[Fact]
		public void AddedPageIsWrittenAndMarksTheDocumentChanged()
		{
			Click(Items(apt)[0], "menuAddAfter");

			Assert.Equal(2, Items(apt).Count);
			Assert.Equal(2, AptPagesInXml());
			Assert.True(editor.Changed);
		}

		[Fact]
		public void RemovedPageIsNotWritten()
		{
			Click(Items(apt)[0], "menuAddBefore");
			// Adding before puts a new empty page at index 0, so index 1 is the original page;
			// removing it leaves only the empty page.
			Click(Items(apt)[1], "menuRemove");

			Assert.Equal(1, AptPagesInXml());
			Assert.Empty(((PageBase)apt.Mode.Pages[0]).Symbols);
		}

		[Fact]
		public void CopiedPageIsPastedAfterTheClickedOne()
		{
			Click(Items(apt)[0], "menuAddAfter");
			Click(Items(apt)[0], "menuCopy");
			// Pasting after the page at index 1 puts the copy at index 2, giving three pages, and
			// the copy has the first page's symbols.
			Click(Items(apt)[1], "menuPastePage");

			Assert.Equal(3, AptPagesInXml());
			Assert.Equal(((PageBase)apt.Mode.Pages[0]).Symbols.Count, ((PageBase)apt.Mode.Pages[2]).Symbols.Count);
		}

		[Fact]
		public void ThermalPageIsWrittenAndFallsBackToTheFirstPageWhenRemoved()
		{
			Click(Items(apt)[0], "menuAddAfter");
			// Cleared here, so the assertion below shows that the thermal command alone marks the
			// document changed.
			editor.Changed = false;
			Click(Items(apt)[1], "menuSetThermal");

			Assert.Equal("1", ProfileXml().SelectSingleNode("/profile/aptmode/@thermal").Value);
			Assert.True(editor.Changed);

			Click(Items(apt)[1], "menuRemove");

			// Removing the thermal page moves the thermal index back to 0, and the first thumbnail
			// shows it.
			Assert.Equal(0, apt.Mode.Thermal);
			Assert.True(Items(apt)[0].Thermal);
		}

		[Fact]
		public void DisabledModeIsNotWritten()
		{
			Assert.False(editor.Changed);
			apt.IsEnabled = false;

			Assert.Null(ProfileXml().SelectSingleNode("/profile/aptmode"));
			Assert.True(editor.Changed);
		}

		[Fact]
		public void StaticModeTickedOffAndOnTakesNoPageCommands()
		{
			// Picks the first mode column flagged NonEditable.
			ModePanel near = editor.ModesPanel.ModePanels.First(p => (p.ModeType & ModeType.NonEditable) == ModeType.NonEditable);
			string written = ProfileXml().OuterXml;
			near.IsEnabled = false;
			near.IsEnabled = true;
			Click(Items(near)[0], "menuAddAfter");

			Assert.Single(Items(near));
			// Ticking the mode off and on and then an add command leave its single page and the
			// written XML exactly as before.
			Assert.Equal(written, ProfileXml().OuterXml);
		}

		[Fact]
		public void OnlyOneModeIsHome()
		{
			List<ModePanel> panels = editor.ModesPanel.ModePanels;
			panels[0].chkHome.Checked = true;
			panels[1].chkHome.Checked = true;

			Assert.Single(panels, p => p.chkHome.Checked);
			Assert.Same(panels[1].Mode, editor.CurrentProfile.AppMain.Home);
		}

		[Fact]
		public void MovedModeColumnChangesTheWrittenModeOrder()
		{
			// Moving column 0 to index 2 turns aptmode, tpmode, taskmode into tpmode, taskmode,
			// aptmode in the written order.
			editor.ModesPanel.moveControlFromTo(0, 2);

			List<string> modes = ProfileXml().DocumentElement.ChildNodes.Cast<XmlNode>().Select(n => n.Name).Where(n => n.EndsWith("mode")).ToList();
			Assert.Equal(new[] { "tpmode", "taskmode", "aptmode" }, modes.Take(3));
		}
	}
}
