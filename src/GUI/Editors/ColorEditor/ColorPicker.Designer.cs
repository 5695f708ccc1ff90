using System.ComponentModel;

namespace GalveDex.GUI.Editors.ColorEditor
{
    partial class ColorPicker
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            this.bAccept = new System.Windows.Forms.Button();
            this.tR = new System.Windows.Forms.TextBox();
            this.tG = new System.Windows.Forms.TextBox();
            this.tB = new System.Windows.Forms.TextBox();
            this.tA = new System.Windows.Forms.TextBox();
            this.tHEX = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_G = new GalveDex.GUI.Editors.ColorEditor.ColorSlider();
            this.m_B = new GalveDex.GUI.Editors.ColorEditor.ColorSlider();
            this.m_R = new GalveDex.GUI.Editors.ColorEditor.ColorSlider();
            this.m_A = new GalveDex.GUI.Editors.ColorEditor.ColorSlider();
            this.m_colorSample = new GalveDex.GUI.Editors.ColorEditor.LabelRotate();
            this.m_colorTable = new GalveDex.GUI.Editors.ColorEditor.ColorTable();
            this.SuspendLayout();
            // 
            // bAccept
            // 
            this.bAccept.Image = global::GalveDex.Properties.Resources.check;
            this.bAccept.Location = new System.Drawing.Point(394, 152);
            this.bAccept.Name = "bAccept";
            this.bAccept.Size = new System.Drawing.Size(48, 25);
            this.bAccept.TabIndex = 2;
            this.bAccept.UseVisualStyleBackColor = true;
            this.bAccept.Click += new System.EventHandler(this.bAccept_Click);
            // 
            // tR
            // 
            this.tR.Location = new System.Drawing.Point(409, 32);
            this.tR.MaxLength = 3;
            this.tR.Name = "tR";
            this.tR.Size = new System.Drawing.Size(33, 20);
            this.tR.TabIndex = 10;
            this.tR.Text = "0";
            this.tR.TextChanged += new System.EventHandler(this.tR_Change);
            // 
            // tG
            // 
            this.tG.Location = new System.Drawing.Point(409, 59);
            this.tG.MaxLength = 3;
            this.tG.Name = "tG";
            this.tG.Size = new System.Drawing.Size(33, 20);
            this.tG.TabIndex = 11;
            this.tG.Text = "0";
            this.tG.TextChanged += new System.EventHandler(this.tG_Change);
            // 
            // tB
            // 
            this.tB.Location = new System.Drawing.Point(409, 86);
            this.tB.MaxLength = 3;
            this.tB.Name = "tB";
            this.tB.Size = new System.Drawing.Size(33, 20);
            this.tB.TabIndex = 12;
            this.tB.Text = "0";
            this.tB.TextChanged += new System.EventHandler(this.tB_Change);
            // 
            // tA
            // 
            this.tA.Location = new System.Drawing.Point(409, 5);
            this.tA.MaxLength = 4;
            this.tA.Name = "tA";
            this.tA.Size = new System.Drawing.Size(33, 20);
            this.tA.TabIndex = 13;
            this.tA.Text = "100%";
            this.tA.TextChanged += new System.EventHandler(this.tA_Change);
            this.tA.Leave += new System.EventHandler(this.tA_Leave);
            this.tA.Enter += new System.EventHandler(this.tA_Enter);
            // 
            // tHEX
            // 
            this.tHEX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tHEX.Location = new System.Drawing.Point(324, 154);
            this.tHEX.Name = "tHEX";
            this.tHEX.Size = new System.Drawing.Size(68, 20);
            this.tHEX.TabIndex = 14;
            this.tHEX.Text = "#FFFFFF";
            this.tHEX.TextChanged += new System.EventHandler(this.tHEX_TextChanged);
            this.tHEX.Validated += new System.EventHandler(this.tHEX_Validated);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(256, 157);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Hex Value:";
            // 
            // m_G
            // 
            this.m_G.BackColor = System.Drawing.Color.Transparent;
            this.m_G.BarPadding = new System.Windows.Forms.Padding(20, 10, 30, 20);
            this.m_G.Color1 = System.Drawing.Color.Black;
            this.m_G.Color2 = System.Drawing.Color.Green;
            this.m_G.Color3 = System.Drawing.Color.Black;
            this.m_G.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_G.ForeColor = System.Drawing.Color.Black;
            this.m_G.Location = new System.Drawing.Point(256, 56);
            this.m_G.Margin = new System.Windows.Forms.Padding(1);
            this.m_G.Name = "m_G";
            this.m_G.NumberOfColors = GalveDex.GUI.Editors.ColorEditor.ColorSlider.eNumberOfColors.Use2Colors;
            this.m_G.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_G.RotatePointAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_G.Size = new System.Drawing.Size(151, 25);
            this.m_G.TabIndex = 9;
            this.m_G.Text = "G";
            this.m_G.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_G.TextAngle = 0F;
            this.m_G.Value = 0;
            this.m_G.ValueOrientation = GalveDex.GUI.Editors.ColorEditor.ColorSlider.eValueOrientation.MinToMax;
            this.m_G.SelectedValueChanged += new System.EventHandler(this.m_G_SelectedValueChanged);
            // 
            // m_B
            // 
            this.m_B.BackColor = System.Drawing.Color.Transparent;
            this.m_B.BarPadding = new System.Windows.Forms.Padding(20, 10, 30, 20);
            this.m_B.Color1 = System.Drawing.Color.Black;
            this.m_B.Color2 = System.Drawing.Color.Blue;
            this.m_B.Color3 = System.Drawing.Color.Black;
            this.m_B.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_B.ForeColor = System.Drawing.Color.Black;
            this.m_B.Location = new System.Drawing.Point(256, 83);
            this.m_B.Margin = new System.Windows.Forms.Padding(1);
            this.m_B.Name = "m_B";
            this.m_B.NumberOfColors = GalveDex.GUI.Editors.ColorEditor.ColorSlider.eNumberOfColors.Use2Colors;
            this.m_B.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_B.RotatePointAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_B.Size = new System.Drawing.Size(151, 25);
            this.m_B.TabIndex = 8;
            this.m_B.Text = "B";
            this.m_B.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_B.TextAngle = 0F;
            this.m_B.Value = 0;
            this.m_B.ValueOrientation = GalveDex.GUI.Editors.ColorEditor.ColorSlider.eValueOrientation.MinToMax;
            this.m_B.SelectedValueChanged += new System.EventHandler(this.m_B_SelectedValueChanged);
            // 
            // m_R
            // 
            this.m_R.BackColor = System.Drawing.Color.Transparent;
            this.m_R.BarPadding = new System.Windows.Forms.Padding(20, 10, 30, 20);
            this.m_R.Color1 = System.Drawing.Color.Black;
            this.m_R.Color2 = System.Drawing.Color.Red;
            this.m_R.Color3 = System.Drawing.Color.Black;
            this.m_R.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R.ForeColor = System.Drawing.Color.Black;
            this.m_R.Location = new System.Drawing.Point(256, 29);
            this.m_R.Margin = new System.Windows.Forms.Padding(1);
            this.m_R.Name = "m_R";
            this.m_R.NumberOfColors = GalveDex.GUI.Editors.ColorEditor.ColorSlider.eNumberOfColors.Use2Colors;
            this.m_R.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_R.RotatePointAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_R.Size = new System.Drawing.Size(151, 25);
            this.m_R.TabIndex = 7;
            this.m_R.Text = "R";
            this.m_R.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_R.TextAngle = 0F;
            this.m_R.Value = 0;
            this.m_R.ValueOrientation = GalveDex.GUI.Editors.ColorEditor.ColorSlider.eValueOrientation.MinToMax;
            this.m_R.SelectedValueChanged += new System.EventHandler(this.m_R_SelectedValueChanged);
            // 
            // m_A
            // 
            this.m_A.BackColor = System.Drawing.Color.Transparent;
            this.m_A.BarPadding = new System.Windows.Forms.Padding(55, 10, 65, 20);
            this.m_A.Color1 = System.Drawing.Color.White;
            this.m_A.Color2 = System.Drawing.Color.Black;
            this.m_A.Color3 = System.Drawing.Color.Black;
            this.m_A.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_A.ForeColor = System.Drawing.Color.Black;
            this.m_A.Location = new System.Drawing.Point(256, 2);
            this.m_A.Margin = new System.Windows.Forms.Padding(1);
            this.m_A.Name = "m_A";
            this.m_A.NumberOfColors = GalveDex.GUI.Editors.ColorEditor.ColorSlider.eNumberOfColors.Use2Colors;
            this.m_A.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_A.RotatePointAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_A.Size = new System.Drawing.Size(151, 25);
            this.m_A.TabIndex = 1;
            this.m_A.Text = "Opacity";
            this.m_A.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_A.TextAngle = 0F;
            this.m_A.Value = 255;
            this.m_A.ValueOrientation = GalveDex.GUI.Editors.ColorEditor.ColorSlider.eValueOrientation.MinToMax;
            this.m_A.SelectedValueChanged += new System.EventHandler(this.m_A_SelectedValueChanged);
            // 
            // m_colorSample
            // 
            this.m_colorSample.Location = new System.Drawing.Point(256, 110);
            this.m_colorSample.Margin = new System.Windows.Forms.Padding(1);
            this.m_colorSample.Name = "m_colorSample";
            this.m_colorSample.RotatePointAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_colorSample.Size = new System.Drawing.Size(186, 38);
            this.m_colorSample.TabIndex = 1;
            this.m_colorSample.TabStop = false;
            this.m_colorSample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_colorSample.TextAngle = 0F;
            this.m_colorSample.Paint += new System.Windows.Forms.PaintEventHandler(this.m_colorSample_Paint);
            // 
            // m_colorTable
            // 
            this.m_colorTable.Colors = new System.Drawing.Color[0];
            this.m_colorTable.Cols = 16;
            this.m_colorTable.FieldSize = new System.Drawing.Size(12, 12);
            this.m_colorTable.Location = new System.Drawing.Point(2, 2);
            this.m_colorTable.Margin = new System.Windows.Forms.Padding(1);
            this.m_colorTable.Name = "m_colorTable";
            this.m_colorTable.Padding = new System.Windows.Forms.Padding(8, 8, 0, 0);
            this.m_colorTable.RotatePointAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_colorTable.SelectedItem = System.Drawing.Color.White;
            this.m_colorTable.Size = new System.Drawing.Size(252, 175);
            this.m_colorTable.TabIndex = 0;
            this.m_colorTable.Text = "m_colorTable";
            this.m_colorTable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_colorTable.TextAngle = 0F;
            this.m_colorTable.SelectedIndexChanged += new System.EventHandler(this.m_colorTable_SelectedIndexChanged);
            // 
            // ColorPicker
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tHEX);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tA);
            this.Controls.Add(this.tB);
            this.Controls.Add(this.tG);
            this.Controls.Add(this.tR);
            this.Controls.Add(this.m_G);
            this.Controls.Add(this.m_B);
            this.Controls.Add(this.m_R);
            this.Controls.Add(this.m_A);
            this.Controls.Add(this.bAccept);
            this.Controls.Add(this.m_colorSample);
            this.Controls.Add(this.m_colorTable);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "ColorPicker";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(444, 178);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private GalveDex.GUI.Editors.ColorEditor.ColorSlider m_A;
        private GalveDex.GUI.Editors.ColorEditor.ColorTable m_colorTable;
        private LabelRotate m_colorSample;
        private System.Windows.Forms.Button bAccept;
        private GalveDex.GUI.Editors.ColorEditor.ColorSlider m_R;
        private GalveDex.GUI.Editors.ColorEditor.ColorSlider m_B;
        private GalveDex.GUI.Editors.ColorEditor.ColorSlider m_G;
        private System.Windows.Forms.TextBox tR;
        private System.Windows.Forms.TextBox tG;
        private System.Windows.Forms.TextBox tB;
        private System.Windows.Forms.TextBox tA;
        private System.Windows.Forms.TextBox tHEX;
        private System.Windows.Forms.Label label1;
    }
}
