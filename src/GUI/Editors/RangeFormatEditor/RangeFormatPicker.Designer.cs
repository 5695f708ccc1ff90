namespace GalveDex.GUI.Editors.RangeFormatEditor
{
    partial class RangeFormatPicker
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblEmptyState;
        private System.Windows.Forms.FlowLayoutPanel rowPanel; //number, color, number, color ...
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.SplitContainer splitLayout;
        private System.Windows.Forms.ComboBox cmbUnit;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnTop;
        private System.Windows.Forms.Button btnBot;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnRemove = new System.Windows.Forms.Button();
            this.rowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmbUnit = new System.Windows.Forms.ComboBox();
            this.splitLayout = new System.Windows.Forms.SplitContainer();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnTop = new System.Windows.Forms.Button();
            this.btnBot = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.splitLayout.Panel2.SuspendLayout();
            this.splitLayout.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRemove
            // 
            this.btnRemove.Image = global::GalveDex.Properties.Resources.remove;
            this.btnRemove.Location = new System.Drawing.Point(32, 3);
            this.btnRemove.Margin = new System.Windows.Forms.Padding(1);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(27, 25);
            this.btnRemove.TabIndex = 3;
            this.toolTip1.SetToolTip(this.btnRemove, "Remove range");
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // rowPanel
            // 
            this.rowPanel.AutoScroll = true;
            this.rowPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rowPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.rowPanel.Location = new System.Drawing.Point(0, 0);
            this.rowPanel.Margin = new System.Windows.Forms.Padding(0);
            this.rowPanel.Name = "rowPanel";
            this.rowPanel.Size = new System.Drawing.Size(114, 141);
            this.rowPanel.TabIndex = 1;
            this.rowPanel.WrapContents = false;
            this.rowPanel.SizeChanged += new System.EventHandler(this.rowPanel_SizeChanged);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = global::GalveDex.Properties.Resources.add;
            this.btnAdd.Location = new System.Drawing.Point(3, 3);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(1);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(27, 25);
            this.btnAdd.TabIndex = 2;
            this.toolTip1.SetToolTip(this.btnAdd, "Add range");
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // cmbUnit
            // 
            this.cmbUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUnit.FormattingEnabled = true;
            this.cmbUnit.Location = new System.Drawing.Point(87, 146);
            this.cmbUnit.Name = "cmbUnit";
            this.cmbUnit.Size = new System.Drawing.Size(50, 21);
            this.cmbUnit.TabIndex = 8;
            this.toolTip1.SetToolTip(this.cmbUnit, "Unit");
            this.cmbUnit.SelectedIndexChanged += new System.EventHandler(this.rebuildString);
            // 
            // splitLayout
            // 
            this.splitLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitLayout.IsSplitterFixed = true;
            this.splitLayout.Location = new System.Drawing.Point(0, 0);
            this.splitLayout.Name = "splitLayout";
            // 
            // splitLayout.Panel1
            // 
            this.splitLayout.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.splitLayout.Panel1.Click += new System.EventHandler(this.splitLayout_Panel1_Click);
            this.splitLayout.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitLayout_Panel1_Paint);
            this.splitLayout.Panel1.MouseLeave += new System.EventHandler(this.splitLayout_Panel1_MouseLeave);
            this.splitLayout.Panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.splitLayout_Panel1_MouseMove);
            // 
            // splitLayout.Panel2
            // 
            this.splitLayout.Panel2.Controls.Add(this.rowPanel);
            this.splitLayout.Size = new System.Drawing.Size(140, 141);
            this.splitLayout.SplitterDistance = 25;
            this.splitLayout.SplitterWidth = 1;
            this.splitLayout.TabIndex = 5;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(119, 3);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(1);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(50, 25);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnTop
            // 
            this.btnTop.Image = global::GalveDex.Properties.Resources.up_arrow;
            this.btnTop.Location = new System.Drawing.Point(61, 3);
            this.btnTop.Margin = new System.Windows.Forms.Padding(1);
            this.btnTop.Name = "btnTop";
            this.btnTop.Size = new System.Drawing.Size(27, 25);
            this.btnTop.TabIndex = 10;
            this.toolTip1.SetToolTip(this.btnTop, "Add on top");
            this.btnTop.UseVisualStyleBackColor = true;
            this.btnTop.Visible = false;
            this.btnTop.Click += new System.EventHandler(this.btnTop_Click);
            // 
            // btnBot
            // 
            this.btnBot.Image = global::GalveDex.Properties.Resources.down_arrow;
            this.btnBot.Location = new System.Drawing.Point(90, 3);
            this.btnBot.Margin = new System.Windows.Forms.Padding(1);
            this.btnBot.Name = "btnBot";
            this.btnBot.Size = new System.Drawing.Size(27, 25);
            this.btnBot.TabIndex = 11;
            this.toolTip1.SetToolTip(this.btnBot, "Add to bottom");
            this.btnBot.UseVisualStyleBackColor = true;
            this.btnBot.Visible = false;
            this.btnBot.Click += new System.EventHandler(this.btnBot_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.btnAdd);
            this.flowLayoutPanel1.Controls.Add(this.btnRemove);
            this.flowLayoutPanel1.Controls.Add(this.btnTop);
            this.flowLayoutPanel1.Controls.Add(this.btnBot);
            this.flowLayoutPanel1.Controls.Add(this.btnCancel);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 141);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(140, 31);
            this.flowLayoutPanel1.TabIndex = 12;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // RangeFormatPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.cmbUnit);
            this.Controls.Add(this.splitLayout);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "RangeFormatPicker";
            this.Size = new System.Drawing.Size(140, 172);
            this.splitLayout.Panel2.ResumeLayout(false);
            this.splitLayout.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
