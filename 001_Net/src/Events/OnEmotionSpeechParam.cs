/*
 * Pairs a serial with an EmotionStateInfo from the static data namespace; the constructor sets
 * both.
 */
using Common.StaticData;

namespace Events
{
    public class OnEmotionSpeechParam : EventParamType
    {
        public int Serial;
        public EmotionStateInfo Emotion;

        public OnEmotionSpeechParam(int serial, EmotionStateInfo emotion)
        {
            Serial = serial;
            Emotion = emotion;
        }
    }
}
