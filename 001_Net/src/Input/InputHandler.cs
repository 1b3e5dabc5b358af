/*
 * Turns one pointer per frame into shot input for the actor whose turn it is, and also into
 * monster tooltips, skill-target picks and switching the shooting actor. Update builds an
 * InputData snapshot and always runs the long-press check first. Unless the state is Cant or Ping,
 * it then runs skill-target picking, actor picking and the shot steps, in that order, so an
 * earlier step that moves the state to Ready makes ProcessShot ignore that release. Registered
 * ITouchHandler objects are told of each event in registration order. ReadyToShot must supply the
 * turn actor before shot input can work.
 */
using System.Collections.Generic;
using UnityEngine;
using Events;
using Utility;
using Cameras;
using Common;
using DynamicInfo;

namespace Input
{
    /// <summary>
    /// Reads one pointer per frame (first touch on mobile, left mouse button elsewhere) and
    /// drives a state machine: Ready -&gt; Press on down, Sliding while held, Release on up, then
    /// Cant on a shot or back to Ready on a cancelled release.
    /// </summary>
    public class InputHandler : MonoBehaviour
    {
        /// <summary>
        /// One frame's pointer snapshot; a default value (Unknown, zero position) means nothing
        /// happened this frame.
        /// </summary>
        private struct InputData
        {
            public enum InputState
            {
                Unknown = 0,
                Down = 1,
                Press = 2,
                Up = 3,
            }

            public InputState State;
            public Vector2 Position;
        }

        /// <summary>
        /// Read from static data on every access, so a changed ArrowInfo takes effect on the next
        /// drag frame.
        /// </summary>
        public static float ChangeNotifyInterval { get { return Common.StaticInfo.StaticInfoManager.Instance.ArrowInfo.SyncIntervalTime; } }
        public enum State
        {
            Cant = 0,
            Ping,
            Ready,
            Press,
            Sliding,
            Release,
        }
        /// <summary>
        /// Starts as Cant (value 0), so no shot input is accepted until ReadyToShot or SetReady
        /// succeeds.
        /// </summary>
        State _currentState;
        public State CurrentState { get { return _currentState; } }

        readonly List<ITouchHandler> _touchHandlers = new List<ITouchHandler>();
        /// <summary>
        /// One instance is reused for every OnInputPress message.
        /// </summary>
        readonly OnInputPressParam _pressParam = new OnInputPressParam();
        private Actor _currentTurnActor;
        private float _inputSyncElapsed;
        /// <summary>
        /// World point of the latest down; the long-press cancel releases the actor here.
        /// </summary>
        private Vector3 _downPosition;
        private float _pressElapsed;
        /// <summary>
        /// Monster under the pointer when the press began; cleared whenever the pointer is over no
        /// monster, so a release picks a monster only if the press started on it and never left
        /// monster colliders.
        /// </summary>
        private int _pressedMonsterSerial;
        /// <summary>
        /// Serial of the actor that was pulled on the last down, so releasing over that same actor
        /// is not taken as a pick.
        /// </summary>
        private int _slingTargetSerial;
        private Common.Types.InstantSkillType _monsterPickSkillType = Common.Types.InstantSkillType.None;

        /// <summary>
        /// A handler already in the list, compared by reference, is not added twice, so it is not
        /// notified twice per event.
        /// </summary>
        public void AddTouchHandler(ITouchHandler touchHandler)
        {
            var findItem = _touchHandlers.Find(handler => handler == touchHandler);
            if (findItem != null)
                return;

            _touchHandlers.Add(touchHandler);
        }

        public void RemoveTouchHandler(ITouchHandler touchHandler)
        {
            _touchHandlers.Remove(touchHandler);
        }

        /// <summary>
        /// Each Invoke method walks the handlers in registration order and stops at the first one
        /// that returns false; later handlers then miss that event.
        /// </summary>
        void InvokeShotReleased(Vector3 dir, float speedRate, Vector3 position)
        {
            for (var i = 0; i < _touchHandlers.Count; i++)
            {
                if (_touchHandlers[i].OnShotReleased(dir, speedRate, position) == false)
                    break;
            }
        }

        void InvokeShotInputChanged(Common.Types.SyncArrowState state, Vector3 worldPosition)
        {
            for (var i = 0; i < _touchHandlers.Count; i++)
            {
                // Uses _currentTurnActor.Serial, so this must not run before ReadyToShot has set
                // an actor.
                if (_touchHandlers[i].OnShotInputChanged(_currentTurnActor.Serial, state, worldPosition) == false)
                    break;
            }
        }

