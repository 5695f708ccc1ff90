/*
 * Defines three label display styles as a public enum.
 */
namespace GalveDex.Core.Converters
{
	public enum LabelStyle { Normal, TypeName, Ellipsis }
}
