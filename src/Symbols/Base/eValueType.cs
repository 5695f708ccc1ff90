namespace GalveDex.Symbols.Base
{
	/// <summary>
	/// How a tape's counter shows its value. evtIntegral10 must be 0: the tape picks the small
	/// last-digit font by testing for the member with value 0.
	/// </summary>
	public enum eValueType
	{
		evtIntegral10 = 0,
		evtIntegral = 1,
		evt1Decimal = 2
	}
}
