using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

using GalveDex.Core.Enums;

namespace GalveDex.GUI.Editors.FontFlagsEditor
{
	/// <summary>
	///	The control editor for the FontFlags editor.
	/// </summary>
	partial class FontFlagsPicker : UserControl
	{
		IWindowsFormsEditorService edSvc = null;

		/// <summary>
		/// The current font flags.
		/// </summary>
		public FontFlags FontFlags { get; set; }

		/// <summary>
		/// The flags allowed to edit.
		/// </summary>
		public FontFlags AllowedFlags { get; set; }

		/// <summary>
		/// Create the FontFlags editor.
		/// </summary>
		public FontFlagsPicker()
		{
			InitializeComponent();
			
			// Localize UI
            groupEffect.Text = Language.Lang.GetString( "FontFlagsPicker_Effect" );
            rOutlined2.Text = Language.Lang.GetString( "FontFlagsPicker_Outlined2px" );
            rOutlined1.Text = Language.Lang.GetString( "FontFlagsPicker_Outlined1px" );
            rSmooth.Text = Language.Lang.GetString( "FontFlags_Smooth" );
            groupStyle.Text = Language.Lang.GetString( "FontFlagsPicker_Style" );
            flagToolTip.SetToolTip( cUnderlined, Language.Lang.GetString( "FontFlags_Underlined" ) );
            flagToolTip.SetToolTip( cBold, Language.Lang.GetString( "FontFlags_Bold" ) );
            flagToolTip.SetToolTip( cItalic, Language.Lang.GetString( "FontFlags_Italic" ) );
		}

		/// <summary>
		/// Called when the OK button is clicked. Closes the dropdown.
		/// </summary>
		private void bAccept_Click(object sender, EventArgs e)
		{
			// Valid only between Start and End, while edSvc is set.
			edSvc.CloseDropDown();
		}

		/// <summary>
		/// Setup the UI.
		/// </summary>
		public void Start(IWindowsFormsEditorService service, FontFlags flags)
		{
			edSvc = service;
			FontFlags = flags;

			// Each Checked assignment raises CheckedChanged, so FontFlags_Changed rebuilds
			// FontFlags from the controls as they are set. The value stored above is replaced, and
			// it matches the controls only after the last assignment.
			cItalic.Checked = (flags & FontFlags.FF_ITALIC) != 0;
			// AllowedFlags must be set before Start. A disallowed flag keeps its checked state but
			// cannot be changed.
			cItalic.Enabled = (AllowedFlags & FontFlags.FF_ITALIC) != 0;
			cBold.Checked = (flags & FontFlags.FF_BOLD) != 0;
			cBold.Enabled = (AllowedFlags & FontFlags.FF_BOLD) != 0;
			cUnderlined.Checked = (flags & FontFlags.FF_UNDERLINE) != 0;
			cUnderlined.Enabled = (AllowedFlags & FontFlags.FF_UNDERLINE) != 0;
			groupStyle.Enabled = (cItalic.Enabled || cBold.Enabled || cUnderlined.Enabled);

			// Smooth is checked whenever neither outline bit is set, whether or not FF_SMOOTH
			// itself is set.
			rSmooth.Checked = (flags & (FontFlags.FF_OUTLINE | FontFlags.FF_OUTLINE2)) == 0;
			rSmooth.Enabled = (AllowedFlags & FontFlags.FF_SMOOTH) != 0;
			rOutlined1.Checked = (flags & FontFlags.FF_OUTLINE) != 0;
			rOutlined1.Enabled = (AllowedFlags & FontFlags.FF_OUTLINE) != 0;
			rOutlined2.Checked = (flags & FontFlags.FF_OUTLINE2) != 0;
			rOutlined2.Enabled = (AllowedFlags & FontFlags.FF_OUTLINE2) != 0;
			groupEffect.Enabled = (rSmooth.Enabled || rOutlined1.Enabled || rOutlined2.Enabled);
		}

		/// <summary>
		/// Stop the UI editing.
		/// </summary>
		public void End()
		{
			// FontFlags keeps its last value so the caller can still read it.
			edSvc = null;
		}

		/// <summary>
		/// Called when the font flags are changed.
		/// </summary>
		private void FontFlags_Changed(object sender, EventArgs e)
		{
			// The value is built only from the controls, so bits other than these six are dropped.
			// With no outline chosen, FF_SMOOTH is added.
			FontFlags f = FontFlags.FF_NORMAL;
			if (cItalic.Checked)
				f |= FontFlags.FF_ITALIC;
			if (cBold.Checked)
				f |= FontFlags.FF_BOLD;
			if (cUnderlined.Checked)
				f |= FontFlags.FF_UNDERLINE;
			if (rOutlined1.Checked)
				f |= FontFlags.FF_OUTLINE;
			else if (rOutlined2.Checked)
				f |= FontFlags.FF_OUTLINE2;
			else
				f |= FontFlags.FF_SMOOTH;
			FontFlags = f;
		}
	}
}
