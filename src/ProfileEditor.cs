/*
 * Shows a Profile's modes through a ModesDisplayPanel and keeps the profile in step with it. The
 * constructor builds the panel and wires its events, then ModelToView adds one column per mode.
 * Panel events write back into the profile: the home mode, a reordered ModeList, and a Changed
 * flag that raises FileChanged for the main window. Activate and Deactivate attach the panel to
 * the static InterceptMouse wheel event and a GlobalMouseHandler message filter; isActivated keeps
 * these calls paired so nothing is added twice.
 */
using System;
using System.Windows.Forms;
using GalveDex.Core.Enums;
using GalveDex.GUI;
using GalveDex.XML.Structure;
using GalveDex.XML.Structure.Base;

namespace GalveDex
{
	// =====================================================================
	// ProfileEditor
	// =====================================================================
	/// <summary>
	/// Editor of a profile in the main window: its modes side by side, each a column of page
	/// thumbnails.
	/// </summary>
	public class ProfileEditor: EditorControl
	{
		private ModesDisplayPanel modesPanel;
		private Profile profile;
		/// <summary>
		/// An empty string means never saved; the main window then shows "untitled".
		/// </summary>
		private string currentFile="";
		private bool changed=false;
		private bool isActivated=false;
		private GlobalMouseHandler mouseHandler=new GlobalMouseHandler();

		public ProfileEditor( Profile profile)
		{
			InitializeComponent();
			this.profile=profile;
			ModelToView();
		}

		public Profile CurrentProfile
		{
			get { return profile; }
		}

		public ModesDisplayPanel ModesPanel
		{
			get { return modesPanel; }
		}

		/// <summary>
		/// One column per mode, in the profile's order. Static modes show their picture only; the
		/// setup mode cannot be switched off.
		/// </summary>
		void ModelToView()
		{
			AppMain app=profile.AppMain;
			foreach (IMode mode in app.ModeList)
			{
				StaticModeBase staticMode=mode as StaticModeBase;
				ModeType type=ModeType.Editable;
				if (staticMode!=null) type=ModeType.NonEditable;
				// The OR keeps the Editable or NonEditable flag and adds AlwaysEnabled.
				if (mode is XML.Structure.Modes.SetupMode) type|=ModeType.AlwaysEnabled;
				modesPanel.AddMode( mode, staticMode!=null ? staticMode.Title : mode.ToString(), type, mode==app.Home);
			}
		}

		void modesPanel_Changed( object sender, EventArgs e)
		{
			Changed=true;
		}

		void modesPanel_HomeChanged( object sender, EventArgs e)
		{
			profile.AppMain.Home=modesPanel.Home;
		}

		void modesPanel_ModesReordered( object sender, ModesDisplayPanel.ModesOrderEventArgs e)
		{
			// The list is replaced in place, so the profile takes the panel's new order.
			profile.AppMain.ModeList.Clear();
			profile.AppMain.ModeList.AddRange( e.Modes);
		}

		public override void Activate()
		{
			if (!isActivated)
			{
				InterceptMouse.MouseWheel+=new MouseEventHandler( modesPanel.InterceptMouse_MouseWheel);
				mouseHandler.MouseMoved+=new MouseEventHandler( modesPanel.GlobalMouseHandler_MouseMoved);
				Application.AddMessageFilter( mouseHandler);
				isActivated=true;
			}
		}

		public override void Deactivate()
		{
			if (isActivated)
			{
				InterceptMouse.MouseWheel-=new MouseEventHandler( modesPanel.InterceptMouse_MouseWheel);
				Application.RemoveMessageFilter( mouseHandler);
				mouseHandler.MouseMoved-=new MouseEventHandler( modesPanel.GlobalMouseHandler_MouseMoved);
				isActivated=false;
			}
		}

		public override bool Changed
		{
			get { return changed; }
			set
			{
				changed=value;
				// Raised on every set, even with the same value, so the title is refreshed after
				// each save or edit.
				OnFileChanged( this);
			}
		}

		public override string CurrentFile
		{
			get { return currentFile; }
			set { currentFile=value; }
		}

		public override LXDeviceType Device
		{
			get { return profile.Device.DeviceType; }
		}

		private void InitializeComponent()
		{
			modesPanel=new ModesDisplayPanel();
			SuspendLayout();
			// modesPanel
			modesPanel.Dock=DockStyle.Fill;
			modesPanel.Name="modesPanel";
			modesPanel.Changed+=new EventHandler( modesPanel_Changed);
			modesPanel.HomeChanged+=new EventHandler( modesPanel_HomeChanged);
			modesPanel.ModesReordered+=new EventHandler<ModesDisplayPanel.ModesOrderEventArgs>( modesPanel_ModesReordered);
			// ProfileEditor
			Controls.Add( modesPanel);
			Name="ProfileEditor";
			Size=new System.Drawing.Size( 900, 560);
			ResumeLayout( false);
		}
	}
}
