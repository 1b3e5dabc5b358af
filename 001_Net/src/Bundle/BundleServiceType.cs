/*
 * Three bundle service kinds: AssetDatabase, Local and Remote sources.
 */
namespace Bundle
{
    public enum BundleServiceType
    {
        AssetDatabase,
        Local,
        Remote
    }
}
