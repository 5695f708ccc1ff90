/*
 * Shows the device picker modally and answers it from its Shown event. One test clicks a button
 * and checks the dialog result and selected device; the other counts visible buttons with and
 * without a hidden device unlocked through LxMain's static flags.
 */
using System.Linq;
using System.Windows.Forms;
using GalveDex;
using GalveDex.Core.Enums;
using Xunit;

namespace GalveDex.Tests
{
	public class DeviceSelectorTests
	{
		[Fact]
		public void ClickingADeviceButtonSelectsItAndClosesWithOk()
		{
			using (DeviceSelector selector = new DeviceSelector())
			{
				selector.Shown += (s, e) => FindButton(selector, "LX9000 Landscape").PerformClick();
				Assert.Equal(DialogResult.OK, selector.ShowDialog());
				Assert.Equal(LXDeviceType.LX9000Landscape, selector.SelectedDevice);
			}
		}

		[Fact]
		public void HiddenDevicesShowOnlyOnceUnlocked()
		{
			// The flags are static and shared across tests, so all three are cleared here and
			// ShowEC7 is reset in finally.
			LxMain.ShowEC7 = LxMain.ShowEC10 = LxMain.ShowLX9080 = false;
			Assert.Equal(8, VisibleButtons());
			LxMain.ShowEC7 = true;
			try { Assert.Equal(9, VisibleButtons()); }
			finally { LxMain.ShowEC7 = false; }
		}

		private static int VisibleButtons()
		{
			int visible = 0;
			using (DeviceSelector selector = new DeviceSelector())
			{
				selector.Shown += (s, e) =>
				{
					visible = selector.Controls[0].Controls.Cast<Control>().Count(c => c.Visible);
					selector.Close();
				};
				selector.ShowDialog();
			}
			return visible;
		}

		internal static Button FindButton(Form form, string text)
		{
			return form.Controls[0].Controls.OfType<Button>().First(b => b.Text == text);
		}
	}
}
