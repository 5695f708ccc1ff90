/*
 * Style get/set contract, plus a delegate type carrying the sender and an added object.
 */
using GalveDex.Symbols.Base;

namespace GalveDex.Core
{
	interface IHaveStyle
	{
		Style GetStyle();
		void SetStyle( Style s );
	}

	public delegate void ObjectAddedHandler( object sender, object obj );
}
