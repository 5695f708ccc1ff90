/*
 * Lets the user copy pages from a source profile into a target profile. The constructor lays out
 * one SelectionModePanel per non-static source mode, left to right in pagesPanel, with every item
 * marked selected. On OK, btnOK_Click walks those panels, finds the mode of the same class in the
 * target through GetMode and adds each selected item's page to it.
 */
namespace GalveDex.GUI
{
    using System;
    using System.Windows.Forms;
    using XML.Structure;
    using XML.Structure.Base;

    /// <summary>
    /// Modal window listing the pages of another profile, one SelectionModePanel per mode with
    /// pages. Every page starts selected; OK adds the selected pages to the same modes of the
    /// open profile, after the pages those modes already hold.
    /// </summary>
    public class ImportPagesForm : Form
    {
        /// <summary>
        /// The profile that receives the pages on OK; the source is only read in the constructor.
        /// </summary>
        private Profile target;

        public ImportPagesForm(Profile source, Profile target)
        {
            this.InitializeComponent();
            this.target = target;

            int x = 3;
            foreach (IMode mode in source.AppMain.ModeList)
            {
                // The static modes hold a picture, not pages that could be added.
                if (mode is StaticModeBase) continue;
                SelectionModePanel panel = new SelectionModePanel();
                panel.Title = mode.ToString();
                panel.Mode = mode;
                // Every page starts selected, as the panel's "Unselect all" button says.
                int height = 26;
                foreach (ModePanelItem item in panel.NavPages)
                {
                    item.Selected = true;
                    height += item.Height + 3;
                }
                // The column is at least as high as its items: 26 for the header plus each item
                // and a 3-pixel gap, so two items 135 high give 26 + 138 + 138 = 302, while a
                // smaller sum keeps the panel's own height.
                panel.SetBounds(x, 3, panel.Width, Math.Max(height, panel.Height));
                // Columns sit side by side with a 6-pixel gap; with a panel 180 wide the next one
                // starts at 3 + 186 = 189.
                x += panel.Width + 6;
                this.pagesPanel.Controls.Add(panel);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Every control in pagesPanel is cast to SelectionModePanel here, so nothing else may
            // be added to that panel.
            foreach (SelectionModePanel panel in this.pagesPanel.Controls)
            {
                IMode mode = this.target.AppMain.GetMode(panel.Mode.GetType());
                foreach (ModePanelItem item in panel.NavPages)
                    if (item.Selected) mode.AddNewPage(item.Page);
            }
        }

        #region Designer
        private System.Windows.Forms.Panel pagesPanel;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pagesPanel = new System.Windows.Forms.Panel();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // pagesPanel
            // 
            this.pagesPanel.AutoScroll = true;
            this.pagesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pagesPanel.Location = new System.Drawing.Point(0, 0);
            this.pagesPanel.Name = "pagesPanel";
            this.pagesPanel.Size = new System.Drawing.Size(768, 522);
            this.pagesPanel.TabIndex = 0;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.btnOK);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Location = new System.Drawing.Point(0, 522);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(768, 38);
            this.buttonPanel.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(600, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(681, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ImportPagesForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(768, 560);
            this.Controls.Add(this.pagesPanel);
            this.Controls.Add(this.buttonPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportPagesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import pages";
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
