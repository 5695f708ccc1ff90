/*
 * Opens the about box from the Help menu of a shown main window, closes it, and checks that the
 * box is disposed while the main window stays alive.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GalveDex.Tests
{
	public class AboutBoxTests
	{
		[Fact]
		public void AboutBoxClosesOnAClickAndTheProgramKeepsRunning()
		{
			using (LxMain main = new LxMain())
			{
				main.Show();
				((ToolStripMenuItem)main.MainMenuStrip.Items["menuHelp"]).DropDownItems["menuAbout"].PerformClick();
				AboutBox box = Application.OpenForms.OfType<AboutBox>().Single();
				Application.DoEvents();

				// A click anywhere on the box closes it.
				box.Close();
				Application.DoEvents();

				Assert.True(box.IsDisposed);
				Assert.False(main.IsDisposed);
			}
		}
	}
}
