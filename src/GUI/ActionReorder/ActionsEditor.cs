/*
 * Shows a dialog where the user chooses, for each of the airport, waypoint and task modes, whether
 * a custom order of remote actions is used, and arranges those actions in order. The constructor
 * picks a default action set from the device type. It fills each ReorderPanel with the saved
 * actions followed by the unused defaults, and ticks a mode's check box only when its saved list
 * has entries. On closing, the form compares the panels with the saved lists to set the changed
 * flag. It then rewrites each mode's RemoteActions from the button texts, or leaves the list empty
 * when the box is unchecked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using GalveDex.XML.Structure;
using GalveDex.XML.Structure.Base;
using GalveDex.Core;
using System.Xml.Schema;
using GalveDex.Core.Enums;

namespace GalveDex.GUI.ActionReorder
{
    public class ActionsEditor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set from the constructor argument; OnClosing clears and refills the RemoteActions lists
        /// of the object passed in.
        /// </summary>
        private AppMain ProfileModes = null;
        private ReorderPanel reorderApt;
        private ReorderPanel reorderWpt;
        private ReorderPanel reorderTsk;
        private CheckBox chkApt;
        private CheckBox chkWpt;
        private CheckBox chkTsk;
        private ToolTip checkboxTooltip;

        /// <summary>
        /// A null list and an empty list both mean no custom order, so either leaves the mode's
        /// check box unchecked.
        /// </summary>
        private static bool IsActive(ActionList actions)
        {
            return actions != null && actions.Count > 0;
        }

        /// <summary>
        /// If the check box disagrees with whether the saved list had entries, the mode has
        /// changed. If both say inactive, panel order is ignored. Otherwise the count and each
        /// position's text are compared: saved [MAP, PAN] against panel [PAN, MAP] differs at index
        /// 0.
        /// </summary>
        private bool hasChanged(CheckBox header, ReorderPanel panel, ActionList actions)
        {
            bool isactive = IsActive(actions);
            if (header.Checked != isactive)
                return true;
            else if (!isactive)
                return false;

            // The count test runs first so the loop below never indexes past the panel's controls.
            if (actions.Count != panel.Controls.Count)
                return true;

            for (int i = 0; i < actions.Count; i++)
                if (actions[i].ToString() != ((DeviceButton)panel.Controls[i]).Text)
                    return true;
            return false;
        }

        /// <summary>
        /// Assigned only in OnClosing, so IsChanged reports false until the form has closed.
        /// </summary>
        private bool changed = false;
        /// <summary>
        /// IsChanged gives out a signal if the user has reordered the buttons. 
        /// </summary>
        /// <returns>true of the order has been changed</returns>
        public bool IsChanged()
        {
            return changed;
        }



        /// <summary>
        /// With ulight true, the six shared actions are put at the head of every list and the
        /// MCBAL, MARK and ROTFAI groups are left out. With ulight false there is no shared head
        /// and those groups are inserted at fixed places. So the airport list has 17 entries for
        /// false and 6 + 8 = 14 for true. XPDR and RADIO come from exactly one of the two branches,
        /// so no list holds them twice.
        /// </summary>
        private void BuildDefaultLists(bool ulight, out List<string> airportActions, out List<string> waypointActions, out List<string> taskActions)
        {
            airportActions = new List<string>();
            waypointActions = new List<string>();
            taskActions = new List<string>();


            string[] simple;
            if (ulight)
            {
                simple = new[] {
                    "CODE",
                    "XPDR",
                    "RADIO",
                    "QNH",
                    "FUEL",
                    "TRIM MARK"};
                airportActions.AddRange(simple);
                waypointActions.AddRange(simple);
                taskActions.AddRange(simple);
            }

            airportActions.Add("SELECT");
            if (!ulight) airportActions.Add("MCBAL");
            airportActions.AddRange(new[] {
                    "MAP",
                    "WIND",
                    "AIRSPACE"});
            if (!ulight)
                airportActions.AddRange(new[] {
                    "MARK",
                    "XPDR",
                    "RADIO",
                    "TEAM",
                    "FLARM"});
            airportActions.Add("PAN");
            if (!ulight)
                airportActions.AddRange(new[] {
                    "ROTFAI",
                    "EVENT",
                    "SEND"});
            airportActions.AddRange(new[] {
                    "LAYOUT",
                    "NIGHT",
                    "OFF"});

            waypointActions.Add("SELECT");
            if (!ulight) waypointActions.Add("MCBAL");
            waypointActions.AddRange(new[] {
                    "MAP",
                    "WIND",
                    "AIRSPACE"});
            if (!ulight)
                waypointActions.AddRange(new[] {
                    "MARK",
                    "XPDR",
                    "RADIO",
                    "TEAM",
                    "FLARM"});
            waypointActions.AddRange(new[] {
                    "EDIT",
                    "NEW",
                    "DELETE",
                    "PAN"});
            if (!ulight)
                waypointActions.AddRange(new[] {
                    "ROTFAI",
                    "EVENT",
                    "SEND"});
            waypointActions.AddRange(new[] {
                    "LAYOUT",
                    "NIGHT",
                    "OFF"});

            // The task list opens with EDIT instead of SELECT and adds the task steps CYCLE to
            // START before the shared groups.
            taskActions.Add("EDIT");
            if (!ulight)
                taskActions.AddRange(new[] { "MCBAL", "MOVE" });

            taskActions.AddRange(new[] {
                "CYCLE",
                "RESTART",
                "NEXT",
                "ARM",
                "START"});
            if (!ulight)
                taskActions.AddRange(new[] {
                    "MARK",
                    "XPDR",
                    "RADIO",
                    "TEAM",
                    "FLARM"});
            taskActions.AddRange(new[] {
                    "MAP",
                    "WIND",
                    "AIRSPACE"});
            taskActions.Add("PAN");
            if (!ulight)
                taskActions.AddRange(new[] {
                    "ROTFAI",
                    "EVENT",
                    "SEND"});
            taskActions.AddRange(new[] {
                    "LAYOUT",
                    "NIGHT",
                    "OFF"});
        }

        /// <summary>
        /// InitializeComponent must run before SetActionList, because it creates the panels and
        /// check boxes that SetActionList fills.
        /// </summary>
        public ActionsEditor(AppMain modes)
        {
            ProfileModes = modes;
            InitializeComponent();

            // Only these two device types get the reduced default set.
            bool isUltimate = modes.Device.DeviceType == LXDeviceType.eCopilot7 || modes.Device.DeviceType == LXDeviceType.eCopilot10;
            List<string> airportActions;
            List<string> waypointActions;
            List<string> taskActions;
            BuildDefaultLists(isUltimate, out airportActions, out waypointActions, out taskActions);

            SetActionList(reorderApt, ProfileModes.Aptmode.RemoteActions, airportActions.ToArray(), chkApt);
            SetActionList(reorderWpt, ProfileModes.Tpmode.RemoteActions, waypointActions.ToArray(), chkWpt);
            SetActionList(reorderTsk, ProfileModes.Taskmode.RemoteActions, taskActions.ToArray(), chkTsk);
        }

        /// <summary>
        /// The changed flag is worked out before any list is cleared, because hasChanged reads the
        /// saved lists that the steps below overwrite.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            //check if changed
            changed = hasChanged(chkApt, reorderApt, ProfileModes.Aptmode.RemoteActions)
                   || hasChanged(chkWpt, reorderWpt, ProfileModes.Tpmode.RemoteActions)
                   || hasChanged(chkTsk, reorderTsk, ProfileModes.Taskmode.RemoteActions);

            // Controls are enumerated in panel order, so the saved list takes the order the user
            // arranged; an unchecked mode keeps an empty list.
            ProfileModes.Aptmode.RemoteActions.Clear();
            if (chkApt.Checked)
            {
                foreach (DeviceButton btn in reorderApt.Controls)
                    ProfileModes.Aptmode.RemoteActions.Add(btn.Text);
            }
            ProfileModes.Tpmode.RemoteActions.Clear();
            if (chkWpt.Checked)
            {
                foreach (DeviceButton btn in reorderWpt.Controls)
                    ProfileModes.Tpmode.RemoteActions.Add(btn.Text);
            }
            ProfileModes.Taskmode.RemoteActions.Clear();
            if (chkTsk.Checked)
            {
                foreach (DeviceButton btn in reorderTsk.Controls)
                    ProfileModes.Taskmode.RemoteActions.Add(btn.Text);
            }
        }


        /// <summary>
        /// Saved actions come first in their saved order, then every default not already used.
        /// Saved [PAN, MAP] with defaults [SELECT, MAP, WIND, PAN] gives PAN, MAP, SELECT, WIND.
        /// Remove drops only the first match, and saved names missing from the defaults are still
        /// shown. With a null list the panel is left untouched.
        /// </summary>
        private void SetActionList(ReorderPanel panel, ActionList list, string[] defaults, CheckBox header)
        {
            if (list != null)
            {
                var all = new List<string>(defaults);

                panel.Controls.Clear();
                foreach (string text in list)
                {
                    panel.Controls.Add(new DeviceButton(text));
                    all.Remove(text);
                }
                foreach (string text in all)
                    panel.Controls.Add(new DeviceButton(text));
            }
            // The panel's enabled state and the check box are set together from whether the saved
            // list has entries.
            panel.Enabled = header.Checked = (list != null && list.Count > 0);
        }


        /// <summary>
        /// Returning the current display location keeps the AutoScroll form from scrolling to a
        /// button when it gets focus.
        /// </summary>
        protected override Point ScrollToControl(Control activeControl)
        {
            return this.DisplayRectangle.Location;
        }

        /// <summary>
        /// Unchecking only disables the panel; the mode's list is emptied when the form closes.
        /// </summary>
        private void chkApt_CheckedChanged(object sender, EventArgs e)
        {
            reorderApt.Enabled = chkApt.Checked;
        }

        private void chkWpt_CheckedChanged(object sender, EventArgs e)
        {
            reorderWpt.Enabled = chkWpt.Checked;
        }

        private void chkTask_CheckedChanged(object sender, EventArgs e)
        {
            reorderTsk.Enabled = chkTsk.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            chkApt = new System.Windows.Forms.CheckBox();
            chkWpt = new System.Windows.Forms.CheckBox();
            chkTsk = new System.Windows.Forms.CheckBox();
            reorderTsk = new GalveDex.GUI.ActionReorder.ReorderPanel();
            reorderWpt = new GalveDex.GUI.ActionReorder.ReorderPanel();
            reorderApt = new GalveDex.GUI.ActionReorder.ReorderPanel();
            checkboxTooltip = new System.Windows.Forms.ToolTip(components);
            SuspendLayout();
            // 
            // chkApt
            // 
            chkApt.AutoSize = true;
            chkApt.Location = new System.Drawing.Point(12, 12);
            chkApt.Name = "chkApt";
            chkApt.Size = new System.Drawing.Size(85, 17);
            chkApt.TabIndex = 6;
            chkApt.Text = "Airport mode";
            checkboxTooltip.SetToolTip(chkApt, "Enable or disable custom order of remote actions in Airport mode.");
            chkApt.UseVisualStyleBackColor = true;
            chkApt.CheckedChanged += new System.EventHandler(chkApt_CheckedChanged);
            // 
            // chkWpt
            // 
            chkWpt.AutoSize = true;
            chkWpt.Location = new System.Drawing.Point(151, 12);
            chkWpt.Name = "chkWpt";
            chkWpt.Size = new System.Drawing.Size(100, 17);
            chkWpt.TabIndex = 7;
            chkWpt.Text = "Waypoint mode";
            checkboxTooltip.SetToolTip(chkWpt, "Enable or disable custom order of remote actions in Waypoint mode.");
            chkWpt.UseVisualStyleBackColor = true;
            chkWpt.CheckedChanged += new System.EventHandler(chkWpt_CheckedChanged);
            // 
            // chkTsk
            // 
            chkTsk.AutoSize = true;
            chkTsk.Location = new System.Drawing.Point(290, 12);
            chkTsk.Name = "chkTsk";
            chkTsk.Size = new System.Drawing.Size(79, 17);
            chkTsk.TabIndex = 8;
            chkTsk.Text = "Task mode";
            checkboxTooltip.SetToolTip(chkTsk, "Enable or disable custom order of remote actions in Task mode.");
            chkTsk.UseVisualStyleBackColor = true;
            chkTsk.CheckedChanged += new System.EventHandler(chkTask_CheckedChanged);
            // 
            // reorderTask
            // 
            reorderTsk.AllowDrop = true;
            reorderTsk.AutoSize = true;
            reorderTsk.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            reorderTsk.BackColor = System.Drawing.Color.Black;
            reorderTsk.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            reorderTsk.Location = new System.Drawing.Point(290, 35);
            reorderTsk.MinimumSize = new System.Drawing.Size(132, 100);
            reorderTsk.Name = "reorderTsk";
            reorderTsk.Padding = new System.Windows.Forms.Padding(3);
            reorderTsk.Size = new System.Drawing.Size(132, 100);
            reorderTsk.TabIndex = 2;
            reorderTsk.WrapContents = false;
            // 
            // reorderWaypoint
            // 
            reorderWpt.AllowDrop = true;
            reorderWpt.AutoSize = true;
            reorderWpt.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            reorderWpt.BackColor = System.Drawing.Color.Black;
            reorderWpt.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            reorderWpt.Location = new System.Drawing.Point(151, 35);
            reorderWpt.MinimumSize = new System.Drawing.Size(132, 100);
            reorderWpt.Name = "reorderWpt";
            reorderWpt.Padding = new System.Windows.Forms.Padding(3);
            reorderWpt.Size = new System.Drawing.Size(132, 100);
            reorderWpt.TabIndex = 1;
            reorderWpt.WrapContents = false;
            // 
            // reorderAirport
            // 
            reorderApt.AllowDrop = true;
            reorderApt.AutoSize = true;
            reorderApt.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            reorderApt.BackColor = System.Drawing.Color.Black;
            reorderApt.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            reorderApt.Location = new System.Drawing.Point(12, 35);
            reorderApt.MinimumSize = new System.Drawing.Size(132, 100);
            reorderApt.Name = "reorderApt";
            reorderApt.Padding = new System.Windows.Forms.Padding(3);
            reorderApt.Size = new System.Drawing.Size(132, 100);
            reorderApt.TabIndex = 0;
            reorderApt.WrapContents = false;
            // 
            // ActionsEditor
            // 
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(431, 472);
            Controls.Add(chkTsk);
            Controls.Add(chkWpt);
            Controls.Add(chkApt);
            Controls.Add(reorderTsk);
            Controls.Add(reorderWpt);
            Controls.Add(reorderApt);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ActionsEditor";
            ShowIcon = false;
            Text = "Remote Buttons Editor";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
