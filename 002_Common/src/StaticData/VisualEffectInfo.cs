/*
 * Serializable static-data entry that adds one Path string to its StringKeyWithInfoTypeData base.
 */
using System;

namespace Common.StaticData
{
    [Serializable]
    public class VisualEffectInfo : StringKeyWithInfoTypeData
    {
        public string Path;
    }
}
