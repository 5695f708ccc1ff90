/*
 * Drives checklist editing through the main window: new LX9070 portrait checklists with two pages,
 * rows typed into the page editor's ChecklistDialog, saving and reopening, and conversion to an
 * LX8000. Further tests cover ChecklistTable's paste handling, how a reopened dialog shows rows
 * edited on the page, and how row alignment appears in a rendered bitmap. Each test has its own
 * main window and temporary folder, both removed by Dispose. Modal dialogs are answered by
 * WhenShown callbacks set up before the click that opens them. Controls nested at any depth are
 * found with the recursive Descendants helper.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.GUI;
using GalveDex.GUI.ChecklistMaker;
using GalveDex.Symbols;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure;
using GalveDex.XML.Structure.Base;
using Xunit;
using static GalveDex.Tests.ModalDialogs;

namespace GalveDex.Tests
{
	/// <summary>
	/// Checklists as the main window holds them: a ChecklistEditor on new LX9070 portrait checklists,
	/// pages added from the page list's menu, rows made in the page editor's ChecklistDialog (driven
	/// by a timer while it is shown).
	/// </summary>
	public class ChecklistTests : IDisposable
	{
		private readonly string dir = Path.Combine(Path.GetTempPath(), "galvedex-" + Guid.NewGuid().ToString("N"));
		private readonly LxMain main = new LxMain();

		public ChecklistTests()
		{
			LXFontLoader.Load();
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			main.Dispose();
			Directory.Delete(dir, true);
		}

		#region Jobs

		[Fact]
		public void RowsMadeInTheDialogAreSavedAndOpenedAgain()
		{
			// A new document starts out marked as changed.
			ChecklistEditor editor = NewChecklists();
			Assert.True(editor.Changed);

			NavEditor page = OpenPage(editor, 0);
			MakeRows(page, dialog =>
			{
				Type(dialog, 0, "Fuel", "On");
				Type(dialog, 1, "Brakes", "Set");
			});

			string file = Path.Combine(dir, "a.chk");
			Assert.True(main.SaveTo(file));
			// Saving leaves the page editor open inside the checklist editor.
			Assert.NotNull(Descendants<NavEditor>(editor).SingleOrDefault());
			// Opening the file replaces main.Editor with a fresh ChecklistEditor.
			main.OpenFile(file);

			ChecklistEditor opened = Assert.IsType<ChecklistEditor>(main.Editor);
			Assert.Equal(LXDeviceType.LX9070Portrait, opened.Device);
			// These are the two pages added by NewChecklists.
			Assert.Equal(2, opened.CurrentChecklists.Mode.Pages.Count);
			Assert.Equal(new[] { "Fuel:On", "Brakes:Set" }, Rows((PageBase)opened.CurrentChecklists.Mode.Pages[0]));
		}

		[Fact]
		public void ConvertedChecklistsKeepTheRowsOnTheNewScreen()
		{
			ChecklistEditor editor = NewChecklists();
			// The five rows go on the second page, so conversion has to carry rows beyond the
			// first page.
			MakeRows(OpenPage(editor, 1), dialog =>
			{
				for (int i = 0; i < 5; i++)
					Type(dialog, i, "Item " + i, "Check");
			});

			WhenShown<DeviceSelector>(selector => ((Button)selector.Controls.Find("bLX8000", true)[0]).PerformClick());
			((ToolStripMenuItem)main.MainMenuStrip.Items["menuChecklists"]).DropDownItems["menuConvertChecklists"].PerformClick();

			ChecklistEditor converted = Assert.IsType<ChecklistEditor>(main.Editor);
			Assert.Equal(LXDeviceType.LX8000, converted.Device);
			Assert.True(converted.Changed);
			List<NavSym> rows = ((PageBase)converted.CurrentChecklists.Mode.Pages[1]).Symbols;
			Assert.Equal(5, rows.Count);
			// Every converted row must fit on the LX8000's 320 by 240 screen.
			Assert.All(rows, row => Assert.True(new Rectangle(0, 0, 320, 240).Contains(row.Bounds)));
		}

		#endregion

		#region Rules

		[Fact]
		public void PastedLinesFillRowsDownwardsAndTrailingEmptyRowsAreDropped()
		{
			// The table is built on a fresh page; the paste goes into the row control at
			// Controls[1].
			ChecklistTable table = new ChecklistTable(new Checklists(LXDeviceType.LX9070Portrait).Mode.AddNewPage());
			// The text mixes CRLF and LF endings, has an empty line inside and ends with a
			// newline.
			Clipboard.SetText("A\r\nB\n\nC\n");
			CheckItemControl row = (CheckItemControl)table.Controls[1];
			// Sends Ctrl+V through ProcessCmdKey, as a keystroke in the title box would.
			Key((TextBox)row.Controls["titleBox"], Keys.Control | Keys.V);

			List<NavSym> rows = table.MakeSymbols();
			// Rows are filled from the pasted row downwards: the first entry stays empty, the
			// inner empty line stays, and the empty line after the final newline is dropped.
			Assert.Equal(new[] { "", "A", "B", "", "C" }, rows.Select(r => ((CheckItemSym)r).TitleText));
		}

		[Fact]
		public void ReopenedDialogShowsRowsEditedOnThePageBehindOtherSymbols()
		{
			NavEditor page = OpenPage(NewChecklists(), 0);
			((ToolStripDropDownItem)((ToolStrip)page.Controls["toolStrip"]).Items["btnAdd"]).DropDownItems
				.Cast<ToolStripItem>().Single(i => i.Text == "BatterySym").PerformClick();
			MakeRows(page, dialog => Type(dialog, 0, "Fuel", "On"));
			CheckItemSym onPage = (CheckItemSym)page.Page.Symbols.Single(s => s is CheckItemSym);
			// This edit is made on the page after the dialog has closed, not in the dialog.
			onPage.DataText = "Off";

			string shown = null;
			// The reopened dialog must read its rows back from the page, including the edited
			// value.
			MakeRows(page, dialog => shown = Descendants<CheckItemControl>(dialog).First().Sym.DataText);
			Assert.Equal("Off", shown);
		}

		[Theory]
		[InlineData(DuoTextAlign.Left, false, false)]
		[InlineData(DuoTextAlign.Side, false, true)]
		[InlineData(DuoTextAlign.Center, true, false)]
		public void RowAlignmentsReachTheDrawing(DuoTextAlign aligns, bool titleRight, bool dataRight)
		{
			PageBase page = new Checklists(LXDeviceType.LX9070Portrait).Mode.AddNewPage();
			CheckItemSym row = new CheckItemSym(page);
			// A 200-pixel-wide row; the test reads the title's ink in columns 0 to 99 and the
			// data's ink in 101 to 199.
			row.SetBounds(0, 0, 200, 30);
			row.Split = 50;
			row.Aligns = aligns;
			row.BackgroundColor = Color.Black;
			// The narrow text "ii" keeps the ink close to the edge it is aligned to.
			row.TitleText = row.DataText = "ii";
			row.TitleColor = row.DataColor = Color.White;
			page.Symbols.Add(row);

			using (Bitmap bmp = page.RenderToBitmap())
			{
				int[] title = Ink(bmp, 0, 100);
				int[] data = Ink(bmp, 101, 200);
				// The ink ends past 80 or 180 when right-aligned and starts before 20 or 121 when
				// left-aligned. Left puts both parts left, Side puts the data right, and Center
				// puts the title right.
				Assert.Equal(titleRight, title[1] > 80);
				Assert.Equal(!titleRight, title[0] < 20);
				Assert.Equal(dataRight, data[1] > 180);
				Assert.Equal(!dataRight, data[0] < 121);
			}
		}

		#endregion

		#region Helpers

		/// <summary>
		/// File > New checklists for an LX9070 portrait, then two pages from the page list's menu.
		/// </summary>
		private ChecklistEditor NewChecklists()
		{
			// The picker button is found by its caption, and the click ends the modal picker
			// opened by menuNewChecklists.
			WhenShown<DeviceSelector>(selector => DeviceSelectorTests.FindButton(selector, "LX9070 Portrait").PerformClick());
			((ToolStripMenuItem)main.MainMenuStrip.Items["menuFile"]).DropDownItems["menuNewChecklists"].PerformClick();
			ChecklistEditor editor = Assert.IsType<ChecklistEditor>(main.Editor);
			ModePanelPages pages = Descendants<ModePanelPages>(editor).Single();
			// Two clicks add two pages to the new checklists.
			pages.toolAddPage.PerformClick();
			pages.toolAddPage.PerformClick();
			return editor;
		}

		private static NavEditor OpenPage(ChecklistEditor editor, int index)
		{
			// menuEdit on a thumbnail's context menu opens that page in a NavEditor nested inside
			// the checklist editor.
			ModePanelItem item = Descendants<ModePanelPages>(editor).Single().Controls.OfType<ModePanelItem>().ElementAt(index);
			item.ContextMenuStrip.Items.Find("menuEdit", false)[0].PerformClick();
			return Descendants<NavEditor>(editor).Single();
		}

		/// <summary>
		/// "Create multiple labels" on the page editor; the user's part runs in the dialog, then Create.
		/// </summary>
		private static void MakeRows(NavEditor page, Action<ChecklistDialog> user)
		{
			// Registered before btnLabels is clicked, because the dialog is modal and the click
			// does not return until Create closes it.
			WhenShown<ChecklistDialog>(dialog =>
			{
				user(dialog);
				((Button)dialog.Controls.Find("btnCreate", true)[0]).PerformClick();
			});
			((ToolStrip)page.Controls["toolStrip"]).Items["btnLabels"].PerformClick();
		}

		private static void Type(ChecklistDialog dialog, int row, string title, string data)
		{
			// Row controls are counted in depth-first order through the dialog.
			CheckItemControl item = Descendants<CheckItemControl>(dialog).ElementAt(row);
			item.Controls["titleBox"].Text = title;
			item.Controls["dataBox"].Text = data;
		}

		private static string[] Rows(PageBase page)
		{
			// One "title:data" string per row, in page order.
			return page.Symbols.OfType<CheckItemSym>().Select(r => r.TitleText + ":" + r.DataText).ToArray();
		}

		private static void Key(Control control, Keys key)
		{
			// ProcessCmdKey is protected, so it is invoked by reflection with an empty message and
			// the key combination.
			Message msg = new Message();
			control.GetType().GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, new object[] { msg, key });
		}

		/// <summary>
		/// Walks the tree pre-order and depth-first, yielding a match before its own descendants.
		/// </summary>
		private static IEnumerable<T> Descendants<T>(Control root) where T : Control
		{
			foreach (Control child in root.Controls)
			{
				if (child is T) yield return (T)child;
				foreach (T inner in Descendants<T>(child)) yield return inner;
			}
		}

		/// <summary>
		/// Leftmost and rightmost lit column between two x values of the first 30 lines, or -1.
		/// </summary>
		private static int[] Ink(Bitmap bmp, int from, int to)
		{
			// Both values stay -1 when no column in the range has a pixel with green above 128.
			int first = -1, last = -1;
			for (int x = from; x < to; x++)
				for (int y = 0; y < 30; y++)
					if (bmp.GetPixel(x, y).G > 128)
					{
						if (first < 0) first = x;
						last = x;
						// One lit pixel marks the column, so the rest of that column is skipped.
						break;
					}
			return new[] { first, last };
		}

		#endregion
	}
}
