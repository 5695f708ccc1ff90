/*
 * Edits a list of adjacent value ranges, each with a color and flags, and keeps it in step with a
 * text format held in m_ranges. Init parses the format, and BuildUI turns it into a column of
 * alternating number boxes and color pickers in rowPanel. Every edit in those controls runs
 * rebuildString, which joins them back into the format text without recreating the rows. The left
 * panel paints the ranges as a vertical bar, with MinRange at the top and MaxRange at the bottom.
 * In Insert or Remove mode, mouse moves repaint that bar and the paint handler computes
 * actionValue from the mouse position; a click on the bar then uses that value to split or delete
 * the range under it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;

namespace GalveDex.GUI.Editors.RangeFormatEditor
{
    /// <summary>
    /// Control for picking colored value ranges
    /// </summary>
    public partial class RangeFormatPicker : UserControl
    {
        /// <summary>
        /// Marker for "no value". It is the default for the optional limits in Init and the state
        /// of actionValue when no click target has been computed. It is always compared by exact
        /// equality.
        /// </summary>
        const float NoValue = -16384f;

        /// <summary>
        /// Parsed model of the current format. The rows in rowPanel and the painted bar are both
        /// derived from it, and rebuildString writes edits back into it.
        /// </summary>
        RangesFormat m_ranges = new RangesFormat();
        /// <summary>
        /// When false, SetFormat disables Remove once only one range is left, and Init loads a
        /// default format instead of an empty one.
        /// </summary>
        bool canBeEmpty = true;
        /// <summary>
        /// Passed to every RangeColor created here.
        /// </summary>
        eRangeFlag allowedFlags = eRangeFlag.None;

        #region Actions
        private enum PanelAction { None, Insert, Remove }
        private PanelAction _action = PanelAction.None;
        /// <summary>
        /// Mouse Y in the left panel, or -1 when the mouse is outside it.
        /// </summary>
        int actionMouseY = -1;
        /// <summary>
        /// Value the next click on the left panel acts on. The paint handler sets it in Insert and
        /// Remove modes, and it is reset to NoValue whenever a mode is toggled, so a click before
        /// the next repaint does nothing.
        /// </summary>
        float actionValue = NoValue;

        /// <summary>
        /// Setting the mode switches the button bar. Add, Remove and the unit list show only in
        /// normal mode, Cancel shows in Insert or Remove, and Top and Bottom show only in Insert.
        /// The bar is repainted to show or drop the hover hints.
        /// </summary>
        private PanelAction Action
        {
            get { return _action; }
            set
            {
                _action = value;
                SuspendLayout();
                bool mode = (_action != PanelAction.Insert && _action != PanelAction.Remove);
                bool insert = _action == PanelAction.Insert;
                btnAdd.Visible = mode;
                btnRemove.Visible = mode;
                cmbUnit.Visible = mode && cmbUnit.Items.Count > 0;
                btnCancel.Visible = !mode;
                btnTop.Visible = insert;
                btnBot.Visible = insert;
                splitLayout.Panel1.Invalidate();
                ResumeLayout();
            }
        }
        #endregion

        /// <summary>
        /// The left and right margins of 3 each are the 6 pixels that rowPanel_SizeChanged
        /// subtracts from the row width.
        /// </summary>
        System.Windows.Forms.Padding itemsMargin = new Padding(3, 3, 3, 0);

        /// <summary>
        /// The empty state shows the hint label instead of the rows. The unit list stays visible if
        /// it has items, but it can be changed only when there are rows and more than one unit.
        /// </summary>
        private bool EmptyState
        {
            get { return lblEmptyState.Visible; }
            set
            {
                lblEmptyState.Visible = value;
                rowPanel.Visible = !value; // hide rows when empty
                cmbUnit.Visible = cmbUnit.Items.Count > 0;
                cmbUnit.Enabled = !value && cmbUnit.Items.Count > 1;
            }
        }
        /// <summary>
        /// The hint label is created here and placed beside rowPanel, so the control starts in the
        /// empty state until Init builds rows.
        /// </summary>
        public RangeFormatPicker()
        {
            InitializeComponent();
            DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            splitLayout.Panel2.Controls.Add(lblEmptyState = new Label()
            {
                Text = "Add ranges with + button below.",
                ForeColor = SystemColors.GrayText,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter
            });
            EmptyState = true;
        }
        // Rebuild of UI from simple text
        public void Init(string format, string[] units, bool allowEmpty, eRangeFlag flags, float limitMin = NoValue, float limitMax = NoValue)
        {
            // Set before SetFormat because BuildUI passes these flags to each new RangeColor.
            allowedFlags = flags;
            // Also before SetFormat, which enables Remove from it.
            canBeEmpty = allowEmpty;
            // With rebuild true, all existing rows are replaced by rows for the parsed format.
            SetFormat(format,true);
            // When empty input is not allowed and the format yields no ranges, a default format
            // is loaded.
            if (!(canBeEmpty = allowEmpty))
                if (m_ranges.GetSize() == 0) SetFormat("0 1",true);
            cmbUnit.Items.Clear();
            if (units != null)
                foreach (string unit in units)
                    cmbUnit.Items.Add(unit);
            // A unit from the format that is not among the offered units is put first, so it stays
            // selectable.
            if (!string.IsNullOrEmpty(m_ranges.Unit))
            {
                if (!cmbUnit.Items.Contains(m_ranges.Unit))
                    cmbUnit.Items.Insert(0, m_ranges.Unit);
                // Changing the selection raises SelectedIndexChanged, so rebuildString regenerates
                // the format from the rows just built.
                cmbUnit.SelectedItem = m_ranges.Unit;
            }
            else if(cmbUnit.Items.Count > 0)
            {
                // If the format has no unit, the first offered unit is chosen.
                cmbUnit.SelectedIndex = 0;
            }
            cmbUnit.Enabled = !EmptyState && cmbUnit.Items.Count > 1;  //empty values + has units then selectable unit
            // The paint handler hatches the part of the bar outside these bounds; NoValue leaves
            // that side unhatched.
            m_ranges.MinBound = limitMin;
            m_ranges.MaxBound = limitMax;
            // Returning to normal mode also sets the visibility of the buttons and the unit list.
            Action = PanelAction.None;
        }
        public string GetFormat() { return m_ranges.Format; }
        /// <summary>
        /// Rebuild is false when the text came from the rows themselves, so editing doesn't
        /// recreate the controls being typed in. Remove stays enabled when emptiness is allowed or
        /// more than one range remains.
        /// </summary>
        private void SetFormat(string format,bool rebuild) 
        {
            m_ranges.Format = format; 
            if(rebuild) BuildUI();
            splitLayout.Panel1.Invalidate();
            btnRemove.Enabled = canBeEmpty || m_ranges.GetSize() > 1;
        }
        /// <summary>
        /// Rows alternate number, color, number and so on, starting with a number, so first flips
        /// for each control. Rows 0, red, 10 with unit V give "0", then GetColorString of red, then
        /// "10" and "[V]". A blinking color gets "!" after its color string. With no rows, only the
        /// unit part is left.
        /// </summary>
        private void rebuildString(object sender, EventArgs e)
        {
            string str = "";
            bool first = true;
            foreach (Control c in rowPanel.Controls)
            {
                // The casts rely on strict alternation, which every add, insert and remove here
                // keeps.
                if (first) str += (c as NumberBox).Text;
                else
                {
                    var r = (c as RangeColor);
                    str += RangesFormat.GetColorString(r.SelectedItem);
                    if (r.Blink) str += "!";
                }
                first = !first;
            }
            string unit = cmbUnit.SelectedItem as string;
            if(unit != null && unit.Length > 0) str += '[' + unit + ']';
            SetFormat(str, false);
        }

        #region normal handlers
        /// <summary>
        /// Every row is set to the client width less the 6 pixels of itemsMargin's left and right
        /// margins. It is also called directly after rows are added.
        /// </summary>
        private void rowPanel_SizeChanged(object sender, EventArgs e)
        {
            foreach (Control c in rowPanel.Controls) c.Width = 1; // prevent flicker
            int len = rowPanel.ClientRectangle.Width - 6;
            foreach (Control c in rowPanel.Controls) c.Width = len;
        }
        /// <summary>
        /// ToString follows the current culture, so a comma decimal separator is replaced to keep
        /// the format text in point notation; for example, 2,5 becomes 2.5.
        /// </summary>
        private string formatNumber(float val)
        {
            return val.ToString().Replace(',', '.');
        }
        /// <summary>
        /// For n ranges it builds 2n+1 rows: the first range's min, then each range's color
        /// followed by its max. Two ranges give number, color, number, color, number. Texts are set
        /// in the initializers before TextChanged is hooked, so building does not run
        /// rebuildString.
        /// </summary>
        private void BuildUI()
        {
            SuspendLayout();
            rowPanel.Controls.Clear();
            int cnt = m_ranges.GetSize();
            // first number
            if (0 < cnt)
            {
                var r = m_ranges.GetAt(0);
                var n = new NumberBox() { Text = formatNumber(r.min), Margin = itemsMargin };
                n.TextChanged += rebuildString;
                rowPanel.Controls.Add(n);
            }
            // middle and numbers
            for (int i = 0; i < cnt; i++)
            {
                var r = m_ranges.GetAt(i);
                var c = new RangeColor(allowedFlags) { SelectedItem = RangesFormat.ConvertColor(r.color), Flags = r.flag, Margin = itemsMargin };
                c.Modified += rebuildString;
                rowPanel.Controls.Add(c);
                var n = new NumberBox() { Text = formatNumber(r.max), Margin = itemsMargin };
                n.TextChanged += rebuildString;
                rowPanel.Controls.Add(n);
            }
            rowPanel_SizeChanged(null, EventArgs.Empty);
            EmptyState = rowPanel.Controls.Count < 1;
            // Setting the unit can raise SelectedIndexChanged and so run rebuildString on the
            // fresh rows.
            cmbUnit.SelectedItem = m_ranges.Unit;
            ResumeLayout();
        }
        /// <summary>
        /// With no ranges it creates the default rows 0, first color, 1 directly. Otherwise it
        /// toggles Insert mode, so a second click leaves it.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            //if there are no ranges, generate one
            if (m_ranges.GetSize() <= 0) // empty ranges ar create
            {
                SuspendLayout();
                var n = new NumberBox() { Margin = itemsMargin, Text = "0" };
                n.TextChanged += rebuildString;
                rowPanel.Controls.Add(n);
                var c = new RangeColor(allowedFlags) { SelectedItem = 0, Flags = eRangeFlag.None, Margin = itemsMargin };
                c.Modified += rebuildString;
                rowPanel.Controls.Add(c);
                var n2 = new NumberBox() { Margin = itemsMargin, Text = "1" };
                n2.TextChanged += rebuildString;
                rowPanel.Controls.Add(n2);
                EmptyState = false;
                rowPanel_SizeChanged(null, EventArgs.Empty);
                ResumeLayout();
                // Writes the new rows back to the format, which also recomputes whether Remove is
                // enabled.
                rebuildString(null, EventArgs.Empty);
            }
            else
            {
                // add new range
                actionValue = NoValue;
                Action = (Action == PanelAction.Insert) ? PanelAction.None : PanelAction.Insert;
            }
        }
        /// <summary>
        /// With one range or none, all rows go and the format keeps only its unit part. SetFormat
        /// disables this button in that case unless emptiness is allowed, so this path needs
        /// canBeEmpty. Otherwise it toggles Remove mode.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (m_ranges.GetSize() <= 1)
            {
                SuspendLayout();
                rowPanel.Controls.Clear();
                EmptyState = true;
                ResumeLayout();
                rebuildString(null, EventArgs.Empty);
            }
            else
            {
                actionValue = NoValue;
                Action = (Action == PanelAction.Remove) ? PanelAction.None : PanelAction.Remove;
            }
        }
        #endregion

        #region click on panel
        /// <summary>
        /// Values map to the bar from the top down: offset = (value - MinRange) * area.Height /
        /// (MaxRange - MinRange). For example, MinRange 0, MaxRange 100 and an area height of 135
        /// give 1.35 pixels per unit, so range 20..60 fills from offset 27 to 81.
        /// </summary>
        private void splitLayout_Panel1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            HatchBrush h = new HatchBrush(HatchStyle.BackwardDiagonal, Color.FromArgb(100, Color.Black), Color.Transparent);
            Rectangle area = new Rectangle(3, 3, splitLayout.Panel1.Width - 3, splitLayout.Panel1.Height - 3);
            float range_min = m_ranges.MinRange;
            float range_max = m_ranges.MaxRange;
            // An equal or inverted extent, as with no ranges, has no scale, so the whole bar is
            // hatched.
            if (range_max <= range_min)
            {   // shade whole area
                g.FillRectangle(h, area);
                g.DrawRectangle(new Pen(Color.FromArgb(100, Color.Black)), area.Left, area.Top, area.Width - 1, area.Height - 1);
            }
            else
            {
                // draw ranges
                float val2pix = area.Height / (range_max - range_min);
                for (int i = 0; i < m_ranges.GetSize(); i++)
                {
                    var r = m_ranges.GetAt(i);
                    int from = (int)Math.Round((r.min - range_min) * val2pix);
                    int to = (int)Math.Round((r.max - range_min) * val2pix);
                    g.FillRectangle(new SolidBrush(r.color), new Rectangle(area.Left, area.Top + from, area.Width, to - from));
                }

                int len;
                // shade boundary area
                if (m_ranges.MinBound != NoValue && m_ranges.MinBound > range_min)
                {
                    len = (int)Math.Round((m_ranges.MinBound - range_min) * val2pix);
                    g.FillRectangle(h, area.X, area.Y, area.Width, len);
                }
                if (m_ranges.MaxBound != NoValue && m_ranges.MaxBound < range_max)
                {
                    len = (int)Math.Round((range_max - m_ranges.MaxBound) * val2pix);
                    g.FillRectangle(h, area.X, area.Y + (area.Height - len), area.Width, len);
                }
                float valueOfMouseY;
                switch (Action)
                {
                    case PanelAction.Insert:
                        {   // visualize what click does - insert at...
                            int pos = 0;
                            // Converts the mouse pixel back to a value, then rounds it to the
                            // roundest number within one pixel's worth of value. A click then
                            // inserts a value such as 30 rather than 29.8713.
                            valueOfMouseY = (actionMouseY - area.Left) / (float)area.Height * (range_max - range_min) + range_min;
                            actionValue = GetCloseSignificantNumber(valueOfMouseY, (range_max - range_min) / area.Height);
                            // Only a point inside an existing range can be split. Elsewhere the
                            // bar just gets a highlight border; the click handler checks the value
                            // again.
                            if (m_ranges.GetIndexAt(valueOfMouseY, ref pos, false))
                            {   // shade previous area, draw next location for insert
                                g.DrawRectangle(new Pen(Color.FromArgb(100, Color.Black)), area.Left, area.Top, area.Width - 1, area.Height - 1);
                                var r = m_ranges.GetAt(pos);
                                int from = (int)Math.Round((r.min - range_min) * val2pix);
                                int to = (int)Math.Round((r.max - range_min) * val2pix);
                                Rectangle rec = new Rectangle(area.Left, area.Top + from, area.Width - 1, to - from - 1);
                                g.FillRectangle(new SolidBrush(Color.FromArgb(150, Color.White)), rec);
                                g.DrawRectangle(Pens.Green, rec);
                                // The green line marks where the new boundary will go.
                                g.DrawLine(Pens.Green, area.Left, actionMouseY, area.Right, actionMouseY);
                            }
                            else
                            {   // shade area
                                g.DrawRectangle(new Pen(SystemColors.Highlight, 2), area.Left, area.Top, area.Width - 1, area.Height - 1);
                            }
                        }
                        break;
                    case PanelAction.Remove:
                        {   // visualise what will disappear
                            int pos = 0;
                            valueOfMouseY = (actionMouseY - area.Left) / (float)area.Height * (range_max - range_min) + range_min;
                            // Removal needs no rounding, since the value only selects the range
                            // under the mouse.
                            actionValue = valueOfMouseY;
                            if (m_ranges.GetIndexAt(valueOfMouseY, ref pos, false))
                            {   // shade previous area, mark the range to remove
                                g.DrawRectangle(new Pen(Color.FromArgb(100, Color.Black)), area.Left, area.Top, area.Width - 1, area.Height - 1);
                                var r = m_ranges.GetAt(pos);
                                int from = (int)Math.Round((r.min - range_min) * val2pix);
                                int to = (int)Math.Round((r.max - range_min) * val2pix);
                                Rectangle rec = new Rectangle(area.Left, area.Top + from, area.Width, to - from);
                                g.FillRectangle(new SolidBrush(Color.FromArgb(150, Color.White)), rec);
                                // Shifting right by one halves the sums, which centers the × in
                                // the range.
                                g.DrawString("×", SystemFonts.DefaultFont, Brushes.Red, (rec.Left + rec.Right) >> 1, (rec.Top + rec.Bottom) >> 1, 
                                    new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
                                rec.Width -= 1; rec.Height -= 1;
                                g.DrawRectangle(Pens.Red, rec);
                            }
                            else
                            {   // shade area
                                g.DrawRectangle(new Pen(SystemColors.Highlight, 2), area.Left, area.Top, area.Width - 1, area.Height - 1);
                            }

                        }
                        break;
                    default:
                        g.DrawRectangle(new Pen(Color.FromArgb(100, Color.Black)), area.Left, area.Top, area.Width - 1, area.Height - 1);
                        break;

                }
            }
        }
        /// <summary>
        /// Repaints only while a mode is active, since only then does the painting depend on the
        /// mouse; that repaint also recomputes actionValue.
        /// </summary>
        private void splitLayout_Panel1_MouseMove(object sender, MouseEventArgs e)
        {
            actionMouseY = splitLayout.Panel1.Bounds.Contains(e.Location) ? e.Y : -1;
            if (Action != PanelAction.None) splitLayout.Panel1.Invalidate();
        }
        /// <summary>
        /// Repaints so the hover hint for the last position is dropped.
        /// </summary>
        private void splitLayout_Panel1_MouseLeave(object sender, EventArgs e)
        {
            actionMouseY = -1;
            splitLayout.Panel1.Invalidate();
        }
        /// <summary>
        /// Acts on actionValue from the latest paint, not on the click position. The value is
        /// checked again against the ranges, and only a successful insert or remove returns to
        /// normal mode.
        /// </summary>
        private void splitLayout_Panel1_Click(object sender, EventArgs e)
        {
            if (actionValue == NoValue) return;
            switch (Action)
            {
                case PanelAction.Insert:
                    int pos = 0;
                    if (m_ranges.GetIndexAt(actionValue, ref pos, false))
                    {   // enter new number and color
                        insertValue(actionValue);
                        Action = PanelAction.None;
                        splitLayout.Panel1.Invalidate();
                    }
                    break;
                case PanelAction.Remove:
                    pos = 0;
                    if (m_ranges.GetIndexAt(actionValue, ref pos, false))
                    {   // remove entry with this number and color
                        removeIndex(pos);
                        Action = PanelAction.None;
                        splitLayout.Panel1.Invalidate();
                    }
                    break;
            }
        }
        /// <summary>
        /// Splits the range containing val into two with the same color and flags, with val as the
        /// new boundary. Range i's color sits at row 2i+1, so a copy goes there and the new number
        /// after it, pushing the original color down. With 0 red 10 green 20, inserting 15 into
        /// range 1 gives 0 red 10 green 15 green 20. The new number gets focus for editing.
        /// </summary>
        private void insertValue(float val)
        {
            int item = 0;
            if (m_ranges.GetIndexAt(val, ref item, false))
            {
                var r = m_ranges.GetAt(item);
                int locationAfter = item + item + 1;  //0 - number, 1 - color, 2 - number
                SuspendLayout();
                var c = new RangeColor(allowedFlags) { SelectedItem = RangesFormat.ConvertColor(r.color), Flags = r.flag, Margin = itemsMargin };
                c.Modified += rebuildString;
                rowPanel.Controls.Add(c);
                // Add appends the control at the end, so SetChildIndex moves it into place.
                rowPanel.Controls.SetChildIndex(c, locationAfter);
                var n = new NumberBox() { Margin = itemsMargin, Text = formatNumber(val) };
                n.TextChanged += rebuildString;
                rowPanel.Controls.Add(n);
                rowPanel.Controls.SetChildIndex(n, locationAfter + 1);

                rowPanel_SizeChanged(null, EventArgs.Empty);
                n.Focus();
                ResumeLayout();
                rebuildString(null, EventArgs.Empty);
            }
        }
        /// <summary>
        /// i is a range index, and cnt counts ranges from the rows: 7 rows give 3. Removing the top
        /// drops the first number and color, and removing the bottom drops the last color and
        /// number. A middle range loses its lower number and its color, so the range above extends
        /// over it. With 0 red 10 green 20 blue 30 and i=1, rows 2 and 3 go, leaving 0 red 20 blue
        /// 30.
        /// </summary>
        private void removeIndex(int i)
        {
            int cnt = (rowPanel.Controls.Count - 1) / 2;
            if (cnt <= 1)
            {   // show that there are not any ranges
                rowPanel.Controls.Clear();
                EmptyState = true;
            }
            else if (i <= 0) // remove top range
            {
                rowPanel.Controls.RemoveAt(0);
                rowPanel.Controls.RemoveAt(0);
            }
            else if (i >= cnt - 1) // remove bottom range
            {
                rowPanel.Controls.RemoveAt(rowPanel.Controls.Count - 1);
                rowPanel.Controls.RemoveAt(rowPanel.Controls.Count - 1);
            }
            else
            {
                int c = i + i;
                // Removing at the same index twice takes the number, then the color that slid into
                // its place.
                rowPanel.Controls.RemoveAt(c);
                rowPanel.Controls.RemoveAt(c);
            }
            rebuildString(null, EventArgs.Empty);
        }
        #endregion

        #region top and bottom
        /// <summary>
        /// Needs at least one range (three rows). It prepends a number from m_ranges.MinTape and a
        /// color at index 0, so the new range ends at the old first number. It always leaves Insert
        /// mode, even when nothing is added.
        /// </summary>
        private void btnTop_Click(object sender, EventArgs e)
        {
            if (rowPanel.Controls.Count > 2)
            {
                SuspendLayout();
                var n = new NumberBox() { Margin = itemsMargin, Text = formatNumber(m_ranges.MinTape) };
                n.TextChanged += rebuildString;
                rowPanel.Controls.Add(n);
                rowPanel.Controls.SetChildIndex(n, 0);
                var c = new RangeColor(allowedFlags) { SelectedItem = 0, Flags = eRangeFlag.None, Margin = itemsMargin };
                c.Modified += rebuildString;
                rowPanel.Controls.Add(c);
                rowPanel.Controls.SetChildIndex(c, 1);

                rowPanel_SizeChanged(null, EventArgs.Empty);
                n.Focus();
                ResumeLayout();
                rebuildString(null, EventArgs.Empty);
            }
            Action = PanelAction.None;
        }
        /// <summary>
        /// Needs at least one range. It appends a color and a number from m_ranges.MaxTape, so the
        /// new range starts at the old last number. It always leaves Insert mode.
        /// </summary>
        private void btnBot_Click(object sender, EventArgs e)
        {
            if (rowPanel.Controls.Count > 2)
            {
                SuspendLayout();
                var c = new RangeColor(allowedFlags) { SelectedItem = 0, Flags = eRangeFlag.None, Margin = itemsMargin };
                c.Modified += rebuildString;
                rowPanel.Controls.Add(c);
                var n = new NumberBox() { Margin = itemsMargin, Text = formatNumber(m_ranges.MaxTape) };
                n.TextChanged += rebuildString;
                rowPanel.Controls.Add(n);

                rowPanel_SizeChanged(null, EventArgs.Empty);
                n.Focus();
                ResumeLayout();
                rebuildString(null, EventArgs.Empty);
            }
            Action = PanelAction.None;
        }
        #endregion
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Action = PanelAction.None;
        }

        /// <summary>
        /// For number rounding.
        /// </summary>
        private static float GetCloseSignificantNumber(float number, float range)
        {
            // Picks the roundest number strictly within range/2 of number, where range is the
            // value of one pixel.
            range = Math.Abs(range);
            float min = number - range / 2;
            float max = min + range;

            if (range > 1)
            {
                float result = (float)Math.Round(number);
                // Starts from the nearest integer and tries tens, hundreds and so on while the
                // step is below range, keeping the last rounding that stays inside the window. For
                // example, 1234.6 with range 50 gives 1235, then 1230, and 100 is not tried. For a
                // range up to 10 the loop doesn't run.
                for (int d = 10; d < range; d *= 10)
                {
                    float c = (float)(Math.Round(number / d) * d);
                    if (c <= min || max <= c) break;
                    else result = c;
                }
                return result;
            }
            else
            {
                // Tries 0 up to 6 decimals and returns the first value strictly inside the window.
                // For example, 3.14159 with range 0.05 rejects 3 and 3.1 and returns 3.14. A zero
                // range leaves an empty window, so number comes back unchanged.
                for (int d = 1; d <= 1000000; d *= 10)
                {
                    float c = (float)(Math.Round(number * d) / d);
                    if (min < c && c < max) return c;
                }
                return number;
            }

        }
    }

    /// <summary>
    /// One colored range: fill color, lower and upper value, and flags. The constructor defaults
    /// the flags to None.
    /// </summary>
    [Serializable]
    public struct FilledRange
    {
        public Color color;
        public float min, max;
        public eRangeFlag flag;
        public FilledRange(Color fillColor, float minValue, float maxValue, eRangeFlag f = eRangeFlag.None)
        {
            color = fillColor;
            min = minValue;
            max = maxValue;
            flag = f;
        }
    }
}
