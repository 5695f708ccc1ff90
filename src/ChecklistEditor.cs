/*
 * Edits a Checklists model with a scrollable list on the left holding one item per page of
 * checklists.Mode; selecting an item opens a NavEditor for that page in mainPanel. ModelToView
 * rebuilds the list from the model, and ClosePageEditor writes a changed page back into the model
 * and its item before disposing the editor. Adding, removing or style-pasting items marks the
 * editor changed, except during a rebuild. Wheel scrolling arrives from InterceptMouse only
 * between Activate and Deactivate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.GUI;
using GalveDex.XML.Structure;
using GalveDex.XML.Structure.Base;

namespace GalveDex
{
	// =====================================================================
	// ChecklistEditor
	// =====================================================================
	public class ChecklistEditor: EditorControl
	{
		private ModePanelPages pagePanel;
		private VScrollBar panelScroller;
		private Panel mainPanel;
		private IContainer components=null;

		public ChecklistEditor( Checklists checklistsSettings)
		{
			InitializeComponent();
			checklists=checklistsSettings;;
			ModelToView();
			RefreshScroll();
		}

		Checklists checklists=null;
		public Checklists CurrentChecklists
		{
			// Reading commits the open page's edits by closing its editor, then reopens the same
			// page, so the returned model includes those edits and the user stays on the page.
			get
			{
				ClosePageEditor();
				pagePanel_PageSelect( null, editingPage);
				return checklists;
			}
			set
			{
				checklists=value;
				ClosePageEditor();
				ModelToView();
			}
		}
		string currentFile="";
		bool changed=false;

		void ClosePageEditor()
		{
			if (pageEditor!=null)
			{
				pageEditor.ReleaseEvents();
				mainPanel.Controls.Clear();
				mainPanel.Focus();
				// The page's position in the model is also its item's index in pagePanel; if the
				// page is no longer in the model (-1), its edits are discarded.
				int pageIndex=checklists.Mode.Pages.IndexOf( editingPage);
				if (pageIndex>=0)
				{
					ModePanelItem panelItem=pagePanel.Controls[pageIndex] as ModePanelItem;
					if (panelItem!=null) panelItem.Active=false;
					if (pageEditor.IsChanged())
					{
						checklists.Mode.Pages[pageIndex]=pageEditor.Page;
						editingPage=pageEditor.Page;
						if (panelItem!=null) panelItem.Page=pageEditor.Page;
						else ModelToView();
						Changed=true;
					}
				}
				pageEditor.Page=null;
				pageEditor.Dispose();
				pageEditor=null;
			}
		}

		bool isActivated=false;
		NavEditor pageEditor=null;
		PageBase editingPage=null;
		private void pagePanel_PageSelect(object sender, PageBase page)
		{
			SuspendLayout();
			ClosePageEditor();
			int pageIndex=checklists.Mode.Pages.IndexOf( page);
			if (pageIndex>=0)
			{
				editingPage=page;
				ModePanelItem panelItem=pagePanel.Controls[pageIndex] as ModePanelItem;
				if (panelItem!=null) panelItem.Active=true;
				Units.DefaultUnits=null;
				pageEditor=new NavEditor(page, true);
				pageEditor.Dock=DockStyle.Fill;
				mainPanel.Controls.Add( pageEditor);
				pageEditor.AssignEvents();
			}
			ResumeLayout();
		}

		private void RefreshScroll()
		{
			int maxHeight=pagePanel.MaxHeight;
			int pageHeight=pagePanel.Height;
			// Example: content 800 high in a 503-high panel gives maxTop 297, so a scroller value
			// of 400 is pulled back to 297; content 400 high gives maxTop 0 and disables the
			// scroller.
			int maxTop=Math.Max( maxHeight-pageHeight, 0);
			int minTop=Math.Min( panelScroller.Value, maxTop);
			pagePanel.ScrollOffset=minTop;
			panelScroller.Maximum=maxHeight;
			panelScroller.Enabled=0<maxTop;
			panelScroller.LargeChange=pageHeight;
			Invalidate();
		}
		
		private void pagePanel_SizeChanged(object sender, EventArgs e)		{	RefreshScroll();	}
		private void pagePanel_MaxHeightChanged( object sender, EventArgs e)	{	RefreshScroll();	}
		private void panelScroller_Scroll(object sender, ScrollEventArgs e)		{	RefreshScroll();	}

		public void InterceptMouse_MouseWheel(object sender, MouseEventArgs e)
		{
			CRect fullRect= new CRect(
				Math.Min(panelScroller.Left, pagePanel.Left ),
				Math.Min(panelScroller.Top , pagePanel.Top  ),
				Math.Max(panelScroller.Right, pagePanel.Right ),
				Math.Max(panelScroller.Bottom, pagePanel.Bottom ));
			Rectangle screenRect=this.RectangleToScreen(fullRect.ToRectangle());

			// Delta is subtracted, so a positive delta (wheel up) scrolls toward the top; the
			// value is kept at or below Maximum minus LargeChange, the content height less the
			// visible height.
			if (panelScroller.Enabled && screenRect.Contains( e.X, e.Y ))
				panelScroller.Value=Math.Min(Math.Max( panelScroller.Minimum, panelScroller.Value-e.Delta),panelScroller.Maximum-panelScroller.LargeChange);
			RefreshScroll();
		}

		bool building=false;
		void ModelToView()
		{
			// The flag stops the ControlAdded and ControlRemoved handlers from marking the editor
			// changed while the list is refilled.
			building=true;
			pagePanel.Mode=checklists.Mode;
			pagePanel.PagesClear();
			foreach (PageBase page in checklists.Mode.Pages)
				pagePanel.PagesAdd( page);
			pagePanel.RepositionControls();
			building=false;
		}

		// ModePanelPages raises no change event: a page added, inserted, pasted, removed or dragged
		// to another place adds or removes its item, and pasting a style goes through the item.
		private void pagePanel_ControlAdded(object sender, ControlEventArgs e)
		{
			((ModePanelItem)e.Control).MenuPasteStyleClicked+=new EventHandler( pagePanel_PagesChanged);
			// Each item is subscribed here and unsubscribed when removed, so rebuilding the list
			// leaves no duplicate handlers.
			if (!building) Changed=true;
		}

		private void pagePanel_ControlRemoved(object sender, ControlEventArgs e)
		{
			((ModePanelItem)e.Control).MenuPasteStyleClicked-=new EventHandler( pagePanel_PagesChanged);
			if (!building) Changed=true;
		}

		private void pagePanel_PagesChanged(object sender, EventArgs e)	{	Changed=true;	}
		
		public override void Activate()
		{
			// The flag keeps the wheel handler subscribed at most once, whatever the number of
			// calls.
			if (!isActivated)
			{
				InterceptMouse.MouseWheel+=new MouseEventHandler(InterceptMouse_MouseWheel);
				isActivated=true;
			}
		}

		public override void Deactivate()
		{
			if (isActivated)
			{				
				InterceptMouse.MouseWheel-=new MouseEventHandler(InterceptMouse_MouseWheel);
				isActivated=false;
			}
		}

		public override bool Changed
		{
			get
			{
				// Edits in the open page are kept when it closes, so they count already.
				return changed || (pageEditor!=null && pageEditor.IsChanged());
			}
			set
			{
				// The notification is raised even when the value does not change.
				changed=value;
				OnFileChanged(this);
			}
		}

		public override string CurrentFile
		{
			get
			{
				return currentFile;
			}
			set
			{
				currentFile= value;
			}
		}

		public override LXDeviceType Device
		{			
			get
			{
				return checklists.DeviceType;
			}
		}

		protected override void Dispose( bool disposing)
		{
			if (disposing && components!=null)
			{
				components.Dispose();
			}
			base.Dispose( disposing);
		}

		private void InitializeComponent()
		{
			components=new Container();
			panelScroller=new VScrollBar();
			mainPanel=new Panel();
			pagePanel=new ModePanelPages();
			SuspendLayout();
			// panelScroller
			panelScroller.Anchor=AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			panelScroller.Location=new Point( 195, 0);
			panelScroller.Name="panelScroller";
			panelScroller.Size=new Size( 17, 503);
			panelScroller.TabIndex=5;
			panelScroller.Scroll+=new ScrollEventHandler( panelScroller_Scroll);
			// mainPanel
			mainPanel.Anchor=AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			mainPanel.Location=new Point( 216, 1);
			mainPanel.Margin=new Padding( 4, 1, 0, 0);
			mainPanel.Name="mainPanel";
			mainPanel.Size=new Size( 650, 502);
			mainPanel.TabIndex=6;
			// pagePanel
			pagePanel.AllowDrop=true;
			pagePanel.Anchor=AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			pagePanel.BackColor=Color.LightGray;
			pagePanel.Location=new Point( 0, 0);
			pagePanel.Margin=new Padding( 0);
			pagePanel.Mode=null;
			pagePanel.Name="pagePanel";
			pagePanel.ScrollOffset=0;
			pagePanel.Size=new Size( 195, 503);
			pagePanel.TabIndex=0;
			pagePanel.PageSelect+=new ModePanelPages.PageEventHandler( pagePanel_PageSelect);
			pagePanel.MaxHeightChanged+=new EventHandler( pagePanel_MaxHeightChanged);
			pagePanel.SizeChanged+=new EventHandler( pagePanel_SizeChanged);
			pagePanel.ControlAdded+=new ControlEventHandler( pagePanel_ControlAdded);
			pagePanel.ControlRemoved+=new ControlEventHandler( pagePanel_ControlRemoved);
			// ChecklistEditor
			AutoScaleDimensions=new SizeF( 6F, 13F);
			AutoScaleMode=AutoScaleMode.Font;
			Controls.Add( mainPanel);
			Controls.Add( panelScroller);
			Controls.Add( pagePanel);
			Name="ChecklistEditor";
			Size=new Size( 866, 503);
			ResumeLayout( false);
		}
	}
}
