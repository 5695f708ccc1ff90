using System;
using System.Linq;
using System.Windows.Forms;

namespace GalveDex.Tests
{
	internal static class ModalDialogs
	{
		/// <summary>
		/// Runs the user's part in the next modal dialog of that kind (and caption, if given) once
		/// it is shown.
		/// </summary>
		public static void WhenShown<T>(Action<T> user, string caption = null) where T : Form
		{
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (caption == null || f.Text == caption));
				if (form == null) return;
				timer.Dispose();
				user(form);
			};
			timer.Start();
		}
	}
}
