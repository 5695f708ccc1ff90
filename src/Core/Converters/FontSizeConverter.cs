using System.ComponentModel;

namespace GalveDex.Core.Converters
{
	/// <summary>
	/// Font size (pixels) converter that offers common sizes in a drop-down list; any other size
	/// may be typed.
	/// </summary>
	public class FontSizeConverter : Int32Converter
	{
		private static readonly StandardValuesCollection sizes = new StandardValuesCollection(
			new int[] { 8, 9, 10, 11, 12, 13, 14, 15, 16, 18, 20, 21, 24, 26, 28, 32, 36, 40, 48 });

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return false;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return sizes;
		}
	}
}
