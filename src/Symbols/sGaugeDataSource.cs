/*
 * Holds a gauge data source and lane flags; lanes show only when LaneAB bits are set and the
 * source is EBox or TransponderAssembly.
 */
using System;
using GalveDex.XML.Structure.Code.XSD;

namespace GalveDex.Symbols {
	[Serializable] 
	struct sGaugeDataSource {
		public eGaugeDataSource selected;
		public eGaugeDataLane lane;
		
		public bool hasLanes() {
			return (lane & eGaugeDataLane.LaneAB) != 0;
		}
		public bool showLanes() {
			return ((selected == eGaugeDataSource.EBox || selected == eGaugeDataSource.TransponderAssembly) && hasLanes());
		}
	}
}
