/*
 * Keeps one selected ARGB color in step across a palette grid, four channel sliders, number boxes
 * and a hex box. Each control's event handler builds a new color and assigns SelectedColor, whose
 * setter pushes the value back out to every control; the setter returns early on an equal color
 * and the handlers compare before assigning, so those round trips stop after one pass. Start
 * attaches the editor service and loads the initial color, bAccept closes the host, and End
 * detaches the service.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using GalveDex.Language;


namespace GalveDex.GUI.Editors.ColorEditor
{
    /// <summary>
    /// Color picker with a table of standard colors, ARGB sliders and a hex value box
    /// </summary>
    public partial class ColorPicker : UserControl
    {
        /// <summary>
        /// The field is assigned before any child control is touched, so handlers that fire during
        /// the update compare against the new color. Each slider's gradient is then rebuilt from
        /// the other channels, so for (R10, G20, B30) the red bar runs from (0,20,30) to
        /// (255,20,30).
        /// </summary>
        public Color SelectedColor
        {
            get { return selectedColor; }
            set
            {
                if (selectedColor == value) return;
                selectedColor = value;
                m_A.Value = value.A;
                m_R.Value = value.R;
                m_G.Value = value.G;
                m_B.Value = value.B;
                m_A.Color1 = Color.FromArgb(0, m_R.Value, m_G.Value, m_B.Value);
                m_A.Color2 = Color.FromArgb(255, m_R.Value, m_G.Value, m_B.Value);
                m_R.Color1 = Color.FromArgb(0, m_G.Value, m_B.Value);
                m_R.Color2 = Color.FromArgb(255, m_G.Value, m_B.Value);
                m_G.Color1 = Color.FromArgb(m_R.Value, 0, m_B.Value);
                m_G.Color2 = Color.FromArgb(m_R.Value, 255, m_B.Value);
                m_B.Color1 = Color.FromArgb(m_R.Value, m_G.Value, 0);
                m_B.Color2 = Color.FromArgb(m_R.Value, m_G.Value, 255);

                m_A.Invalidate();
                m_R.Invalidate();
                m_B.Invalidate();
                m_G.Invalidate();
                // Alpha is shown as a rounded percent, so 128 / 2.55 = 50.2 shows as 50. The
                // percent sign is left off while the box has focus so typing is not disturbed.
                tA.Text = ((int)Math.Round(value.A / 2.55)).ToString();
                if (!tA.Focused && !tA.Text.Contains("%")) tA.Text += "%";
                tR.Text = value.R.ToString();
                tG.Text = value.G.ToString();
                tB.Text = value.B.ToString();
                // The hex text carries only RGB; alpha lives in the opacity slider and box.
                tHEX.Text = ConvertToHex(this.SelectedColor);
                m_colorTable.SetCustomColor(value);

                m_colorTable.SelectedItem = value;
                m_colorSample.Invalidate();
            }
        }
        /// <summary>
        /// The setter compares against this starting value, so only a differing color updates the
        /// child controls.
        /// </summary>
        private Color selectedColor = Color.AntiqueWhite;

        public ColorPicker()
        {
            InitializeComponent();
            label1.Text = Lang.GetString("ColorPicker_HexValue");
            m_R.Text = Lang.GetString("ColorPicker_Red");
            m_G.Text = Lang.GetString("ColorPicker_Green");
            m_B.Text = Lang.GetString("ColorPicker_Blue");
            m_A.Text = Lang.GetString("ColorPicker_Alpha");

            //  ColorTable initialization
            // ----------------------
            //  the following list stores the colors of the table.
            System.Collections.Generic.List<Color> colorTable = new System.Collections.Generic.List<Color>();

            //  adding color for gray scale table
            float count = 12; // step of the gray scale in percent
            // Steps of 12 give nine grays at 0, 12 … 96 percent (96 percent gives 244 after
            // truncation). White is added because 108 passes 100, making ten grays plus six
            // standard colors, one row of 16.
            float i = 0;
            float color;
            while (i <= 100)
            {
                color = (255 * i) / 100;
                colorTable.Add(Color.FromArgb(255, (int)color, (int)color, (int)color));
                i = i + count;
            }
            colorTable.Add(Color.White);

            //  adding standard colors
            colorTable.Add(Color.FromArgb(255, 255, 0, 0));
            colorTable.Add(Color.FromArgb(255, 255, 255, 0));
            colorTable.Add(Color.FromArgb(255, 0, 255, 0));
            colorTable.Add(Color.FromArgb(255, 0, 255, 255));
            colorTable.Add(Color.FromArgb(255, 0, 0, 255));
            colorTable.Add(Color.FromArgb(255, 255, 0, 255));

            //  adding bright colors
            int cols = 16;
            int rows = 4;
            // n is a float, so 360 / 64 = 5.625 degrees per step, giving 64 fully saturated hues
            // (four rows of 16). The lighter loop below adds 64 more, for 144 colors in all.
            float n = rows * cols;
            float count2 = 360 / n;
            i = 0;
            while (i < 360)
            {
                colorTable.Add(new HSLColor(i, 100d / 100d, 50d / 100d).Color);
                i = i + count2;
            }

            //  adding light colors
            i = 0;
            while (i < 360)
            {
                colorTable.Add(new HSLColor(i, 100d / 100d, 70d / 100d).Color);
                i = i + count2;
            }

            //  setting colors
            m_colorTable.Colors = colorTable.ToArray();
            //  setting number of columns
            m_colorTable.Cols = cols;

        }

        /// <summary>
        /// Inside a property-grid drop-down the service closes it; hosted directly on a Form, the
        /// form is closed; otherwise nothing happens.
        /// </summary>
        private void bAccept_Click(object sender, EventArgs e)
        {
            if (edSvc != null)
                edSvc.CloseDropDown();
            else if (this.Parent is Form)
                (this.Parent as Form).Close();
        }

        private IWindowsFormsEditorService edSvc;
        /// <summary>
        /// The service is stored before the color is set, so bAccept can close the drop-down as
        /// soon as the control shows.
        /// </summary>
        public void Start(IWindowsFormsEditorService edSvc, Color value)
        {
            this.edSvc = edSvc;
            this.SelectedColor = value;
        }
        public void End()
        {
            this.edSvc = null;
        }

        /// <summary>
        /// Empty, non-numeric or out-of-range text all give -1, which callers treat as a signal to
        /// restore the box. For example, "300" with maxNum 255 gives -1.
        /// </summary>
        private int ParseInput(string text, int maxNum)
        {
            if (string.IsNullOrEmpty(text)) { return -1; }
            int val = -1;
            try { val = int.Parse(text); }
            catch { }
            if (val < 0 || val > (maxNum)) return -1;

            return val;
        }

        private void tA_Enter(object sender, EventArgs e)
        {
            tA.Text = tA.Text.Replace("%", "");
        }

        #region TextBox Events

        /// <summary>
        /// The percent sign becomes a space, which int.Parse accepts around digits. Math.Round
        /// rounds halves to even, so 50 percent gives 127.5, which becomes 128.
        /// </summary>
        private void tA_Change(object sender, EventArgs e)
        {
            int val = ParseInput(tA.Text.Replace('%',' '), 100);
            // A percent that the slider already shows leaves it alone, so an alpha between percent
            // steps, such as 128, is kept. Invalid input puts back the current opacity as a
            // percent, using integer division: 128 * 100 / 255 = 50.
            if (val >= 0) { if (val != (int)Math.Round(m_A.Value / 2.55)) m_A.Value = (int)Math.Round(val * 2.55); } else tA.Text = (m_A.Value * 100 / 255).ToString();
        }

        /// <summary>
        /// Puts the percent sign back that tA_Enter removed.
        /// </summary>
        private void tA_Leave(object sender, EventArgs e)
        {
            if (!tA.Text.Contains("%")) tA.Text += "%";
        }

        /// <summary>
        /// Text edits go to the slider rather than to SelectedColor. A cleared or invalid box is
        /// refilled at once with the slider's current value.
        /// </summary>
        private void tR_Change(object sender, EventArgs e)
        {
            int val = ParseInput(tR.Text, 255);
            if (val >= 0) m_R.Value = val; else tR.Text = m_R.Value.ToString();
        }

        private void tG_Change(object sender, EventArgs e)
        {
            int val = ParseInput(tG.Text, 255);
            if (val >= 0) m_G.Value = val; else tG.Text = m_G.Value.ToString();
        }

        private void tB_Change(object sender, EventArgs e)
        {
            int val = ParseInput(tB.Text, 255);
            if (val >= 0) m_B.Value = val; else tB.Text = m_B.Value.ToString();
        }
        #endregion

        #region Scroll Events

        /// <summary>
        /// Each slider handler rebuilds the color and keeps the other three channels. The
        /// comparison skips the setter when the slider only echoes a value the setter just gave it.
        /// </summary>
        private void m_A_SelectedValueChanged(object sender, EventArgs e)
        {
            int value = m_A.Value;
            if (value != this.selectedColor.A)
                this.SelectedColor = Color.FromArgb(value, this.selectedColor.R, this.selectedColor.G, this.selectedColor.B);
        }
        private void m_R_SelectedValueChanged(object sender, EventArgs e)
        {
            int value = m_R.Value;
            if (value != this.selectedColor.R)
                this.SelectedColor = Color.FromArgb(this.selectedColor.A, value, this.selectedColor.G, this.selectedColor.B);
        }
        private void m_G_SelectedValueChanged(object sender, EventArgs e)
        {
            int value = m_G.Value;
            if (value != this.selectedColor.G)
                this.SelectedColor = Color.FromArgb(this.selectedColor.A, this.selectedColor.R, value, this.selectedColor.B);
        }
        private void m_B_SelectedValueChanged(object sender, EventArgs e)
        {
            int value = m_B.Value;
            if (value != this.selectedColor.B)
                this.SelectedColor = Color.FromArgb(this.selectedColor.A, this.selectedColor.R, this.selectedColor.G, value);
        }

        #endregion

        /// <summary>
        /// The table's color is taken whole, its alpha included.
        /// </summary>
        private void m_colorTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            Color color = m_colorTable.SelectedItem;
            if (color != this.selectedColor)
                this.SelectedColor = color;
        }

        /// <summary>
        /// The box is shrunk by 4 pixels on each side and split in two; a 186-pixel-wide sample
        /// gives two 89-pixel halves. The left half shows the color with its alpha; the right half
        /// shows it fully opaque.
        /// </summary>
        private void m_colorSample_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = m_colorSample.ClientRectangle;
            rect.Inflate(-4, -4);
            rect.Width /= 2;
            SolidBrush brush = new SolidBrush(selectedColor);
            e.Graphics.FillRectangle(brush, rect);
            rect.X += rect.Width;
            e.Graphics.FillRectangle(Brushes.White, rect);
            brush = new SolidBrush(Color.FromArgb(255, selectedColor));
            e.Graphics.FillRectangle(brush, rect);
        }

        /// <summary>
        /// On leaving the box, incomplete text such as "#FF" makes Substring throw, and the box is
        /// reset to the current color.
        /// </summary>
        private void tHEX_Validated(object sender, EventArgs e)
        {
            try {
                this.SelectedColor = ConvertToColor(tHEX.Text);
            } catch {
                tHEX.Text = ConvertToHex(this.SelectedColor);
            }
        }

        private void tHEX_TextChanged(object sender, EventArgs e)
        {
            string newText = "#";
            // Only hex digits are kept, in upper case, behind a fresh '#'. Any '#' the user typed
            // is dropped and one is added back, so "ab12zz34" becomes "#AB1234" after truncation
            // to seven characters.
            foreach (char c in tHEX.Text) { char upperc = Char.ToUpper(c);  if ("0123456789ABCDEF".Contains(upperc.ToString())) newText+= upperc; }
            // Setting Text moves the caret, so its position is saved here and restored after.
            int SelectionStart = tHEX.SelectionStart;
            tHEX.Text= newText.Length>7?newText.Substring(0,7):newText;
            tHEX.SelectionStart = SelectionStart;

            // While typing, only a complete six-digit value is applied.
            if (tHEX.Text.Length == 7)
            {
                try
                {
                    this.SelectedColor = ConvertToColor(tHEX.Text);
                }
                catch
                {
                    tHEX.Text = ConvertToHex(this.SelectedColor);
                }
            }
        }


        /// <summary>
        /// "X2" gives two upper-case hex digits per channel, so (10, 255, 0) becomes "#0AFF00".
        /// </summary>
        public string ConvertToHex(Color c)
        {
            return "#" +
            c.R.ToString("X2") +
            c.G.ToString("X2") +
            c.B.ToString("X2");
        }

        /// <summary>
        /// Index 0 is skipped whatever it holds, and pairs are read at 1, 3 and 5. Short text
        /// throws in Substring and non-hex text throws in Parse, so callers wrap this in try. Alpha
        /// comes from the slider, so hex edits keep the current opacity.
        /// </summary>
        public Color ConvertToColor(string c)
        {
            int r = int.Parse(c.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
            int g = int.Parse(c.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
            int b = int.Parse(c.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);
            return Color.FromArgb(m_A.Value, r, g, b);
        }

    }
}
