/*
 * Sling action contract shaped like the combo one, but activated against an ActorBase target and
 * given an extra Arrived callback.
 */
using System.Collections.Generic;
using Controllers;

namespace Actions.SlingAction
{
    interface ISlingAction
    {
        void Init(Actor owner, List<ActionDamageInfo> damageInfo, List<ActionExtendInfo> extendInfo);
        void Activate(ActorBase target);
        void Arrived();
        void UpdateAction(int frameCount);

        void TurnStart(bool isActiveTeam, bool isActiveTurn);
        bool IsDoing { get; }
    }
}
