/*
 * A control that shows one clickable item for each page of the assigned mode, which the user can
 * toggle one by one or all at once. Setting Mode rebuilds the item list, hooks each item's Click
 * to the toggle handler and stacks the items in the scrolling panel. After each toggle the
 * select-all button's label is refreshed. The label also acts as the button's state: the click
 * handler compares it with the localized select-all text to decide whether to select or clear
 * every item.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalveDex.Language;
using GalveDex.XML.Structure.Base;

#endregion

namespace GalveDex.GUI {
    public class SelectionModePanel : UserControl, IModePanel {
        /// <summary>
        /// Items are kept in display order, and RepositionPages stacks them top to bottom in this
        /// order.
        /// </summary>
        private List<ModePanelItem> navPages = new List<ModePanelItem>();

        private IMode mode;

        private PanelEx panelNavPagesSelect;
        private IContainer components = null;
        private ContextMenuStrip menu;
        private ToolStripMenuItem menuAddPage;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem menuPaste;
        private Button bSelectAll;
        private Label tMode;
        private ModeType modeType;
        private bool isEnabled;

        public SelectionModePanel() {
            InitializeComponent();

            menuAddPage.Text = Lang.GetString("ModePanel_AddPage");
            menuPaste.Text = Lang.GetString("ModePanel_PastePage");
            // The first label is the unselect text, so the first click on the button clears every
            // item, unless both keys map to the same string.
            bSelectAll.Text = Lang.GetString("Import_UnselectAll");
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ModePanelItem> NavPages {
            get { return navPages; }
            set { navPages = value; }
        }

        public string Title {
            get { return tMode.Text; }
            set { tMode.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IMode Mode {
            get { return mode; }
            set {
                mode = value;

                // The old items are dropped before the rebuild, so a null mode leaves an empty
                // panel.
                navPages.Clear();

                if (mode != null) {
                    foreach (PageBase page in mode.Pages) {
                        ModePanelItem newPage = new ModePanelItem(page);
                        navPages.Add(newPage);
                        // SelectPage flips this item's Selected flag on each click.
                        newPage.Click += SelectPage;
                    }
                }

                RepositionPages();
                Invalidate();
            }
        }

        public ModeType ModeType {
            get { return modeType;}
            set { modeType = value; }
        }

        public bool IsEnabled {
            get { return isEnabled;}
            set { isEnabled = value; } 
        }

        public int ScrollOffset {
            set { panelNavPagesSelect.ScrollOffset = value; }
        }

        public int MaxHeight {
            get { return panelNavPagesSelect.MaxHeight; }
        }

        public int PanelHeight {
            get { return panelNavPagesSelect.Height; }
        }

        /// <summary>
        /// Items are stacked with 3-pixel gaps. With heights of 20, the tops land at 3, 26 and 49,
        /// and each item's width is the control's current Width minus 6.
        /// </summary>
        private void RepositionPages() {
            panelNavPagesSelect.SuspendLayout();
            panelNavPagesSelect.Clear();
            int y = 3;
            foreach (ModePanelItem item in navPages) {
                item.Location = new Point(3, y);
                item.Width = Width - 6;
                y += item.Height + 3;
                panelNavPagesSelect.Add(item);
            }
            panelNavPagesSelect.ResumeLayout(true);
        }

        private void SelectPage(object sender, EventArgs e) {
            ModePanelItem item = (ModePanelItem)sender;
            item.Selected = !item.Selected;
            item.Invalidate();

            UpdateSelectAllButton();
        }

        /// <summary>
        /// The flag becomes true as soon as any item is selected. The button therefore offers to
        /// unselect all while at least one item is selected. It offers select-all only when none is
        /// selected or the list is empty.
        /// </summary>
        private void UpdateSelectAllButton() {
            bool allSelected = false;
            foreach (ModePanelItem item in navPages) {
                if (item.Selected) {
                    allSelected = true;
                    break;
                } item.Invalidate();
            }

            if (allSelected) {
                bSelectAll.Text = Lang.GetString("Import_UnselectAll");
            }
            else {
                bSelectAll.Text = Lang.GetString("Import_SelectAll");
            }

            bSelectAll.Invalidate();
        }

        private void bSelectAll_Click(object sender, EventArgs e) {
            // When the label reads select-all, every item is set to selected; otherwise every item
            // is cleared. The label is then swapped to offer the opposite action.
            bool select = bSelectAll.Text.Equals(Lang.GetString("Import_SelectAll"));
            foreach (ModePanelItem item in navPages) {
                if (select) {
                    item.Selected = true;
                    item.Invalidate();
                } else {
                    item.Selected = false;
                    item.Invalidate();
                } }

            if (select) bSelectAll.Text = Lang.GetString("Import_UnselectAll");
            else bSelectAll.Text = Lang.GetString("Import_SelectAll");
            bSelectAll.Invalidate();
        }

        protected override void Dispose(bool disposing) {
            // The context menu was created inside components, so disposing the container also
            // disposes the menu.
            if (disposing && (components != null)) {
                components.Dispose();
            } base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuAddPage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.bSelectAll = new System.Windows.Forms.Button();
            this.tMode = new System.Windows.Forms.Label();
            this.panelNavPagesSelect = new GalveDex.GUI.PanelEx();
            this.menu.SuspendLayout();
            this.SuspendLayout();
            // 
            // menu
            // 
            this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuAddPage,
            this.toolStripSeparator1,
            this.menuPaste});
            this.menu.Name = "menu";
            this.menu.Size = new System.Drawing.Size(132, 54);
            // 
            // menuAddPage
            // 
            this.menuAddPage.Name = "menuAddPage";
            this.menuAddPage.Size = new System.Drawing.Size(131, 22);
            this.menuAddPage.Text = "&Add Page";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(128, 6);
            // 
            // menuPaste
            // 
            this.menuPaste.Name = "menuPaste";
            this.menuPaste.Size = new System.Drawing.Size(131, 22);
            this.menuPaste.Text = "&Paste Page";
            // 
            // bSelectAll
            // 
            this.bSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSelectAll.BackColor = System.Drawing.SystemColors.Control;
            this.bSelectAll.Location = new System.Drawing.Point(169, 0);
            this.bSelectAll.Name = "bSelectAll";
            this.bSelectAll.Size = new System.Drawing.Size(74, 23);
            this.bSelectAll.TabIndex = 24;
            this.bSelectAll.Text = "Select all";
            this.bSelectAll.UseVisualStyleBackColor = false;
            this.bSelectAll.Click += new System.EventHandler(this.bSelectAll_Click);
            // 
            // tMode
            // 
            this.tMode.Dock = System.Windows.Forms.DockStyle.Top;
            this.tMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tMode.Location = new System.Drawing.Point(0, 0);
            this.tMode.Name = "tMode";
            this.tMode.Size = new System.Drawing.Size(243, 23);
            this.tMode.TabIndex = 20;
            this.tMode.Text = "Airport mode";
            this.tMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelNavPagesSelect
            // 
            this.panelNavPagesSelect.AllowDrop = true;
            this.panelNavPagesSelect.ContextMenuStrip = this.menu;
            this.panelNavPagesSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelNavPagesSelect.Location = new System.Drawing.Point(0, 23);
            this.panelNavPagesSelect.Name = "panelNavPagesSelect";
            this.panelNavPagesSelect.Size = new System.Drawing.Size(243, 271);
            this.panelNavPagesSelect.TabIndex = 22;
            this.panelNavPagesSelect.TabStop = true;
            // 
            // SelectionModePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.Controls.Add(this.bSelectAll);
            this.Controls.Add(this.panelNavPagesSelect);
            this.Controls.Add(this.tMode);
            this.Name = "SelectionModePanel";
            this.Size = new System.Drawing.Size(243, 294);
            this.menu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
