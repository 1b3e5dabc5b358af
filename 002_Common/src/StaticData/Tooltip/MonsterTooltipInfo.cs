/*
 * Computes the single number a monster tooltip shows for a sling or combo action, and defines the
 * XML-mapped tooltip entry list. Both getters take a tooltip type, an action id and a level,
 * choose a parameter table by the isMono flag, then test the type against a chain of if blocks in
 * order. Many blocks read the action definition from StaticInfoManager.Instance whatever isMono
 * says, and either test its runtime class or find public fields by name through reflection. Others
 * read per-level values from the parameter table using an ActionKeyType built from id, level and a
 * table type. A block that does not return falls through to the later checks and finally to a zero
 * result.
 */
using Common.StaticData.Action;
using Common.StaticData.Actor;
using Common.StaticData.ComboAction;
using Common.StaticData.SlingAction;
using Common.Types;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using ChainSlash = Common.StaticData.SlingAction.ChainSlash;
using Slash = Common.StaticData.SlingAction.Slash;
using Rush = Common.StaticData.SlingAction.Rush;

namespace Common.StaticData.Tooltip
{
    /// <summary>
    /// Holds no state; every call reads the static info singletons afresh and caches nothing.
    /// </summary>
    public static class MonsterTooltipGetter
    {
        /// <summary>
        /// Returns the tooltip number for sling action id at level. isMono only switches which
        /// SlingActionParamTable, and for MinionHp which MinionTable, is read; the action
        /// definition itself always comes from StaticInfoManager.Instance. Any type without a block
        /// here, or whose block finds no usable data, yields 0.
        /// </summary>
        public static float GetNumberOnSlingAction(MonsterTooltipType type, int id, int level, bool isMono = false)
        {
            // Chosen up front because several later branches read per-level parameters from it by
            // an ActionKeyType.
            StaticInfo.StaticTableInfo<ActionKeyType, SlingAction.SlingActionParam> table = null;
            if (!isMono)
            {
                table = StaticInfo.StaticInfoManager.Instance.SlingActionParamTable;
            }
            else
            {
                table = StaticInfo.MonoStaticInfoManager.Instance.SlingActionParamTable;
            }

            // A Slash counts as one hit and a GiveShield reports its MaxCount. Any other action
            // class falls through to the second HitCount block below, which returns
            // HitCountUsingTooltip instead.
            if (type == MonsterTooltipType.HitCount)
            {
                SlingActionInfo actionInfo = StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id];

                if (actionInfo is SlingAction.Slash)
                {
                    return 1;
                }
                else if (actionInfo is SlingAction.GiveShield)
                {
                    SlingAction.GiveShield giveShield = actionInfo as SlingAction.GiveShield;
                    return (float)giveShield.MaxCount;
                }
            }

            // Only ChainSlash and Slash supply a HitInfo distance here, with ChainSlash tested
            // first; any other class shows 0.
            if (type == MonsterTooltipType.Distance)
            {
                float maxDistance = 0.0f;
                var actionInfo = StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id];

                if (actionInfo is ChainSlash)
                {
                    maxDistance = ((ChainSlash)actionInfo).HitInfo.Distance;
                }
                else if (actionInfo is Slash)
                {
                    maxDistance = ((Slash)actionInfo).HitInfo.Distance;
                }

                return maxDistance;
            }

