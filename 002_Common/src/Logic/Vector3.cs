/*
 * Plain serializable triple of floats, with no methods or Unity types.
 */
using System;

namespace Common.Logic {
    [Serializable]
    public struct Vector3 {
        public float X;
        public float Y;
        public float Z;
    }
}
