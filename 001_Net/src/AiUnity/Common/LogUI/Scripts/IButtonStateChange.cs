using UnityEngine.EventSystems;

namespace AiUnity.Common.LogUI.Scripts
{
    /// <summary>
    /// Dispatched through the event system; receives a button's new state.
    /// </summary>
    public interface IButtonStateChange : IEventSystemHandler
    {
        void ButtonStateChange(ButtonState buttonState);
    }

    /// <summary>
    /// Pressed is 1, Highlighted is 2 and Disabled is 4.
    /// </summary>
    public enum ButtonState
    {
        Highlighted = (1 << 1),
        Pressed = (1 << 0),
        Disabled = (1 << 2), // each state has its own bit so ButtonState can represent all three states in its 3 bits
    }
}
