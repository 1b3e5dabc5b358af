/*
 * Pairs the speaker's serial with the text shown in its bubble.
 */
namespace Events
{
    public class OnShowSpeechBubbleParam : EventParamType
    {
        public int Serial;
        public string Message;

        public OnShowSpeechBubbleParam(int serial, string message)
        {
            Serial = serial;
            Message = message;
        }
    }
}
