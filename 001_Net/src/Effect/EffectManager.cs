using Utility;

namespace Effect
{
    public class EffectManager : SingletonMonoBehaviour<EffectManager>
    {
        public void Clear()
        {
        }
    }
}
