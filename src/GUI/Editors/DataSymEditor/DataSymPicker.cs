/*
 * Shows a drop-down picker that lets the user choose one DataSymType value from buttons grouped
 * into tabs. The static constructor groups the enum's browsable members by their Category
 * attribute once for all instances. Each instance places one DSTypeButton per member on the tab
 * whose localized title matches that category. Start must run first: it stores the editor service,
 * lights the current value and flags the types already in use. A button click records the choice
 * and closes the drop-down, and End releases the service.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using GalveDex.Core.Enums;
using GalveDex.Language;

namespace GalveDex.GUI.Editors.DataSymEditor
{
	public class DataSymPicker : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Maps a category name to an ArrayList of DataSymType values. It is built once and shared,
		/// and its keys must equal the localized tab titles.
		/// </summary>
		private static Hashtable lists;
		private IWindowsFormsEditorService edSvc;
		private DSTypeButton selectedButton = null;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabAircraft;
		private System.Windows.Forms.TabPage tabMisc;
		private System.Windows.Forms.TabPage tabOptimization;
		private System.Windows.Forms.TabPage tabOutside;
		private System.Windows.Forms.TabPage tabTarget;
		private System.Windows.Forms.TabPage tabTask;
		private System.Windows.Forms.TabPage tabEngine;
		private System.Windows.Forms.TabPage tabFesJdu;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		static DataSymPicker()
		{
			lists = new Hashtable();
			FieldInfo[] fieldInfos = (typeof(DataSymType)).GetFields(BindingFlags.Public|BindingFlags.Static);
			foreach(FieldInfo fi in fieldInfos)
			{
				BrowsableAttribute bAtt = null;
				foreach(Attribute att in fi.GetCustomAttributes(typeof(BrowsableAttribute), false))
					bAtt = att as BrowsableAttribute;
				// A member with no Browsable attribute counts as browsable, so only
				// Browsable(false) hides it.
				if(bAtt == null || bAtt.Browsable)
				{
					object o = null;
					try
					{
						// Parsing the field name turns the reflected field back into its enum
						// value; a name that fails to parse is skipped.
						if(fi.Name != null) o = Enum.Parse(typeof(DataSymType), fi.Name);
					}
					catch(ArgumentException) { }
					if(o != null)
					{
						CategoryAttribute cAtt = null;
						foreach(Attribute att in fi.GetCustomAttributes(typeof(CategoryAttribute), false))
							cAtt = att as CategoryAttribute;
						// A member without a non-empty Category goes under the localized Misc
						// category.
						string category = Lang.GetString("Category_Misc");
						if(cAtt != null && !String.IsNullOrEmpty(cAtt.Category)) category = cAtt.Category;
						ArrayList thisList = lists[category] as ArrayList;
						if(thisList == null)
						{
							thisList = new ArrayList();
							lists[category] = thisList;
						}
						thisList.Add(o);
					}
				}
			}
		}

		public DataSymPicker()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            tabAircraft.Text = Lang.GetString("Category_AircraftParameters");
            tabEngine.Text = Lang.GetString("Category_EngineParameters");
            tabFesJdu.Text = Lang.GetString("Category_FesJdu");
            tabMisc.Text = Lang.GetString("Category_Misc");
            tabOptimization.Text = Lang.GetString("Category_OptimizationData");
            tabOutside.Text = Lang.GetString("Category_OutsideParameters");
            tabTarget.Text = Lang.GetString("Category_TargetParameters");
            tabTask.Text = Lang.GetString("Category_TaskParameters");

			// place buttons
			int maxY = 0;
			foreach(TabPage tab in tabControl.TabPages)
			{
				// The tab title set above is the lookup key, so a category string that matches no
				// title leaves its members on no tab.
				ArrayList thisList = (ArrayList)lists[tab.Text];
				int x = 0, y = 0, inRow = 0;
				foreach(DataSymType fi in thisList)
				{
					// Rows hold four buttons. After the fourth, x resets and y steps 45 px: a 43
					// px button plus a 2 px gap. The same 2 px gap gives the 169 px step in x.
					if(inRow > 3)
					{
						inRow = 0;
						x = 0;
						y += 45;
					}
					DSTypeButton bt = new DSTypeButton();
					bt.SymbolType = fi;
					bt.Location = new Point(x + 1, y + 1);
					bt.Size = new Size(167, 43);
					bt.Click += new EventHandler(this.SymbolButton_Click);
					tab.Controls.Add(bt);
					x += 169;
					inRow++;
				}
				// y holds the top of the last row, so adding one button height gives the tab's
				// content height. For example, 10 buttons make rows at 0, 45 and 90, which gives
				// 133.
				y += 43;
				if(y > maxY)
					maxY = y;
			}

			this.Width = 690;
			// The control is sized to the tallest tab plus a fixed 37 px.
			this.Height = maxY + 37;
		}
		
		protected List<DataSymType> ExistingList
		{
			set
			{
				// Every control on a tab is cast to DSTypeButton, so a tab must hold nothing else.
				foreach(TabPage tab in tabControl.TabPages)
					foreach(DSTypeButton button in tab.Controls)
						button.Exists = value.Contains(button.SymbolType);
			}
		}

		public DataSymType? SelectedSymbolType
		{
			get
			{
				if(selectedButton != null)
					return selectedButton.SymbolType;
				return null;
			}
			set
			{
				// Nothing changes when this value is already selected. Otherwise the old button is
				// unlit, and the tab holding the match is brought to the front. If no button
				// matches, nothing stays selected.
				if(selectedButton == null || selectedButton.SymbolType != value)
				{
					if(selectedButton != null) selectedButton.IsLit = false;
					selectedButton = null;
					if(value != null)
					{
						foreach(TabPage tab in tabControl.TabPages)
						{
							foreach(DSTypeButton button in tab.Controls)
							{
								if(button.SymbolType == value)
								{
									selectedButton = button;
									button.IsLit = true;
									tabControl.SelectedTab = tab;
									break;
								}
							}
						}
					}
					else
						selectedButton = null;
				}
			}
		}

		public void SetEngineTabVisibility(bool visible)
		{
			if(visible)
			{
				if(!tabControl.TabPages.Contains(tabEngine))
					tabControl.TabPages.Insert(1, tabEngine);
			}
			else
			{
				if(tabControl.TabPages.Contains(tabEngine))
					tabControl.TabPages.Remove(tabEngine);
			}
		}

		public void SymbolButton_Click(object sender, EventArgs e)
		{
			if(selectedButton != null && selectedButton != sender)
				selectedButton.IsLit = false;
			selectedButton = (DSTypeButton)sender;
			selectedButton.IsLit = true;
			// Needs the service stored by Start; once the drop-down closes, the caller can read
			// SelectedSymbolType.
			edSvc.CloseDropDown();
		}

		public void Start(IWindowsFormsEditorService edSvc, object value, List<DataSymType> existingList)
		{
			this.edSvc = edSvc;
			// The value must be null or a DataSymType, or the cast throws.
			this.SelectedSymbolType = (DataSymType?)value;
			this.ExistingList = existingList;
		}

		public void End()
		{
			edSvc = null;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabAircraft = new System.Windows.Forms.TabPage();
			this.tabEngine = new System.Windows.Forms.TabPage();
			this.tabMisc = new System.Windows.Forms.TabPage();
			this.tabOptimization = new System.Windows.Forms.TabPage();
			this.tabOutside = new System.Windows.Forms.TabPage();
			this.tabTarget = new System.Windows.Forms.TabPage();
			this.tabTask = new System.Windows.Forms.TabPage();
			this.tabFesJdu = new System.Windows.Forms.TabPage();
			this.tabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right;
			this.tabControl.Controls.Add(this.tabAircraft);
			this.tabControl.Controls.Add(this.tabEngine);
			this.tabControl.Controls.Add(this.tabFesJdu);
			this.tabControl.Controls.Add(this.tabMisc);
			this.tabControl.Controls.Add(this.tabOptimization);
			this.tabControl.Controls.Add(this.tabOutside);
			this.tabControl.Controls.Add(this.tabTarget);
			this.tabControl.Controls.Add(this.tabTask);
			this.tabControl.Location = new System.Drawing.Point(3, 3);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(727, 372);
			this.tabControl.TabIndex = 0;
			// 
			// tabAircraft
			// 
			this.tabAircraft.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabAircraft.Location = new System.Drawing.Point(4, 22);
			this.tabAircraft.Name = "tabAircraft";
			this.tabAircraft.Padding = new System.Windows.Forms.Padding(3);
			this.tabAircraft.Size = new System.Drawing.Size(719, 346);
			this.tabAircraft.TabIndex = 0;
			this.tabAircraft.Text = "Aircraft Parameters";
			// 
			// tabEngine
			// 
			this.tabEngine.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabEngine.Location = new System.Drawing.Point(4, 22);
			this.tabEngine.Name = "tabEngine";
			this.tabEngine.Size = new System.Drawing.Size(719, 346);
			this.tabEngine.TabIndex = 6;
			this.tabEngine.Text = "Engine Parameters";
			// 
			// tabMisc
			// 
			this.tabMisc.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabMisc.Location = new System.Drawing.Point(4, 22);
			this.tabMisc.Name = "tabMisc";
			this.tabMisc.Padding = new System.Windows.Forms.Padding(3);
			this.tabMisc.Size = new System.Drawing.Size(719, 346);
			this.tabMisc.TabIndex = 1;
			this.tabMisc.Text = "Misc";
			// 
			// tabOptimization
			// 
			this.tabOptimization.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabOptimization.Location = new System.Drawing.Point(4, 22);
			this.tabOptimization.Name = "tabOptimization";
			this.tabOptimization.Size = new System.Drawing.Size(719, 346);
			this.tabOptimization.TabIndex = 2;
			this.tabOptimization.Text = "Optimization Data";
			// 
			// tabOutside
			// 
			this.tabOutside.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabOutside.Location = new System.Drawing.Point(4, 22);
			this.tabOutside.Name = "tabOutside";
			this.tabOutside.Size = new System.Drawing.Size(719, 346);
			this.tabOutside.TabIndex = 3;
			this.tabOutside.Text = "Outside Parameters";
			// 
			// tabTarget
			// 
			this.tabTarget.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabTarget.Location = new System.Drawing.Point(4, 22);
			this.tabTarget.Name = "tabTarget";
			this.tabTarget.Size = new System.Drawing.Size(719, 346);
			this.tabTarget.TabIndex = 4;
			this.tabTarget.Text = "Target Parameters";
			// 
			// tabTask
			// 
			this.tabTask.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabTask.Location = new System.Drawing.Point(4, 22);
			this.tabTask.Name = "tabTask";
			this.tabTask.Size = new System.Drawing.Size(719, 346);
			this.tabTask.TabIndex = 5;
			this.tabTask.Text = "Task Parameters";
			// 
			// tabFesJdu
			// 
			this.tabFesJdu.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tabFesJdu.Location = new System.Drawing.Point(4, 22);
			this.tabFesJdu.Name = "tabFesJdu";
			this.tabFesJdu.Size = new System.Drawing.Size(719, 346);
			this.tabFesJdu.TabIndex = 7;
			this.tabFesJdu.Text = "FES/JDU";
			// 
			// DataSymPicker
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.tabControl);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "DataSymPicker";
			this.Size = new System.Drawing.Size(733, 378);
			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
