using System;
using System.Drawing;

using GalveDex.Devices;
using GalveDex.GUI.Transparent;
using GalveDex.Interfaces;
using GalveDex.Symbols;
using GalveDex.Symbols.Base;
using GalveDex.XML.Structure;
using GalveDex.XML.Structure.Base;

namespace GalveDex.Core
{
	/// <summary>
	/// Convert profile and all data to another screen resolution.
	/// </summary>
	public class ProfileConverter
	{
		/// <summary>
		/// Convert a profile to the target device.
		/// </summary>
		/// <param name="profile">The profile.</param>
		/// <param name="targetDevice">The target device.</param>
		/// <returns>Converted Profile.</returns>
		public static Profile Convert(Profile profile, LXDevice targetDevice)
		{
			Profile newProfile = new Profile();
			newProfile.Device = targetDevice;
			newProfile.CopySettingsFrom(profile);

			AppMain oldMain = profile.AppMain;
			AppMain newMain = newProfile.AppMain;

			// Both dimensions must match for the plain copy path. Layouts are then cloned without
			// scaling and IsDefault is carried over.
			if (profile.Device.ScreenSize.Width == targetDevice.ScreenSize.Width && profile.Device.ScreenSize.Height == targetDevice.ScreenSize.Height)
			{
				newProfile.OriginalXML = profile.OriginalXML;
				newProfile.Message = profile.Message;
				foreach (IMode mode in oldMain.ModeList)
				{
					// Static modes are not copied; the new profile keeps the instance it already
					// holds.
					if (mode is StaticModeBase)
						newMain.SetMode(mode.GetType(), newMain.GetMode(mode.GetType()));
					else
						CopyMode(mode, newMain.GetMode(mode.GetType()), targetDevice);
				}
				newMain.IsDefault = oldMain.IsDefault;
			}
			else //Convert
			{
				Size curSize = profile.ScreenSize;
				Size newSize = targetDevice.ScreenSize;
				// Float division keeps fractional factors. For example, 320x240 to 480x272 gives
				// hScale 1.5 and vScale 1.1333.
				float hScale = (float)newSize.Width / (float)curSize.Width;
				float vScale = (float)newSize.Height / (float)curSize.Height;

				newProfile.OriginalXML = profile.OriginalXML;
				newProfile.Message = null;
				if (profile.Message != null)
				{
					newProfile.Message = new MsgSym(null);
					
					Rectangle b = profile.Message.Bounds;
					// Edges are scaled and the size is derived from them. For example, Left 10 and
					// Right 50 with hScale 1.5 give Left 15 and Width 75 - 15 = 60.
					newProfile.Message.Left = (int)((float)b.Left * hScale);
					newProfile.Message.Top = (int)((float)b.Top * vScale);
					newProfile.Message.Width = (int)((float)b.Right * hScale) - newProfile.Message.Left;
					newProfile.Message.Height = (int)((float)b.Bottom * vScale) - newProfile.Message.Top;
					newProfile.Message.ExpandDir = profile.Message.ExpandDir;
				}
				foreach (IMode mode in oldMain.ModeList)
				{
					if (mode is StaticModeBase)
						newMain.SetMode(mode.GetType(), newMain.GetMode(mode.GetType()));
					else
						CopyScaleMode(mode, newMain.GetMode(mode.GetType()), hScale, vScale, targetDevice);
				}
				// A converted profile is never marked as default.
				newMain.IsDefault = false;
			}
			
			return newProfile;
		}

	   /// <summary>
		/// Convert a checklist to the target device.
		/// </summary>
		/// <param name="checklists">The checklist.</param>
		/// <param name="targetDevice">The target device.</param>
		/// <returns>Converted checklist.</returns>
		public static Checklists Convert(Checklists checklists, LXDevice targetDevice)
		{
			Checklists newChecklists = new Checklists(targetDevice.DeviceType);

			// Checklists follow the same rule: an exact size match copies, anything else scales.
			if (checklists.Device.ScreenSize.Width == targetDevice.ScreenSize.Width && checklists.Device.ScreenSize.Height == targetDevice.ScreenSize.Height)
			{
                CopyMode(checklists.Mode, newChecklists.Mode, targetDevice);
            }
			else //Convert
			{
				Size curSize = checklists.Device.ScreenSize;
				Size newSize = targetDevice.ScreenSize;
				float hScale = (float)newSize.Width / (float)curSize.Width;
				float vScale = (float)newSize.Height / (float)curSize.Height;

                CopyScaleMode(checklists.Mode, newChecklists.Mode, hScale, vScale, targetDevice);
			}
			
			return newChecklists;
		}


