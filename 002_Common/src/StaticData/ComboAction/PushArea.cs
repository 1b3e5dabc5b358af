/*
 * Combo action made up of a list of push area entries.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.Types;

namespace Common.StaticData.ComboAction
{
    [Serializable]
    [XmlType("PushArea")]
    public class PushArea : ComboActionInfo
    {
		public int TooltipHitcount;
		/// <summary>
		/// Returns whatever TooltipHitcount holds, which is 0 if the data leaves it unset.
		/// </summary>
		public override int HitCount { get { return TooltipHitcount; } }
		[XmlElement("PushAreaInfo")]
		public List<PushAreaInfo> PushAreaInfos;
	}
}
