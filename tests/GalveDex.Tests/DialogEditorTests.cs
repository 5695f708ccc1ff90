/*
 * These tests drive the dialog layout editor through its menus, keyboard and mouse handlers, and
 * check the edited dialog's items, the saved XML and any applied translation. xUnit builds a new
 * instance for each test. So each test gets its own temp file, written in the constructor, opened
 * in a shown form and deleted in Dispose. Input reaches the editor only through the Mouse, Drag,
 * Key and Click helpers. The mouse and key helpers call protected handlers by reflection, so no
 * real window messages are needed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.Dialogs;
using GalveDex.Dialogs.Items;
using GalveDex.GUI;
using Xunit;

namespace GalveDex.Tests
{
	/// <summary>
	/// The dialog layout editor as the main window opens it for a device, with a dialogs file
	/// opened in it; mouse and keys reach its editor panel as a user's do.
	/// </summary>
	public class DialogEditorTests : IDisposable
	{
		/// <summary>
		/// The 'units' dialog comes first and is the one shown on opening. Its label (20,75 to
		/// 220,100) and combobox (240,68 to 440,108) supply the edges the move, snap and undo tests
		/// count from. The waypoint edit's l='280' is checked after saving to show that the other
		/// dialog is written back as it was.
		/// </summary>
		private const string Dialogs = "<dialogs>"
			+ "<dialog name='units' l='0' t='0' r='640' b='480'>"
			+ "<label name='lblAltitude' l='20' t='75' r='220' b='100'/>"
			+ "<combobox name='cbAltitude' l='240' t='68' r='440' b='108'/>"
			+ "</dialog>"
			+ "<dialog name='waypoint' l='80' t='40' r='560' b='440'><edit name='edLatitude' l='280' t='98' r='540' b='138'/></dialog>"
			+ "</dialogs>";

		/// <summary>
		/// GetTempFileName creates an empty file, which the constructor overwrites with the dialogs
		/// XML.
		/// </summary>
		private readonly string file = Path.GetTempFileName();
		private readonly DialogEditorForm form;
		private readonly DialogEditorPanel panel;

		public DialogEditorTests()
		{
			LXFontLoader.Load();
			File.WriteAllText(file, Dialogs);
			form = new DialogEditorForm(LXDeviceType.LX9000Landscape);
			form.Show();
			form.OpenFile(file);
			// Find searches all child levels; indexing [0] throws if no control has that name.
			panel = (DialogEditorPanel)form.Controls.Find("dialogEditorPanel", true)[0];
		}

		public void Dispose()
		{
			form.Dispose();
			File.Delete(file);
		}

		private BaseItem Item(string name)
		{
			// First throws when no item in the shown dialog has the name, so a test fails on a
			// missing item, not on a null.
			return panel.EditedDialog.itemList.First(i => i.ItemName == name);
		}

		/// <summary>
		/// The form's menu item of that name (Mono's Find does not look into drop-downs).
		/// </summary>
		private ToolStripItem Menu(string name)
		{
			// Looks two levels below the menu bar: each top-level menu's items and those items'
			// own sub-items. Cast throws if a top-level item is not a ToolStripMenuItem, and First
			// throws if no item matches.
			return form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>())
				.SelectMany(m => new[] { m }.Concat(m.DropDownItems.OfType<ToolStripMenuItem>())).First(m => m.Name == name);
		}

		private void Click(string menuItem)
		{
			Menu(menuItem).PerformClick();
		}

		/// <summary>
		/// A left-button event at a point of the dialog (the panel draws it 8 pixels in).
		/// </summary>
		private void Mouse(string handler, int x, int y)
		{
			// OnMouseDown/Move/Up are protected on Control, so they are called by reflection and
			// dispatch to the panel's overrides. Both coordinates get the 8-pixel offset, so
			// (100,85) in the dialog arrives as (108,93).
			typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x + 8, y + 8, 0) });
		}

		private void Drag(int fromX, int fromY, int toX, int toY)
		{
			// A drag has exactly one move event, so the item goes from the press point to the
			// release point in a single step.
			Mouse("OnMouseDown", fromX, fromY);
			Mouse("OnMouseMove", toX, toY);
			Mouse("OnMouseUp", toX, toY);
		}

		private void Key(Keys key)
		{
			// An empty Message is enough here, because the form's command-key handling gets its
			// key from the Keys argument.
			Message msg = new Message();
			typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(form, new object[] { msg, key });
		}

		[Fact]
		public void MovedItemIsSavedAndReopenedWhereItWasMoved()
		{
			// Pressing at (100,85) hits the label and moving by (60,100) puts it at 80,175 to
			// 280,200. Each Right press shifts it 1 px, giving the 82,175 to 282,200 checked after
			// reopening.
			Drag(100, 85, 160, 185);
			Key(Keys.Right);
			Key(Keys.Right);
			Click("menuSave");

			// A second, unshown form reads the saved file, so the check covers what was written to
			// disk, not the first form's memory.
			using (DialogEditorForm reopened = new DialogEditorForm(LXDeviceType.LX9000Landscape))
			{
				reopened.OpenFile(file);
				DialogEditorPanel reopenedPanel = (DialogEditorPanel)reopened.Controls.Find("dialogEditorPanel", true)[0];
				// Index 0 is the label because items keep their file order.
				BaseItem label = reopenedPanel.EditedDialog.itemList[0];
				Assert.Equal(new CRect(82, 175, 282, 200), label.Box);
				Assert.Equal(2, reopenedPanel.EditedDialog.itemList.Count);
			}
			XmlDocument saved = new XmlDocument();
			saved.Load(file);
			Assert.Equal("280", saved.SelectSingleNode("/dialogs/dialog[@name='waypoint']/edit/@l").Value);
		}

		[Fact]
		public void TranslationReplacesTitleAndNamesOfTheShownDialog()
		{
			string translationFile = Path.GetTempFileName();
			// Only the 'units' dialog gets a title, and only its label gets a string. The combobox
			// and the waypoint title are left without a translation on purpose.
			File.WriteAllText(translationFile, "<translation language='Deutsch' translator='T'>"
				+ "<dialog name='units' title='Einheiten'><string id='lblAltitude'>Höhe</string></dialog>"
				+ "<dialog name='waypoint'><string id='edLatitude'>Breite</string></dialog></translation>");
			form.OpenTranslation(translationFile);
			// The translation file is deleted at once, so the asserts that follow only pass if
			// OpenTranslation read it completely.
			File.Delete(translationFile);

			Assert.Equal("Einheiten", panel.EditedDialog.Title);
			Assert.Equal("Höhe", Item("lblAltitude").Translation);
			Assert.Null(Item("cbAltitude").Translation);

			((ListBox)form.Controls.Find("listDialogs", true)[0]).SelectedIndex = 1;
			// Selecting list index 1 shows 'waypoint'; its translation has no title attribute, so
			// Title is null.
			Assert.Null(panel.EditedDialog.Title);
			Assert.Equal("Breite", Item("edLatitude").Translation);

			// After No Translation, items of the shown dialog lose their translated text.
			Click("menuNoTranslation");
			Assert.Null(Item("edLatitude").Translation);
		}

		[Fact]
		public void TagsAreFoldedIntoTheirItemKindsAndAPositionIsRequired()
		{
			XmlDocument doc = new XmlDocument();
			// Five tags, expected to become SpinItem, ListItem, ListCheckItem, TextItem and
			// EmptyItem in order; an unknown tag still gives an item.
			doc.LoadXml("<dialog name='d'><spinfloat name='a' l='0' t='0' r='50' b='20'/><droplist name='b' l='0' t='0' r='50' b='20'/>"
				+ "<listcheck name='c' l='0' t='0' r='50' b='20'/><memo name='d' l='0' t='0' r='50' b='20'/><unknown name='e' l='0' t='0' r='50' b='20'/></dialog>");
			Dialog dialog = new Dialog(doc.DocumentElement);

			Assert.Equal(new[] { typeof(SpinItem), typeof(ListItem), typeof(ListCheckItem), typeof(TextItem), typeof(EmptyItem) },
				dialog.itemList.Select(i => i.GetType()));

			// The label lacks 'b', one of the four position attributes.
			doc.LoadXml("<dialog name='d'><label name='a' l='0' t='0' r='50'/></dialog>");
			// Any exception type passes; only its message is checked.
			Exception ex = Assert.ThrowsAny<Exception>(() => new Dialog(doc.DocumentElement));
			Assert.Equal("Element 'label' is missing some or all position attributes.", ex.Message);
		}

		[Fact]
		public void MovedItemSnapsToTheNearEdgesOfAnotherItem()
		{
			// pressed 80 px right of the label's left edge: its left edge goes to 243, its right to 443,
			// 3 px from the combobox's left (240) and right (440) edges
			Drag(100, 85, 323, 235);

			Assert.Equal(new CRect(240, 225, 440, 250), Item("lblAltitude").Box);
		}

		[Fact]
		public void DeletedItemIsNoLongerSelected()
		{
			// A press and release at the same point selects the label without moving it.
			Mouse("OnMouseDown", 100, 85);
			Mouse("OnMouseUp", 100, 85);
			// The confirmation box is modal and blocks the Click call. So the answer is queued
			// first, and the timer's tick answers Yes from inside the modal loop.
			ModalDialogs.WhenShown<Form>(box => box.DialogResult = DialogResult.Yes, "Confirm your action.");
			Click("menuDelete");

			Assert.Single(panel.EditedDialog.itemList);
			// Selection is a non-public field, read by reflection to check that it no longer
			// points at the deleted label.
			ItemSelection selection = (ItemSelection)typeof(DialogEditorPanel).GetField("Selection", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
			Assert.Null(selection.Item);
		}

		[Fact]
		public void UndoRestoresTheStateBeforeEachEdit()
		{
			// The drag moves the label 100 px down, giving one undo step; adding the progress bar
			// gives a second.
			Drag(100, 85, 100, 185);
			Click("menuAdd_progressbar");
			Assert.Equal(3, panel.EditedDialog.itemList.Count);

			Click("menuUndo");
			Assert.Equal(2, panel.EditedDialog.itemList.Count);
			Click("menuUndo");
			Assert.Equal(new CRect(20, 75, 220, 100), Item("lblAltitude").Box);
			// Both edits are undone and the opened file is not an undo step, so Undo is disabled.
			Assert.False(Menu("menuUndo").Enabled);
		}
	}
}
