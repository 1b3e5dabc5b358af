using Common.StaticInfo;
using Xunit;

/// <summary>
/// Loads the shipped design data and the mono tables once, as the program does, for every test that reads it,
/// unless the game has loaded them already.
/// </summary>
public class StaticDataFixture
{
    public StaticDataFixture()
    {
        if (StaticInfoManager.Instance.ResourcePath == null)
        {
            StaticInfoManager.Instance.Init("StaticData/");
            MonoStaticInfoManager.Instance.Init("StaticData/Mono/");
        }
    }
}

[CollectionDefinition("StaticData")]
public class StaticDataCollection : ICollectionFixture<StaticDataFixture>
{
}
