/*
 * These tests open the first Tp page of the LX9000 landscape default profile in PageEditorForm and
 * check the page's XML after each edit. Edits go in through the toolstrip, TPanel's mouse methods,
 * NavEditor's command keys and the property grid. Each test loads a fresh profile, so no edit
 * carries over between tests. The remaining tests call type editors directly through
 * DropDownService, which replaces the grid's drop-down host, and check range-format parsing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.GUI;
using GalveDex.GUI.Editors.ColorEditor;
using GalveDex.GUI.Editors.RangeFormatEditor;
using GalveDex.GUI.Transparent;
using GalveDex.Symbols;
using GalveDex.XML;
using GalveDex.XML.Structure.Base;
using Xunit;

namespace GalveDex.Tests
{
	/// <summary>
	/// The page editor as ModePanel opens it: PageEditorForm(page, false) around a NavEditor, on the
	/// first Tp page of the LX9000 landscape default profile (data symbols at 0,0 0,40 0,80, GPS at
	/// 288,0, battery at 240,0).
	/// </summary>
	public class PageEditorTests
	{
		/// <summary>
		/// Each call loads the fonts and a new default profile, so every test edits its own page
		/// object.
		/// </summary>
		private static PageBase LoadPage()
		{
			LXFontLoader.Load();
			return (PageBase)XmlTool.LoadDefaultProfile(LXDeviceType.LX9000Landscape).AppMain.Tpmode.Pages[0];
		}

		private static string Xml(PageBase page)
		{
			// The using block disposes the XmlWriter before ToString, which flushes all of
			// WriteXml's output into the StringBuilder.
			StringBuilder sb = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
				page.WriteXml(writer, 1);
			return sb.ToString();
		}

		private static T Find<T>(Control root, string name) where T : class
		{
			// Single throws when zero or several controls have the name; the 'as' cast gives null
			// for a control of another type.
			return root.Controls.Find(name, true).Single() as T;
		}

		private static ToolStripItem Tool(PageEditorForm form, string name)
		{
			// The toolstrip's Items indexer returns null for an unknown name, so a wrong name
			// fails when the caller uses the result.
			return Find<ToolStrip>(form, "toolStrip").Items[name];
		}

		private static void Click(TPanel panel, int x, int y)
		{
			// A press and release at the same point selects the symbol under it without moving it;
			// the sender is not needed.
			panel.DoMouseDown(null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
			panel.DoMouseUp(null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		}

		private static void Key(PageEditorForm form, Keys key)
		{
			NavEditor editor = form.Controls.OfType<NavEditor>().Single();
			typeof(NavEditor).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(editor, new object[] { new Message(), key });
		}

		/// <summary>
		/// Clicks the entry of the Add drop-down whose text is the symbol's class name; Single
		/// fails if none or more than one matches.
		/// </summary>
		private static void AddSymbol(PageEditorForm form, string className)
		{
			((ToolStripDropDownItem)Tool(form, "btnAdd")).DropDownItems.Cast<ToolStripItem>()
				.Single(i => i.Text == className).PerformClick();
		}

		[Fact]
		public void AddedDataSymbolIsSelectedAndSaved()
		{
			using (PageEditorForm form = new PageEditorForm(LoadPage(), false))
			{
				AddSymbol(form, "DataSym");
				Assert.IsType<DataSym>(Find<TPanel>(form, "tpanel").SelectedSymbols.Single());
				// Splitting on "<datasym " and subtracting one counts its occurrences: the page's
				// three data symbols plus the added one give 4.
				Assert.Equal(4, Xml(form.Page).Split(new[] { "<datasym " }, StringSplitOptions.None).Length - 1);
			}
		}

		[Fact]
		public void AddedMapSymbolIsSaved()
		{
			using (PageEditorForm form = new PageEditorForm(LoadPage(), false))
			{
				AddSymbol(form, "MapSym");
				// A new map symbol is expected to fill the whole 640 by 480 screen from 0,0.
				Assert.Contains("<mapsym left=\"0\" top=\"0\" width=\"640\" height=\"480\"", Xml(form.Page));
			}
		}

		[Fact]
		public void AddedPlaneSymbolKeepsItsTrackPointBelowNorth()
		{
			using (PageEditorForm form = new PageEditorForm(LoadPage(), false))
			{
				AddSymbol(form, "PlaneSym");
				// The plane's point stays at the screen centre, 320,240, and its track point sits
				// 30 px straight below it, at 320,270.
				Assert.Contains("x0=\"320\" y0=\"240\" x1=\"320\" y1=\"270\"", Xml(form.Page));
			}
		}

		/// <summary>
		/// The bounds of the speed tape's yellow band at 0,0, on the screen or drawn into a bitmap.
		/// </summary>
		private static Rectangle YellowBand(TPanel panel, bool screen)
		{
			// Captures either the real screen pixels under the panel or the panel's own
			// DrawToBitmap rendering. Only the top-left 100 by 200 pixels are scanned for exact
			// yellow. Min and Max throw if no yellow pixel is found.
			using (Bitmap bitmap = new Bitmap(panel.Width, panel.Height))
			{
				if (screen)
					using (Graphics g = Graphics.FromImage(bitmap))
						g.CopyFromScreen(panel.PointToScreen(Point.Empty), Point.Empty, panel.Size);
				else
					panel.DrawToBitmap(bitmap, new Rectangle(Point.Empty, panel.Size));
				Point[] band = (from x in Enumerable.Range(0, 100) from y in Enumerable.Range(0, 200)
					where bitmap.GetPixel(x, y).ToArgb() == Color.Yellow.ToArgb() select new Point(x, y)).ToArray();
				return Rectangle.FromLTRB(band.Min(p => p.X), band.Min(p => p.Y), band.Max(p => p.X), band.Max(p => p.Y));
			}
		}

		[Fact]
		public void PlaneSymbolsTrackCopyLeavesTheNextSymbolInPlaceOnTheScreen()
		{
			using (PageEditorForm form = new PageEditorForm(LoadPage(), false))
			{
				// The form must be visible for CopyFromScreen to capture the panel; Refresh and
				// DoEvents let the painting finish before the capture.
				form.Show();
				AddSymbol(form, "PlaneSym");
				AddSymbol(form, "SpeedSym");
				TPanel panel = Find<TPanel>(form, "tpanel");
				panel.Refresh();
				Application.DoEvents();
				// Equal bands mean the symbol added after the plane is drawn on screen where its
				// own bitmap rendering puts it.
				Assert.Equal(YellowBand(panel, false), YellowBand(panel, true));
			}
		}

		[Fact]
		public void SpeedTapeTrendBarGrowsWithTheTrendOverTheRange()
		{
			using (PageEditorForm form = new PageEditorForm(LoadPage(), false))
			using (Bitmap bitmap = new Bitmap(640, 480))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				AddSymbol(form, "SpeedSym");
				SpeedSym tape = (SpeedSym)Find<TPanel>(form, "tpanel").SelectedSymbols.Single();
				// The tape is painted straight into a blank 640 by 480 bitmap, so every pink pixel
				// comes from it; a row counts if it holds any pink pixel.
				tape.FontSize = 30;
				tape.Paint(g);
				// the preview trend of 15 over the range of 100 is 15% of the 200 px tape, 30 px
				// less the bar's outline
				int rows = Enumerable.Range(0, 480).Count(y => Enumerable.Range(0, 640).Any(x => bitmap.GetPixel(x, y).ToArgb() == Globals.COLOR_PINK.ToArgb()));
				Assert.Equal(200, tape.Height);
				Assert.InRange(rows, 28, 30);
			}
		}

		[Fact]
		public void DeleteRemovesTheSymbolAndClearsTheSelection()
		{
			using (PageEditorForm form = new PageEditorForm(LoadPage(), false))
			{
				TPanel panel = Find<TPanel>(form, "tpanel");
				// (300,8) lies inside the GPS symbol at 288,0, so the delete removes the page's
				// gpssym.
				Click(panel, 300, 8);
				Tool(form, "btnDelete").PerformClick();
				Assert.DoesNotContain("<gpssym", Xml(form.Page));
				Assert.Empty(panel.SelectedSymbols);
				// Both the list of selected symbols and the panel's selection object must drop the
				// deleted symbol.
				Assert.Null(panel.selection.Item);
			}
		}

		[Fact]
		public void ArrowKeysMoveTheSelectedSymbol()
		{
			using (PageEditorForm form = new PageEditorForm(LoadPage(), false))
			{
				// (260,12) hits the battery at 240,0; two Right presses and one Down press move it
				// 1 px each, to 242,1.
				Click(Find<TPanel>(form, "tpanel"), 260, 12);
				Key(form, Keys.Right);
				Key(form, Keys.Right);
				Key(form, Keys.Down);
				Assert.Contains("<batterysym left=\"242\" top=\"1\"", Xml(form.Page));
			}
		}

		[Fact]
		public void CopyAndPasteAddsASelectedCopy()
		{
			using (PageEditorForm form = new PageEditorForm(LoadPage(), false))
			{
				TPanel panel = Find<TPanel>(form, "tpanel");
				Click(panel, 260, 12);
				Tool(form, "btnCopy").PerformClick();
				Tool(form, "btnPaste").PerformClick();
				// The page's five symbols (three data, GPS, battery) plus the pasted copy make 6
				// controls, and the selected symbol is not the control at index 4.
				Assert.Equal(6, panel.Controls.Count);
				Assert.NotSame(panel.Controls[4], panel.SelectedSymbols.Single());
			}
		}

		[Fact]
		public void PropertyChangedInTheGridReachesThePageXml()
		{
			using (PageEditorForm form = new PageEditorForm(LoadPage(), false))
			{
				// (40,20) falls inside the first data symbol at 0,0.
				Click(Find<TPanel>(form, "tpanel"), 40, 20);
				object shown = Find<PropertyGrid>(form, "propertyGrid").SelectedObjects.Single();
				// The value is set through its property descriptor, the way the grid does. It is
				// written to XML as the enum's unsigned number, searched for from the first data
				// symbol onwards.
				TypeDescriptor.GetProperties(shown)["SymbolType"].SetValue(shown, DataSymType.SYM_NB_VARIO);
				Assert.Contains("type=\"" + (uint)DataSymType.SYM_NB_VARIO + "\"", Xml(form.Page).Split(new[] { "<datasym " }, StringSplitOptions.None)[1]);
			}
		}

		[Fact]
		public void CancelLeavesThePageAsItWas()
		{
			// The XML is taken before the form exists, so the check covers every change the form
			// could make.
			PageBase page = LoadPage();
			string before = Xml(page);
			using (PageEditorForm form = new PageEditorForm(page, false))
			{
				Click(Find<TPanel>(form, "tpanel"), 300, 8);
				Tool(form, "btnDelete").PerformClick();
			}
			// The form is disposed without accepting, so deleting the GPS symbol must not reach
			// the page.
			Assert.Equal(before, Xml(page));
		}

		[Fact]
		public void DraggedSymbolSnapsToANeighbourEdge()
		{
			using (PageEditorForm form = new PageEditorForm(LoadPage(), false))
			{
				TPanel panel = Find<TPanel>(form, "tpanel");
				// The third data symbol (0,80) dragged 83 px right lands 3 px from the right edge
				// (80) of the two above it.
				panel.DoMouseDown(null, new MouseEventArgs(MouseButtons.Left, 1, 40, 100, 0));
				// A single move event carries the whole 83 px drag; the snap decides the final
				// left edge at release.
				panel.DoMouseMove(null, new MouseEventArgs(MouseButtons.Left, 0, 123, 100, 0));
				panel.DoMouseUp(null, new MouseEventArgs(MouseButtons.Left, 1, 123, 100, 0));
				Assert.Contains("<datasym left=\"80\" top=\"80\"", Xml(form.Page));
			}
		}

		/// <summary>
		/// Picks its choice in the editor's drop-down, as a user does, then closes it.
		/// </summary>
		private class DropDownService : IServiceProvider, IWindowsFormsEditorService
		{
			/// <summary>
			/// GetService returns this object for any type, so the editor gets it as its
			/// IWindowsFormsEditorService. DropDownControl runs the pick action at once and
			/// returns, in place of showing a drop-down.
			/// </summary>
			private readonly Action<Control> pick;
			public DropDownService(Action<Control> pick) { this.pick = pick; }
			public object GetService(Type serviceType) { return this; }
			public void DropDownControl(Control control) { pick(control); }
			public void CloseDropDown() { }
			public DialogResult ShowDialog(Form dialog) { return DialogResult.None; }
		}

		[Fact]
		public void TextAlignEditorCombinesRightAndTopIntoFlags()
		{
			// The editor is found through TypeDescriptor from TextAlign's own type attributes.
			UITypeEditor editor = (UITypeEditor)TypeDescriptor.GetEditor(typeof(TextAlign), typeof(UITypeEditor));
			// The start value is centre and bottom; checking rRight and rTop must replace both the
			// horizontal and the vertical flag.
			object value = editor.EditValue(null, new DropDownService(c =>
			{
				Find<RadioButton>(c, "rRight").Checked = true;
				Find<RadioButton>(c, "rTop").Checked = true;
			}), TextAlign.TA_CENTER | TextAlign.TA_BOTTOM);
			Assert.Equal(TextAlign.TA_RIGHT | TextAlign.TA_TOP, value);
			Assert.Equal("Right, Top", TypeDescriptor.GetConverter(typeof(TextAlign)).ConvertToString(value));
		}

		[Fact]
		public void ColorEditorClosedUnchangedKeepsAnAlphaBetweenPercentSteps()
		{
			// Alpha 128 is about 50.2% of 255, not a whole percent; closing the editor untouched
			// must give back exactly that colour.
			Color color = Color.FromArgb(128, 10, 20, 30);
			Assert.Equal(color, new CustomColorEditor().EditValue(null, new DropDownService(c => { }), color));
		}

		[Fact]
		public void RangeFormatIsParsedIntoAdjoiningRanges()
		{
			// The numbers 0, 10, 40 and 50, separated by letters, make three adjoining ranges: 0
			// to 10, 10 to 40 and 40 to 50. Index 1 is therefore 10 to 40, and the overall maximum
			// is 50.
			RangesFormat ranges = new RangesFormat { Format = "0Y10G40Y50" };
			Assert.Equal(3, ranges.GetSize());
			Assert.Equal(10f, ranges.GetAt(1).min);
			Assert.Equal(40f, ranges.GetAt(1).max);
			Assert.Equal(50f, ranges.MaxRange);
		}

		[Fact]
		public void GaugeRangeEditorKeepsTheLastRange()
		{
			GaugeSym gauge = new GaugeSym(LoadPage());
			// A single range, 0 to 1, so the editor opens with only one range to show.
			gauge.Ranges = new RangesFormat { Format = "0G1" };
			PropertyDescriptor ranges = TypeDescriptor.GetProperties(gauge)["Ranges"];
			// Starting at true means the test fails if the pick action never runs.
			bool removable = true;
			((UITypeEditor)ranges.GetEditor(typeof(UITypeEditor))).EditValue(null,
				new DropDownService(c => removable = Find<Button>(c, "btnRemove").Enabled), gauge.Ranges);
			Assert.False(removable);
		}
	}
}
