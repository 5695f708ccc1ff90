/*
 * Hosts a drop-down picker that edits a Core.Enums.TextAlign flag value through two groups of
 * radio buttons, one horizontal and one vertical. Start takes the editor service and the current
 * value, checks the matching buttons and enables each group from AllowHorizontal and
 * AllowVertical, so those flags must be set before Start. Every CheckedChanged event rebuilds
 * TextAlignment from the buttons. The accept button closes the drop-down through the stored
 * service, and End drops that reference.
 */
namespace GalveDex.GUI.Editors.TextAlignEditor
{
    public partial class TextAlignPicker : System.Windows.Forms.UserControl
    {
    /// <summary>
    /// Set by Start, used by bAccept_Click to close the drop-down, and cleared by End.
    /// </summary>
    private System.Windows.Forms.Design.IWindowsFormsEditorService edSvc;

    private System.Windows.Forms.GroupBox groupHori;
    private System.Windows.Forms.RadioButton rLeft;

    private System.Windows.Forms.RadioButton rRight;
    private System.Windows.Forms.RadioButton rHCenter;

    private System.Windows.Forms.GroupBox groupVert;
    private System.Windows.Forms.RadioButton rBottom;

    private System.Windows.Forms.RadioButton rVCenter;
    private System.Windows.Forms.RadioButton rTop;

    private System.Windows.Forms.Button bAccept;

    /// <summary>
    /// Seeded by Start and rewritten by TextAlign_Changed whenever a radio button changes.
    /// </summary>
    private Core.Enums.TextAlign textAlignment;
    public Core.Enums.TextAlign TextAlignment { get => textAlignment; set => textAlignment = value; }

    /// <summary>
    /// Read only in Start, to enable groupHori.
    /// </summary>
    private bool allowHorizontal;
    public bool AllowHorizontal { get => allowHorizontal; set => allowHorizontal = value; }

    private bool allowVertical;
    public bool AllowVertical { get => allowVertical; set => allowVertical = value; }

    public TextAlignPicker()
    {
      InitializeComponent();

      // Localized strings replace the default captions set in InitializeComponent.
      groupHori.Text = Language.Lang.GetString("TextAlignPicker_HorizontalAlignment");
      rRight.Text = Language.Lang.GetString("TextAlignPicker_Right");
      rHCenter.Text = Language.Lang.GetString("TextAlignPicker_HorizontalCenter");
      rLeft.Text = Language.Lang.GetString("TextAlignPicker_Left");

      groupVert.Text = Language.Lang.GetString("TextAlignPicker_VerticalAlignment");
      rBottom.Text = Language.Lang.GetString("TextAlignPicker_Bottom");
      rVCenter.Text = Language.Lang.GetString("TextAlignPicker_VerticalCenter");
      rTop.Text = Language.Lang.GetString("TextAlignPicker_Top");
    }
    public void Start(System.Windows.Forms.Design.IWindowsFormsEditorService edSvc, Core.Enums.TextAlign alignment)
    {
      this.edSvc = edSvc;
      TextAlignment = alignment;

      // Right and center each test their own bit, and left is checked only when neither bit is
      // present. For example, a value holding only TA_BOTTOM checks left and bottom. Each Checked
      // assignment that changes state raises CheckedChanged, so TextAlign_Changed can run during
      // this method.
      rRight.Checked = (alignment & Core.Enums.TextAlign.TA_RIGHT) != 0;
      rHCenter.Checked = (alignment & Core.Enums.TextAlign.TA_CENTER) != 0;
      rLeft.Checked = !rRight.Checked && !rHCenter.Checked;
      groupHori.Enabled = AllowHorizontal;
      rBottom.Checked = (alignment & Core.Enums.TextAlign.TA_BOTTOM) != 0;
      rVCenter.Checked = (alignment & Core.Enums.TextAlign.TA_BASELINE) != 0;
      rTop.Checked = !rBottom.Checked && !rVCenter.Checked;
      groupVert.Enabled = AllowVertical;
    }
    public void End() => edSvc = null;
    /// <summary>
    /// The chosen value stays in TextAlignment for the caller to read after the drop-down closes.
    /// </summary>
    private void bAccept_Click(object sender, System.EventArgs e)
    {
      edSvc.CloseDropDown();
    }

