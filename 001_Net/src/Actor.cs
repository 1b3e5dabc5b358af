using System;
using Common.Types;
using UnityEngine;

/// <summary>
/// A summoner or monster that takes shots.
/// </summary>
public class Actor : ActorBase
{
    /// <summary>
    /// Shows the other player's aim as it arrives.
    /// </summary>
    public void SyncOthersArrow(SyncArrowState state, Vector3 worldPosition)
    {
        throw new NotImplementedException();
    }
}
