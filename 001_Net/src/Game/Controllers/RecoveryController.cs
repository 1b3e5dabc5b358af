/*
 * Manages reconnecting to a running match. StartRecovery asks the server for arena info. The
 * StartRecovery message records the client-minus-server clock offset and runs frames at 50× to
 * catch up. WaitForRecovery, which is held until loading has finished and no turn is in progress,
 * returns to normal speed. PlayerSyncInfo is passed to the ArenaEntity.
 */
using Net.Dispatcher;
using Dratavex.Network.Protocol;
using DynamicInfo;
using Events;
using Net;
using System;
using UnityEngine;

namespace Game.Controllers
{
    public class RecoveryController
    {
        private ArenaController _arenaController;
        private ArenaEntity _arenaEntity;
        private INetSender _sender;
        private Coroutine _nextTurnCoroutine;
        public RecoveryController(INetSender sender, ArenaController arenaController, ArenaEntity arenaEntity)
        {
            _sender = sender;
            _arenaController = arenaController;
            _arenaEntity = arenaEntity;
        }

        public void StartRecovery()
        {
            Debug.Log("StartRecovery.");
            _sender.Send(new RequestArenaInfo { Pid = MyInfo.Instance.Pid }, true);
        }
        
        [CheckDispatchMethod]
        public bool CanDispatch(WaitForRecovery message)
        {
            // 오류가 생기는 부분은 자원 로딩이 다 끝나지 않은 상태에서 WaitForRecovery 를 수신했을 때
            return _arenaEntity.IsGameStartReady && !_arenaEntity.IsTurnProcessing && !_arenaEntity.IsChangeTurnProcessing;
        }

        [BindMessage]
        public void StartRecovery(StartRecovery startRecovery)
        {
            // Update Time...
            var diffSeconds = (float)(DateTime.UtcNow - DateTime.FromBinary(startRecovery.UtcServerTime)).TotalSeconds;
            Debug.Log("Utc Diff Seconds : " + diffSeconds);

            global::Controllers.FrameController.Instance.ServerUtcDiffSeconds = diffSeconds;
            // Recovering stays true while catch-up runs at speed 50.
            global::Controllers.FrameController.Instance.SpeedUp(50);
            EventSystem.Instance.SendMessage(EventAttributeType.OnArenaRecovering, new OnArenaRecoveringParam(false));
        }

        [BindMessage]
        public void OnWaitForRecovery(WaitForRecovery waitForRecovery)
        {
            
            global::Controllers.FrameController.Instance.SpeedUp(1);
            // Normal speed again: recovering is false.
            EventSystem.Instance.SendMessage(EventAttributeType.OnArenaRecovering, new OnArenaRecoveringParam(true));
        }

        [BindMessage]
        public void OnPlayerSyncInfo(PlayerSyncInfo playerSyncInfo)
        {
            _arenaEntity.Sync(playerSyncInfo);
        }
    }
}
