namespace GalveDex.GUI.Editors.FontFlagsEditor
{
	partial class FontFlagsPicker
	{
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.bAccept = new System.Windows.Forms.Button();
			this.groupEffect = new System.Windows.Forms.GroupBox();
			this.rOutlined2 = new System.Windows.Forms.RadioButton();
			this.rOutlined1 = new System.Windows.Forms.RadioButton();
			this.rSmooth = new System.Windows.Forms.RadioButton();
			this.groupStyle = new System.Windows.Forms.GroupBox();
			this.cUnderlined = new System.Windows.Forms.CheckBox();
			this.cBold = new System.Windows.Forms.CheckBox();
			this.cItalic = new System.Windows.Forms.CheckBox();
			this.flagToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.groupEffect.SuspendLayout();
			this.groupStyle.SuspendLayout();
			this.SuspendLayout();
			// 
			// bAccept
			// 
			this.bAccept.Image = global::GalveDex.Properties.Resources.check;
			this.bAccept.Location = new System.Drawing.Point(156, 50);
			this.bAccept.Name = "bAccept";
			this.bAccept.Size = new System.Drawing.Size(48, 25);
			this.bAccept.TabIndex = 2;
			this.bAccept.UseVisualStyleBackColor = true;
			this.bAccept.Click += new System.EventHandler(this.bAccept_Click);
			// 
			// groupEffect
			// 
			this.groupEffect.Controls.Add(this.rOutlined2);
			this.groupEffect.Controls.Add(this.rOutlined1);
			this.groupEffect.Controls.Add(this.rSmooth);
			this.groupEffect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.groupEffect.Location = new System.Drawing.Point(3, 3);
			this.groupEffect.Name = "groupEffect";
			this.groupEffect.Size = new System.Drawing.Size(104, 72);
			this.groupEffect.TabIndex = 3;
			this.groupEffect.TabStop = false;
			this.groupEffect.Text = "Effect";
			// 
			// rOutlined2
			// 
			this.rOutlined2.AutoSize = true;
			this.rOutlined2.Location = new System.Drawing.Point(5, 52);
			this.rOutlined2.Margin = new System.Windows.Forms.Padding(1);
			this.rOutlined2.Name = "rOutlined2";
			this.rOutlined2.Size = new System.Drawing.Size(90, 17);
			this.rOutlined2.TabIndex = 2;
			this.rOutlined2.TabStop = true;
			this.rOutlined2.Text = "Outlined (2px)";
			this.rOutlined2.UseVisualStyleBackColor = true;
			this.rOutlined2.CheckedChanged += new System.EventHandler(this.FontFlags_Changed);
			// 
			// rOutlined1
			// 
			this.rOutlined1.AutoSize = true;
			this.rOutlined1.Location = new System.Drawing.Point(5, 33);
			this.rOutlined1.Margin = new System.Windows.Forms.Padding(1);
			this.rOutlined1.Name = "rOutlined1";
			this.rOutlined1.Size = new System.Drawing.Size(90, 17);
			this.rOutlined1.TabIndex = 1;
			this.rOutlined1.TabStop = true;
			this.rOutlined1.Text = "Outlined (1px)";
			this.rOutlined1.UseVisualStyleBackColor = true;
			this.rOutlined1.CheckedChanged += new System.EventHandler(this.FontFlags_Changed);
			// 
			// rSmooth
			// 
			this.rSmooth.AutoSize = true;
			this.rSmooth.Location = new System.Drawing.Point(5, 14);
			this.rSmooth.Margin = new System.Windows.Forms.Padding(1);
			this.rSmooth.Name = "rSmooth";
			this.rSmooth.Size = new System.Drawing.Size(61, 17);
			this.rSmooth.TabIndex = 0;
			this.rSmooth.TabStop = true;
			this.rSmooth.Text = "Smooth";
			this.rSmooth.UseVisualStyleBackColor = true;
			this.rSmooth.CheckedChanged += new System.EventHandler(this.FontFlags_Changed);
			// 
			// groupStyle
			// 
			this.groupStyle.Controls.Add(this.cUnderlined);
			this.groupStyle.Controls.Add(this.cBold);
			this.groupStyle.Controls.Add(this.cItalic);
			this.groupStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.groupStyle.Location = new System.Drawing.Point(112, 3);
			this.groupStyle.Name = "groupStyle";
			this.groupStyle.Size = new System.Drawing.Size(92, 44);
			this.groupStyle.TabIndex = 4;
			this.groupStyle.TabStop = false;
			this.groupStyle.Text = "Style";
			// 
			// cUnderlined
			// 
			this.cUnderlined.Appearance = System.Windows.Forms.Appearance.Button;
			this.cUnderlined.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.cUnderlined.Location = new System.Drawing.Point(59, 14);
			this.cUnderlined.Name = "cUnderlined";
			this.cUnderlined.Size = new System.Drawing.Size(28, 25);
			this.cUnderlined.TabIndex = 7;
			this.cUnderlined.Text = "U";
			this.cUnderlined.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cUnderlined.UseVisualStyleBackColor = true;
			this.cUnderlined.CheckedChanged += new System.EventHandler(this.FontFlags_Changed);
			// 
			// cBold
			// 
			this.cBold.Appearance = System.Windows.Forms.Appearance.Button;
			this.cBold.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.cBold.Location = new System.Drawing.Point(32, 14);
			this.cBold.Name = "cBold";
			this.cBold.Size = new System.Drawing.Size(28, 25);
			this.cBold.TabIndex = 6;
			this.cBold.Text = "B";
			this.cBold.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cBold.UseVisualStyleBackColor = true;
			this.cBold.CheckedChanged += new System.EventHandler(this.FontFlags_Changed);
			// 
			// cItalic
			// 
			this.cItalic.Appearance = System.Windows.Forms.Appearance.Button;
			this.cItalic.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.cItalic.Location = new System.Drawing.Point(5, 14);
			this.cItalic.Name = "cItalic";
			this.cItalic.Size = new System.Drawing.Size(28, 25);
			this.cItalic.TabIndex = 5;
			this.cItalic.Text = "I";
			this.cItalic.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cItalic.UseVisualStyleBackColor = true;
			this.cItalic.CheckedChanged += new System.EventHandler(this.FontFlags_Changed);
			// 
			// FontFlagsPicker
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.groupStyle);
			this.Controls.Add(this.groupEffect);
			this.Controls.Add(this.bAccept);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "FontFlagsPicker";
			this.Size = new System.Drawing.Size(207, 78);
			this.groupEffect.ResumeLayout(false);
			this.groupEffect.PerformLayout();
			this.groupStyle.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button bAccept;
		private System.Windows.Forms.GroupBox groupEffect;
		private System.Windows.Forms.RadioButton rOutlined2;
		private System.Windows.Forms.RadioButton rOutlined1;
		private System.Windows.Forms.RadioButton rSmooth;
		private System.Windows.Forms.GroupBox groupStyle;
		private System.Windows.Forms.CheckBox cUnderlined;
		private System.Windows.Forms.CheckBox cBold;
		private System.Windows.Forms.CheckBox cItalic;
		private System.Windows.Forms.ToolTip flagToolTip;
	}
}
