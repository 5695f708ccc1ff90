using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalveDex.GUI.Editors.Base
{
	/// <summary>
	/// Borderless window that holds the control of a drop-down value editor opened by
	/// EditorService. It hides itself when it loses activation, which ends the wait loop of
	/// EditorService.DropDownControl.
	/// </summary>
	internal class DropDownForm : Form
	{
		private EditorService service;
		private Control component;

		public DropDownForm(EditorService service)
		{
			this.service = service;
			InitializeComponent();
		}

		/// <summary>
		/// The hosted control. Setting it sizes the window to the control plus a 1 px frame;
		/// null detaches the current control.
		/// </summary>
		public Control Component
		{
			get { return component; }
			set
			{
				if (component != null)
					Controls.Remove(component);
				component = value;
				if (component != null) {
					component.Location = new Point(1, 1);
					Controls.Add(component);
					ClientSize = new Size(component.Width + 2, component.Height + 2);
				}
			}
		}

		/// <summary>
		/// Passes a change of the system colours on to the window and the hosted control.
		/// </summary>
		public void SystemColorChanged()
		{
			OnSystemColorsChanged(EventArgs.Empty);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.WindowFrame, ButtonBorderStyle.Solid);
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			service.HideForm();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DropDownForm
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DropDownForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