    private void TextAlign_Changed(object sender, System.EventArgs e)
    {
      // Left and top add no bits, so choosing Right and Bottom yields TA_LEFT | TA_RIGHT |
      // TA_BOTTOM.
      Core.Enums.TextAlign alignment = Core.Enums.TextAlign.TA_LEFT;
      if (rLeft.Checked) alignment = Core.Enums.TextAlign.TA_LEFT;
      else
      if (rRight.Checked) alignment |= Core.Enums.TextAlign.TA_RIGHT;
      else if (rHCenter.Checked) alignment |= Core.Enums.TextAlign.TA_CENTER;

      if (!rTop.Checked)
      {
        if (rBottom.Checked) alignment |= Core.Enums.TextAlign.TA_BOTTOM;
        else if (rVCenter.Checked) alignment |= Core.Enums.TextAlign.TA_BASELINE;
      }

      TextAlignment = alignment;
    }
  }

#region Designer
partial class TextAlignPicker
    {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Child components are released only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupHori = new System.Windows.Forms.GroupBox();
            this.rRight = new System.Windows.Forms.RadioButton();
            this.rHCenter = new System.Windows.Forms.RadioButton();
            this.rLeft = new System.Windows.Forms.RadioButton();
            this.groupVert = new System.Windows.Forms.GroupBox();
            this.rBottom = new System.Windows.Forms.RadioButton();
            this.rVCenter = new System.Windows.Forms.RadioButton();
            this.rTop = new System.Windows.Forms.RadioButton();
            this.bAccept = new System.Windows.Forms.Button();
            this.groupHori.SuspendLayout();
            this.groupVert.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupHori
            // 
            this.groupHori.Controls.Add(this.rRight);
            this.groupHori.Controls.Add(this.rHCenter);
            this.groupHori.Controls.Add(this.rLeft);
            this.groupHori.Location = new System.Drawing.Point(3, 0);
            this.groupHori.Name = "groupHori";
            this.groupHori.Size = new System.Drawing.Size(117, 79);
            this.groupHori.TabIndex = 0;
            this.groupHori.TabStop = false;
            this.groupHori.Text = "Horizontal Alignment";
            // 
            // rRight
            // 
            this.rRight.AutoSize = true;
            this.rRight.Location = new System.Drawing.Point(7, 55);
            this.rRight.Margin = new System.Windows.Forms.Padding(1);
            this.rRight.Name = "rRight";
            this.rRight.Size = new System.Drawing.Size(50, 17);
            this.rRight.TabIndex = 2;
            this.rRight.TabStop = true;
            this.rRight.Text = "Right";
            this.rRight.UseVisualStyleBackColor = true;
            this.rRight.CheckedChanged += new System.EventHandler(this.TextAlign_Changed);
            // 
            // rHCenter
            // 
            this.rHCenter.AutoSize = true;
            this.rHCenter.Location = new System.Drawing.Point(7, 36);
            this.rHCenter.Margin = new System.Windows.Forms.Padding(1);
            this.rHCenter.Name = "rHCenter";
            this.rHCenter.Size = new System.Drawing.Size(106, 17);
            this.rHCenter.TabIndex = 1;
            this.rHCenter.TabStop = true;
            this.rHCenter.Text = "Horizontal Center";
            this.rHCenter.UseVisualStyleBackColor = true;
            this.rHCenter.CheckedChanged += new System.EventHandler(this.TextAlign_Changed);
            // 
            // rLeft
            // 
            this.rLeft.AutoSize = true;
            this.rLeft.Location = new System.Drawing.Point(7, 17);
            this.rLeft.Margin = new System.Windows.Forms.Padding(1);
            this.rLeft.Name = "rLeft";
            this.rLeft.Size = new System.Drawing.Size(43, 17);
            this.rLeft.TabIndex = 0;
            this.rLeft.TabStop = true;
            this.rLeft.Text = "Left";
            this.rLeft.UseVisualStyleBackColor = true;
            this.rLeft.CheckedChanged += new System.EventHandler(this.TextAlign_Changed);
            // 
            // groupVert
            // 
            this.groupVert.Controls.Add(this.rBottom);
            this.groupVert.Controls.Add(this.rVCenter);
            this.groupVert.Controls.Add(this.rTop);
            this.groupVert.Location = new System.Drawing.Point(124, 0);
            this.groupVert.Name = "groupVert";
            this.groupVert.Size = new System.Drawing.Size(117, 79);
            this.groupVert.TabIndex = 3;
            this.groupVert.TabStop = false;
            this.groupVert.Text = "Vertical Alignment";
            // 
            // rBottom
            // 
            this.rBottom.AutoSize = true;
            this.rBottom.Location = new System.Drawing.Point(7, 55);
            this.rBottom.Margin = new System.Windows.Forms.Padding(1);
            this.rBottom.Name = "rBottom";
            this.rBottom.Size = new System.Drawing.Size(58, 17);
            this.rBottom.TabIndex = 2;
            this.rBottom.TabStop = true;
            this.rBottom.Text = "Bottom";
            this.rBottom.UseVisualStyleBackColor = true;
            this.rBottom.CheckedChanged += new System.EventHandler(this.TextAlign_Changed);
            // 
            // rVCenter
            // 
            this.rVCenter.AutoSize = true;
            this.rVCenter.Location = new System.Drawing.Point(7, 36);
            this.rVCenter.Margin = new System.Windows.Forms.Padding(1);
            this.rVCenter.Name = "rVCenter";
            this.rVCenter.Size = new System.Drawing.Size(94, 17);
            this.rVCenter.TabIndex = 1;
            this.rVCenter.TabStop = true;
            this.rVCenter.Text = "Vertical Center";
            this.rVCenter.UseVisualStyleBackColor = true;
            this.rVCenter.CheckedChanged += new System.EventHandler(this.TextAlign_Changed);
            // 
            // rTop
            // 
            this.rTop.AutoSize = true;
            this.rTop.Location = new System.Drawing.Point(7, 17);
            this.rTop.Margin = new System.Windows.Forms.Padding(1);
            this.rTop.Name = "rTop";
            this.rTop.Size = new System.Drawing.Size(44, 17);
            this.rTop.TabIndex = 0;
            this.rTop.TabStop = true;
            this.rTop.Text = "Top";
            this.rTop.UseVisualStyleBackColor = true;
            this.rTop.CheckedChanged += new System.EventHandler(this.TextAlign_Changed);
            // 
            // bAccept
            // 
            this.bAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAccept.Image = global::GalveDex.Properties.Resources.check;
            this.bAccept.Location = new System.Drawing.Point(243, 54);
            this.bAccept.Name = "bAccept";
            this.bAccept.Size = new System.Drawing.Size(48, 25);
            this.bAccept.TabIndex = 7;
            this.bAccept.UseVisualStyleBackColor = true;
            this.bAccept.Click += new System.EventHandler(this.bAccept_Click);
            // 
            // TextAlignPicker
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.bAccept);
            this.Controls.Add(this.groupVert);
            this.Controls.Add(this.groupHori);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "TextAlignPicker";
            this.Size = new System.Drawing.Size(294, 81);
            this.groupHori.ResumeLayout(false);
            this.groupHori.PerformLayout();
            this.groupVert.ResumeLayout(false);
            this.groupVert.PerformLayout();
            this.ResumeLayout(false);
        }
		
    }
#endregion
}
