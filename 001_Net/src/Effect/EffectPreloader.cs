using System;
using System.Collections;
using Dratavex.Network.Protocol;

namespace Effect
{
    public static class EffectPreloader
    {
        /// <summary>
        /// Loads the effects the arena's actors use before the match shows.
        /// </summary>
        public static IEnumerator PreloadRoutine(ArenaInfo info)
        {
            throw new NotImplementedException();
        }
    }
}
