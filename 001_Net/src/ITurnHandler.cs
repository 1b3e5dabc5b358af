/// <summary>
/// Receives the previous and current actor when the current turn actor is set.
/// </summary>
public interface ITurnHandler
{
    void OnSetCurrentTurnActor(Actor prev, Actor current);
}
