/*
 * Holds an actor's identity, team, hit points and shield, set once by Init. ChangeHp takes losses
 * off the shield first, clamps hp between 0 and MaxHp and reports the change through the event
 * system. Death is signalled once, on the change from alive to dead. Position corrections and hit
 * freezes run as coroutines on the actor's own component.
 */
using System;
using System.Collections;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;
using Events;
using Rule;
using UnityEngine;

/// <summary>
/// Anything on the arena's board: a summoner, a monster or a minion.
/// </summary>
public class ActorBase : MonoBehaviour
{
    private ActorContainer _actorContainer;

    public int Serial { get; private set; }

    public int Id { get; private set; }

    public int Level { get; private set; }

    public TeamType Team { get; private set; }

    public int Hp { get; private set; }

    public int MaxHp { get; protected set; }

    public int Shield { get; private set; }

    public bool IsDead
    {
        get { return Hp <= 0; }
    }

    /// <summary>
    /// True while no slide is running; SyncPositionRoutine clears it at its start and sets it again
    /// after the final snap.
    /// </summary>
    public bool IsSyncPositionDone { get; private set; } = true;

    public virtual void Init(ActorContainer actorContainer, IStatusController statusController, int serial, int id, int level,
        TeamType team, int hp, int shield, int positionIndex)
    {
        _actorContainer = actorContainer;
        Serial = serial;
        Id = id;
        Level = level;
        Team = team;
        Hp = hp;
        Shield = shield;
    }

    public ActorContainer GetActorContainer()
    {
        return _actorContainer;
    }

    /// <summary>
    /// A loss comes off the shield first. Raises OnChangeActorHp, and OnDead when the hp runs out.
    /// </summary>
    public void ChangeHp(int delta)
    {
        // Read before the change so OnDead fires only on the step from alive to dead, not again
        // when a dead actor takes more damage.
        var wasDead = IsDead;
        if (delta < 0)
        {
            // Example: Shield 5 and delta -8 give absorbed 5, Shield 0 and delta -3; gains never
            // touch the shield.
            var absorbed = Math.Min(Shield, -delta);
            Shield -= absorbed;
            delta += absorbed;
        }
        Hp = Math.Max(0, Math.Min(MaxHp, Hp + delta));
        // The event carries the delta left after the shield, not the clamped change: Hp 2 with
        // delta -3 gives Hp 0 and a reported -3.
        EventSystem.Instance.SendMessage(EventAttributeType.OnChangeActorHp, new OnChangeActorHpParam(Serial, Hp, MaxHp, delta));
        if (!wasDead && IsDead)
        {
            OnDead();
        }
    }

    protected virtual void OnDead()
    {
        EventSystem.Instance.SendMessage(EventAttributeType.OnDead, new OnDeadParam(Serial));
    }

    /// <summary>
    /// Slides to the server's position over the snapping time of the design data.
    /// </summary>
    public void SyncPosition(Vector3 position)
    {
        StartCoroutine(SyncPositionRoutine(position));
    }

    private IEnumerator SyncPositionRoutine(Vector3 position)
    {
        IsSyncPositionDone = false;
        var start = transform.position;
        var duration = StaticInfoManager.Instance.DirectingInfo.SanpingMoveSpeed;
        // With a duration of zero or less the loop is skipped and the actor jumps straight to the
        // position.
        for (var time = 0f; time < duration; time += Time.deltaTime)
        {
            transform.position = start + (position - start) * (time / duration);
            yield return null;
        }
        // Sets the exact end point, since the loop stops before time reaches the duration.
        transform.position = position;
        IsSyncPositionDone = true;
    }

    /// <summary>
    /// Holds the model still for the freeze's duration.
    /// </summary>
    public void Freeze(HitFreezeInfo freezeInfo, ActorBase attacker)
    {
        var animator = GetComponentInChildren<Animator>();
        if (freezeInfo != null && animator != null)
        {
            StartCoroutine(FreezeRoutine(animator, freezeInfo.Duration));
        }
    }

    private IEnumerator FreezeRoutine(Animator animator, float duration)
    {
        // With the animator off the model keeps its current pose until the wait ends.
        animator.enabled = false;
        yield return new WaitForSeconds(duration);
        animator.enabled = true;
    }
}
