/*
 * Serializable static-data type adding no members beyond its SizeTypeKeyData base.
 */
using System;

namespace Common.StaticData
{
    [Serializable]
    public class TeamPushingSpeedInfo : SizeTypeKeyData
    {

    }
}
