using Game.Controllers;
using UnityEngine;

namespace UI2.InGame
{
    /// <summary>
    /// The in-game UI; its buttons act through the arena controller it is given.
    /// </summary>
    public class InGameManager : MonoBehaviour
    {
        private ArenaController _arenaController;

        public void Init(ArenaController arenaController)
        {
            _arenaController = arenaController;
        }
    }
}
