/*
 * Implements IUIService over one PropertyGrid, so that every dialog and message box is owned by
 * the form holding the grid. Error boxes are captioned with the product name. Component editors
 * and tool windows are reported as unavailable.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace GalveDex.Core.CustomGrid
{
	/// <summary>
	/// IUIService for type converters and editors used in a property grid: dialogs and messages
	/// are shown over the form that holds the grid.
	/// </summary>
	internal class LXUIService : IUIService
	{
		private readonly PropertyGrid grid;
		private readonly Hashtable styles = new Hashtable();

		internal LXUIService(PropertyGrid grid)
		{
			this.grid = grid;
			// The font is copied once here, so a later change of the grid's font does not reach
			// Styles.
			styles["DialogFont"] = grid.Font;
			styles["HighlightColor"] = SystemColors.Highlight;
		}

		public IDictionary Styles
		{
			get { return styles; }
		}

		public IWin32Window GetDialogOwnerWindow()
		{
			// FindForm gives null while the grid is not on a form, and the dialogs and boxes are
			// then shown without an owner.
			return grid.FindForm();
		}

		public DialogResult ShowDialog(Form form)
		{
			return form.ShowDialog(GetDialogOwnerWindow());
		}

		public void ShowError(string message)
		{
			MessageBox.Show(GetDialogOwnerWindow(), message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public void ShowError(Exception ex)
		{
			ShowError(ex.Message);
		}

		public void ShowError(Exception ex, string message)
		{
			// The caller's text comes first, then the exception message on its own line.
			ShowError(message + Environment.NewLine + ex.Message);
		}

		public void ShowMessage(string message)
		{
			ShowMessage(message, Application.ProductName);
		}

		public void ShowMessage(string message, string caption)
		{
			MessageBox.Show(GetDialogOwnerWindow(), message, caption);
		}

		public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons)
		{
			return MessageBox.Show(GetDialogOwnerWindow(), message, caption, buttons);
		}

		/// <summary>
		/// These three members return false, so no component editor or tool window is ever offered.
		/// </summary>
		public bool CanShowComponentEditor(object component)
		{
			return false;
		}

		public bool ShowComponentEditor(object component, IWin32Window parent)
		{
			return false;
		}

		public bool ShowToolWindow(Guid toolWindow)
		{
			return false;
		}

		public void SetUIDirty()
		{
			// Refreshing the grid makes values changed by an editor or dialog show up.
			grid.Refresh();
		}
	}
}