        void InvokeChangeShotActor(int serial)
        {
            for (var i = 0; i < _touchHandlers.Count; i++)
            {
                if (_touchHandlers[i].OnChangeShotActor(serial) == false)
                    break;
            }
        }

        void InvokeSelectActor(int serial)
        {
            for (var i = 0; i < _touchHandlers.Count; i++)
            {
                if (_touchHandlers[i].OnSelectActor(serial) == false)
                    break;
            }
        }

        void InvokeActiveToggledInstantSkill(int serial)
        {
            for (var i = 0; i < _touchHandlers.Count; i++)
            {
                if (_touchHandlers[i].OnActiveToggledInstantSkill(serial) == false)
                    break;
            }
        }

        /// <summary>
        /// In single play that is not a single mission, input is accepted for whichever actor has
        /// the turn. Otherwise it is accepted only when the turn actor belongs to the local team.
        /// </summary>
        bool InputAvailable()
        {
            if (MyInfo.Instance.IsSinglePlay && MyInfo.Instance.IsSingleMission == false)
                return true;

            if ((MyInfo.Instance.IsOurTeam(_currentTurnActor)))
                return true;

            return false;
        }

        public void ReadyToShot(Actor actor)
        {
            _currentTurnActor = actor;
            if (InputAvailable())
                _currentState = State.Ready;
            else
                _currentState = State.Cant;
        }

        /// <summary>
        /// Unlike ReadyToShot, this leaves the state alone when input is not available, so a Cant
        /// stays Cant.
        /// </summary>
        public void SetReady()
        {
            if (InputAvailable())
                _currentState = State.Ready;
        }

        public void SetCant()
        {
            _currentState = State.Cant;
        }

        /// <summary>
        /// While this is not None, downs do not start a shot, and the next release over an
        /// ActorSkillPick collider is taken as the skill target.
        /// </summary>
        public void SetMonsterPickSkillType(Common.Types.InstantSkillType selectType)
        {
            _monsterPickSkillType = selectType;
        }

        /// <summary>
        /// Only changes the state; the actor's press or drag is not released here.
        /// </summary>
        public void CancelShot()
        {
            _currentState = State.Cant;
        }

        void Update()
        {
            var data = CreateInputData();
            // Runs before the Cant check, so long-pressing a monster shows its tooltip even when
            // this side cannot shoot.
            ProcessLongPress(data);

            if (_currentState == State.Cant)
                return;

            if (_currentState == State.Ping)
            {
                ProcessPing();
                return;
            }
                
            ProcessSelectSkillTarget(data);
            ProcessPickShot(data);
            ProcessShot(data);
        }

        void ProcessPing()
        {
        }

        InputData CreateInputData()
        {
            var data = new InputData();
            // On mobile only the first touch counts; a Canceled phase leaves the state Unknown, so
            // the gesture gets no Up.
            if (Application.isMobilePlatform)
            {
                if (UnityEngine.Input.touches.Length == 0)
                    return data;

                var touch = UnityEngine.Input.touches[0];
                data.Position = touch.position;
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        data.State = InputData.InputState.Down;
                        break;
                    case TouchPhase.Stationary:
                    case TouchPhase.Moved:
                        data.State = InputData.InputState.Press;
                        break;
                    case TouchPhase.Ended:
                        data.State = InputData.InputState.Up;
                        break;
                }
            }
            else
            {
                data.Position = UnityEngine.Input.mousePosition;
                // Down is tested first because GetMouseButton is also true on the frame the button
                // goes down.
                if (UnityEngine.Input.GetMouseButtonDown(0))
                {
                    data.State = InputData.InputState.Down;
                }
                else if (UnityEngine.Input.GetMouseButton(0))
                {
                    data.State = InputData.InputState.Press;
                }
                else if (UnityEngine.Input.GetMouseButtonUp(0))
                {
                    data.State = InputData.InputState.Up;
                }
            }
            return data;
        }

