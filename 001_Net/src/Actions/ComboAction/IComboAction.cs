/*
 * Combo action contract: Init takes the owner and damage and extend info lists, then Activate,
 * per-frame UpdateAction and TurnStart drive it, and IsDoing reports progress.
 */
using System.Collections.Generic;
using Controllers;

namespace Actions.ComboAction
{
    interface IComboAction
    {
        void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos);
        void Activate(Actor activator);
        void UpdateAction(int frameCount);
        void TurnStart(bool isActiveTeam, bool isActiveTurn);
        bool IsDoing { get; }
    }
}
