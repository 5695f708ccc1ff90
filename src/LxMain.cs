namespace GalveDex
{
	using System;
	using System.Windows.Forms;
	using GalveDex.Core;
	using GalveDex.Core.Enums;

	/// <summary>
	/// The main window. Its menu starts every job; the editors of the open document are hosted in
	/// its client area.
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

		private const string GeometrySetting = "MainWindowGeometry";

		private MenuStrip mainMenu;
		private ToolStripMenuItem menuFile;
		private ToolStripMenuItem menuNewProfile;
		private ToolStripMenuItem menuExit;
		private ToolStripMenuItem menuHelp;
		private ToolStripMenuItem menuAbout;

		/// <summary>
		/// The device picked in the last File > New profile... dialog.
		/// </summary>
		public LXDeviceType SelectedDevice { get; private set; }

		public LxMain()
		{
			InitializeComponent();
			SettingsHelper.ApplyGeometry(GeometrySetting, this);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			SettingsHelper.SaveGeometry(GeometrySetting, this);
			base.OnFormClosed(e);
		}

		private void menuNewProfile_Click(object sender, EventArgs e)
		{
			using (DeviceSelector selector = new DeviceSelector())
			{
				if (selector.ShowDialog(this) != DialogResult.OK) return;
				SelectedDevice = selector.SelectedDevice;
			}
		}

		private void menuExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void menuAbout_Click(object sender, EventArgs e)
		{
			new AboutBox().Show();
		}

		#region Designer generated code

		private void InitializeComponent()
		{
			this.mainMenu = new MenuStrip();
			this.menuFile = new ToolStripMenuItem();
			this.menuNewProfile = new ToolStripMenuItem();
			this.menuExit = new ToolStripMenuItem();
			this.menuHelp = new ToolStripMenuItem();
			this.menuAbout = new ToolStripMenuItem();
			this.mainMenu.SuspendLayout();
			this.SuspendLayout();
			// mainMenu
			this.mainMenu.Items.AddRange(new ToolStripItem[] { this.menuFile, this.menuHelp });
			this.mainMenu.Name = "mainMenu";
			// menuFile
			this.menuFile.DropDownItems.AddRange(new ToolStripItem[] { this.menuNewProfile, new ToolStripSeparator(), this.menuExit });
			this.menuFile.Name = "menuFile";
			this.menuFile.Text = "&File";
			// menuNewProfile
			this.menuNewProfile.Name = "menuNewProfile";
			this.menuNewProfile.Text = "&New profile...";
			this.menuNewProfile.Click += new EventHandler(this.menuNewProfile_Click);
			// menuExit
			this.menuExit.Name = "menuExit";
			this.menuExit.Text = "E&xit";
			this.menuExit.Click += new EventHandler(this.menuExit_Click);
			// menuHelp
			this.menuHelp.DropDownItems.AddRange(new ToolStripItem[] { this.menuAbout });
			this.menuHelp.Name = "menuHelp";
			this.menuHelp.Text = "&Help";
			// menuAbout
			this.menuAbout.Name = "menuAbout";
			this.menuAbout.Text = "&About...";
			this.menuAbout.Click += new EventHandler(this.menuAbout_Click);
			// LxMain
			this.ClientSize = new System.Drawing.Size(1024, 700);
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
