/*
 * Shows a borderless, topmost window with a logo and the executing assembly's three-part version.
 * It fades in from zero opacity on a timer and closes when clicked or when it loses focus.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using GalveDex.GUI.Transparent;

namespace GalveDex
{
	// =====================================================================
	// AboutBox
	// =====================================================================
	internal class AboutBox: Form
	{
		private TransparentLabel labelVersion;
		private PictureBox logoPictureBox;
		private Timer animationTimer;
		private IContainer components=null;

		public AboutBox()
		{
			InitializeComponent();
			labelVersion.Text=Assembly.GetExecutingAssembly().GetName().Version.ToString( 3 );
			animationTimer.Enabled=true;
		}

		void AboutBox_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void OnLostFocus( EventArgs e)
		{
			if (!Disposing) Close();
		}

		void animationTimer_Tick(object sender, EventArgs e)
		{
			double opacity=Opacity;
			// At 0.1 per 50 ms tick, opacity reaches 1.0 after about ten ticks, and the tick after
			// that turns the timer off.
			if (opacity<1.0) opacity+=0.1;
			else animationTimer.Enabled=false;
			if (opacity> 1.0) opacity= 1.0;
			Opacity=opacity;
		}

		protected override void Dispose( bool disposing)
		{
			if (disposing && components!=null)
			{
				components.Dispose();
			}
			base.Dispose( disposing);
		}

		private void InitializeComponent()
		{
			components=new Container();
			ComponentResourceManager resources=new ComponentResourceManager( typeof( AboutBox));
			logoPictureBox=new PictureBox();
			animationTimer=new Timer( components);
			labelVersion=new TransparentLabel();
			((ISupportInitialize)logoPictureBox).BeginInit();
			SuspendLayout();
			// logoPictureBox
			logoPictureBox.BackColor=Color.Transparent;
			logoPictureBox.Dock=DockStyle.Fill;
			logoPictureBox.Image=((Image)(resources.GetObject( "logoPictureBox.Image")));
			logoPictureBox.Location=new Point( 0, 0);
			logoPictureBox.Name="logoPictureBox";
			logoPictureBox.Size=new Size( 301, 96);
			logoPictureBox.SizeMode=PictureBoxSizeMode.Zoom;
			logoPictureBox.TabIndex=12;
			logoPictureBox.TabStop=false;
			logoPictureBox.Click+=new EventHandler( AboutBox_Click);
			// animationTimer
			animationTimer.Interval=50;
			animationTimer.Tick+=new EventHandler( animationTimer_Tick);
			// labelVersion
			labelVersion.AutoSize=true;
			labelVersion.BackColor=Color.Transparent;
			labelVersion.Font=new Font( "Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
			labelVersion.ForeColor=Color.White;
			labelVersion.Location=new Point( 172, 73);
			labelVersion.Margin=new Padding( 6, 0, 3, 0);
			labelVersion.Name="labelVersion";
			labelVersion.Size=new Size( 60, 13);
			labelVersion.TabIndex=0;
			labelVersion.Text="Version 1.0";
			labelVersion.TextAlign=ContentAlignment.MiddleLeft;
			// AboutBox
			AutoScaleDimensions=new SizeF( 6F, 13F);
			AutoScaleMode=AutoScaleMode.Font;
			BackColor=Color.FromArgb( 224, 224, 224);
			ClientSize=new Size( 301, 96);
			ControlBox=false;
			Controls.Add( labelVersion);
			Controls.Add( logoPictureBox);
			FormBorderStyle=FormBorderStyle.None;
			MaximizeBox=false;
			MinimizeBox=false;
			Name="AboutBox";
			Opacity=0.0;
			ShowIcon=false;
			ShowInTaskbar=false;
			StartPosition=FormStartPosition.CenterScreen;
			TopMost=true;
			TransparencyKey=Color.FromArgb( 224, 224, 224);
			Click+=new EventHandler( AboutBox_Click);
			((ISupportInitialize)logoPictureBox).EndInit();
			ResumeLayout( false);
			PerformLayout();
		}
	}
}
