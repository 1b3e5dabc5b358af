/*
 * These tests check skill and monster tooltip numbers against the shared static data. Skill
 * tooltips are built with Helper.MakeSkillTooltipInstance and must be initialised before they are
 * read. Monster numbers come from MonsterTooltipGetter, called once for each parameter in the
 * monster's tooltip layout.
 */
using System.Linq;
using Common.SkillTooltip;
using Common.StaticData.Tooltip;
using Common.StaticInfo;
using Common.Types;
using Xunit;

[Collection("StaticData")]
public class TooltipTests
{
    private static StaticInfoManager Manager => StaticInfoManager.Instance;

    [Fact]
    public void EveryShippedSkillGivesItsTooltipNumbers()
    {
        foreach (var skill in Manager.SkillInfos.GetList())
        {
            // Init must run before the getters below are called.
            var tooltip = Helper.MakeSkillTooltipInstance(skill.Id, 1, false);
            tooltip.Init();

            var numbers = tooltip.GetToolTipNumbers();
            var lists = tooltip.GetIntegerList();
            // Each tooltip parameter produces either one number or one integer list, so together
            // the two counts equal the parameter count.
            Assert.Equal(Manager.SkillTooltipInfos[skill.Id].TooltipParams.Count, numbers.Count + lists.Count);
            Assert.All(numbers, n => Assert.NotEqual(0f, n.Value));
            Assert.All(lists, l => Assert.Equal(new[] { 101 }, l.Value));
        }
    }

    [Theory]
    [InlineData(10006, false, SkillTooltipType.ComboActionDamageRate, 1.2f)]
    [InlineData(10007, false, SkillTooltipType.Radius, 3f)]
    [InlineData(10008, false, SkillTooltipType.MaxHitCount, 3f)]
    [InlineData(10009, false, SkillTooltipType.MaxHitCount, 3f)]
    [InlineData(10001, true, SkillTooltipType.MonsterDamage, 90f)]
    [InlineData(10002, true, SkillTooltipType.NormalAttackDamageRate, 0.4f)]
    public void TooltipNumberComesFromSkillData(int skillId, bool isMono, SkillTooltipType type, float expected)
    {
        var tooltip = Helper.MakeSkillTooltipInstance(skillId, 1, isMono);
        tooltip.Init();

        // Single throws if the type is absent or appears twice, so the test also checks that each
        // type is unique.
        Assert.Equal(expected, tooltip.GetToolTipNumbers().Single(n => n.Key == type).Value);
    }

    [Theory]
    [InlineData(101, false, new float[] { 1, 6, 20, 10 }, new float[] { 1, 3, 20 })]
    [InlineData(102, false, new float[] { 1, 18, 8 }, new float[0])]
    [InlineData(102, true, new float[] { 1, 14, 6 }, new float[0])]
    public void MonsterTooltipNumbersFollowItsLayout(int monsterId, bool isMono, float[] sling, float[] combo)
    {
        var actor = Manager.ActorInfos[monsterId];
        var layout = Manager.MonsterTooltipInfos[monsterId];

        // The numbers follow the layout's order, and the actor row supplies the action ids passed
        // to the getter.
        var slingNumbers = layout.SlingActionParams.Select(p =>
            MonsterTooltipGetter.GetNumberOnSlingAction(p.TooltipType, actor.SlingActionInfoId, 1, isMono)).ToArray();
        var comboNumbers = layout.ComboActionParams.Select(p =>
            MonsterTooltipGetter.GetNumberOnComboAction(p.TooltipType, actor.ComboActionInfoId, 1, isMono)).ToArray();

        // The comparer allows a difference of up to 0.001 so that float rounding does not fail the
        // check.
        Assert.Equal(sling, slingNumbers, (a, b) => System.Math.Abs(a - b) < 0.001f);
        Assert.Equal(combo, comboNumbers, (a, b) => System.Math.Abs(a - b) < 0.001f);
    }
}
