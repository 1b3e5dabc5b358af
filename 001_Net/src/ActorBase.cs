using Common.Types;
using UnityEngine;

/// <summary>
/// Anything on the arena's board: a summoner, a monster or a minion.
/// </summary>
public class ActorBase : MonoBehaviour
{
    public int Serial { get; private set; }

    public TeamType Team { get; private set; }
}
