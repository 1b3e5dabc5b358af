/*
 * Serializable cube entry that pairs a consume grade with a level.
 */
using Common;
using System;

namespace Net.WWW.Model
{
    [Serializable]
    public class CubeModel
    {
        public global::Common.Types.ConsumeGrade Grade;
        public int Level;
    }
}