        void ProcessShot(InputData data)
        {
            if (data.State == InputData.InputState.Unknown)
                return;

            var clickedPosition = GetClickedWorldPosition(data.Position);
            if (data.State == InputData.InputState.Down)
            {
                // Recorded even when the press is then ignored, so a later long-press cancel has a
                // point to release at.
                _downPosition = clickedPosition;

                // A down over registered UI, or while a skill target is being picked, only resets
                // to Ready and starts no pull.
                if ((UIRaycaster.Instance?.IsEntered(data.Position) == true) || (_monsterPickSkillType != Common.Types.InstantSkillType.None))
                {
                    _currentState = State.Ready;
                    return;
                }

                InvokeShotInputChanged(Common.Types.SyncArrowState.Down, clickedPosition);

                _currentState = State.Press;
                _slingTargetSerial = _currentTurnActor.Serial;
                _currentTurnActor.Press(clickedPosition);
                EventSystem.Instance.SendMessage(EventAttributeType.OnInputPress, _pressParam);
            }
            else if(data.State == InputData.InputState.Press)
            {
                // A hold only continues a pull that began with an accepted down; a hold that began
                // over UI is ignored.
                if(_currentState != State.Press && _currentState != State.Sliding)
                {
                    return;
                }

                _currentState = State.Sliding;
                _currentTurnActor.Drag(clickedPosition);

                // Frame time adds up, so with 0.1 configured an update goes out about every 0.1
                // seconds of dragging.
                _inputSyncElapsed += UnityEngine.Time.deltaTime;
                if(ChangeNotifyInterval < _inputSyncElapsed)
                {
                    InvokeShotInputChanged(Common.Types.SyncArrowState.Sliding, clickedPosition);

                    _inputSyncElapsed = 0f;
                }
            }
            else if(data.State == InputData.InputState.Up)
            {
                // Only a release after at least one drag frame fires; a Press with no Sliding
                // frame is left as it is.
                if (_currentState != State.Sliding)
                {
                    return;
                }

                // The Up sync goes out before Release decides whether a shot actually fires.
                InvokeShotInputChanged(Common.Types.SyncArrowState.Up, clickedPosition);

                _currentState = State.Release;
                Vector3 finalDirection;
                float finalSpeedRate;
                Vector3 expectedPosition;
                // Release returning true means a shot: input locks to Cant and handlers get the
                // direction, speed rate and expected position. False returns to Ready for another
                // try.
                if (_currentTurnActor.Release(clickedPosition, out finalDirection, out finalSpeedRate, out expectedPosition))
                {
                    _currentState = State.Cant;
                    EventSystem.Instance.SendMessage(EventAttributeType.OnInputRelease, new OnInputReleaseParam(true));
                    InvokeShotReleased(finalDirection, finalSpeedRate, expectedPosition);
                }
                else
                {
                    _currentState = State.Ready;
                    EventSystem.Instance.SendMessage(EventAttributeType.OnInputRelease, new OnInputReleaseParam(false));
                }
            }
        }

        /// <summary>
        /// Counts how long the pointer is held on one monster. Example: with ActorToolTipPressTime
        /// 0.5 at about 0.0167 s per frame, the strict comparison first passes on roughly the 31st
        /// held frame. A press that started on one monster and slides onto another stops counting,
        /// because the serials no longer match.
        /// </summary>
        void ProcessLongPress(InputData data)
        {
            if ((UIRaycaster.Instance?.IsEntered(data.Position) == true))
            {
                return;
            }

            // Only Monster actors count here; Puzzle actors never open a tooltip.
            var pressedMonster = GetPressedMonster(data.Position, new List<Common.Types.ActorType>(){ Common.Types.ActorType.Monster });
            if (pressedMonster == null)
            {
                _pressedMonsterSerial = 0;
                _slingTargetSerial = 0;
                return;
            }

            if (data.State == InputData.InputState.Down)
            {
                _pressElapsed = 0;
                _pressedMonsterSerial = pressedMonster.Serial;
                return;
            }
            else if (data.State == InputData.InputState.Press)
            {
                if (_pressedMonsterSerial != pressedMonster.Serial)
                    return;

                _pressElapsed += Time.deltaTime;
                if (Common.StaticInfo.StaticInfoManager.Instance.DirectingInfo.ActorToolTipPressTime < _pressElapsed)
                {
                    EventSystem.Instance.SendMessage(EventAttributeType.OnMonsterLongPressed, new OnMonsterLongPressedParam(pressedMonster.Serial));
                    _pressedMonsterSerial = 0;
                    _slingTargetSerial = 0;
                    // A tooltip during a pull ends the pull: the actor is released at the down
                    // point, its outputs are dropped, and input returns to Ready without a shot.
                    if (_currentState == State.Press || _currentState == State.Sliding)
                    {
                        Vector3 pos, dir;
                        float speed;
                        _currentTurnActor.Release(_downPosition, out dir, out speed, out pos);
                        _currentState = State.Ready;
                    }
                }
            }
        }

        void ProcessSelectSkillTarget(InputData data)
        {
            if (data.State != InputData.InputState.Up)
            {
                return;
            }

            if (_monsterPickSkillType == Common.Types.InstantSkillType.None)
                return;

            var pressedMonster = GetPressedSkillTarget(data.Position, _currentTurnActor.Team, _monsterPickSkillType);
            // A miss or a dead target leaves the skill pending, so the next release can try again.
            if (pressedMonster == null || pressedMonster.IsDead)
                return;

            InvokeActiveToggledInstantSkill(pressedMonster.Serial);

            _currentState = State.Ready;
            _monsterPickSkillType = Common.Types.InstantSkillType.None;
        }

