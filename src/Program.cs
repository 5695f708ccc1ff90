namespace GalveDex
{
	using System;
	using System.Windows.Forms;
	using GalveDex.Core;

	static class Program
	{
		/// <summary>
		/// The main entry point of the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			LXFontLoader.Load();
			Application.Run(new LxMain());
		}
	}
}
