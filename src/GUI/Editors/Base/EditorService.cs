using System;
using System.Drawing;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace GalveDex.GUI.Editors.Base
{
	/// <summary>
	/// Shows drop-down value editors below a toolbar item; as a service provider it answers only
	/// for IWindowsFormsEditorService.
	/// </summary>
	internal class EditorService : IServiceProvider, IWindowsFormsEditorService
	{
		private ToolStripItem originControl;
		private DropDownForm dropDownForm;
		private bool closingDropDown;

		public EditorService(ToolStripItem originControl)
		{
			this.originControl = originControl;
		}

		public object GetService(Type serviceType)
		{
			if (serviceType == typeof(IWindowsFormsEditorService))
				return this;
			return null;
		}

		[DllImport("user32.dll", EntryPoint = "MsgWaitForMultipleObjects")]
		public static extern int MsgWaitForMultipleObjects(int nCount, int pHandles, bool bWaitAll, int dwMilliseconds, int dwWakeMask);

		public void DropDownControl(Control ctl)
		{
			if (dropDownForm == null)
				dropDownForm = new DropDownForm(this);

			dropDownForm.Visible = false;
			dropDownForm.Component = ctl;

			Rectangle rect = originControl.Bounds;
			Size currentSize = dropDownForm.Size;
			Point origin = new Point(rect.Left, rect.Bottom + 1);

			origin = originControl.Owner.PointToScreen(origin); // Control origin.

			Rectangle workingArea = Screen.FromControl(originControl.Owner).WorkingArea;
			// Keeps the drop-down inside the working area horizontally, and never left of x 0.
			origin.X = Math.Max(0, Math.Min(workingArea.Right - currentSize.Width, origin.X));

			// If it would run past the bottom of the working area, it opens above the item
			// instead.
			if (currentSize.Height + origin.Y + originControl.Height > workingArea.Bottom)
				origin.Y = origin.Y - currentSize.Height - rect.Height - 1;

			dropDownForm.SetBounds(origin.X, origin.Y, currentSize.Width, currentSize.Height);
			dropDownForm.Visible = true;
			ctl.Focus();
			originControl.Select();
			// Under Mono the strip still holds the mouse capture of the click that opened the
			// drop-down, which would swallow the first click in it.
			originControl.Owner.Capture = false;

			// Blocks the caller until the drop-down is hidden, pumping messages meanwhile; the
			// wait of up to 250 ms per pass (a short sleep where there is no user32) keeps the
			// loop from spinning.
			while (dropDownForm.Visible) {
				Application.DoEvents();
				if (Environment.OSVersion.Platform == PlatformID.Win32NT)
					MsgWaitForMultipleObjects(0, 0, true, 250, 255); // QS_ALLINPUT
				else
					System.Threading.Thread.Sleep(10);
			}
		}

		public void HideForm()
		{
			if (dropDownForm != null && dropDownForm.Visible)
				dropDownForm.Visible = false;
		}

		public virtual void CloseDropDown()
		{
			// A call made while a close is already under way returns at once.
			if (closingDropDown)
				return;

			try {
				closingDropDown = true;
				if (dropDownForm != null && dropDownForm.Visible) {
					dropDownForm.Component = null;
					dropDownForm.Visible = false;
				}
			} finally {
				closingDropDown = false;
			}
		}

		public DialogResult ShowDialog(Form dialog)
		{
			dialog.ShowDialog(originControl.Owner);
			return dialog.DialogResult;
		}

		public void SystemColorsChanged()
		{
			if (dropDownForm != null)
				dropDownForm.SystemColorChanged();
		}
	}
}
