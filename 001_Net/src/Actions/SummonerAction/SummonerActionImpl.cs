using System.Collections;
using System.Collections.Generic;
using Common.StaticData.SummonerAction;
using Common.StaticInfo;
using Common.Types;
using Dratavex.Network.Protocol;
using Effect;
using Events;
using UnityEngine;

namespace Actions.SummonerAction
{
    /// <summary>
    /// A summoner's attack on the enemies near it after its team's shot: it shows its range, and
    /// after its start time hits and freezes each target the server names, then waits out its time.
    /// </summary>
    public class SummonerActionImpl : ISummonerAction
    {
        private Actor _owner;
        private NearAttack _info;

        public void Init(Actor owner)
        {
            _owner = owner;
            _info = (NearAttack)StaticInfoManager.Instance.SummonerActionInfos[owner.Info.ActorInfo.SummonerActionInfoId];
        }

        public IEnumerator DoSummonerAction(List<ShotResult.Types.SummonerActionResultInfo> result)
        {
            EventSystem.Instance.SendMessage(EventAttributeType.OnSummonerActionActivate, new EventParamType());
            var rangeEffectSerial = EffectManager.Instance.Attach(_owner.gameObject, _info.ClientInfo.RangeEffectPath?.GetValue());
            yield return new WaitForSeconds(_info.StartTime);
            foreach (var info in result)
            {
                var target = _owner.GetActorContainer().GetActor(info.TargetSerial);
                _owner.Hit(target, info.Damage, AttackType.Normal, _info.ClientInfo.HitEffectPath?.GetValue());
                target.Freeze(_info.ClientInfo.FreezeInfo, _owner);
            }
            yield return new WaitForSeconds(_info.WaitTime);
            EffectManager.Instance.Detach(rangeEffectSerial);
        }
    }
}