            if (type == MonsterTooltipType.HitCount)
            {
                return StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id].HitCountUsingTooltip;
            }

            // Probes public fields by name in the order RushInfo, SplashInfo, SplashInfos and
            // returns the first found, so an action with a RushInfo field shows the rush splash
            // radius even if it also has SplashInfo. Only the first SplashInfos entry is read, so
            // that list must be non-empty. If none of the three fields exists the block falls
            // through to 0.
            if (type == MonsterTooltipType.Radius)
            {
                SlingActionInfo actionInfo = StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id];
                FieldInfo rushInfoField = actionInfo.GetType().GetField("RushInfo");

                if (rushInfoField != null)
                {
                    RushInfo rushInfo = (RushInfo)rushInfoField.GetValue(actionInfo);

                    return rushInfo.SplashInfo.Radius;
                }

                FieldInfo splashInfoField = actionInfo.GetType().GetField("SplashInfo");

                if (splashInfoField != null)
                {
                    SplashInfo splashInfo = (SplashInfo)splashInfoField.GetValue(actionInfo);

                    return splashInfo.Radius;
                }

                FieldInfo splashInfosField = actionInfo.GetType().GetField("SplashInfos");

                if (splashInfosField != null)
                {
                    List<SplashInfo> splashInfos = (List<SplashInfo>)splashInfosField.GetValue(actionInfo);

                    return splashInfos[0].Radius;
                }
            }

            // LaserInfo is tried before LaserInfos, and from the list only the first element's
            // radius is shown. With neither field present the block falls through to 0.
            if (type == MonsterTooltipType.LaserRadius)
            {
                SlingActionInfo actionInfo = StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id];
                FieldInfo laserInfosField = actionInfo.GetType().GetField("LaserInfo");

                if (laserInfosField != null)
                {
                    LaserInfo laserInfo = (LaserInfo)laserInfosField.GetValue(actionInfo);

                    return laserInfo.Radius;
                }

                laserInfosField = actionInfo.GetType().GetField("LaserInfos");

                if (laserInfosField != null)
                {
                    List<LaserInfo> laserInfos = (List<LaserInfo>)laserInfosField.GetValue(actionInfo);

                    return laserInfos[0].Radius;
                }
            }

            // Same field probe as LaserRadius, but returns the laser Distance.
            if (type == MonsterTooltipType.LaserDistance)
            {
                SlingActionInfo actionInfo = StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id];
                FieldInfo laserInfosField = actionInfo.GetType().GetField("LaserInfo");

                if (laserInfosField != null)
                {
                    LaserInfo laserInfo = (LaserInfo)laserInfosField.GetValue(actionInfo);

                    return laserInfo.Distance;
                }

                laserInfosField = actionInfo.GetType().GetField("LaserInfos");

                if (laserInfosField != null)
                {
                    List<LaserInfo> laserInfos = (List<LaserInfo>)laserInfosField.GetValue(actionInfo);

                    return laserInfos[0].Distance;
                }
            }

            // DamageForActor maps to the MonsterValue of the Damage row at this level;
            // DamageForSummoner below reads SummonerValue from the same row.
            if (type == MonsterTooltipType.DamageForActor)
            {
                return table.Get(new ActionKeyType(id, level, ActionTableType.Damage)).MonsterValue;
            }

            // Picks the table row to read: the first missile's first splash TableType when a
            // MissileInfos field exists and that splash list is non-empty, otherwise the RushInfo
            // splash TableType, otherwise the plain Damage row. A first missile with no splashes
            // falls on to the RushInfo check instead of returning; MissileInfos itself must be
            // non-empty for the [0] access.
            if (type == MonsterTooltipType.AreaDamageForActor)
            {
                SlingActionInfo actionInfo = StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id];
                FieldInfo missileInfosField = actionInfo.GetType().GetField("MissileInfos");

                if (missileInfosField != null)
                {
                    List<MissileInfo> missileInfos = (List<MissileInfo>)missileInfosField.GetValue(actionInfo);

                    if (missileInfos[0].SplashInfos.Count > 0)
                    {
                        return table.Get(new ActionKeyType(id, level, missileInfos[0].SplashInfos[0].TableType)).MonsterValue;
                    }
                }

                missileInfosField = actionInfo.GetType().GetField("RushInfo");

                if (missileInfosField != null)
                {
                    RushInfo rushInfo = (RushInfo)missileInfosField.GetValue(actionInfo);
                    return table.Get(new ActionKeyType(id, level, rushInfo.SplashInfo.TableType)).MonsterValue;
                }
                return table.Get(new ActionKeyType(id, level, ActionTableType.Damage)).MonsterValue;
            }

            if (type == MonsterTooltipType.DamageForSummoner)
            {
                return table.Get(new ActionKeyType(id, level, ActionTableType.Damage)).SummonerValue;
            }

            // Mirrors AreaDamageForActor step for step but returns the row's SummonerValue.
            if (type == MonsterTooltipType.AreaDamageForSummoner)
            {
                SlingActionInfo actionInfo = StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id];
                FieldInfo missileInfosField = actionInfo.GetType().GetField("MissileInfos");

                if (missileInfosField != null)
                {
                    List<MissileInfo> missileInfos = (List<MissileInfo>)missileInfosField.GetValue(actionInfo);
                    
                    if (missileInfos[0].SplashInfos.Count > 0)
                    {
                        return table.Get(new ActionKeyType(id, level, missileInfos[0].SplashInfos[0].TableType)).SummonerValue;
                    }
                }

                missileInfosField = actionInfo.GetType().GetField("RushInfo");

                if (missileInfosField != null)
                {
                    RushInfo rushInfo = (RushInfo)missileInfosField.GetValue(actionInfo);
                    return table.Get(new ActionKeyType(id, level, rushInfo.SplashInfo.TableType)).SummonerValue;
                }
                return table.Get(new ActionKeyType(id, level, ActionTableType.Damage)).SummonerValue;
            }

            // Only GiveShield actions have a shield lifetime; other classes fall through to 0.
            if (type == MonsterTooltipType.AliveTurn)
            {
                if (StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id] is GiveShield giveShieldSlingAction)
                {
                    return giveShieldSlingAction.ShieldAliveTurn;
                }
            }

            // Shows how many summon entries the action has, e.g. three SummonInfos entries show as
            // 3; non-SummonMinion actions show 0.
            if (type == MonsterTooltipType.MinionCount)
            {
                float minionCount = 0;
                var actionInfo = StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id];

                if (actionInfo is SummonMinion)
                {
                    minionCount = ((SummonMinion)actionInfo).SummonInfos.Count;
                }

                return minionCount;
            }

            // Hp of the first summoned minion at the requested level, keyed by IntegerKeyType of
            // that minion's id and level. isMono picks which MinionTable is read. SummonInfos must
            // have at least one entry, and a non-SummonMinion action falls through to 0.
            if (type == MonsterTooltipType.MinionHp)
            {
                var actionInfo = StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id];

                if (actionInfo is SummonMinion)
                {
                    if (!isMono)
                    {
                        return StaticInfo.StaticInfoManager.Instance.MinionTable.Get(new IntegerKeyType(((SummonMinion)actionInfo).SummonInfos[0].Id, level)).Hp;
                    }
                    else
                    {
                        return StaticInfo.MonoStaticInfoManager.Instance.MinionTable.Get(new IntegerKeyType(((SummonMinion)actionInfo).SummonInfos[0].Id, level)).Hp;
                    }
                }
            }

            // Seal turns come from the RushInfo of a Rush action; any other class shows 0.
            if (type == MonsterTooltipType.SealComboActionTurn)
            {
                float sealComboActionTurn = 0;
                var actionInfo = StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id];

                if (actionInfo is Rush)
                {
                    sealComboActionTurn = ((Rush)actionInfo).RushInfo.SealComboActionTurn;
                }

                return sealComboActionTurn;
            }

            // MaxChainCount here and ReturnDistance below read ChainSlash-only fields and default
            // to 0 for other classes.
            if (type == MonsterTooltipType.MaxChainCount)
            {
                float maxChainCount = 0;
                var actionInfo = StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id];

                if (actionInfo is ChainSlash)
                {
                    maxChainCount = ((ChainSlash)actionInfo).MaxChainCount;
                }

                return maxChainCount;
            }

            if (type == MonsterTooltipType.ReturnDistance)
            {
                float returnDistance = 0;
                var actionInfo = StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id];

                if (actionInfo is ChainSlash)
                {
                    returnDistance = ((ChainSlash)actionInfo).ReturnDistance;
                }

                return returnDistance;
            }

            // MpAmount of an MpGain action, otherwise 0.
            if (type == MonsterTooltipType.GainMp)
            {
                float gainMp = 0;
                var actionInfo = StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id];

                if (actionInfo is MpGain)
                {
                    gainMp = ((MpGain)actionInfo).MpAmount;
                }

                return gainMp;
            }

            // Shield amount is the MonsterValue of the Shield row at this level.
            if (type == MonsterTooltipType.Shield)
            {
                return table.Get(new ActionKeyType(id, level, ActionTableType.Shield)).MonsterValue;
            }

            // Scaled by 100 for display, e.g. 0.15 becomes 15; an action that does not implement
            // IPercentDamagable falls through to 0. The Summoner block below works the same way.
            if (type == MonsterTooltipType.PercentDamageForActor)
            {
                if (StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id] is IPercentDamagable percentDamagableInfo)
                {
                    return percentDamagableInfo.GetPercentDamageForActor() * 100.0f;
                }
            }

            if (type == MonsterTooltipType.PercentDamageForSummoner)
            {
                if (StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id] is IPercentDamagable percentDamagableInfo)
                {
                    return percentDamagableInfo.GetPercentDamageForSummoner() * 100.0f;
                }
            }

            // Width is the first push area's Distance. An empty PushAreaInfos list falls through
            // to 0 rather than throwing, because the Count test is evaluated only after the type
            // test succeeds and before any indexing.
            if (type == MonsterTooltipType.Width)
            {
                var actionInfo = StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id];

                if (actionInfo is SlingAction.PushArea pushAreaActionInfo && pushAreaActionInfo.PushAreaInfos.Count > 0)
                {
                    return pushAreaActionInfo.PushAreaInfos[0].Distance;
                }
            }

            // Height is twice the first push area's Radius, so a radius of 1.5 shows as 3.
            if (type == MonsterTooltipType.Height)
            {
                var actionInfo = StaticInfo.StaticInfoManager.Instance.SlingActionInfos[id];

                if (actionInfo is SlingAction.PushArea pushAreaActionInfo && pushAreaActionInfo.PushAreaInfos.Count > 0)
                {
                    return pushAreaActionInfo.PushAreaInfos[0].Radius * 2;
                }
            }

            // The rate row is scaled by 100, e.g. a MonsterValue of 0.8 shows as 80.
            if (type == MonsterTooltipType.NormalDamageRate)
            {
                return table.Get(new ActionKeyType(id, level, ActionTableType.NormalDamageRate)).MonsterValue * 100.0f;
            }

            // Here id is looked up in ActorInfos, not in the action infos, so for this type it
            // must be an actor key; a null entry falls through to 0.
            if (type == MonsterTooltipType.AliveGainMp)
            {
                ActorInfo actorInfo = StaticInfo.StaticInfoManager.Instance.ActorInfos[id];
                if(actorInfo != null)
                {
                    return actorInfo.AliveGainMp;
                }
            }

            // Reached for types with no block in this method, such as Count or MaxShootCount, and
            // by blocks that found nothing to return.
            return 0.0f;
        }

        /// <summary>
        /// Combo-action counterpart of GetNumberOnSlingAction, reading ComboActionInfos and
        /// ComboActionParamTable. Several types have their own fallbacks here: HitCount and
        /// Distance return 1 and Radius returns 0 rather than falling through, and Count and
        /// MaxShootCount exist only in this method.
        /// </summary>
        public static float GetNumberOnComboAction(MonsterTooltipType type, int id, int level, bool isMono = false)
        {
            StaticInfo.StaticTableInfo<ActionKeyType, ComboAction.ComboActionParam> table = null;
            if (!isMono)
            {
                table = StaticInfo.StaticInfoManager.Instance.ComboActionParamTable;
            }
            else
            {
                table = StaticInfo.MonoStaticInfoManager.Instance.ComboActionParamTable;
            }

            // Returns MaxChainCount when the action has such a field, otherwise 1. The field must
            // be declared int, because unboxing with (int) needs the boxed value's exact type.
            if (type == MonsterTooltipType.HitCount)
            {
                var actionInfo = StaticInfo.StaticInfoManager.Instance.ComboActionInfos[id];

                FieldInfo maxChainCountField = actionInfo.GetType().GetField("MaxChainCount");
                if (maxChainCountField != null)
                {
                    return (int)maxChainCountField.GetValue(actionInfo);
                }

                return 1;
            }

            // Probes HitInfo, then the first missile's Distance, then a plain Distance field, and
            // shows 1 when none exists. HitInfo must hold a DistanceHitInfo and Distance must be a
            // float field, or the casts throw InvalidCastException.
            if (type == MonsterTooltipType.Distance)
            {
                var actionInfo = StaticInfo.StaticInfoManager.Instance.ComboActionInfos[id];

                FieldInfo hitInfoField = actionInfo.GetType().GetField("HitInfo");
                if (hitInfoField != null)
                {
                    return ((DistanceHitInfo)hitInfoField.GetValue(actionInfo)).Distance;
                }

                FieldInfo missileInfosField = actionInfo.GetType().GetField("MissileInfos");
                if (missileInfosField != null)
                {
                    return ((List<MissileInfo>)missileInfosField.GetValue(actionInfo))[0].Distance;
                }

                FieldInfo distanceField = actionInfo.GetType().GetField("Distance");
                if(distanceField != null)
                {
                    return (float)distanceField.GetValue(actionInfo);
                }

                return 1;
            }

            if (type == MonsterTooltipType.HitCount)
            {
                return StaticInfo.StaticInfoManager.Instance.ComboActionInfos[id].HitCountUsingTooltip;
            }

            // Tries SplashInfos first, reading its first entry's radius, then the first missile's
            // first splash. A first missile with no splashes, or neither field, yields 0 directly.
            if (type == MonsterTooltipType.Radius)
            {
                var actionInfo = StaticInfo.StaticInfoManager.Instance.ComboActionInfos[id];

                FieldInfo infosField = actionInfo.GetType().GetField("SplashInfos");

                if (infosField != null)
                {
                    List<SplashInfo> splashInfos = (List<SplashInfo>)infosField.GetValue(actionInfo);

                    return splashInfos[0].Radius;
                }

                infosField = actionInfo.GetType().GetField("MissileInfos");

                if (infosField != null)
                {
                    List<MissileInfo> missileInfos = (List<MissileInfo>)infosField.GetValue(actionInfo);

                    if (missileInfos[0].SplashInfos.Count > 0)
                    {
                        return missileInfos[0].SplashInfos[0].Radius;
                    }
                }

                return 0;
            }

            // Count comes straight from the action's CountUsingTooltip with no class test.
            if (type == MonsterTooltipType.Count)
            {
                return StaticInfo.StaticInfoManager.Instance.ComboActionInfos[id].CountUsingTooltip;
            }

            // Same LaserInfo then LaserInfos probe as the sling version; with neither field the
            // block falls through to 0.
            if (type == MonsterTooltipType.LaserRadius)
            {
                var actionInfo = StaticInfo.StaticInfoManager.Instance.ComboActionInfos[id];
                FieldInfo laserInfosField = actionInfo.GetType().GetField("LaserInfo");

                if (laserInfosField != null)
                {
                    LaserInfo laserInfo = (LaserInfo)laserInfosField.GetValue(actionInfo);

                    return laserInfo.Radius;
                }

                laserInfosField = actionInfo.GetType().GetField("LaserInfos");

                if (laserInfosField != null)
                {
                    List<LaserInfo> laserInfos = (List<LaserInfo>)laserInfosField.GetValue(actionInfo);

                    return laserInfos[0].Radius;
                }
            }

            // Returns the first laser's Distance, by the same probe order as LaserRadius.
            if (type == MonsterTooltipType.LaserDistance)
            {
                var actionInfo = StaticInfo.StaticInfoManager.Instance.ComboActionInfos[id];
                FieldInfo laserInfosField = actionInfo.GetType().GetField("LaserInfo");

                if (laserInfosField != null)
                {
                    LaserInfo laserInfo = (LaserInfo)laserInfosField.GetValue(actionInfo);

                    return laserInfo.Distance;
                }

                laserInfosField = actionInfo.GetType().GetField("LaserInfos");

                if (laserInfosField != null)
                {
                    List<LaserInfo> laserInfos = (List<LaserInfo>)laserInfosField.GetValue(actionInfo);

                    return laserInfos[0].Distance;
                }
            }

            if (type == MonsterTooltipType.MaxShootCount)
            {
                //50은 하드코딩임.. (매직넘버) 툴팁에만 사용
                return 50;
            }

            // Damage row of the combo parameter table, MonsterValue for actors; DamageForSummoner
            // below uses SummonerValue of the same row.
            if (type == MonsterTooltipType.DamageForActor)
            {
                return table.Get(new ActionKeyType(id, level, ActionTableType.Damage)).MonsterValue;
            }

            // Same row choice as the sling version: first missile splash TableType, then RushInfo
            // splash TableType, then the Damage row.
            if (type == MonsterTooltipType.AreaDamageForActor)
            {
                var actionInfo = StaticInfo.StaticInfoManager.Instance.ComboActionInfos[id];
                FieldInfo missileInfosField = actionInfo.GetType().GetField("MissileInfos");

                if (missileInfosField != null)
                {
                    List<MissileInfo> missileInfos = (List<MissileInfo>)missileInfosField.GetValue(actionInfo);

                    if (missileInfos[0].SplashInfos.Count > 0)
                    {
                        return table.Get(new ActionKeyType(id, level, missileInfos[0].SplashInfos[0].TableType)).MonsterValue;
                    }
                }

                missileInfosField = actionInfo.GetType().GetField("RushInfo");

                if (missileInfosField != null)
                {
                    RushInfo rushInfo = (RushInfo)missileInfosField.GetValue(actionInfo);
                    return table.Get(new ActionKeyType(id, level, rushInfo.SplashInfo.TableType)).MonsterValue;
                }
                return table.Get(new ActionKeyType(id, level, ActionTableType.Damage)).MonsterValue;
            }

            if (type == MonsterTooltipType.DamageForSummoner)
            {
                return table.Get(new ActionKeyType(id, level, ActionTableType.Damage)).SummonerValue;
            }

            // Mirrors AreaDamageForActor above, returning SummonerValue.
            if (type == MonsterTooltipType.AreaDamageForSummoner)
            {
                var actionInfo = StaticInfo.StaticInfoManager.Instance.ComboActionInfos[id];
                FieldInfo missileInfosField = actionInfo.GetType().GetField("MissileInfos");

                if (missileInfosField != null)
                {
                    List<MissileInfo> missileInfos = (List<MissileInfo>)missileInfosField.GetValue(actionInfo);

                    if (missileInfos[0].SplashInfos.Count > 0)
                    {
                        return table.Get(new ActionKeyType(id, level, missileInfos[0].SplashInfos[0].TableType)).SummonerValue;
                    }
                }

                missileInfosField = actionInfo.GetType().GetField("RushInfo");

                if (missileInfosField != null)
                {
                    RushInfo rushInfo = (RushInfo)missileInfosField.GetValue(actionInfo);
                    return table.Get(new ActionKeyType(id, level, rushInfo.SplashInfo.TableType)).SummonerValue;
                }
                return table.Get(new ActionKeyType(id, level, ActionTableType.Damage)).SummonerValue;
            }

            // Only Grab actions supply a shield lifetime here; other combo classes show 0.
            if (type == MonsterTooltipType.AliveTurn)
            {
                float aliveTurn = 0;
                var actionInfo = StaticInfo.StaticInfoManager.Instance.ComboActionInfos[id];

                if (actionInfo is Grab)
                {
                    aliveTurn = ((Grab)actionInfo).ShieldAliveTurn;
                }

                return aliveTurn;
            }

            // Shield row MonsterValue at this level, as for sling actions.
            if (type == MonsterTooltipType.Shield)
            {
                return table.Get(new ActionKeyType(id, level, ActionTableType.Shield)).MonsterValue;
            }

            // Scaled by 100 for display, e.g. 0.15 becomes 15; the Summoner block below works the
            // same way.
            if (type == MonsterTooltipType.PercentDamageForActor)
            {
                if (StaticInfo.StaticInfoManager.Instance.ComboActionInfos[id] is IPercentDamagable percentDamagableInfo)
                {
                    return percentDamagableInfo.GetPercentDamageForActor() * 100.0f;
                }
            }

            if (type == MonsterTooltipType.PercentDamageForSummoner)
            {
                if (StaticInfo.StaticInfoManager.Instance.ComboActionInfos[id] is IPercentDamagable percentDamagableInfo)
                {
                    return percentDamagableInfo.GetPercentDamageForSummoner() * 100.0f;
                }
            }

            // Uses ComboAction.PushArea, a different class from the sling PushArea; width is the
            // first area's Distance and the Count test prevents indexing an empty list.
            if (type == MonsterTooltipType.Width)
            {
                var actionInfo = StaticInfo.StaticInfoManager.Instance.ComboActionInfos[id];

                if (actionInfo is ComboAction.PushArea pushAreaActionInfo && pushAreaActionInfo.PushAreaInfos.Count > 0)
                {
                    return pushAreaActionInfo.PushAreaInfos[0].Distance;
                }
            }

            // Height is twice the first push area's Radius, so a radius of 2 shows as 4.
            if (type == MonsterTooltipType.Height)
            {
                var actionInfo = StaticInfo.StaticInfoManager.Instance.ComboActionInfos[id];

                if (actionInfo is ComboAction.PushArea pushAreaActionInfo && pushAreaActionInfo.PushAreaInfos.Count > 0)
                {
                    return pushAreaActionInfo.PushAreaInfos[0].Radius * 2;
                }
            }

            // The rate row is scaled by 100, so 0.5 shows as 50.
            if (type == MonsterTooltipType.NormalDamageRate)
            {
                return table.Get(new ActionKeyType(id, level, ActionTableType.NormalDamageRate)).MonsterValue * 100.0f;
            }

            // As in the sling version, id is looked up in ActorInfos here rather than in the combo
            // action infos.
            if (type == MonsterTooltipType.AliveGainMp)
            {
                ActorInfo actorInfo = StaticInfo.StaticInfoManager.Instance.ActorInfos[id];
                if(actorInfo != null)
                {
                    return actorInfo.AliveGainMp;
                }
            }

            // Reached for types with no block here and by blocks that found nothing to return.
            return 0;
        }
    }

    /// <summary>
    /// Integer-keyed tooltip definition read from XML; each TooltipInfo pairs a sprite name with a
    /// MonsterTooltipType, the same enum both getter methods test against.
    /// </summary>
    [Serializable]
    public class MonsterTooltipInfo : IntegerKeyData
    {
        [Serializable]
        public class TooltipInfo
        {
            public string SpriteName;
            public MonsterTooltipType TooltipType;
        }

        [Serializable]
        public class DescriptionInfo
        {
            
        }

        /// <summary>
        /// XmlElement makes these repeated SlingActionParam elements directly under the parent with
        /// no wrapper; ComboActionParams below works the same way with ComboActionParam elements.
        /// </summary>
        [XmlElement("SlingActionParam")]
        public List<TooltipInfo> SlingActionParams;
        [XmlElement("ComboActionParam")]
        public List<TooltipInfo> ComboActionParams;
        public DescriptionInfo ComboActionDescription;
        public DescriptionInfo SlingActionDescription;
    }
}
