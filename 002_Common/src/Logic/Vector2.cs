/*
 * Plain serializable pair of floats, with no methods or Unity types.
 */
using System;

namespace Common.Logic {
    [Serializable]
    public struct Vector2 {
        public float X;
        public float Y;
    }
}
