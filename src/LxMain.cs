/*
 * Hosts one document editor at a time in editorPanel and runs every job from the menu. The new and
 * open commands first call AskToSave, build an EditorControl and pass it to ShowEditor, which
 * disposes the previous editor. UpdateTitle recomputes the caption and the enabled state of the
 * document menus whenever the editor is swapped or raises FileChanged. The handlers that cast
 * editor to ProfileEditor or ChecklistEditor rely on those menus being enabled only for that kind
 * of editor. recentFiles holds up to eight paths, most recent first; it is stored through
 * SettingsHelper on each add and rebuilt into the Recent files submenu. Window geometry is
 * restored in the constructor and saved after the window closes.
 */
namespace GalveDex
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;
	using GalveDex.Core;
	using GalveDex.Core.Converters;
	using GalveDex.Core.Enums;
	using GalveDex.GUI;
	using GalveDex.Language;
	using GalveDex.XML;
	using GalveDex.XML.Structure;
	using GalveDex.XML.Structure.Settings;

	/// <summary>
	/// The main window. Its menu starts every job; the editor of the open document fills its
	/// client area.
	/// </summary>
	public class LxMain : Form
	{
		/// <summary>
		/// These devices stay hidden in the DeviceSelector until a file of that kind was opened
		/// (XmlTool sets them from the file's magic).
		/// </summary>
		public static bool ShowEC7 { get; set; }
		public static bool ShowEC10 { get; set; }
		public static bool ShowLX9080 { get; set; }

		/// <summary>
		/// Key under which SettingsHelper stores the window geometry; the constructor reads it and
		/// OnFormClosed writes it back.
		/// </summary>
		private const string GeometrySetting = "MainWindowGeometry";
		/// <summary>
		/// Upper bound on recentFiles; AddRecentFile drops entries past this count from the end.
		/// </summary>
		private const int RecentFilesCount = 8;
		private const string ProfileFilter = "Profile files (*.prf)|*.prf|All files (*.*)|*.*";
		private const string ChecklistsFilter = "Checklists files (*.chk)|*.chk|All files (*.*)|*.*";
		/// <summary>
		/// Both extensions are accepted in one filter because OpenFile tells profiles and
		/// checklists apart by the root element, not by the extension.
		/// </summary>
		private const string OpenFilter = "Profiles and checklists (*.prf;*.chk)|*.prf;*.chk|All files (*.*)|*.*";

		private MenuStrip mainMenu;
		private ToolStripMenuItem menuFile;
		private ToolStripMenuItem menuNewProfile;
		private ToolStripMenuItem menuNewChecklists;
		private ToolStripMenuItem menuChecklists;
		private ToolStripMenuItem menuConvertChecklists;
		private ToolStripMenuItem menuOpen;
		private ToolStripMenuItem menuSave;
		private ToolStripMenuItem menuSaveAs;
		private ToolStripMenuItem menuExport;
		private ToolStripMenuItem menuRecent;
		private ToolStripMenuItem menuExit;
		private ToolStripMenuItem menuProfile;
		private ToolStripMenuItem menuSettings;
		private ToolStripMenuItem menuRemoteButtons;
		private ToolStripMenuItem menuImportPages;
		private ToolStripMenuItem menuConvert;
		private ToolStripMenuItem menuTools;
		private ToolStripMenuItem menuDialogEditor;
		private ToolStripMenuItem menuHelp;
		private ToolStripMenuItem menuAbout;
		private Panel editorPanel;

		private EditorControl editor;
		/// <summary>
		/// Path strings, most recent first; each Recent files menu item shows one path as its text,
		/// and its click handler opens that text as a file name.
		/// </summary>
		private ArrayList recentFiles;

		/// <summary>
		/// The editor of the open document, or null.
		/// </summary>
		public EditorControl Editor
		{
			get { return editor; }
		}

		public LxMain()
		{
			InitializeComponent();
			SettingsHelper.ApplyGeometry(GeometrySetting, this);
			// With no stored list the menu starts empty and disabled.
			recentFiles = SettingsHelper.ReadRecentFilesList() ?? new ArrayList();
			UpdateRecentMenu();
			UpdateTitle();
		}

		#region Documents
		/// <summary>
		/// Puts an editor into the window in place of the previous one.
		/// </summary>
		public void ShowEditor(EditorControl newEditor)
		{
			// The outgoing editor is deactivated before disposal, so a ProfileEditor removes its
			// mouse message filter and wheel handler; unhooking FileChanged stops it from updating
			// the title afterwards.
			if (editor != null)
			{
				editor.Deactivate();
				editor.FileChanged -= new EventHandler(editor_FileChanged);
				editorPanel.Controls.Remove(editor);
				editor.Dispose();
			}
			// Null is allowed and leaves the panel empty; UpdateTitle then disables Save, Save as
			// and the document menus.
			editor = newEditor;
			if (editor != null)
			{
				editor.Dock = DockStyle.Fill;
				editor.FileChanged += new EventHandler(editor_FileChanged);
				editorPanel.Controls.Add(editor);
				editor.Activate();
			}
			UpdateTitle();
		}

		void editor_FileChanged(object sender, EventArgs e)
		{
			UpdateTitle();
		}

		/// <summary>
		/// "GalveDex - file[*] - device", with "untitled" for a document never saved.
		/// </summary>
		void UpdateTitle()
		{
			string title = "GalveDex";
			bool hasDocument = editor != null;
			if (hasDocument)
			{
				// Example: CurrentFile "C:\Tracks\a.prf" with Changed set gives "GalveDex - a.prf*
				// - " followed by the device's description.
				string file = string.IsNullOrEmpty(editor.CurrentFile) ? "untitled" : Path.GetFileName(editor.CurrentFile);
				title += " - " + file + (editor.Changed ? "*" : "") + " - " + EnumDescConverter.GetEnumDescription(editor.Device);
			}
			Text = title;
			// Export and the Profile menu need a ProfileEditor, and the Checklists menu a
			// ChecklistEditor, because their handlers cast editor to that type.
			menuSave.Enabled = menuSaveAs.Enabled = hasDocument;
			menuExport.Enabled = menuProfile.Enabled = editor is ProfileEditor;
			menuChecklists.Enabled = editor is ChecklistEditor;
		}

		/// <summary>
		/// Asks to save a changed document. False means the user cancelled, or the save failed.
		/// </summary>
		public bool AskToSave()
		{
			// Nothing unsaved, so the caller may go on.
			if (editor == null || !editor.Changed) return true;
			switch (MessageBox.Show(this, "Save the changes to " + (string.IsNullOrEmpty(editor.CurrentFile) ? "untitled" : Path.GetFileName(editor.CurrentFile)) + "?", "GalveDex", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
			{
				// Save(false) returns false when the user cancels the file dialog or the write
				// throws, so the caller stops too.
				case DialogResult.Yes: return Save(false);
				case DialogResult.No: return true;
				// Cancel, or the box closed without a choice.
				default: return false;
			}
		}

		/// <summary>
		/// A new profile for the device the user picks, from the device's default profile.
		/// </summary>
		public void NewProfile()
		{
			if (!AskToSave()) return;
			using (DeviceSelector selector = new DeviceSelector())
			{
				if (selector.ShowDialog(this) != DialogResult.OK) return;
				Profile profile = XmlTool.LoadDefaultProfile(selector.SelectedDevice);
				// A null default profile keeps the current editor in place.
				if (profile != null) ShowEditor(new ProfileEditor(profile));
			}
		}

		/// <summary>
		/// New checklists, without pages, for the device the user picks.
		/// </summary>
		public void NewChecklists()
		{
			if (!AskToSave()) return;
			using (DeviceSelector selector = new DeviceSelector())
			{
				if (selector.ShowDialog(this) != DialogResult.OK) return;
				ShowEditor(new ChecklistEditor(new Checklists(selector.SelectedDevice)));
			}
		}

		/// <summary>
		/// Opens a profile or a checklists file, told apart by the root element; the device comes
		/// from the file.
		/// </summary>
		public void OpenFile(string fileName)
		{
			if (!AskToSave()) return;
			try
			{
				// XmlTool fills this stream with the document XML and sets device from the file;
				// both are used below.
				Stream xml = new MemoryStream();
				Devices.LXDevice device = null;
				XmlTool.DeserializeFromFile(fileName, ref xml, ref device);
				EditorControl opened;
				using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(xml, XmlTool.ReaderSettings))
				{
					// Skips the declaration and whitespace so LocalName is the root element's
					// name.
					reader.MoveToContent();
					if (reader.LocalName == "checklists")
					{
						Checklists checklists = new Checklists(device.DeviceType);
						// The reader has advanced through the stream; rewinding lets XPathDocument
						// parse the document from its start.
						xml.Position = 0;
						checklists.ReadXML(new System.Xml.XPath.XPathDocument(xml).CreateNavigator());
						opened = new ChecklistEditor(checklists);
					}
					else
						opened = new ProfileEditor(XmlTool.Deserialize(fileName));
				}
				// Set before ShowEditor so the first title already shows the file name.
				opened.CurrentFile = fileName;
				ShowEditor(opened);
				// Reached only when loading succeeded; on an exception the previous editor stays
				// shown and the recent list is unchanged.
				AddRecentFile(fileName);
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}

		/// <summary>
		/// Adds the pages the user picks from another profile file to the same modes of the open
		/// profile.
		/// </summary>
		public void ImportPages(string fileName)
		{
			try
			{
				// The cast relies on the Profile menu being enabled only while a ProfileEditor is
				// shown.
				ProfileEditor profileEditor = (ProfileEditor)editor;
				using (ImportPagesForm form = new ImportPagesForm(XmlTool.Deserialize(fileName), profileEditor.CurrentProfile))
				{
					// A cancelled dialog leaves the profile and its Changed flag as they were.
					if (form.ShowDialog(this) != DialogResult.OK) return;
				}
				// Rebuilds each mode column so the imported pages show up.
				foreach (ModePanel panel in profileEditor.ModesPanel.ModePanels) panel.Initialize();
				// Reading the other profile made its units the default ones.
				Units.DefaultUnits = profileEditor.CurrentProfile.Settings.OfType<UnitsSettings>().First();
				// The setter raises FileChanged, which adds the star to the title.
				profileEditor.Changed = true;
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
		}

		void ShowError(Exception ex)
		{
			MessageBox.Show(this, ex.Message, Lang.GetString("SR__Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Saves the document to its file, or asks for one first (always with saveAs).
		/// </summary>
		public bool Save(bool saveAs)
		{
			if (editor == null) return false;
			string fileName = editor.CurrentFile;
			// A document never saved has no file, so it takes the dialog like Save as.
			if (saveAs || string.IsNullOrEmpty(fileName))
			{
				using (SaveFileDialog dialog = new SaveFileDialog())
				{
					// The filter offers the extension matching the editor kind.
					dialog.Filter = editor is ChecklistEditor ? ChecklistsFilter : ProfileFilter;
					if (dialog.ShowDialog(this) != DialogResult.OK) return false;
					fileName = dialog.FileName;
				}
			}
			return SaveTo(fileName);
		}

		/// <summary>
		/// Writes the document to a file and makes it the document's file.
		/// </summary>
		public bool SaveTo(string fileName)
		{
			try
			{
				ProfileEditor profileEditor = editor as ProfileEditor;
				// A profile is written directly by XmlTool; a checklist is first written as XML to
				// memory.
				if (profileEditor != null) XmlTool.Serialize(profileEditor.CurrentProfile, fileName);
				ChecklistEditor checklistEditor = editor as ChecklistEditor;
				if (checklistEditor != null)
				{
					MemoryStream xml = new MemoryStream();
					System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(xml, XmlTool.WriterSettings);
					writer.WriteStartDocument();
					checklistEditor.CurrentChecklists.WriteXML(writer);
					writer.WriteEndDocument();
					// Flushing pushes the buffered XML into the stream before SerializeToFile
					// writes it to the file for the checklists' device.
					writer.Flush();
					XmlTool.SerializeToFile(xml, checklistEditor.Device, fileName);
				}
				// Reached only after a successful write; on an exception CurrentFile and Changed
				// stay as they were and false is returned.
				editor.CurrentFile = fileName;
				// Setting Changed raises FileChanged, so the title drops the star and shows the
				// new name.
				editor.Changed = false;
				AddRecentFile(fileName);
				return true;
			}
			catch (Exception ex)
			{
				ShowError(ex);
				return false;
			}
		}

		/// <summary>
		/// Writes plain XML of the profile; the document's file and Changed flag are not touched.
		/// </summary>
		void ExportXml()
		{
			ProfileEditor profileEditor = editor as ProfileEditor;
			if (profileEditor == null) return;
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
				if (dialog.ShowDialog(this) != DialogResult.OK) return;
				try
				{
					XmlTool.XmlSerialize(dialog.FileName, profileEditor.CurrentProfile);
				}
				catch (Exception ex)
				{
					ShowError(ex);
				}
			}
		}
		#endregion

		#region Recent files
		void AddRecentFile(string fileName)
		{
			// Remove before Insert moves an existing path to the front instead of listing it
			// twice. Example: [b, a, c] plus a gives [a, b, c]; with eight entries a new path
			// pushes the last one off.
			recentFiles.Remove(fileName);
			recentFiles.Insert(0, fileName);
			while (recentFiles.Count > RecentFilesCount) recentFiles.RemoveAt(recentFiles.Count - 1);
			SettingsHelper.SaveRecentFilesList(recentFiles);
			UpdateRecentMenu();
		}

		void UpdateRecentMenu()
		{
			// The submenu is rebuilt from recentFiles on each call.
			menuRecent.DropDownItems.Clear();
			foreach (string fileName in recentFiles)
			{
				ToolStripMenuItem item = new ToolStripMenuItem(fileName);
				item.Click += new EventHandler(menuRecentFile_Click);
				menuRecent.DropDownItems.Add(item);
			}
			menuRecent.Enabled = recentFiles.Count > 0;
		}

		void menuRecentFile_Click(object sender, EventArgs e)
		{
			OpenFile(((ToolStripMenuItem)sender).Text);
		}
		#endregion

		#region Menu handlers
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Closing stops when the user cancels the prompt or the save fails.
			if (!AskToSave()) e.Cancel = true;
			base.OnFormClosing(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			SettingsHelper.SaveGeometry(GeometrySetting, this);
			base.OnFormClosed(e);
		}

		private void menuNewProfile_Click(object sender, EventArgs e)
		{
			NewProfile();
		}

		private void menuNewChecklists_Click(object sender, EventArgs e)
		{
			NewChecklists();
		}

		/// <summary>
		/// The open checklists converted to the device the user picks, still tied to the open file.
		/// </summary>
		private void menuConvertChecklists_Click(object sender, EventArgs e)
		{
			using (DeviceSelector selector = new DeviceSelector())
			{
				if (selector.ShowDialog(this) != DialogResult.OK) return;
				// A fresh Checklists for the picked device only supplies the target device object
				// for ProfileConverter.
				ChecklistEditor converted = new ChecklistEditor(ProfileConverter.Convert(((ChecklistEditor)editor).CurrentChecklists, new Checklists(selector.SelectedDevice).Device));
				converted.CurrentFile = editor.CurrentFile;
				// Marked changed so the converted checklists prompt for saving before being
				// replaced or closed.
				converted.Changed = true;
				ShowEditor(converted);
			}
		}

		private void menuOpen_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = OpenFilter;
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

		private void menuExport_Click(object sender, EventArgs e)
		{
			ExportXml();
		}

		private void menuExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void menuSettings_Click(object sender, EventArgs e)
		{
			// Cast relies on the Profile menu being enabled only for a ProfileEditor.
			ProfileEditor profileEditor = (ProfileEditor)editor;
			using (SettingsForm form = new SettingsForm(profileEditor.CurrentProfile))
			{
				form.ShowDialog(this);
				if (form.Changed) profileEditor.Changed = true;
			}
		}

		private void menuRemoteButtons_Click(object sender, EventArgs e)
		{
			ProfileEditor profileEditor = (ProfileEditor)editor;
			using (GUI.ActionReorder.ActionsEditor form = new GUI.ActionReorder.ActionsEditor(profileEditor.CurrentProfile.AppMain))
			{
				form.ShowDialog(this);
				// The profile is marked changed only when the dialog reports an edit.
				if (form.IsChanged()) profileEditor.Changed = true;
			}
		}

		private void menuImportPages_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = ProfileFilter;
				if (dialog.ShowDialog(this) == DialogResult.OK) ImportPages(dialog.FileName);
			}
		}

		private void menuConvert_Click(object sender, EventArgs e)
		{
			using (DeviceSelector selector = new DeviceSelector())
			{
				if (selector.ShowDialog(this) != DialogResult.OK) return;
				// This empty profile only carries the device object for the picked type to
				// ProfileConverter.
				Profile target = new Profile();
				Devices.LXDevice.SetProfileDevice(target, selector.SelectedDevice);
				// The converted profile replaces the open one, still tied to its file.
				ProfileEditor converted = new ProfileEditor(ProfileConverter.Convert(((ProfileEditor)editor).CurrentProfile, target.Device));
				converted.CurrentFile = editor.CurrentFile;
				converted.Changed = true;
				ShowEditor(converted);
			}
		}

		/// <summary>
		/// Opens the dialog layout editor for the open document's device, or for a device the user
		/// picks when no document is open.
		/// </summary>
		private void menuDialogEditor_Click(object sender, EventArgs e)
		{
			Core.Enums.LXDeviceType device;
			// With a document open its device is used and no selector is shown.
			if (editor != null)
				device = editor.Device;
			else
			{
				using (DeviceSelector selector = new DeviceSelector())
				{
					if (selector.ShowDialog(this) != DialogResult.OK) return;
					device = selector.SelectedDevice;
				}
			}
			using (Dialogs.DialogEditorForm form = new Dialogs.DialogEditorForm(device))
				form.ShowDialog(this);
		}

		private void menuAbout_Click(object sender, EventArgs e)
		{
			// Shown modeless, so the main window stays usable while it is open.
			new AboutBox().Show();
		}
		#endregion

		#region Designer generated code

		/// <summary>
		/// editorPanel is added before mainMenu: WinForms docks controls from the back of the
		/// z-order, so the menu strip takes the top edge first and the Fill panel gets the
		/// remaining area.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu = new MenuStrip();
			this.menuFile = new ToolStripMenuItem();
			this.menuNewProfile = new ToolStripMenuItem();
			this.menuNewChecklists = new ToolStripMenuItem();
			this.menuChecklists = new ToolStripMenuItem();
			this.menuConvertChecklists = new ToolStripMenuItem();
			this.menuOpen = new ToolStripMenuItem();
			this.menuSave = new ToolStripMenuItem();
			this.menuSaveAs = new ToolStripMenuItem();
			this.menuExport = new ToolStripMenuItem();
			this.menuRecent = new ToolStripMenuItem();
			this.menuExit = new ToolStripMenuItem();
			this.menuProfile = new ToolStripMenuItem();
			this.menuSettings = new ToolStripMenuItem();
			this.menuRemoteButtons = new ToolStripMenuItem();
			this.menuImportPages = new ToolStripMenuItem();
			this.menuConvert = new ToolStripMenuItem();
			this.menuTools = new ToolStripMenuItem();
			this.menuDialogEditor = new ToolStripMenuItem();
			this.menuHelp = new ToolStripMenuItem();
			this.menuAbout = new ToolStripMenuItem();
			this.editorPanel = new Panel();
			this.mainMenu.SuspendLayout();
			this.SuspendLayout();
			// mainMenu
			this.mainMenu.Items.AddRange(new ToolStripItem[] { this.menuFile, this.menuProfile, this.menuChecklists, this.menuTools, this.menuHelp });
			this.mainMenu.Name = "mainMenu";
			// menuFile
			this.menuFile.DropDownItems.AddRange(new ToolStripItem[] {
				this.menuNewProfile, this.menuNewChecklists, this.menuOpen, new ToolStripSeparator(),
				this.menuSave, this.menuSaveAs, this.menuExport, new ToolStripSeparator(),
				this.menuRecent, new ToolStripSeparator(), this.menuExit });
			this.menuFile.Name = "menuFile";
			this.menuFile.Text = "&File";
			// menuNewProfile
			this.menuNewProfile.Name = "menuNewProfile";
			this.menuNewProfile.Text = "&New profile...";
			this.menuNewProfile.ShortcutKeys = Keys.Control | Keys.N;
			this.menuNewProfile.Click += new EventHandler(this.menuNewProfile_Click);
			// menuNewChecklists
			this.menuNewChecklists.Name = "menuNewChecklists";
			this.menuNewChecklists.Text = "New &checklists...";
			this.menuNewChecklists.Click += new EventHandler(this.menuNewChecklists_Click);
			// menuChecklists
			this.menuChecklists.DropDownItems.AddRange(new ToolStripItem[] { this.menuConvertChecklists });
			this.menuChecklists.Name = "menuChecklists";
			this.menuChecklists.Text = "&Checklists";
			// menuConvertChecklists
			this.menuConvertChecklists.Name = "menuConvertChecklists";
			this.menuConvertChecklists.Text = "&Convert to device...";
			this.menuConvertChecklists.Click += new EventHandler(this.menuConvertChecklists_Click);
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
			// menuExport
			this.menuExport.Name = "menuExport";
			this.menuExport.Text = "&Export XML...";
			this.menuExport.Click += new EventHandler(this.menuExport_Click);
			// menuRecent
			this.menuRecent.Name = "menuRecent";
			this.menuRecent.Text = "&Recent files";
			// menuExit
			this.menuExit.Name = "menuExit";
			this.menuExit.Text = "E&xit";
			this.menuExit.Click += new EventHandler(this.menuExit_Click);
			// menuProfile
			this.menuProfile.DropDownItems.AddRange(new ToolStripItem[] { this.menuSettings, this.menuRemoteButtons, this.menuImportPages, this.menuConvert });
			this.menuProfile.Name = "menuProfile";
			this.menuProfile.Text = "&Profile";
			// menuSettings
			this.menuSettings.Name = "menuSettings";
			this.menuSettings.Text = "&Settings...";
			this.menuSettings.Click += new EventHandler(this.menuSettings_Click);
			// menuRemoteButtons
			this.menuRemoteButtons.Name = "menuRemoteButtons";
			this.menuRemoteButtons.Text = "&Remote buttons...";
			this.menuRemoteButtons.Click += new EventHandler(this.menuRemoteButtons_Click);
			// menuImportPages
			this.menuImportPages.Name = "menuImportPages";
			this.menuImportPages.Text = "&Import pages...";
			this.menuImportPages.Click += new EventHandler(this.menuImportPages_Click);
			// menuConvert
			this.menuConvert.Name = "menuConvert";
			this.menuConvert.Text = "&Convert to device...";
			this.menuConvert.Click += new EventHandler(this.menuConvert_Click);
			// menuTools
			this.menuTools.DropDownItems.AddRange(new ToolStripItem[] { this.menuDialogEditor });
			this.menuTools.Name = "menuTools";
			this.menuTools.Text = "&Tools";
			// menuDialogEditor
			this.menuDialogEditor.Name = "menuDialogEditor";
			this.menuDialogEditor.Text = "&Dialog editor...";
			this.menuDialogEditor.Click += new EventHandler(this.menuDialogEditor_Click);
			// menuHelp
			this.menuHelp.DropDownItems.AddRange(new ToolStripItem[] { this.menuAbout });
			this.menuHelp.Name = "menuHelp";
			this.menuHelp.Text = "&Help";
			// menuAbout
			this.menuAbout.Name = "menuAbout";
			this.menuAbout.Text = "&About...";
			this.menuAbout.Click += new EventHandler(this.menuAbout_Click);
			// editorPanel
			this.editorPanel.Dock = DockStyle.Fill;
			this.editorPanel.Name = "editorPanel";
			// LxMain
			this.ClientSize = new System.Drawing.Size(1024, 700);
			this.Controls.Add(this.editorPanel);
			this.Controls.Add(this.mainMenu);
			this.MainMenuStrip = this.mainMenu;
			this.Name = "LxMain";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "GalveDex";
			this.mainMenu.ResumeLayout(false);
			this.mainMenu.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
