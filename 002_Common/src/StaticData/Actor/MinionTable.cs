/*
 * Integer-keyed minion rows that carry only hit points.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.Actor
{
    public class MinionTable : IntegerKeyTable
    {
        public Int32 Hp;
    }
}
