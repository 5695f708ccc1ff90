/*
 * Shows each settings group of a profile in a list box and the selected group in a property grid.
 * Selecting an item puts that group object into the grid. A value edit marks both the group and
 * the form as changed. Before filling the list, the constructor sets the shared default units from
 * the profile's first UnitsSettings.
 */
namespace GalveDex.GUI
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Core;
    using Core.CustomGrid;
    using Core.Enums;
    using XML.Structure;
    using XML.Structure.Settings;

    /// <summary>
    /// Edits the settings of a profile: the list shows each settings group by its display text,
    /// the grid the values of the chosen group.
    /// </summary>
    public class SettingsForm : Form
    {
        /// <summary>
        /// True once a value was changed in the grid.
        /// </summary>
        public bool Changed { get; private set; }

        public SettingsForm(Profile profile)
        {
            this.InitializeComponent();
            this.propertyGrid.Site = new GridSite(this.propertyGrid);
            // Values with units show in the units of this profile.
            Units.DefaultUnits = profile.Settings.OfType<UnitsSettings>().First();
            foreach (SettingsBase settings in profile.Settings)
                this.listGroups.Items.Add(settings);
            // First above has already proved the list non-empty, so index 0 exists. Setting it
            // raises SelectedIndexChanged, which shows that group in the grid at once.
            this.listGroups.SelectedIndex = 0;
        }

        private void listGroups_Format(object sender, ListControlConvertEventArgs e)
        {
            // The list holds the group objects themselves, so Format supplies the shown text while
            // SelectedItem stays the object the grid edits.
            e.Value = ((SettingsBase)e.ListItem).GetDisplayText();
        }

        private void listGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.propertyGrid.SelectedObject = this.listGroups.SelectedItem;
        }

        /// <summary>
        /// Marks the group currently in the grid, which is the one just edited. Neither flag is
        /// reset anywhere in this form.
        /// </summary>
        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            ((SettingsBase)this.propertyGrid.SelectedObject).IsChanged = true;
            this.Changed = true;
        }

        #region Windows Form Designer generated code

        private ListBox listGroups;
        private PropertyGrid propertyGrid;
        /// <summary>
        /// This button is both AcceptButton and CancelButton, so Enter and Escape both close the
        /// form with DialogResult.OK.
        /// </summary>
        private Button bClose;
        private Panel bottomPanel;

        private void InitializeComponent()
        {
            this.listGroups = new ListBox();
            this.propertyGrid = new PropertyGrid();
            this.bClose = new Button();
            this.bottomPanel = new Panel();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // listGroups
            // 
            this.listGroups.Dock = DockStyle.Left;
            this.listGroups.FormattingEnabled = true;
            this.listGroups.IntegralHeight = false;
            this.listGroups.Name = "listGroups";
            this.listGroups.Size = new System.Drawing.Size(180, 520);
            this.listGroups.Format += new ListControlConvertEventHandler(this.listGroups_Format);
            this.listGroups.SelectedIndexChanged += new EventHandler(this.listGroups_SelectedIndexChanged);
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = DockStyle.Fill;
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // bClose
            // 
            this.bClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bClose.DialogResult = DialogResult.OK;
            this.bClose.Location = new System.Drawing.Point(612, 8);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(75, 23);
            this.bClose.Text = "Close";
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.bClose);
            this.bottomPanel.Dock = DockStyle.Bottom;
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(700, 40);
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.bClose;
            this.CancelButton = this.bClose;
            this.ClientSize = new System.Drawing.Size(700, 560);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.listGroups);
            this.Controls.Add(this.bottomPanel);
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Profile settings";
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
