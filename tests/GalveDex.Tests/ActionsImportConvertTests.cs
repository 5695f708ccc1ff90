/*
 * Drives the main window through three Profile-menu jobs and then checks the rules behind them:
 * reordering remote buttons, importing pages from another profile file, and converting a profile
 * to another device. Each test gets its own temporary folder and its own main window. The window
 * shows an editor on a default LX9000 landscape profile whose current file is open.prf in that
 * folder, and Dispose removes both. Modal dialogs are answered by WhenShown callbacks registered
 * before the click that opens them. Mouse drags are simulated by calling Control's protected event
 * methods through reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.GUI;
using GalveDex.GUI.ActionReorder;
using GalveDex.Symbols;
using GalveDex.Symbols.Base;
using GalveDex.XML;
using GalveDex.XML.Structure;
using GalveDex.XML.Structure.Base;
using Xunit;
using static GalveDex.Tests.ModalDialogs;

namespace GalveDex.Tests
{
	/// <summary>
	/// The Profile menu's remote buttons, import pages and convert commands, run from the main window
	/// as a user's clicks run them; their modal dialogs are driven by a timer.
	/// </summary>
	public class ActionsImportConvertTests : IDisposable
	{
		/// <summary>
		/// A unique name per test instance, so tests never touch each other's files; Dispose
		/// deletes the folder with everything in it.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "galvedex-" + Guid.NewGuid().ToString("N"));
		private readonly LxMain main = new LxMain();
		private readonly Profile profile;

		public ActionsImportConvertTests()
		{
			LXFontLoader.Load();
			Directory.CreateDirectory(dir);
			profile = XmlTool.LoadDefaultProfile(LXDeviceType.LX9000Landscape);
			ProfileEditor editor = new ProfileEditor(profile);
			// The import and convert tests check that this path is still the editor's current file
			// afterwards.
			editor.CurrentFile = Path.Combine(dir, "open.prf");
			main.ShowEditor(editor);
		}

		public void Dispose()
		{
			main.Dispose();
			Directory.Delete(dir, true);
		}

		#region Jobs

		[Fact]
		public void ReorderedRemoteActionsAreSavedAndOpenedInThatOrder()
		{
			// Registered before the menu click, because the editor opens modally and the timer
			// callback can only run inside that dialog's message loop.
			WhenShown<ActionsEditor>(form =>
			{
				((CheckBox)form.Controls.Find("chkApt", true)[0]).Checked = true;
				Control[] buttons = Buttons(form, "reorderApt");
				// Dragging the third button onto the first moves it to the front, so the defaults
				// SELECT, MCBAL, MAP, WIND become MAP, SELECT, MCBAL, WIND.
				Drag(buttons[2], buttons[0]);
				form.Close();
			});
			Click("menuRemoteButtons");

			Assert.True(main.Editor.Changed);
			main.SaveTo(Path.Combine(dir, "saved.prf"));
			AppMain opened = XmlTool.Deserialize(Path.Combine(dir, "saved.prf")).AppMain;
			// The checked Apt mode saves every one of its 17 buttons in the new order, while the
			// untouched Tp mode saves none.
			Assert.Equal(new[] { "MAP", "SELECT", "MCBAL", "WIND" }, opened.Aptmode.RemoteActions.Cast<string>().Take(4));
			Assert.Equal(17, opened.Aptmode.RemoteActions.Count);
			Assert.Empty(opened.Tpmode.RemoteActions);
		}

		[Fact]
		public void TwoImportedPagesLandInTheirModes()
		{
			// The other profile's first task page gets an extra WindSym, so the imported copy can
			// be recognised by its symbol count (6 below).
			Profile other = XmlTool.LoadDefaultProfile(LXDeviceType.LX9000Landscape);
			((PageBase)other.AppMain.Taskmode.Pages[0]).Symbols.Add(new WindSym((PageBase)other.AppMain.Taskmode.Pages[0]));
			XmlTool.Serialize(other, Path.Combine(dir, "other.prf"));

			string[] titles = null;
			WhenShown<ImportPagesForm>(form =>
			{
				// One selection panel per mode offered by the file; their titles are copied out so
				// they can be asserted after the dialog has closed.
				SelectionModePanel[] panels = form.Controls.Find("pagesPanel", true)[0].Controls.OfType<SelectionModePanel>().ToArray();
				titles = panels.Select(p => p.Title).ToArray();
				foreach (SelectionModePanel panel in panels)
					((Button)panel.Controls.Find("bSelectAll", true)[0]).PerformClick();
				// OnClick is protected on Control, so it is reached through Raise's reflection
				// call.
				Raise(panels[0].NavPages[0], "OnClick", EventArgs.Empty);
				Raise(panels[2].NavPages[0], "OnClick", EventArgs.Empty);
				((Button)form.Controls.Find("btnOK", true)[0]).PerformClick();
			});
			// Runs synchronously; the callback above ends the dialog with OK while this call is
			// still inside it.
			main.ImportPages(Path.Combine(dir, "other.prf"));

			Assert.Equal(new[] { "Apt", "Tp", "Tsk" }, titles);
			ProfileEditor editor = (ProfileEditor)main.Editor;
			Assert.True(editor.Changed);
			Assert.Equal(Path.Combine(dir, "open.prf"), editor.CurrentFile);
			// The import edits the open profile in place: the same object and the same file, only
			// marked as changed.
			Assert.Same(profile, editor.CurrentProfile);
			Assert.Equal(new[] { 2, 1, 2 }, new[] { profile.AppMain.Aptmode.Pages.Count, profile.AppMain.Tpmode.Pages.Count, profile.AppMain.Taskmode.Pages.Count });
			Assert.Equal(6, ((PageBase)profile.AppMain.Taskmode.Pages[1]).Symbols.Count);
			// The Tsk mode column is rebuilt and now shows two thumbnails, matching the two pages.
			Assert.Equal(2, editor.ModesPanel.ModePanels.First(p => p.Mode == profile.AppMain.Taskmode).Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<ModePanelItem>()).Count());
			// The static modes' pictures are shared with their thumbnails and must outlive the refresh.
			Assert.True(((PageBase)profile.AppMain.GetMode(typeof(XML.Structure.Modes.InfoMode)).Pages[0]).RenderToBitmap().Width > 0);
		}

		[Fact]
		public void Lx9000LandscapeProfileConvertedToLx8000HasEverySymbolOnScreen()
		{
			// Both symbols sit near the lower right corner of the 640 by 480 landscape page; after
			// conversion, every symbol of every mode must lie inside the LX8000's 320 by 240
			// screen.
			PageBase page = (PageBase)profile.AppMain.Aptmode.Pages[0];
			AddSymbol(new WindSym(page), 520, 360, 100, 100);
			AddSymbol(new DataSym(page), 560, 440, 80, 40);

			// menuConvert opens the device picker modally; the callback picks the LX8000 as the
			// target.
			WhenShown<DeviceSelector>(selector => ((Button)selector.Controls.Find("bLX8000", true)[0]).PerformClick());
			Click("menuConvert");

			ProfileEditor editor = (ProfileEditor)main.Editor;
			Assert.Equal(LXDeviceType.LX8000, editor.Device);
			Assert.True(editor.Changed);
			Assert.Equal(Path.Combine(dir, "open.prf"), editor.CurrentFile);
			// The source profile keeps its device, because the editor now holds a separate
			// converted profile.
			Assert.Equal(LXDeviceType.LX9000Landscape, profile.Device.DeviceType);
			PageBase converted = (PageBase)editor.CurrentProfile.AppMain.Aptmode.Pages[0];
			Assert.Equal(page.Symbols.Count, converted.Symbols.Count);
			foreach (IMode mode in editor.CurrentProfile.AppMain.ModeList)
				foreach (PageBase p in mode.Pages)
					foreach (NavSym symbol in p.Symbols)
						Assert.True(new System.Drawing.Rectangle(0, 0, 320, 240).Contains(symbol.Bounds), symbol.GetType().Name + " " + symbol.Bounds);
		}

		#endregion

		#region Rules

		[Fact]
		public void SavedActionsComeFirstAndAnUncheckedModeClearsThem()
		{
			// A saved list holding only WIND; the editor shows saved actions first, followed by
			// the rest in their default order.
			profile.AppMain.Aptmode.RemoteActions.Add("WIND");

			using (ActionsEditor form = new ActionsEditor(profile.AppMain))
			{
				form.Show();
				Assert.Equal(new[] { "WIND", "SELECT", "MCBAL", "MAP" }, Buttons(form, "reorderApt").Take(4).Select(b => b.Text));
				form.Close();
				// The saved list lacked the other buttons.
				Assert.True(form.IsChanged());
			}
			// Closing wrote the full list of 17 buttons back, with the saved one first.
			Assert.Equal(17, profile.AppMain.Aptmode.RemoteActions.Count);
			Assert.Equal("WIND", profile.AppMain.Aptmode.RemoteActions[0]);

			// A second editor on the now complete list finds nothing to change.
			using (ActionsEditor form = new ActionsEditor(profile.AppMain))
			{
				form.Show();
				form.Close();
				Assert.False(form.IsChanged());
			}

			using (ActionsEditor form = new ActionsEditor(profile.AppMain))
			{
				form.Show();
				((CheckBox)form.Controls.Find("chkApt", true)[0]).Checked = false;
				form.Close();
				Assert.True(form.IsChanged());
			}
			Assert.Empty(profile.AppMain.Aptmode.RemoteActions);
		}

		[Fact]
		public void DraggedButtonTakesThePlaceOfTheButtonUnderThePointerUntilReleased()
		{
			using (ActionsEditor form = new ActionsEditor(profile.AppMain))
			{
				form.Show();
				((CheckBox)form.Controls.Find("chkTsk", true)[0]).Checked = true;
				Control[] buttons = Buttons(form, "reorderTsk");
				// While the first button is dragged onto the third, the other two move up, giving
				// the order 1, 2, 0.
				Drag(buttons[0], buttons[2]);
				Assert.Equal(new[] { buttons[1], buttons[2], buttons[0] }, Buttons(form, "reorderTsk").Take(3));

				// A move with the left button held over button 1, but with no press on button 3
				// first, must leave button 3 where it is.
				Raise(buttons[3], "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 5, buttons[1].Top - buttons[3].Top + 5, 0));
				Assert.Same(buttons[3], Buttons(form, "reorderTsk")[3]);
				form.Close();
			}
		}

		[Fact]
		public void ConvertedPositionsAndSizesFollowTheScreensAndSquareSymbolsStaySquare()
		{
			PageBase page = (PageBase)profile.AppMain.Aptmode.Pages[0];
			AddSymbol(new WindSym(page), 400, 300, 100, 100);
			AddSymbol(new DataSym(page), 100, 60, 80, 40);

			Profile target = new Profile();
			Devices.LXDevice.SetProfileDevice(target, LXDeviceType.LX9000Portrait);
			// Only the target device is needed; Convert returns a new profile and leaves the
			// source profile untouched.
			Profile converted = ProfileConverter.Convert(profile, target.Device);

			// 640x480 to 480x640: x and widths times 0.75, y and heights times 4/3.
			PageBase newPage = (PageBase)converted.AppMain.Aptmode.Pages[0];
			// The wind symbol keeps a square of 75, using the smaller of the two factors (100
			// times 0.75) rather than 133. The data symbol gives 100·0.75=75, 60·4/3=80,
			// 80·0.75=60 and 40·4/3=53.3, truncated to 53.
			Assert.Equal(new System.Drawing.Rectangle(300, 400, 75, 75), newPage.Symbols.OfType<WindSym>().Single().Bounds);
			Assert.Contains(new System.Drawing.Rectangle(75, 80, 60, 53), newPage.Symbols.OfType<DataSym>().Select(s => s.Bounds));
			// The font size is scaled by the mean of both factors, (0.75+1.333)/2 ≈ 1.04, and
			// truncated.
			Assert.Equal((int)(page.DataStyle.FontSize * (0.75 + 4.0 / 3) / 2), newPage.DataStyle.FontSize);
			Assert.Equal(LXDeviceType.LX9000Landscape, profile.Device.DeviceType);
		}

		#endregion

		/// <summary>
		/// Bounds are set before the symbol is added, so the page holds it at that place from the
		/// start.
		/// </summary>
		private static void AddSymbol(NavSym symbol, int x, int y, int width, int height)
		{
			symbol.SetBounds(x, y, width, height);
			symbol.ParentPage.Symbols.Add(symbol);
		}

		/// <summary>
		/// Returns the panel's child controls in their current order, which is the order the
		/// reorder assertions read.
		/// </summary>
		private static Control[] Buttons(Form form, string panel)
		{
			return form.Controls.Find(panel, true)[0].Controls.Cast<Control>().ToArray();
		}

		/// <summary>
		/// Presses the mouse on a button, moves the pointer onto another and releases it there.
		/// </summary>
		private static void Drag(Control button, Control onto)
		{
			// Mouse positions are relative to the control receiving the event, so this is the
			// offset from the dragged button's top to 5 pixels inside the target.
			int y = onto.Top - button.Top + 5;
			Raise(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
			Raise(button, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 5, y, 0));
			Raise(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0));
		}

		/// <summary>
		/// Calls a protected Control method by name on the given control, passing the event
		/// arguments as its only argument.
		/// </summary>
		private static void Raise(Control control, string method, EventArgs e)
		{
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
		}

		/// <summary>
		/// PerformClick runs the menu handler synchronously, so any dialog it opens needs a
		/// WhenShown callback registered beforehand.
		/// </summary>
		private void Click(string menuItem)
		{
			((ToolStripMenuItem)main.MainMenuStrip.Items["menuProfile"]).DropDownItems[menuItem].PerformClick();
		}
	}
}
