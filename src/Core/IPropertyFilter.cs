/*
 * Exposes an owning TPanel and an untyped ArrayList of visible properties.
 */
using System.Collections;
using GalveDex.GUI.Transparent;

namespace GalveDex.Core
{
	public interface IPropertyFilter
	{
		TPanel Parent { get; }
		ArrayList VisibleProperties { get; }
	}
}
