using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalveDex.GUI.ActionReorder
{
	/// <summary>
	/// Flow panel whose children the user reorders by dragging: while the mouse button is held on a
	/// child, the child takes the place of the child under the pointer.
	/// </summary>
	public class ReorderPanel : FlowLayoutPanel
	{
		private Control dragged = null;

		protected override void OnControlAdded( ControlEventArgs e )
		{
			base.OnControlAdded( e );
			e.Control.MouseDown += new MouseEventHandler( child_MouseDown );
			e.Control.MouseMove += new MouseEventHandler( child_MouseMove );
			e.Control.MouseUp += new MouseEventHandler( child_MouseUp );
		}

		protected override void OnControlRemoved( ControlEventArgs e )
		{
			e.Control.MouseDown -= new MouseEventHandler( child_MouseDown );
			e.Control.MouseMove -= new MouseEventHandler( child_MouseMove );
			e.Control.MouseUp -= new MouseEventHandler( child_MouseUp );
			base.OnControlRemoved( e );
		}

		private void child_MouseDown( object sender, MouseEventArgs e )
		{
			if( e.Button == MouseButtons.Left )
				dragged = (Control)sender;
		}

		private void child_MouseUp( object sender, MouseEventArgs e )
		{
			dragged = null;
		}

		/// <summary>
		/// The child keeps the mouse captured while dragged, so the event's point is relative to it
		/// even outside its bounds.
		/// </summary>
		private void child_MouseMove( object sender, MouseEventArgs e )
		{
			if( dragged == null || sender != dragged )
				return;
			Control target = GetChildAtPoint( new Point( dragged.Left + e.X, dragged.Top + e.Y ) );
			if( target != null && target != dragged )
				Controls.SetChildIndex( dragged, Controls.GetChildIndex( target ) );
		}
	}
}
