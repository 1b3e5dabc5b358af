// AudioController imports this namespace; the game's sound classes live in Effect.
namespace Audio
{
}
