/*
 * Serializable holder of four counters: level, elo, mystic and league.
 */
using System;

namespace Net.WWW.Model
{
    [Serializable]
    public class AchievementModel
    {
        public int numLevel;
        public int numElo;
        public int numMystic;
        public int numLeague;
    }
}
