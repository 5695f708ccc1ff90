/*
 * Hosts a ChecklistTable built from a page, shows the table's properties in a PropertyGrid through
 * a filtering proxy, and on Create turns the table into NavSym symbols kept in the public Symbols
 * field. The constructor sizes the form to fit the page's device screen and centres it over the
 * parent bounds, kept inside the screen's working area. The table joins the scrolling panel on
 * load and leaves it on closing. UpdateSymbolState copies display properties from on-screen check
 * items into stored symbols with the same uniqueId.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using GalveDex.XML.Structure.Base;
using GalveDex.Symbols;
using GalveDex.Symbols.Base;

namespace GalveDex.GUI.ChecklistMaker
{
	public class ChecklistDialog : Form
	{
		#region Member Variables

		/// <summary>
		/// Null until Create runs or after Clear; null also makes the create button read "Create"
		/// rather than "Update".
		/// </summary>
		public List<NavSym> Symbols = null;
		private ChecklistTable tableControl;

		private PropertyGrid textPropertyGrid;
		private Button btnCreate;
		private Button btnCancel;
		private Panel panel1;
		private Button btnClear;
		private SplitContainer mainSplitContainer;
		private IContainer components = null;

		#endregion Member Variables


		public ChecklistDialog(PageBase page, Rectangle parentBounds)
		{
			this.InitializeComponent();
			this.StartPosition = FormStartPosition.Manual;

			tableControl = new ChecklistTable(page);
			tableControl.AutoSize = true;
			tableControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableControl.ActiveChanged += this.tableControl_ActiveChanged;


			textPropertyGrid.SelectedObject = new Core.FilteredTypeDescriptorProxy(tableControl);

			Rectangle workingArea = Screen.GetWorkingArea(parentBounds);
			// Form chrome (form size minus panel size) plus the device screen size. Example: form
			// 602x423, panel 371x331, screen 800x480 gives 1031x572, then each side is cut to the
			// working area.
			Size estimatedFormSize = Bounds.Size - panel1.Bounds.Size + page.Parent.Parent.Device.ScreenSize;
			if (workingArea.Width < estimatedFormSize.Width) estimatedFormSize.Width = workingArea.Width;
			if (workingArea.Height < estimatedFormSize.Height) estimatedFormSize.Height = workingArea.Height;

			// Centred over the parent, then pushed back inside the working area; the size was
			// already cut to fit, so the two clamps per axis cannot conflict.
			Point dialogLocation = new Point(parentBounds.X + (parentBounds.Width - estimatedFormSize.Width) / 2, parentBounds.Y + (parentBounds.Height - estimatedFormSize.Height) / 2);
			if (dialogLocation.X < workingArea.X) dialogLocation.X = workingArea.X;
			else if (workingArea.Right - estimatedFormSize.Width < dialogLocation.X)
				dialogLocation.X = workingArea.Right - estimatedFormSize.Width;
			if (dialogLocation.Y < workingArea.Y) dialogLocation.Y = workingArea.Y;
			else if (workingArea.Bottom - estimatedFormSize.Height < dialogLocation.Y)
				dialogLocation.Y = workingArea.Bottom - estimatedFormSize.Height;

			Bounds = new Rectangle(dialogLocation, estimatedFormSize);
		}


		/// <summary>
		/// The proxy is rebuilt so the grid shows the table's new active state; layout is suspended
		/// around the swap.
		/// </summary>
		void tableControl_ActiveChanged(object sender, EventArgs e)
		{
			SuspendLayout();
			textPropertyGrid.SelectedObject = new Core.FilteredTypeDescriptorProxy(tableControl);
			ResumeLayout();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

        void btnCreate_Click(object sender, EventArgs e)
        {
            // Replaces any earlier list; setting DialogResult closes the form when it is shown as
            // a dialog.
            Symbols = tableControl.MakeSymbols();
            DialogResult = DialogResult.OK;
        }

		private void btnClear_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Are you sure you want to clear all text and styles from table?",
				"Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				tableControl.ResetTable();
				Symbols = null;
				this.UpdateCreateButton();
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			panel1.Controls.Add(tableControl);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Removed before closing so the table is no longer a child of panel1 when the form's
			// controls are disposed.
			panel1.Controls.Remove(tableControl);
			base.OnFormClosing(e);
		}

		/// <summary>
		/// The button label is refreshed first; non-CheckItemSym entries on either side are
		/// skipped, and only the first stored match per on-screen item is updated.
		/// </summary>
		public void UpdateSymbolState(NavSym[] symbolsOnScreen)
		{
			this.UpdateCreateButton();

			if (Symbols == null || Symbols.Count == 0) return;

			foreach (NavSym s in symbolsOnScreen)
			{
				CheckItemSym item = s as CheckItemSym;
				if (item == null) continue;
				foreach (NavSym sym in this.Symbols)
				{
					CheckItemSym c = sym as CheckItemSym;
					if (c != null && c.uniqueId == item.uniqueId)
					{
						CopyCheckItemProperties(ref c, ref item);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Copies split, alignment, font size, colours and title and data text and flags from src
		/// onto dst; neither argument is reassigned.
		/// </summary>
		public static void CopyCheckItemProperties(ref CheckItemSym dst, ref CheckItemSym src)
		{
			dst.Split = src.Split;

			dst.Aligns = src.Aligns;
			dst.FontSize = src.FontSize;
			dst.BackgroundColor = src.BackgroundColor;
			dst.BorderColor = src.BorderColor;

			dst.TitleText = src.TitleText;
			dst.TitleFlags = src.TitleFlags;
			dst.TitleColor = src.TitleColor;

			dst.DataText = src.DataText;
			dst.DataFlags = src.DataFlags;
			dst.DataColor = src.DataColor;
		}

		private void UpdateCreateButton()
		{
			this.btnCreate.Text = this.Symbols == null ? "Create" : "Update";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.textPropertyGrid = new PropertyGrid();
			this.btnCreate = new Button();
			this.btnCancel = new Button();
			this.panel1 = new Panel();
			this.btnClear = new Button();
			this.mainSplitContainer = new SplitContainer();
			this.mainSplitContainer.Panel1.SuspendLayout();
			this.mainSplitContainer.Panel2.SuspendLayout();
			this.mainSplitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// textPropertyGrid
			// 
			this.textPropertyGrid.CategoryForeColor = SystemColors.InactiveCaptionText;
			this.textPropertyGrid.Dock = DockStyle.Fill;
			this.textPropertyGrid.HelpVisible = false;
			this.textPropertyGrid.Location = new Point(0, 0);
			this.textPropertyGrid.Name = "textPropertyGrid";
			this.textPropertyGrid.PropertySort = PropertySort.Categorized;
			this.textPropertyGrid.Size = new Size(187, 331);
			this.textPropertyGrid.TabIndex = 0;
			this.textPropertyGrid.ToolbarVisible = false;
			// 
			// btnCreate
			// 
			this.btnCreate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCreate.Location = new Point(418, 349);
			this.btnCreate.Name = "btnCreate";
			this.btnCreate.Size = new Size(75, 23);
			this.btnCreate.TabIndex = 1;
			this.btnCreate.Text = "Create";
			this.btnCreate.UseVisualStyleBackColor = true;
			this.btnCreate.Click += this.btnCreate_Click;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.Location = new Point(499, 349);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Close";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += this.btnCancel_Click;
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(371, 331);
			this.panel1.TabIndex = 1;
			// 
			// btnClear
			// 
			this.btnClear.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnClear.Location = new Point(12, 349);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new Size(75, 23);
			this.btnClear.TabIndex = 5;
			this.btnClear.Text = "Clear";
			this.btnClear.UseVisualStyleBackColor = true;
			this.btnClear.Click += this.btnClear_Click;
			// 
			// mainSplitContainer
			// 
			this.mainSplitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.mainSplitContainer.FixedPanel = FixedPanel.Panel1;
			this.mainSplitContainer.Location = new Point(12, 12);
			this.mainSplitContainer.Name = "mainSplitContainer";
			this.mainSplitContainer.Panel1.Controls.Add(this.textPropertyGrid);
			this.mainSplitContainer.Panel2.Controls.Add(this.panel1);
			this.mainSplitContainer.Size = new Size(562, 331);
			this.mainSplitContainer.SplitterDistance = 187;
			this.mainSplitContainer.TabIndex = 6;
			// 
			// ChecklistDialog
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(586, 384);
			this.Controls.Add(this.mainSplitContainer);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnCreate);
			this.MinimumSize = new Size(400, 300);
			this.Name = "ChecklistDialog";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Create Multiple Labels";
			this.mainSplitContainer.Panel1.ResumeLayout(false);
			this.mainSplitContainer.Panel2.ResumeLayout(false);
			this.mainSplitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
