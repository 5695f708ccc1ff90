/*
 * Stores application settings through a single RegistryHelper rooted at the company and product
 * names. Form geometry is saved as one pipe-separated string. When it is read back, it is clamped
 * into the form's current screen working area before being applied.
 */
using System;
using System.Collections;

using System.Drawing;
using System.Windows.Forms;

namespace GalveDex.Core
{
	/// <summary>
	/// Summary description for SettingsHelper.
	/// </summary>
	internal class SettingsHelper
	{
		#region Members

		static RegistryHelper registry = new RegistryHelper(Application.CompanyName + "\\" + Application.ProductName);

		#endregion

		#region Static Public Methods

		public static object Read(string name)
		{
			return registry[name];
		}

		public static void Save(string name, object value)
		{
			registry[name] = value;
		}

		public static ArrayList ReadRecentFilesList()
		{
			return registry.RecentFiles;
		}

		public static void SaveRecentFilesList(ArrayList recentFiles)
		{
			registry.RecentFiles = recentFiles;
		}

		/// <summary>
		/// Saves the geometry of a form to the registry.
		/// </summary>
		/// <param name="settingName">The registry key.</param>
		/// <param name="form">The form.</param>
		public static void SaveGeometry(string settingName, Form form)
		{
			// Format is X|Y|Width|Height|WindowState, for example "100|50|800|600|Normal".
			Save(settingName, form.Location.X + "|" + form.Location.Y + "|" + form.Size.Width + "|" + form.Size.Height + "|" + form.WindowState);
		}

		/// <summary>
		/// Reads a form's geometry from the registry.
		/// </summary>
		/// <param name="settingName">The registry key.</param>
		/// <param name="form">The form.</param>
		public static void ApplyGeometry(string settingName, Form form)
		{
			// A missing value returns early; a short or unparsable string throws and is swallowed
			// before the form is changed.
			try
			{
				string settings = Read(settingName) as string;
				if (string.IsNullOrEmpty(settings))
					return;

				string[] props = settings.Split('|');
				string windowState = props[ 4 ];

				Rectangle workingRectangle = Screen.GetWorkingArea(form);
				Point p = new Point(Math.Max(int.Parse(props[ 0 ]), workingRectangle.X),
								Math.Max(int.Parse(props[ 1 ]), workingRectangle.Y));

				// Only Normal and Maximized are restored; any other saved state, such as
				// Minimized, leaves the form unchanged.
				if (windowState == "Normal")
				{
					//constrain window to working area
					Size s = new Size(Math.Min(int.Parse(props[ 2 ]), workingRectangle.Width),
									Math.Min(int.Parse(props[ 3 ]), workingRectangle.Height));

					// Shifts the window back so its far corner fits: with work area 0,0,1920,1040
					// and saved 1800|900|400|300, the corner (2200,1200) clamps to (1920,1040) and
					// the location becomes (1520,740).
					Point p1 = new Point(Math.Min(p.X + s.Width, workingRectangle.X + workingRectangle.Width), Math.Min(p.Y + s.Height, workingRectangle.Y + workingRectangle.Height));
					p = p1 - s;

					form.Location = p;
					form.Size = s;
					form.StartPosition = FormStartPosition.Manual;
					form.WindowState = FormWindowState.Normal;
				}
				else if (windowState == "Maximized")
				{
					form.Location = p;
					form.StartPosition = FormStartPosition.Manual;
					form.WindowState = FormWindowState.Maximized;
				}
			}
			catch { }
		}
		#endregion
	}
}
