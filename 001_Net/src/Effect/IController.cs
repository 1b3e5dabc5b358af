/*
 * Effect handle exposing a serial number and whether it is playing.
 */
namespace Effect
{
    public interface IController
    {
        int Serial { get; }

        bool IsPlaying { get; }
    }
}
