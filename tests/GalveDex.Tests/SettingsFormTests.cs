/*
 * These tests change profile settings through SettingsForm's group list and property grid, then
 * save the profile with XmlTool and read it back. Set picks a group by its type name, then writes
 * through the descriptor of whatever object the grid shows. Get reads the same way from a
 * profile's settings. Further tests cover the settings' type converters, the glider polar choice
 * and the unit conversion of altitude warnings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalveDex.Core;
using GalveDex.Core.Converters;
using GalveDex.Core.Enums;
using GalveDex.GUI;
using GalveDex.XML;
using GalveDex.XML.Structure;
using GalveDex.XML.Structure.Settings;
using Xunit;

namespace GalveDex.Tests
{
	public class SettingsFormTests
	{
		/// <summary>
		/// Picks a group in the form's list and sets a value through the grid's property
		/// descriptor, as the grid does.
		/// </summary>
		private static void Set(SettingsForm form, string group, string property, object value)
		{
			// Single needs exactly one ListBox and one PropertyGrid among the form's direct child
			// controls.
			ListBox list = form.Controls.OfType<ListBox>().Single();
			// Choosing the group in the list is what makes the grid show that group's object on
			// the next line.
			list.SelectedItem = list.Items.Cast<SettingsBase>().Single(s => s.GetType().Name == group);
			object settings = form.Controls.OfType<PropertyGrid>().Single().SelectedObject;
			TypeDescriptor.GetProperties(settings)[property].SetValue(settings, value);
		}

		private static object Get(Profile profile, string group, string property)
		{
			// Single throws if the profile lacks the group or has it twice.
			SettingsBase settings = profile.Settings.Single(s => s.GetType().Name == group);
			return TypeDescriptor.GetProperties(settings)[property].GetValue(settings);
		}

		[Fact]
		public void SettingsChangedInTheFormAreSavedAndOpenedAgain()
		{
			LXFontLoader.Load();
			Profile profile = XmlTool.LoadDefaultProfile(LXDeviceType.LX9000Landscape);
			using (SettingsForm form = new SettingsForm(profile))
			{
				// A colour with alpha 200 checks that the alpha survives saving as well as the
				// RGB.
				Set(form, "MapSettings", "ClrWind", Color.FromArgb(200, 10, 20, 30));
				Set(form, "MapSettings", "ShowAirspace", false);
				Set(form, "MapSettings", "AirspaceMaxAlt", 3000d);
				// Only the glider name is set; the saved A is later compared with that list
				// entry's A.
				Set(form, "GliderSettings", "GliderType", PolarListConverter.FullList[2].GliderType);
				// Setting the Imperial system is expected to make the saved altitude unit feet.
				Set(form, "UnitsSettings", "System", UnitSystem.Imperial);
				Set(form, "GearWarningSettings", "GearWarnAlt", 350d);
			}
			string file = Path.GetTempFileName();
			try
			{
				// The form is already disposed, so the changes must have gone into the profile
				// object itself.
				XmlTool.Serialize(profile, file);
				Profile opened = XmlTool.Deserialize(file);

				foreach (var p in new[] { "ClrWind", "ShowAirspace", "AirspaceMaxAlt" })
					Assert.Equal(Get(profile, "MapSettings", p), Get(opened, "MapSettings", p));
				Assert.Equal(PolarListConverter.FullList[2].A, (float)Get(opened, "GliderSettings", "A"));
				Assert.Equal(CustomAltitudeUnits.Ft, Get(opened, "UnitsSettings", "Altitude"));
				Assert.Equal(350d, Get(opened, "GearWarningSettings", "GearWarnAlt"));
				// FaiDist is never touched, so its default of 750000 must also come through the
				// round trip.
				Assert.Equal(750000d, Get(opened, "OptimizationSettings", "FaiDist"));
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Theory]
		[InlineData(typeof(YesNoConverter), true, "Yes")]
		[InlineData(typeof(OnOffConverter), false, "Off")]
		[InlineData(typeof(ShowHideConverter), true, "Show")]
		[InlineData(typeof(IntNodataConverter), Globals.NODATA, Globals.csNA)]
		[InlineData(typeof(IntNodataConverter), 12, "12")]
		[InlineData(typeof(FloatNodataConverter), (float)Globals.NODATA, Globals.csNA)]
		[InlineData(typeof(DoubleNodataConverter), (double)Globals.NODATA, Globals.csNA)]
		public void ConvertersShowAndReadTheirText(Type converterType, object value, string text)
		{
			TypeConverter converter = (TypeConverter)Activator.CreateInstance(converterType);

			Assert.Equal(text, converter.ConvertToString(value));
			// Reading the shown text back must give the original value, including the NODATA
			// cases.
			Assert.Equal(value, converter.ConvertFromString(text));
		}

		[Fact]
		public void EnumDescriptionConverterShowsAndReadsTheDescription()
		{
			TypeConverter converter = new EnumDescConverter(typeof(AltWarningsSettings.AltWarnUnit));

			Assert.Equal("m AGL", converter.ConvertToString(AltWarningsSettings.AltWarnUnit.MAGL));
			Assert.Equal(AltWarningsSettings.AltWarnUnit.FL, converter.ConvertFromString("FL"));
		}

		[Fact]
		public void PickingAGliderFromThePolarListTakesItsWholePolar()
		{
			GliderSettings glider = new GliderSettings();
			SPolar chosen = PolarListConverter.FullList[3];
			PropertyDescriptor type = TypeDescriptor.GetProperties(glider)["GliderType"];

			// The glider name must be one of the converter's standard values, the list the grid
			// offers.
			Assert.Contains(chosen.GliderType, type.Converter.GetStandardValues().Cast<string>());
			type.SetValue(glider, chosen.GliderType);

			Assert.Equal(new[] { chosen.A, chosen.B, chosen.C }, new[] { glider.A, glider.B, glider.C });
		}

		[Fact]
		public void AltitudeWarningShowsMetresInTheChosenUnitSystem()
		{
			// DefaultUnits is static and shared, so it is kept here and restored in finally for
			// other tests.
			UnitsSettings saved = Units.DefaultUnits;
			try
			{
				UnitsSettings units = new UnitsSettings();
				Units.DefaultUnits = units;
				// A unit number past the list follows the profile's altitude unit.
				AltWarningsSettings.SAltWarnItem item = new AltWarningsSettings.SAltWarnItem { dAlt = 1000, iUnit = 99 };

				units.System = UnitSystem.Metric;
				Assert.Equal(1000, item.Altitude);
				units.System = UnitSystem.Imperial;
				// 1000 m divided by 0.3048 m per foot is 3280.8399 ft.
				Assert.Equal(3280.8399, item.Altitude);
				item.Altitude = 3281;
				// 3281 ft times 0.3048 is 1000.0488 m, which is 1000.05 to two places.
				Assert.Equal(1000.05, item.dAlt, 2);
			}
			finally
			{
				Units.DefaultUnits = saved;
			}
		}
	}
}
