/*
 * A modal dialog where the user picks a device model from a grid of picture buttons. The
 * constructor builds the buttons, reveals the optional ones that LxMain flags enable, and sizes
 * the form to the wrapped grid. Each click handler stores the matching LXDeviceType in
 * SelectedDevice and sets DialogResult to OK, which closes a dialog shown modally. The caller then
 * reads SelectedDevice.
 */
namespace GalveDex
{
  using GalveDex.Core.Enums;
  using GalveDex.Properties;
  using System.Drawing;
  using System.Windows.Forms;

  public class DeviceSelector : Form
  {

    private Button bLX8000;
    private Button bLX9000P;
    private Button bLX9000L;
    private Button bLX8080;
    private Button bEC7;
    private Button bEC10;
    private Button bLX9050L;
    private Button bLX9050P;
    private Button bLX9070P;
    private Button bLX9070L;
    private Button bLX9080L;
    private Button bLX9080P;
    private FlowLayoutPanel flowLayoutPanel1;

    /// <summary>
    /// Keeps the enum's default value until a button is clicked, so read it only after an OK
    /// result.
    /// </summary>
    public LXDeviceType SelectedDevice { get; set; }
    public bool Landscape { get; set; }

    #region Designer generated code

    private System.ComponentModel.IContainer components = null;

    #endregion

    public DeviceSelector()
    {
      this.InitializeComponent();
      // The LX9080, eCopilot 7 and eCopilot 10 buttons start hidden. This must follow
      // InitializeComponent, because the button fields are null before it runs.
      if (LxMain.ShowLX9080) this.bLX9080P.Visible = this.bLX9080L.Visible = true;
      if (LxMain.ShowEC7) this.bEC7.Visible = true;
      if (LxMain.ShowEC10) this.bEC10.Visible = true;
      // Mono sizes the auto-sized form from the panel's unconstrained width (one row of buttons),
      // so the form takes the panel's wrapped size at its maximum width instead.
      this.AutoSize = false;
      // Each button takes a 207-pixel slot (205 wide plus a 1-pixel margin on each side), and the
      // panel adds 3 pixels of padding. Four slots (828) fit within the 1000-pixel limit but five
      // (1035) do not, so the buttons wrap in rows of four.
      this.ClientSize = this.flowLayoutPanel1.GetPreferredSize(new Size(this.flowLayoutPanel1.MaximumSize.Width, 0));
    }

    /// <summary>
    /// Every handler below follows this pattern. Setting DialogResult on a modal form closes it.
    /// </summary>
    private void bLX8000_Click(object sender, System.EventArgs e)
    {
      this.SelectedDevice = LXDeviceType.LX8000;
      this.DialogResult = DialogResult.OK;
    }

    private void bLX8080_Click(object sender, System.EventArgs e)
    {
      this.SelectedDevice = LXDeviceType.LX8080;
      this.DialogResult = DialogResult.OK;
    }

    private void bLX9000P_Click(object sender, System.EventArgs e)
    {
      this.SelectedDevice = LXDeviceType.LX9000Portrait;
      this.DialogResult = DialogResult.OK;
    }

    private void bLX9000L_Click(object sender, System.EventArgs e)
    {
      this.SelectedDevice = LXDeviceType.LX9000Landscape;
      this.DialogResult = DialogResult.OK;
    }

    private void bEC7_Click(object sender, System.EventArgs e)
    {
      this.SelectedDevice = LXDeviceType.eCopilot7;
      this.DialogResult = DialogResult.OK;
    }

    private void bEC10_Click(object sender, System.EventArgs e)
    {
      this.SelectedDevice = LXDeviceType.eCopilot10;
      this.DialogResult = DialogResult.OK;
    }

    private void bLX9070P_Click(object sender, System.EventArgs e)
    {
      this.SelectedDevice = LXDeviceType.LX9070Portrait;
      this.DialogResult = DialogResult.OK;
    }

