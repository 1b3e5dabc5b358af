/*
 * Serializable static-data entry that adds one Path string to its StringKeyWithInfoTypeData base.
 */
using System;

namespace Common.StaticData
{
    [Serializable]
    public class AudioEffectInfo : StringKeyWithInfoTypeData
    {
        public string Path;
    }
}
