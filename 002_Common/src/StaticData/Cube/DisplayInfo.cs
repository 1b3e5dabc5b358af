/*
 * Integer-keyed cube display record with no fields of its own.
 */
using Common.Logic;
using Common.StaticData.Action;
using Common.Types;
using System;
using System.Xml.Serialization;

namespace Common.StaticData.Cube
{
	[Serializable]
    public class DisplayInfo : IntegerKeyData
	{
	}
}
