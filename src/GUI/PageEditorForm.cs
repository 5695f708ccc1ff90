/*
 * Wraps a NavEditor in a modal dialog with an OK and Cancel panel docked at the bottom. The
 * constructor builds the editor from the given page and mode and sizes the window around it. It
 * then docks the editor into the space above the buttons and hooks its events, and OnFormClosed
 * unhooks them. Page reads and writes the editor's page directly.
 */
namespace GalveDex.GUI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using XML.Structure.Base;

    /// <summary>
    /// Modal window around a NavEditor. OK closes it with DialogResult.OK, and Page is then the
    /// edited copy; Cancel leaves the page given to the constructor as it was, and the copy is
    /// dropped when the form is disposed.
    /// </summary>
    public class PageEditorForm : Form
    {
        private NavEditor navEditor;

        public PageEditorForm(PageBase page, bool checklistMode)
        {
            this.InitializeComponent();
            this.navEditor = new NavEditor(page, checklistMode);
            // ClientSize is taken from the editor before it is docked, because Fill would then
            // size it to the form. With the designer's 38-pixel panel, an editor 700 high gives a
            // client height of 738.
            this.ClientSize = new Size(this.navEditor.Width, this.navEditor.Height + this.buttonPanel.Height);
            this.navEditor.Dock = DockStyle.Fill;
            this.Controls.Add(this.navEditor);
            // Docking lays out controls from the back of the z-order forward. Bringing the editor
            // to the front makes the bottom panel take its strip first, so Fill gets only the
            // space left above it.
            this.navEditor.BringToFront();
            this.navEditor.AssignEvents();
        }

        /// <summary>
        /// The edited page. Set it to null before Dispose to keep it.
        /// </summary>
        public PageBase Page
        {
            get { return this.navEditor.Page; }
            set { this.navEditor.Page = value; }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Undoes the constructor's AssignEvents before the base raises FormClosed.
            this.navEditor.ReleaseEvents();
            base.OnFormClosed(e);
        }

        #region Designer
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
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.btnOK);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Location = new System.Drawing.Point(0, 562);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(900, 38);
            this.buttonPanel.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(732, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(813, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // PageEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.buttonPanel);
            this.MinimizeBox = false;
            this.Name = "PageEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit page";
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
