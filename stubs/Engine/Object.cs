// Stand-in for the Unity engine's UnityEngine.Object: only what the project's code uses.
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }
}
