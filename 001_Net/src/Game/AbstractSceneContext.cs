using System.Collections.Generic;
using System.Threading.Tasks;

namespace Game
{
    /// <summary>
    /// A part of the game with its own scenes. GameManager enters it once its scenes have loaded,
    /// updates it every frame and leaves it before the next one loads; a reload loads the same
    /// scenes again.
    /// </summary>
    public abstract class AbstractSceneContext
    {
        private readonly string _mainSceneName;
        private readonly List<string> _subSceneNames = new List<string>();

        protected AbstractSceneContext(string mainSceneName, ServerSelector serverSelector)
        {
            _mainSceneName = mainSceneName;
            ServerSelector = serverSelector;
        }

        protected ServerSelector ServerSelector { get; }

        public virtual bool IsConnected
        {
            get { return false; }
        }

        protected void AddSubScene(List<string> subScenes)
        {
            _subSceneNames.AddRange(subScenes);
        }

        public void Enter()
        {
            AllSceneLoadComplete();
            EnterContext();
        }

        public void Reload()
        {
            AsyncSceneLoader.Instance.Do(_subSceneNames.ToArray(), _mainSceneName, ReloadComplete);
        }

        protected abstract void AllSceneLoadComplete();

        protected abstract void ReloadComplete();

        protected abstract void EnterContext();

        public abstract Task LeaveContext();

        public abstract void Update();

        public abstract Task RefreshConnection();
    }
}
