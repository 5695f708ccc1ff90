/*
 * Loads a dialogs XML file into Dialog objects, lists them on the left and hands the selected one
 * to a DialogEditorPanel for visual editing. The item list and the panel's selection follow each
 * other both ways, and syncingSelection stops each side from echoing the other's change back.
 * Saving has every Dialog write its items back into the loaded XmlDocument, then saves the whole
 * document. A translation file is read into a TranslatedLanguage, and its texts are applied to the
 * current dialog each time the item list is refreshed. The changed flag, set by the panel's
 * history events, adds the asterisk to the title and triggers the save prompt on closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using GalveDex.Core;
using GalveDex.Core.Converters;
using GalveDex.Core.Enums;
using GalveDex.Devices;
using GalveDex.Dialogs.Items;
using GalveDex.Language;
using GalveDex.XML.Structure;

namespace GalveDex.Dialogs
{
	/// <summary>
	/// Edits the layout of a device's dialogs. A dialogs file is a root element holding
	/// <c>dialog</c> elements (name, l, t, r, b), each holding its items, one element per item
	/// (DialogsGlobals.CreateItemFromXml). A translation file
	/// (<c>translation language="" translator=""</c> holding <c>dialog name="" title=""</c> with
	/// <c>string id=""</c> elements) shows the translated texts in place of the names.
	/// </summary>
	public class DialogEditorForm : Form
	{
		/// <summary>
		/// Shared by the open, save-as and open-translation file dialogs.
		/// </summary>
		private const string DialogsFilter = "Dialog files (*.xml)|*.xml|All files (*.*)|*.*";

		/// <summary>
		/// The tags a new item can have, one per item kind of DialogsGlobals.CreateItemFromXml.
		/// </summary>
		private static readonly string[] ItemTags = { "check", "combobox", "combocolor", "combofont", "combowidth", "drawtext", "edit", "elem", "groupbox", "header", "image", "label", "list", "listcheck", "listmenu", "memo", "msgelem", "progressbar", "slider", "spin", "wpselect" };

		private readonly LXDeviceType deviceType;
		private XmlDocument document;
		/// <summary>
		/// Same order as listDialogs.Items, so listDialogs_SelectedIndexChanged can index it with
		/// the list's selected index.
		/// </summary>
		private List<Dialog> dialogs = new List<Dialog>();
		private TranslatedLanguage translation;
		/// <summary>
		/// Set together with document by OpenFile and SaveTo, so once a document exists Save(false)
		/// has a file name.
		/// </summary>
		private string currentFile;
		/// <summary>
		/// Cleared by opening and saving, set by the panel's HistoryChanged; it drives the asterisk
		/// in the title and the prompt in OnFormClosing.
		/// </summary>
		private bool changed;
		// set while the item list follows the editor's selection
		private bool syncingSelection;

		private MenuStrip mainMenu;
		private ToolStripMenuItem menuFile;
		private ToolStripMenuItem menuOpen;
		private ToolStripMenuItem menuSave;
		private ToolStripMenuItem menuSaveAs;
		private ToolStripMenuItem menuOpenTranslation;
		private ToolStripMenuItem menuNoTranslation;
		private ToolStripMenuItem menuClose;
		private ToolStripMenuItem menuEdit;
		private ToolStripMenuItem menuUndo;
		private ToolStripMenuItem menuDelete;
		private ToolStripMenuItem menuCenter;
		private ToolStripMenuItem menuHide;
		private ToolStripMenuItem menuUnhide;
		private ToolStripMenuItem menuRemakeNames;
		private ToolStripMenuItem menuAddItem;
		private ToolStripMenuItem menuView;
		private ToolStripMenuItem menuGrid;
		private ToolStripMenuItem menuBorder;
		private SplitContainer splitContainer;
		private ListBox listDialogs;
		private ListBox listItems;
		private DialogEditorPanel dialogEditorPanel;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel statusTranslation;

		/// <summary>
		/// Sets the screen size and the fonts of the device for the dialogs' items.
		/// </summary>
		public DialogEditorForm(LXDeviceType deviceType)
		{
			this.deviceType = deviceType;
			// A new Profile supplies the LXDevice of the type, and its screen size and GUI text
			// sizes become the DialogsGlobals. Dialog reads these when it is built and when it
			// draws, so this must come before any file is opened.
			Profile profile = new Profile();
			LXDevice.SetProfileDevice(profile, deviceType);
			LXDevice device = profile.Device;
			DialogsGlobals.ScreenWidth = device.ScreenSize.Width;
			DialogsGlobals.ScreenHeight = device.ScreenSize.Height;
			DialogsGlobals.MinTextFont = Globals.GetFont(device.GUI_TEXT_MINSIZE);
			DialogsGlobals.BtnTextFont = Globals.GetFont(device.GUI_TEXT_BTNSIZE);
			DialogsGlobals.MidTextFont = Globals.GetFont(device.GUI_TEXT_MIDSIZE);
			DialogsGlobals.TextFont = Globals.GetFont(device.GUI_TEXT_SIZE);
			DialogsGlobals.MaxTextFont = Globals.GetFont(device.GUI_TEXT_MAXSIZE);

			InitializeComponent();
			// Each submenu entry's Text is its tag, which menuAddItemTag_Click passes to AddItem.
			foreach (string tag in ItemTags)
				menuAddItem.DropDownItems.Add(new ToolStripMenuItem(tag, null, new EventHandler(menuAddItemTag_Click), "menuAdd_" + tag));
			// UpdateTitle also runs UpdateCommands, so with no document the save and item commands
			// start disabled.
			UpdateTitle();
			UpdateTranslationStatus();
		}

		#region Files
		/// <summary>
		/// Opens a dialogs file and shows its first dialog. An item the file does not describe
		/// fully is reported and the file is not opened.
		/// </summary>
		public void OpenFile(string fileName)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(fileName);
				// Dialogs are built into a local list first, so an exception from an unreadable
				// item leaves the previous document, dialogs and file in place.
				List<Dialog> list = new List<Dialog>();
				foreach (XmlNode node in doc.DocumentElement.SelectNodes("dialog"))
					list.Add(new Dialog(node));
				document = doc;
				dialogs = list;
				currentFile = fileName;
				changed = false;
				listDialogs.Items.Clear();
				foreach (Dialog dialog in dialogs)
					listDialogs.Items.Add(dialog.Name);
				// Cleared first so the panel never keeps a dialog of the old document. Setting
				// SelectedIndex to 0 raises listDialogs_SelectedIndexChanged, which sets the new
				// dialog and refreshes the items.
				dialogEditorPanel.EditedDialog = null;
				// With no dialogs no selection event is raised, so RefreshItems is called directly
				// to empty the item list.
				if (dialogs.Count > 0)
					listDialogs.SelectedIndex = 0;
				else
					RefreshItems();
				UpdateTitle();
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}

		/// <summary>
		/// Writes the dialogs into the file and makes it the current file.
		/// </summary>
		public bool SaveTo(string fileName)
		{
			if (document == null) return false;
			try
			{
				// UpdateNode replaces each dialog element's child elements with its items' nodes,
				// so deletions, additions and reordering all reach the saved document.
				foreach (Dialog dialog in dialogs)
					dialog.UpdateNode();
				document.Save(fileName);
				currentFile = fileName;
				changed = false;
				UpdateTitle();
				return true;
			}
			catch (Exception ex)
			{
				ShowError(ex);
				return false;
			}
		}

		/// <summary>
		/// Returns false when no document is open, when the user cancels the file dialog, or when
		/// writing fails.
		/// </summary>
		private bool Save(bool saveAs)
		{
			if (document == null) return false;
			string fileName = currentFile;
			if (saveAs)
			{
				using (SaveFileDialog dialog = new SaveFileDialog())
				{
					dialog.Filter = DialogsFilter;
					if (dialog.ShowDialog(this) != DialogResult.OK) return false;
					fileName = dialog.FileName;
				}
			}
			return SaveTo(fileName);
		}

		/// <summary>
		/// Reads a translation file; its texts are shown in place of the dialogs' titles and the
		/// items' names.
		/// </summary>
		public void OpenTranslation(string fileName)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(fileName);
				TranslatedLanguage language = new TranslatedLanguage();
				// GetAttribute gives an empty string for a missing attribute, so the status bar
				// then shows empty parts.
				language.Language = doc.DocumentElement.GetAttribute("language");
				language.Translator = doc.DocumentElement.GetAttribute("translator");
				foreach (XmlElement dialog in doc.DocumentElement.SelectNodes("dialog"))
				{
					TranslatedLanguage.DialogStrings strings = new TranslatedLanguage.DialogStrings();
					// Stays null when the attribute is absent, so the dialog's name is drawn
					// instead.
					strings.Title = dialog.Attributes["title"]?.Value;
					foreach (XmlElement text in dialog.SelectNodes("string"))
						strings.Add(text.GetAttribute("id"), text.InnerText);
					// A later dialog element with the same name replaces the strings of an earlier
					// one.
					language.LangStrings[dialog.GetAttribute("name")] = strings;
				}
				// Reached only after the whole file has been read, so a failure keeps the previous
				// translation.
				SetTranslation(language);
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}

		private void SetTranslation(TranslatedLanguage language)
		{
			translation = language;
			UpdateTranslationStatus();
			ApplyTranslation();
			dialogEditorPanel.Invalidate();
		}

		private void ShowError(Exception ex)
		{
			MessageBox.Show(this, ex.Message, Lang.GetString("SR__Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		#endregion

		#region Dialog and items
		/// <summary>
		/// The panel's dialog is the one current dialog; a selection in listDialogs sets it.
		/// </summary>
		private Dialog CurrentDialog
		{
			get { return dialogEditorPanel.EditedDialog; }
		}

		/// <summary>
		/// Gives the current dialog and its items the texts of the translation, or none.
		/// </summary>
		private void ApplyTranslation()
		{
			Dialog dialog = CurrentDialog;
			if (dialog == null) return;
			// Stays null when there is no translation or no entry for this dialog's name. Title
			// and every item's Translation are then cleared, and the names are shown.
			TranslatedLanguage.DialogStrings strings = null;
			if (translation != null)
				translation.LangStrings.TryGetValue(dialog.Name, out strings);
			dialog.Title = strings?.Title;
			foreach (BaseItem item in dialog.itemList)
				item.Translation = strings?.Get(item.ItemName);
		}

		/// <summary>
		/// Lists the items of the current dialog after the list itself changed.
		/// </summary>
		private void RefreshItems()
		{
			// Applied first so that added, renamed or reverted items get their texts before the
			// repaint.
			ApplyTranslation();
			// Raised while the list is cleared and refilled, so listItems_SelectedIndexChanged
			// does not pass an empty selection to the panel.
			syncingSelection = true;
			listItems.Items.Clear();
			if (CurrentDialog != null)
			{
				foreach (BaseItem item in CurrentDialog.itemList)
					listItems.Items.Add(item.XmlTag + " " + item.ItemName);
			}
			syncingSelection = false;
			UpdateCommands();
			dialogEditorPanel.Invalidate();
		}

		private void AddItem(string tag)
		{
			Dialog dialog = CurrentDialog;
			if (dialog == null) return;
			// Saved before the add so that Undo removes the new item.
			dialogEditorPanel.SaveDialogState();
			// The name is the tag plus the current item count, so a label added to a dialog of 3
			// items is named label3. The item is placed at the dialog's top-left corner.
			XmlNode node = DialogsGlobals.CreateNode(document, tag, tag + dialog.itemList.Count, new Point(dialog.Box.Left, dialog.Box.Top));
			dialog.itemList.Add(DialogsGlobals.CreateItemFromXml(dialog, node, true));
			RefreshItems();
			// syncingSelection is false again here, so selecting the new last row also selects the
			// item in the panel.
			listItems.SetSelected(dialog.itemList.Count - 1, true);
		}

		private void UpdateCommands()
		{
			bool open = CurrentDialog != null;
			menuSave.Enabled = menuSaveAs.Enabled = document != null;
			// Follows the panel's saved states, but only when UpdateCommands runs, from
			// RefreshItems or UpdateTitle.
			menuUndo.Enabled = dialogEditorPanel.HasDialogStates;
			menuDelete.Enabled = menuCenter.Enabled = menuHide.Enabled = menuUnhide.Enabled = menuRemakeNames.Enabled = menuAddItem.Enabled = open;
		}

		private void UpdateTitle()
		{
			// For a changed file at C:\work\dialogs.xml this gives " - dialogs.xml*"; with no file
			// it gives nothing.
			string file = currentFile == null ? "" : " - " + Path.GetFileName(currentFile) + (changed ? "*" : "");
			Text = "Dialog editor" + file + " - " + EnumDescConverter.GetEnumDescription(deviceType);
			UpdateCommands();
		}

		private void UpdateTranslationStatus()
		{
			statusTranslation.Text = translation == null ? "No translation" : "Translation: " + translation.Language + " (" + translation.Translator + ")";
		}
		#endregion

		#region Event handlers
		private void listDialogs_SelectedIndexChanged(object sender, EventArgs e)
		{
			int index = listDialogs.SelectedIndex;
			// The index is -1 once the selection is gone, for example after Items.Clear, which
			// leaves no dialog in the panel.
			dialogEditorPanel.EditedDialog = index < 0 ? null : dialogs[index];
			RefreshItems();
		}

		private void listItems_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignores selection changes the form makes itself.
			if (syncingSelection) return;
			List<int> indexes = new List<int>();
			foreach (int index in listItems.SelectedIndices)
				indexes.Add(index);
			dialogEditorPanel.SelectIndexes(indexes);
		}

		/// <summary>
		/// Copies the panel's selection into listItems under the guard so the change is not sent
		/// back. Negative indexes are skipped.
		/// </summary>
		private void dialogEditorPanel_SelectionChanged(int[] selectedIndexes)
		{
			syncingSelection = true;
			listItems.ClearSelected();
			foreach (int index in selectedIndexes)
			{
				if (index >= 0) listItems.SetSelected(index, true);
			}
			syncingSelection = false;
		}

		private void dialogEditorPanel_ItemsChanged(object sender, EventArgs e)
		{
			RefreshItems();
		}

		private void dialogEditorPanel_HistoryChanged(object sender, EventArgs e)
		{
			changed = true;
			UpdateTitle();
		}

		private void dialogEditorPanel_MouseDown(object sender, MouseEventArgs e)
		{
			// The panel takes the focus on a click so that ProcessCmdKey's arrow handling applies
			// to it.
			dialogEditorPanel.Focus();
		}

		/// <summary>
		/// The arrow keys move the selected items by one pixel while the editor has the focus.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Handled here because arrow keys otherwise go to focus navigation; returning true
			// consumes the key.
			if (dialogEditorPanel.Focused)
			{
				switch (keyData)
				{
					case Keys.Left: dialogEditorPanel.MoveSelected(new Point(-1, 0)); return true;
					case Keys.Right: dialogEditorPanel.MoveSelected(new Point(1, 0)); return true;
					case Keys.Up: dialogEditorPanel.MoveSelected(new Point(0, -1)); return true;
					case Keys.Down: dialogEditorPanel.MoveSelected(new Point(0, 1)); return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (changed)
			{
				switch (MessageBox.Show(this, "Save the changes to " + Path.GetFileName(currentFile) + "?", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
				{
					// Yes saves to the current file, and closing is cancelled if the save fails.
					// No closes without saving.
					case DialogResult.Yes: e.Cancel = !Save(false); break;
					case DialogResult.Cancel: e.Cancel = true; break;
				}
			}
			base.OnFormClosing(e);
		}

		private void menuOpen_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = DialogsFilter;
				if (dialog.ShowDialog(this) == DialogResult.OK) OpenFile(dialog.FileName);
			}
		}

		private void menuSave_Click(object sender, EventArgs e)
		{
			Save(false);
		}

		private void menuSaveAs_Click(object sender, EventArgs e)
		{
			Save(true);
		}

		private void menuOpenTranslation_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = DialogsFilter;
				if (dialog.ShowDialog(this) == DialogResult.OK) OpenTranslation(dialog.FileName);
			}
		}

		private void menuNoTranslation_Click(object sender, EventArgs e)
		{
			SetTranslation(null);
		}

		private void menuClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void menuUndo_Click(object sender, EventArgs e)
		{
			// RevertDialogState restores the panel's last saved state. RefreshItems then relists
			// the items and reapplies the translation, since names may have changed.
			dialogEditorPanel.RevertDialogState();
			RefreshItems();
		}

		private void menuDelete_Click(object sender, EventArgs e)
		{
			dialogEditorPanel.DeleteSelected();
		}

		private void menuCenter_Click(object sender, EventArgs e)
		{
			dialogEditorPanel.CenterSelectionHorizontaly();
		}

		private void menuHide_Click(object sender, EventArgs e)
		{
			dialogEditorPanel.HideSelectedElemets();
		}

		private void menuUnhide_Click(object sender, EventArgs e)
		{
			dialogEditorPanel.UnhideAllElements();
		}

		private void menuRemakeNames_Click(object sender, EventArgs e)
		{
			dialogEditorPanel.RemakeNames();
			// Names change, so the item list and the translated texts have to be refreshed.
			RefreshItems();
		}

		private void menuAddItemTag_Click(object sender, EventArgs e)
		{
			AddItem(((ToolStripMenuItem)sender).Text);
		}

		private void menuGrid_Click(object sender, EventArgs e)
		{
			// CheckOnClick toggles Checked before Click is raised, so this reads the new state.
			dialogEditorPanel.Grid = menuGrid.Checked;
		}

		private void menuBorder_Click(object sender, EventArgs e)
		{
			dialogEditorPanel.Border = menuBorder.Checked;
		}
		#endregion

		#region Designer generated code

		/// <summary>
		/// Lays out the menus and a splitter: the dialog list sits above the item list on the left
		/// and the editor panel on the right. MultiExtended lets several items be selected at once.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu = new MenuStrip();
			this.menuFile = new ToolStripMenuItem();
			this.menuOpen = new ToolStripMenuItem();
			this.menuSave = new ToolStripMenuItem();
			this.menuSaveAs = new ToolStripMenuItem();
			this.menuOpenTranslation = new ToolStripMenuItem();
			this.menuNoTranslation = new ToolStripMenuItem();
			this.menuClose = new ToolStripMenuItem();
			this.menuEdit = new ToolStripMenuItem();
			this.menuUndo = new ToolStripMenuItem();
			this.menuDelete = new ToolStripMenuItem();
			this.menuCenter = new ToolStripMenuItem();
			this.menuHide = new ToolStripMenuItem();
			this.menuUnhide = new ToolStripMenuItem();
			this.menuRemakeNames = new ToolStripMenuItem();
			this.menuAddItem = new ToolStripMenuItem();
			this.menuView = new ToolStripMenuItem();
			this.menuGrid = new ToolStripMenuItem();
			this.menuBorder = new ToolStripMenuItem();
			this.splitContainer = new SplitContainer();
			this.listDialogs = new ListBox();
			this.listItems = new ListBox();
			this.dialogEditorPanel = new DialogEditorPanel();
			this.statusStrip = new StatusStrip();
			this.statusTranslation = new ToolStripStatusLabel();
			this.mainMenu.SuspendLayout();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// mainMenu
			this.mainMenu.Items.AddRange(new ToolStripItem[] { this.menuFile, this.menuEdit, this.menuView });
			this.mainMenu.Name = "mainMenu";
			// menuFile
			this.menuFile.DropDownItems.AddRange(new ToolStripItem[] {
				this.menuOpen, this.menuSave, this.menuSaveAs, new ToolStripSeparator(),
				this.menuOpenTranslation, this.menuNoTranslation, new ToolStripSeparator(), this.menuClose });
			this.menuFile.Name = "menuFile";
			this.menuFile.Text = "&File";
			// menuOpen
			this.menuOpen.Name = "menuOpen";
			this.menuOpen.Text = "&Open...";
			this.menuOpen.ShortcutKeys = Keys.Control | Keys.O;
			this.menuOpen.Click += new EventHandler(this.menuOpen_Click);
			// menuSave
			this.menuSave.Name = "menuSave";
			this.menuSave.Text = "&Save";
			this.menuSave.ShortcutKeys = Keys.Control | Keys.S;
			this.menuSave.Click += new EventHandler(this.menuSave_Click);
			// menuSaveAs
			this.menuSaveAs.Name = "menuSaveAs";
			this.menuSaveAs.Text = "Save &as...";
			this.menuSaveAs.Click += new EventHandler(this.menuSaveAs_Click);
			// menuOpenTranslation
			this.menuOpenTranslation.Name = "menuOpenTranslation";
			this.menuOpenTranslation.Text = "Open &translation...";
			this.menuOpenTranslation.Click += new EventHandler(this.menuOpenTranslation_Click);
			// menuNoTranslation
			this.menuNoTranslation.Name = "menuNoTranslation";
			this.menuNoTranslation.Text = "&No translation";
			this.menuNoTranslation.Click += new EventHandler(this.menuNoTranslation_Click);
			// menuClose
			this.menuClose.Name = "menuClose";
			this.menuClose.Text = "&Close";
			this.menuClose.Click += new EventHandler(this.menuClose_Click);
			// menuEdit
			this.menuEdit.DropDownItems.AddRange(new ToolStripItem[] {
				this.menuUndo, new ToolStripSeparator(), this.menuDelete, this.menuCenter, this.menuHide, this.menuUnhide,
				this.menuRemakeNames, new ToolStripSeparator(), this.menuAddItem });
			this.menuEdit.Name = "menuEdit";
			this.menuEdit.Text = "&Edit";
			// menuUndo
			this.menuUndo.Name = "menuUndo";
			this.menuUndo.Text = "&Undo";
			this.menuUndo.ShortcutKeys = Keys.Control | Keys.Z;
			this.menuUndo.Click += new EventHandler(this.menuUndo_Click);
			// menuDelete
			this.menuDelete.Name = "menuDelete";
			this.menuDelete.Text = "&Delete";
			this.menuDelete.ShortcutKeys = Keys.Delete;
			this.menuDelete.Click += new EventHandler(this.menuDelete_Click);
			// menuCenter
			this.menuCenter.Name = "menuCenter";
			this.menuCenter.Text = "&Centre horizontally";
			this.menuCenter.Click += new EventHandler(this.menuCenter_Click);
			// menuHide
			this.menuHide.Name = "menuHide";
			this.menuHide.Text = "&Hide selected";
			this.menuHide.Click += new EventHandler(this.menuHide_Click);
			// menuUnhide
			this.menuUnhide.Name = "menuUnhide";
			this.menuUnhide.Text = "Unhide &all";
			this.menuUnhide.Click += new EventHandler(this.menuUnhide_Click);
			// menuRemakeNames
			this.menuRemakeNames.Name = "menuRemakeNames";
			this.menuRemakeNames.Text = "&Renumber names";
			this.menuRemakeNames.Click += new EventHandler(this.menuRemakeNames_Click);
			// menuAddItem
			this.menuAddItem.Name = "menuAddItem";
			this.menuAddItem.Text = "Add &item";
			// menuView
			this.menuView.DropDownItems.AddRange(new ToolStripItem[] { this.menuGrid, this.menuBorder });
			this.menuView.Name = "menuView";
			this.menuView.Text = "&View";
			// menuGrid
			this.menuGrid.Name = "menuGrid";
			this.menuGrid.Text = "&Grid";
			this.menuGrid.CheckOnClick = true;
			this.menuGrid.Click += new EventHandler(this.menuGrid_Click);
			// menuBorder
			this.menuBorder.Name = "menuBorder";
			this.menuBorder.Text = "Item &borders";
			this.menuBorder.CheckOnClick = true;
			this.menuBorder.Click += new EventHandler(this.menuBorder_Click);
			// splitContainer
			this.splitContainer.Dock = DockStyle.Fill;
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.FixedPanel = FixedPanel.Panel1;
			this.splitContainer.Size = new Size(1100, 654);
			this.splitContainer.SplitterDistance = 200;
			this.splitContainer.Panel1.Controls.Add(this.listItems);
			this.splitContainer.Panel1.Controls.Add(this.listDialogs);
			this.splitContainer.Panel2.Controls.Add(this.dialogEditorPanel);
			// listDialogs
			this.listDialogs.Dock = DockStyle.Top;
			this.listDialogs.Height = 160;
			this.listDialogs.IntegralHeight = false;
			this.listDialogs.Name = "listDialogs";
			this.listDialogs.SelectedIndexChanged += new EventHandler(this.listDialogs_SelectedIndexChanged);
			// listItems
			this.listItems.Dock = DockStyle.Fill;
			this.listItems.IntegralHeight = false;
			this.listItems.Name = "listItems";
			this.listItems.SelectionMode = SelectionMode.MultiExtended;
			this.listItems.SelectedIndexChanged += new EventHandler(this.listItems_SelectedIndexChanged);
			// dialogEditorPanel
			this.dialogEditorPanel.BackColor = Color.Gray;
			this.dialogEditorPanel.Dock = DockStyle.Fill;
			this.dialogEditorPanel.Name = "dialogEditorPanel";
			this.dialogEditorPanel.SelectionChanged += new DialogEditorPanel.SelectionChangedHandler(this.dialogEditorPanel_SelectionChanged);
			this.dialogEditorPanel.ItemsChanged += new EventHandler(this.dialogEditorPanel_ItemsChanged);
			this.dialogEditorPanel.HistoryChanged += new EventHandler(this.dialogEditorPanel_HistoryChanged);
			this.dialogEditorPanel.MouseDown += new MouseEventHandler(this.dialogEditorPanel_MouseDown);
			// statusStrip
			this.statusStrip.Items.AddRange(new ToolStripItem[] { this.statusTranslation });
			this.statusStrip.Name = "statusStrip";
			// statusTranslation
			this.statusTranslation.Name = "statusTranslation";
			// DialogEditorForm
			this.ClientSize = new Size(1100, 700);
			this.Controls.Add(this.splitContainer);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.mainMenu);
			this.MainMenuStrip = this.mainMenu;
			this.Name = "DialogEditorForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.mainMenu.ResumeLayout(false);
			this.mainMenu.PerformLayout();
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
