/*
 * Loads the visual prefabs of the effects that each team's monsters and summoner use, looked up
 * from their static actor info. Black is walked before White, and the coroutine yields one frame
 * after each actor, so it only advances when it runs as a started coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Common.StaticInfo;
using Dratavex.Network.Protocol;
using UnityEngine;

namespace Effect
{
    public static class EffectPreloader
    {
        /// <summary>
        /// Loads the effects the arena's actors use before the match shows, one actor a frame.
        /// </summary>
        public static IEnumerator PreloadRoutine(ArenaInfo info)
        {
            foreach (var team in new[] { info.TeamBlack, info.TeamWhite })
            {
                // The monsters are copied into a new list so the summoner can be appended without
                // touching the team's own collection.
                var monsters = new List<ArenaInfo.Types.Monster>(team.Monsters);
                if (team.Summoner != null)
                {
                    monsters.Add(team.Summoner);
                }
                foreach (var monster in monsters)
                {
                    var effect = StaticInfoManager.Instance.ActorInfos[monster.Id].Effect;
                    foreach (var header in new[] { effect.AppearEffectPath, effect.ShotTrailEffectPath, effect.ShotEndEffectPath,
                        effect.HitEffectPath, effect.BackHitEffectPath, effect.DeadEffectPath })
                    {
                        // A null header skips the entry. Only the Visual path is loaded; audio is
                        // left alone.
                        var visual = header?.GetValue().Visual;
                        if (visual != null)
                        {
                            // The returned prefab is not kept; only the load itself is needed
                            // here.
                            BundleManager.Load<GameObject>(visual);
                        }
                    }
                    yield return null;
                }
            }
        }
    }
}
