/*
 * After Init with an owner, DoSummonerAction returns an IEnumerator run over ShotResult summoner
 * action result entries.
 */
using System.Collections;
using System.Collections.Generic;
using Dratavex.Network.Protocol;

namespace Actions.SummonerAction
{
    interface ISummonerAction
    {
        void Init(Actor owner);
        IEnumerator DoSummonerAction(List<ShotResult.Types.SummonerActionResultInfo> result);
    }
}
