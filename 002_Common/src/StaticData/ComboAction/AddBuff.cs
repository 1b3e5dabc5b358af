/*
 * Combo action that names a buff by string id and reports zero hits.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.ComboAction
{
	[Serializable]
	[XmlType("AddBuff")]
	public class AddBuff : ComboActionInfo
	{
		public override int HitCount => 0;
		public string BuffId;
	}
}
