/*
 * Lists 17 airspace element kinds; _Count follows the last one, so its value is 17.
 */
namespace GalveDex.Core
{
	internal enum AsElement
	{
		ClassA,
		ClassB,
		ClassC,
		ClassD,
		ClassE,
		ClassF,
		ControlZone,
		RestrictedZone,
		ProhibitedZone,
		DangerousZone,
		GliderSector,
		Airway,
		TransponderMandatoryZone,
		MilitaryZone,
		Other,
		RadioMandatoryZone,
		Notam,
		_Count
	}
}