        void ProcessPickShot(InputData data)
        {
            if (data.State != InputData.InputState.Up)
            {
                return;
            } 

            // Every release over a Monster or Puzzle actor is reported through InvokeSelectActor,
            // even when no actor switch follows.
            var pressedMonster = GetPressedMonster(data.Position, new List<Common.Types.ActorType>(){ Common.Types.ActorType.Monster, Common.Types.ActorType.Puzzle });
            if(pressedMonster != null)
            {
                InvokeSelectActor(pressedMonster.Serial);
            }

            // Switching needs a pull in progress, a press that began on this same monster, and a
            // monster other than the one being pulled.
            if (pressedMonster == null
                || _pressedMonsterSerial != pressedMonster.Serial
                || _slingTargetSerial == pressedMonster.Serial
                || (_currentState != State.Sliding && _currentState != State.Press))
            {
                return;
            }

            // Puzzles and actors of another team can be selected but never become the shooting
            // actor.
            if (pressedMonster.Info.ActorInfo.Type == Common.Types.ActorType.Puzzle
                || _currentTurnActor.Team != pressedMonster.Team)
            {
                return;
            }

            // Setting Ready here makes ProcessShot skip this release, because it fires only from
            // Sliding.
            _currentState = State.Ready;

            InvokeChangeShotActor(pressedMonster.Serial);

            pressedMonster.GetActorContainer().ShowShotableEffectAll(true);
        }

        /// <summary>
        /// Clamping keeps the ray inside the screen when the pointer is outside the window.
        /// </summary>
        Vector3 GetClickedWorldPosition(Vector3 clickPoint)
        {
            clickPoint.x = Mathf.Clamp(clickPoint.x, 0, Screen.width);
            clickPoint.y = Mathf.Clamp(clickPoint.y, 0, Screen.height);

            var ray = CameraManager.Instance.GetActiveCamera().ScreenPointToRay(clickPoint);
            var hits = Physics.RaycastAll(ray, float.MaxValue);

            int layer = LayerMask.NameToLayer("InputRaycastable");
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.gameObject.layer == layer)
                {
                    var modified = hits[i].point;
                    // Height is forced to 0, so every drag point lies in one horizontal plane.
                    modified.y = 0f;
                    return modified;
                }
            }

            return clickPoint;
        }

        Actor GetPressedMonster(Vector3 clickPoint, List<Common.Types.ActorType> checker)
        {
            clickPoint.x = Mathf.Clamp(clickPoint.x, 0, Screen.width);
            clickPoint.y = Mathf.Clamp(clickPoint.y, 0, Screen.height);

            var ray = CameraManager.Instance.GetActiveCamera().ScreenPointToRay(clickPoint);
            var hits = new List<RaycastHit>(Physics.RaycastAll(ray, float.MaxValue));

            // Sorting by distance makes the nearest Actor whose type is in the list win. Actors of
            // other types and colliders without an Actor do not block the ray.
            hits.Sort((RaycastHit a, RaycastHit b) => {
                return a.distance < b.distance ? -1 : 1;
            });

            for (int i = 0; i < hits.Count; i++)
            {
                var hit = hits[i];
                var monster = hit.collider.gameObject.GetComponent<Actor>();
                if (monster == null)
                    continue;

                if (checker.Contains(monster.Info.ActorInfo.Type))
                    return monster;
            }
            return null;
        }

        private Actor GetPressedSkillTarget(Vector3 clickPoint, Common.Types.TeamType team, Common.Types.InstantSkillType instantSkillType)
        {
            clickPoint.x = Mathf.Clamp(clickPoint.x, 0, Screen.width);
            clickPoint.y = Mathf.Clamp(clickPoint.y, 0, Screen.height);

            var ray = CameraManager.Instance.GetActiveCamera().ScreenPointToRay(clickPoint);
            // Only colliders on the ActorSkillPick layer are hit, and the nearest Actor among them
            // is returned.
            var hits = new List<RaycastHit>(Physics.RaycastAll(ray, float.MaxValue, LayerMask.GetMask("ActorSkillPick")));

            hits.Sort((RaycastHit a, RaycastHit b) => {
                return a.distance < b.distance ? -1 : 1;
            });

            for (int i = 0; i < hits.Count; i++)
            {
                var hit = hits[i];
                var actor = hit.collider.gameObject.GetComponent<Actor>();
                if (actor == null)
                    continue;

                return actor;
            }
            return null;
        }
    }
}
