namespace GalveDex
{
	using System;
	using System.Windows.Forms;
	using GalveDex.Core;
	using GalveDex.GUI;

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
			Application.AddMessageFilter(new InterceptMouse());
			Application.Run(new LxMain());
		}
	}
}
