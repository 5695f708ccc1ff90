using System;
using System.Linq;
using System.Windows.Forms;

namespace GalveDex.Tests
{
	internal static class ModalDialogs
	{
		/// <summary>
		/// Runs the user's part in the next modal dialog of that kind once it is shown.
		/// </summary>
		public static void WhenShown<T>(Action<T> user) where T : Form
		{
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form == null) return;
				timer.Dispose();
				user(form);
			};
			timer.Start();
		}
	}
}
