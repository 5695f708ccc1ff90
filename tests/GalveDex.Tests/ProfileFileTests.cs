/*
 * Checks profile files at two levels: whole profiles saved, opened, exported and imported through
 * XmlTool, and the raw file format written by SerializeToFile and read by DeserializeFromFile.
 * Each test works in its own temporary folder, which Dispose removes. Whole-profile XmlTool calls
 * run inside NoMessageBox, which closes any form that comes up on this thread and then fails the
 * test with its caption instead of hanging.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.Devices;
using GalveDex.Language;
using GalveDex.Symbols;
using GalveDex.XML;
using GalveDex.XML.Structure;
using GalveDex.XML.Structure.Base;
using GalveDex.XML.Structure.Modes;
using Xunit;

namespace GalveDex.Tests
{
	public class ProfileFileTests : IDisposable
	{
		private readonly string dir = Path.Combine(Path.GetTempPath(), "galvedex-" + Guid.NewGuid().ToString("N"));

		public ProfileFileTests()
		{
			LXFontLoader.Load();
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		#region Jobs

		[Theory]
		[InlineData(LXDeviceType.LX8000)]
		[InlineData(LXDeviceType.LX8080)]
		[InlineData(LXDeviceType.LX9000Portrait)]
		[InlineData(LXDeviceType.LX9000Landscape)]
		[InlineData(LXDeviceType.eCopilot7)]
		[InlineData(LXDeviceType.eCopilot10)]
		[InlineData(LXDeviceType.LX9070Portrait)]
		[InlineData(LXDeviceType.LX9070Landscape)]
		[InlineData(LXDeviceType.LX9050Portrait)]
		[InlineData(LXDeviceType.LX9050Landscape)]
		[InlineData(LXDeviceType.LX9080Portrait)]
		[InlineData(LXDeviceType.LX9080Landscape)]
		public void NewProfileLoadsTheDefaultOfTheChosenDevice(LXDeviceType type)
		{
			// Every device type must have a default profile with a home mode and symbols on the
			// first Apt page.
			Profile profile = NoMessageBox(() => XmlTool.LoadDefaultProfile(type));

			Assert.Equal(type, profile.Device.DeviceType);
			Assert.NotNull(profile.AppMain.Home);
			Assert.NotEmpty(((PageBase)profile.AppMain.Aptmode.Pages[0]).Symbols);
		}

		[Fact]
		public void SavedAndOpenedProfileExportsTheXmlExportedBeforeSaving()
		{
			Profile profile = NoMessageBox(() => XmlTool.LoadDefaultProfile(LXDeviceType.LX9000Landscape));
			// The export taken before saving is compared with the export after opening, so any
			// value lost in the file round trip shows up as a text difference.
			string before = Export(profile);

			string file = Path.Combine(dir, "a.lxp");
			NoMessageBox(() => { XmlTool.Serialize(profile, file); return 0; });
			Profile opened = NoMessageBox(() => XmlTool.Deserialize(file));

			Assert.Equal(LXDeviceType.LX9000Landscape, opened.Device.DeviceType);
			Assert.Equal(before, Export(opened));
		}

		[Fact]
		public void ExportWritesPlainProfileXmlThatReadsBack()
		{
			Profile profile = NoMessageBox(() => XmlTool.LoadDefaultProfile(LXDeviceType.LX9000Portrait));
			string exported = Export(profile);

			// The empty profile gets the same device as the exported one before it is read into.
			Profile imported = new Profile();
			LXDevice.SetProfileDevice(imported, LXDeviceType.LX9000Portrait);
			using (Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(exported)))
				NoMessageBox(() => { XmlTool.XmlDeserialize(stream, imported); return 0; });

			Assert.StartsWith("<?xml", exported);
			Assert.Equal(exported, Export(imported));
		}

		#endregion

		#region File layer

		[Theory]
		[InlineData(LXDeviceType.LX8000, "LXP8")]
		[InlineData(LXDeviceType.LX8080, "LXP9")]
		[InlineData(LXDeviceType.LX9000Portrait, "LX9P")]
		[InlineData(LXDeviceType.LX9000Landscape, "LX9L")]
		[InlineData(LXDeviceType.eCopilot7, "UL70")]
		[InlineData(LXDeviceType.eCopilot10, "UL10")]
		[InlineData(LXDeviceType.LX9070Portrait, "L97P")]
		[InlineData(LXDeviceType.LX9070Landscape, "L97L")]
		[InlineData(LXDeviceType.LX9050Portrait, "L95P")]
		[InlineData(LXDeviceType.LX9050Landscape, "L95L")]
		[InlineData(LXDeviceType.LX9080Portrait, "L98P")]
		[InlineData(LXDeviceType.LX9080Landscape, "L98L")]
		public void FileStartsWithTheMagicOfItsDeviceAndIsReadBackAsThatDevice(LXDeviceType type, string magic)
		{
			string file = WriteFile(type, "<profile />");
			byte[] bytes = File.ReadAllBytes(file);

			// Each file starts with a four-character ASCII magic for its device, followed by the
			// value 24 as a 32-bit number at offset 4.
			Assert.Equal(magic, Encoding.ASCII.GetString(bytes, 0, 4));
			Assert.Equal(24u, BitConverter.ToUInt32(bytes, 4));
			LXDevice device = null;
			Assert.Equal("<profile />", ReadFile(file, ref device));
			// The reader sets the device from the file itself; it was null before the call.
			Assert.Equal(type, device.DeviceType);
		}

		[Theory]
		[InlineData(16, 8)]
		[InlineData(23, 1)]
		public void PlainTextIsPaddedToWholeBlocksAndThePaddingIsStripped(int length, int padding)
		{
			string text = new string('x', length);
			string file = WriteFile(LXDeviceType.LX8000, text);

			// Both cases end at 24 body bytes: 16 text bytes get 8 padding bytes and 23 get 1, so
			// text that already fills whole blocks still gains padding; reading strips exactly the
			// padding.
			Assert.Equal(24 + length + padding, new FileInfo(file).Length);
			LXDevice device = null;
			Assert.Equal(text, ReadFile(file, ref device));
		}

		[Fact]
		public void FileWithOneByteChangedIsRefusedAsCorrupted()
		{
			string file = WriteFile(LXDeviceType.LX9000Landscape, "<profile><gui /></profile>");
			byte[] bytes = File.ReadAllBytes(file);
			// Flips one bit of byte 30; the reader must notice the change and throw with the
			// localised corrupted-file message.
			bytes[30] ^= 0x01;
			File.WriteAllBytes(file, bytes);

			LXDevice device = null;
			Exception ex = Assert.ThrowsAny<Exception>(() => ReadFile(file, ref device));
			Assert.Equal(Lang.GetString("Exception_FileIsCorrupted"), ex.Message);
		}

		[Theory]
		[InlineData(new byte[] { 0x61, 0x62, 0x63 })]
		[InlineData(new byte[] { 0x00, 0x3C, 0xFE, 0x0A, 0x80, 0x26 })]
		public void FileDataTravelsWithTheSavedProfile(byte[] data)
		{
			Profile profile = NoMessageBox(() => XmlTool.LoadDefaultProfile(LXDeviceType.LX8000));
			profile.AptFiles = data;
			profile.MapFiles = data.Concat(data).ToArray();

			string file = Path.Combine(dir, "f.lxp");
			NoMessageBox(() => { XmlTool.Serialize(profile, file); return 0; });
			Profile opened = NoMessageBox(() => XmlTool.Deserialize(file));

			Assert.Equal(data, opened.AptFiles);
			Assert.Equal(data.Concat(data).ToArray(), opened.MapFiles);
			// WpFiles was never set and stays null after reopening.
			Assert.Null(opened.WpFiles);
		}

		[Fact]
		public void ModeOrderHomeAndMessageLayoutSurviveSaving()
		{
			Profile profile = NoMessageBox(() => XmlTool.LoadDefaultProfile(LXDeviceType.LX9070Landscape));
			// Reverses the mode order, disables Tp, makes Task the home mode and gives Apt a
			// message symbol with set bounds, so that each of these must survive saving and
			// opening.
			profile.AppMain.ModeList.Reverse();
			profile.AppMain.GetMode(typeof(TpMode)).Enabled = false;
			profile.AppMain.Home = profile.AppMain.GetMode(typeof(TaskMode));
			profile.AppMain.Aptmode.Message = new MsgSym(null);
			profile.AppMain.Aptmode.Message.SetBounds(0, 40, 200, 60);

			string file = Path.Combine(dir, "m.lxp");
			NoMessageBox(() => { XmlTool.Serialize(profile, file); return 0; });
			Profile opened = NoMessageBox(() => XmlTool.Deserialize(file));

			Assert.Equal(EnabledModes(profile), EnabledModes(opened));
			Assert.False(opened.AppMain.GetMode(typeof(TpMode)).Enabled);
			Assert.IsType<TaskMode>(opened.AppMain.Home);
			Assert.Equal(new Rectangle(0, 40, 200, 60), opened.AppMain.Aptmode.Message.Bounds);
		}

		#endregion

		private static string[] EnabledModes(Profile profile)
		{
			return profile.AppMain.ModeList.Where(m => m.Enabled).Select(m => m.GetType().Name).ToArray();
		}

		/// <summary>
		/// Always writes to the same export.xml, so each call overwrites the previous export.
		/// </summary>
		private string Export(Profile profile)
		{
			string file = Path.Combine(dir, "export.xml");
			Assert.True(NoMessageBox(() => XmlTool.XmlSerialize(file, profile)));
			return File.ReadAllText(file);
		}

		/// <summary>
		/// The text goes into a stream as UTF-8, and SerializeToFile writes it with the device's
		/// header to raw.lxp.
		/// </summary>
		private string WriteFile(LXDeviceType type, string text)
		{
			string file = Path.Combine(dir, "raw.lxp");
			using (MemoryStream stream = new MemoryStream())
			{
				byte[] bytes = Encoding.UTF8.GetBytes(text);
				stream.Write(bytes, 0, bytes.Length);
				XmlTool.SerializeToFile(stream, type, file);
			}
			return file;
		}

		private static string ReadFile(string file, ref LXDevice device)
		{
			Stream stream = new MemoryStream();
			// The stream is passed by reference; the cast below assumes it is still a MemoryStream
			// after the call.
			XmlTool.DeserializeFromFile(file, ref stream, ref device);
			return Encoding.UTF8.GetString(((MemoryStream)stream).ToArray());
		}

		/// <summary>
		/// XmlTool reports its errors in a message box; this closes such a box of this thread, so
		/// the test fails with its caption instead of waiting forever.
		/// </summary>
		private static T NoMessageBox<T>(Func<T> job)
		{
			string caption = null;
			// A Windows Forms timer ticks only while this thread pumps messages, as it does inside
			// a message box's modal loop; a job that shows no box finishes before any tick.
			using (Timer timer = new Timer { Interval = 1000 })
			{
				timer.Tick += (s, e) =>
				{
					// InvokeRequired is false only for forms created on this thread, so closing
					// them directly is allowed.
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToArray())
					{
						caption = box.Text;
						box.Close();
					}
				};
				timer.Start();
				T result = job();
				// Once the job has returned, any caption that was caught fails the test.
				Assert.True(caption == null, "A message box came up: " + caption);
				return result;
			}
		}
	}
}