    private void bLX9070L_Click(object sender, System.EventArgs e)
    {
      this.SelectedDevice = LXDeviceType.LX9070Landscape;
      this.DialogResult = DialogResult.OK;
    }

    private void bLX9050P_Click(object sender, System.EventArgs e)
    {
      this.SelectedDevice = LXDeviceType.LX9050Portrait;
      this.DialogResult = DialogResult.OK;
    }

    private void bLX9050L_Click(object sender, System.EventArgs e)
    {
      this.SelectedDevice = LXDeviceType.LX9050Landscape;
      this.DialogResult = DialogResult.OK;
    }

    private void bLX9080P_Click(object sender, System.EventArgs e)
    {
      this.SelectedDevice = LXDeviceType.LX9080Portrait;
      this.DialogResult = DialogResult.OK;
    }

    private void bLX9080L_Click(object sender, System.EventArgs e)
    {
      this.SelectedDevice = LXDeviceType.LX9080Landscape;
      this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // components stays null unless something assigns it, hence the check.
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The buttons flow in the order they are added to the panel. Their Location values are
    /// replaced by the panel's layout.
    /// </summary>
    private void InitializeComponent()
    {
      this.bLX8000 = new System.Windows.Forms.Button();
      this.bLX9000P = new System.Windows.Forms.Button();
      this.bLX9000L = new System.Windows.Forms.Button();
      this.bLX8080 = new System.Windows.Forms.Button();
      this.bEC7 = new System.Windows.Forms.Button();
      this.bEC10 = new System.Windows.Forms.Button();
      this.bLX9050L = new System.Windows.Forms.Button();
      this.bLX9050P = new System.Windows.Forms.Button();
      this.bLX9070P = new System.Windows.Forms.Button();
      this.bLX9070L = new System.Windows.Forms.Button();
      this.bLX9080L = new System.Windows.Forms.Button();
      this.bLX9080P = new System.Windows.Forms.Button();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.flowLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // bLX8000
      // 
      this.bLX8000.Image = global::GalveDex.Properties.Resources.lx8000_full;
      this.bLX8000.Location = new System.Drawing.Point(4, 4);
      this.bLX8000.Margin = new System.Windows.Forms.Padding(1);
      this.bLX8000.Name = "bLX8000";
      this.bLX8000.Size = new System.Drawing.Size(205, 195);
      this.bLX8000.TabIndex = 1;
      this.bLX8000.Text = "LX8000";
      this.bLX8000.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
      this.bLX8000.UseVisualStyleBackColor = true;
      this.bLX8000.Click += new System.EventHandler(this.bLX8000_Click);
      // 
      // bLX9000P
      // 
      this.bLX9000P.Image = global::GalveDex.Properties.Resources.LX9000P_full;
      this.bLX9000P.Location = new System.Drawing.Point(418, 4);
      this.bLX9000P.Margin = new System.Windows.Forms.Padding(1);
      this.bLX9000P.Name = "bLX9000P";
      this.bLX9000P.Size = new System.Drawing.Size(205, 195);
      this.bLX9000P.TabIndex = 3;
      this.bLX9000P.Text = "LX9000 Portrait";
      this.bLX9000P.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
      this.bLX9000P.UseVisualStyleBackColor = true;
      this.bLX9000P.Click += new System.EventHandler(this.bLX9000P_Click);
      // 
      // bLX9000L
      // 
      this.bLX9000L.Image = global::GalveDex.Properties.Resources.LX9000L_full;
      this.bLX9000L.Location = new System.Drawing.Point(625, 4);
      this.bLX9000L.Margin = new System.Windows.Forms.Padding(1);
      this.bLX9000L.Name = "bLX9000L";
      this.bLX9000L.Size = new System.Drawing.Size(205, 195);
      this.bLX9000L.TabIndex = 4;
      this.bLX9000L.Text = "LX9000 Landscape";
      this.bLX9000L.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
      this.bLX9000L.UseVisualStyleBackColor = true;
      this.bLX9000L.Click += new System.EventHandler(this.bLX9000L_Click);
      // 
      // bLX8080
      // 
      this.bLX8080.Image = global::GalveDex.Properties.Resources.lx8080_full;
      this.bLX8080.Location = new System.Drawing.Point(211, 4);
      this.bLX8080.Margin = new System.Windows.Forms.Padding(1);
      this.bLX8080.Name = "bLX8080";
      this.bLX8080.Size = new System.Drawing.Size(205, 195);
      this.bLX8080.TabIndex = 2;
      this.bLX8080.Text = "LX8080";
      this.bLX8080.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
      this.bLX8080.UseVisualStyleBackColor = true;
      this.bLX8080.Click += new System.EventHandler(this.bLX8080_Click);
      // 
      // bEC7
      // 
      this.bEC7.Image = global::GalveDex.Properties.Resources.LXEC7_full;
      this.bEC7.Location = new System.Drawing.Point(418, 398);
      this.bEC7.Margin = new System.Windows.Forms.Padding(1);
      this.bEC7.Name = "bEC7";
      this.bEC7.Size = new System.Drawing.Size(205, 195);
      this.bEC7.TabIndex = 11;
      this.bEC7.Text = "eCopilot 7";
      this.bEC7.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
      this.bEC7.UseVisualStyleBackColor = true;
      this.bEC7.Visible = false;
      this.bEC7.Click += new System.EventHandler(this.bEC7_Click);
      // 
      // bEC10
      // 
      this.bEC10.Image = global::GalveDex.Properties.Resources.LXEC10_full;
      this.bEC10.Location = new System.Drawing.Point(625, 398);
      this.bEC10.Margin = new System.Windows.Forms.Padding(1);
      this.bEC10.Name = "bEC10";
      this.bEC10.Size = new System.Drawing.Size(205, 195);
      this.bEC10.TabIndex = 12;
      this.bEC10.Text = "eCopilot 10";
      this.bEC10.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
      this.bEC10.UseVisualStyleBackColor = true;
      this.bEC10.Visible = false;
      this.bEC10.Click += new System.EventHandler(this.bEC10_Click);
      // 
      // bLX9050L
      // 
      this.bLX9050L.Image = global::GalveDex.Properties.Resources.LX9050L_full;
      this.bLX9050L.Location = new System.Drawing.Point(625, 201);
      this.bLX9050L.Margin = new System.Windows.Forms.Padding(1);
      this.bLX9050L.Name = "bLX9050L";
      this.bLX9050L.Size = new System.Drawing.Size(205, 195);
      this.bLX9050L.TabIndex = 8;
      this.bLX9050L.Text = "LX9050 Landscape";
      this.bLX9050L.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
      this.bLX9050L.UseVisualStyleBackColor = true;
      this.bLX9050L.Click += new System.EventHandler(this.bLX9050L_Click);
      // 
      // bLX9050P
      // 
      this.bLX9050P.Image = global::GalveDex.Properties.Resources.LX9050P_full;
      this.bLX9050P.Location = new System.Drawing.Point(418, 201);
      this.bLX9050P.Margin = new System.Windows.Forms.Padding(1);
      this.bLX9050P.Name = "bLX9050P";
      this.bLX9050P.Size = new System.Drawing.Size(205, 195);
      this.bLX9050P.TabIndex = 7;
      this.bLX9050P.Text = "LX9050 Portrait";
      this.bLX9050P.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
      this.bLX9050P.UseVisualStyleBackColor = true;
      this.bLX9050P.Click += new System.EventHandler(this.bLX9050P_Click);
      // 
      // bLX9070P
      // 
      this.bLX9070P.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.bLX9070P.Image = global::GalveDex.Properties.Resources.LX9070P_full;
      this.bLX9070P.Location = new System.Drawing.Point(4, 201);
      this.bLX9070P.Margin = new System.Windows.Forms.Padding(1);
      this.bLX9070P.Name = "bLX9070P";
      this.bLX9070P.Size = new System.Drawing.Size(205, 195);
      this.bLX9070P.TabIndex = 5;
      this.bLX9070P.Text = "LX9070 Portrait";
      this.bLX9070P.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
      this.bLX9070P.UseVisualStyleBackColor = true;
      this.bLX9070P.Click += new System.EventHandler(this.bLX9070P_Click);
      // 
      // bLX9070L
      // 
      this.bLX9070L.Image = global::GalveDex.Properties.Resources.LX9070L_full;
      this.bLX9070L.Location = new System.Drawing.Point(211, 201);
      this.bLX9070L.Margin = new System.Windows.Forms.Padding(1);
      this.bLX9070L.Name = "bLX9070L";
      this.bLX9070L.Size = new System.Drawing.Size(205, 195);
      this.bLX9070L.TabIndex = 6;
      this.bLX9070L.Text = "LX9070 Landscape";
      this.bLX9070L.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
      this.bLX9070L.UseVisualStyleBackColor = true;
      this.bLX9070L.Click += new System.EventHandler(this.bLX9070L_Click);
      // 
      // bLX9080L
      // 
      this.bLX9080L.Image = global::GalveDex.Properties.Resources.LX9070L_full;
      this.bLX9080L.Location = new System.Drawing.Point(211, 398);
      this.bLX9080L.Margin = new System.Windows.Forms.Padding(1);
      this.bLX9080L.Name = "bLX9080L";
      this.bLX9080L.Size = new System.Drawing.Size(205, 195);
      this.bLX9080L.TabIndex = 10;
      this.bLX9080L.Text = "LX9080 Landscape";
      this.bLX9080L.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
      this.bLX9080L.UseVisualStyleBackColor = true;
      this.bLX9080L.Visible = false;
      this.bLX9080L.Click += new System.EventHandler(this.bLX9080L_Click);
      // 
      // bLX9080P
      // 
      this.bLX9080P.Image = global::GalveDex.Properties.Resources.LX9070P_full;
      this.bLX9080P.Location = new System.Drawing.Point(4, 398);
      this.bLX9080P.Margin = new System.Windows.Forms.Padding(1);
      this.bLX9080P.Name = "bLX9080P";
      this.bLX9080P.Size = new System.Drawing.Size(205, 195);
      this.bLX9080P.TabIndex = 9;
      this.bLX9080P.Text = "LX9080 Portrait";
      this.bLX9080P.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
      this.bLX9080P.UseVisualStyleBackColor = true;
      this.bLX9080P.Visible = false;
      this.bLX9080P.Click += new System.EventHandler(this.bLX9080P_Click);
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.AutoSize = true;
      this.flowLayoutPanel1.Controls.Add(this.bLX8000);
      this.flowLayoutPanel1.Controls.Add(this.bLX8080);
      this.flowLayoutPanel1.Controls.Add(this.bLX9000P);
      this.flowLayoutPanel1.Controls.Add(this.bLX9000L);
      this.flowLayoutPanel1.Controls.Add(this.bLX9070P);
      this.flowLayoutPanel1.Controls.Add(this.bLX9070L);
      this.flowLayoutPanel1.Controls.Add(this.bLX9050P);
      this.flowLayoutPanel1.Controls.Add(this.bLX9050L);
      this.flowLayoutPanel1.Controls.Add(this.bLX9080P);
      this.flowLayoutPanel1.Controls.Add(this.bLX9080L);
      this.flowLayoutPanel1.Controls.Add(this.bEC7);
      this.flowLayoutPanel1.Controls.Add(this.bEC10);
      this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.flowLayoutPanel1.MaximumSize = new System.Drawing.Size(1000, 0);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
      this.flowLayoutPanel1.Size = new System.Drawing.Size(894, 672);
      this.flowLayoutPanel1.TabIndex = 13;
      // 
      // DeviceSelector
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.ClientSize = new System.Drawing.Size(894, 672);
      this.Controls.Add(this.flowLayoutPanel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DeviceSelector";
      this.Text = "Select your device";
      this.TopMost = true;
      this.flowLayoutPanel1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