      /// <summary>
      /// Convert a profile's mode to a page with scale factors specified
      /// by hScale and vScale.  For example, if the old resolution is 640x480
      /// and the new resolution is 800x600, then 
      ///		hScale = 800/640 = 1.25
      ///		vScale = 600/480 = 1.25
		/// </summary>
		/// <param name="oldMode">input mode</param>
		/// <param name="newMode">output mode</param>
		/// <param name="hScale">horizontal scale factor</param>
		/// <param name="vScale">vertical scale factor</param>
		/// <param name="targetDevice">target device resolution</param>
      private static void CopyScaleMode(IMode oldMode, IMode newMode, float hScale, float vScale, LXDevice targetDevice)
      {
			int height = targetDevice.ScreenSize.Height;
			newMode.Enabled = oldMode.Enabled;
			// Existing pages are dropped so the target holds only the converted ones.
			newMode.Pages.Clear();
			// A panel the size of the target screen becomes the parent of every rescaled non-plane
			// symbol.
			TPanel p = new TPanel();
			p.SetBounds(0, 0, targetDevice.ScreenSize.Width, height);
			// The mean factor is used for quantities not tied to one axis. For example, (1.5 +
			// 1.1333) / 2 = 1.3167, so font 12 becomes (int)15.8 = 15.
			double scale = 0.5f*(hScale+vScale);

			foreach (PageBase o in oldMode.Pages)
			{
				PageBase n = o.Clone();
				newMode.Thermal = oldMode.Thermal;
				n.DataStyle.FontSize = (int)((n.DataStyle.FontSize * scale));
				n.SingleStyle.FontSize = (int)((n.SingleStyle.FontSize * scale));
				n.TitleStyle.FontSize = (int)((n.TitleStyle.FontSize * scale));
               
					foreach (NavSym t in n.Symbols)
					{
						// Plane symbols keep their bounds. Only their size and their North and
						// Track points are scaled, and an empty Track stays empty.
						if (t is PlaneSym)
						{
							PlaneSym symp = t as PlaneSym;
							symp.WidthHeight = (int)((symp.WidthHeight * scale));
							symp.North = new Point((int)((symp.North.X * hScale)), (int)((symp.North.Y * vScale)));
							if (symp.Track != Point.Empty)
								symp.Track = new Point((int)((symp.Track.X * hScale)), (int)((symp.Track.Y * vScale)));
						}
						else
						{
							// Reparented before SetBounds so the new bounds apply within the
							// target-sized panel.
							t.Parent = p;
							// A square symbol stays square: its width decides its size.
							t.SetBounds((int)Math.Round((t.Left * hScale)), (int)Math.Round((t.Top * vScale)), (int)Math.Round((t.Width * hScale)), (int)Math.Round((t.Height * vScale)));
							// Symbols using the parent style take the page fonts scaled above.
							if (!t.UseParentStyle)
								t.FontSize = (int)((t.FontSize * scale));
						}
					}
               
				
				newMode.AddNewPage(n);
			}
        }

		/// <summary>
		/// Copies the mode.
		/// </summary>
		/// <param name="oldMode">The old mode.</param>
		/// <param name="newMode">The new mode.</param>
		/// <param name="targetDevice">The target device.</param>
		private static void CopyMode(IMode oldMode, IMode newMode, LXDevice targetDevice)
		{
			newMode.Enabled = oldMode.Enabled;
			newMode.Pages.Clear();
			newMode.Thermal = oldMode.Thermal;

			foreach (PageBase page in oldMode.Pages)
			{
				// Pages are cloned into the new mode, and so to the new device, with no rescaling.
				PageBase newPage = page.Clone();
				newMode.AddNewPage(newPage);
			}
		}
	}
}
