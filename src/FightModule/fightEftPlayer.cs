/*
 * Caches and spawns fight effect prefabs by numeric id: BuffPlayer for buff prefabs and
 * EffectPlayer for skill prefabs. Each keeps a static dictionary of inactive template GameObjects
 * keyed by id. The Init methods start asynchronous loads through resLoad, and each finished load
 * stores a deactivated copy of the loaded SpinePlugin as the template. Load either clones a cached
 * template and hands its FightEffect to the callback, or, on a miss, loads the prefab, stores a
 * template and hands over a second clone. Templates persist across callers until replaced.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace FightModule
{
    public class BuffPlayer
    {
        /// <summary>
        /// The prefix is joined to the id to form the path; for example, id 10151 loads
        /// "Prefab/fight/buff/buff_10151".
        /// </summary>
        private const string buff_prefix = "buff_";
        [Serializable]
        public class BuffDict : Dictionary<uint, GameObject> { }
        /// <summary>
        /// Static, so one set of buff templates is shared by every caller for the life of the
        /// process.
        /// </summary>
        public static BuffDict buffDict = new BuffDict();

        /// <summary>
        /// Starts an asynchronous load of one buff prefab. On success, a deactivated copy becomes
        /// the cached template. On failure, only a log line is written and buffDict is left
        /// unchanged.
        /// </summary>
        private static void InitBuff(uint eftId)
        {
            var eftName = buff_prefix + eftId;
            Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/buff/" + eftName, null, (SpinePlugin s, object go) =>
            {
                if (null == s)
                {
                    Debug.Log(eftName + "Buff未加载成功");
                    return;
                }
                var particle = UnityEngine.Object.Instantiate(s);
                particle.gameObject.name = eftName;
                particle.gameObject.SetActive(false);
                OnLoadBuff(particle.gameObject, eftId);
            });
        }
        private static void OnLoadBuff(GameObject result, uint tag)
        {
            if (null == result)
            {
                return;
            }
            result.SetActive(false);
            // Assigning by index on a repeat load replaces the earlier entry, where Add would
            // throw for a duplicate key.
            if (buffDict.ContainsKey(tag))
            {
                buffDict[tag] = result;
            }
            else
            {
                buffDict.Add(tag, result);
            }
        }

        /// <summary>
        /// Gives cb a fresh FightEffect for buffId. On a cache hit, cb runs before Load returns. On
        /// a miss, cb runs later from the load callback, and receives null if the prefab failed to
        /// load.
        /// </summary>
        public static void Load(uint buffId, System.Action<FightEffect> cb = null)
        {
            FightEffect eft = null;

            if (!buffDict.ContainsKey(buffId))
            {
                var eftName = buff_prefix + buffId;
                Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/buff/" + eftName, null, (SpinePlugin s, object go) =>
                {
                    if (null == s)
                    {
                        Debug.Log(eftName + "Buff未加载成功");
                        if (null != cb)
                        {
                            cb(null);
                        }
                        return;
                    }
                    var particle = UnityEngine.Object.Instantiate(s);
                    particle.gameObject.name = eftName;
                    particle.gameObject.SetActive(false);
                    // One load yields two objects: particle becomes the cached template and
                    // buffObj, a clone of it, goes to the caller. The clone starts inactive
                    // because Instantiate copies the already deactivated source.
                    var buffObj = UnityEngine.Object.Instantiate(particle);
                    eft = buffObj.GetComponent<FightEffect>();
                    OnLoadBuff(particle.gameObject, buffId);
                    if (null != cb)
                    {
                        cb(eft);
                    }
                });
            }
            else
            {
                // The template was stored inactive, so this clone is inactive too until the
                // receiver activates it.
                GameObject buffObj = UnityEngine.Object.Instantiate<GameObject>(buffDict[buffId]);
                eft = buffObj.GetComponent<FightEffect>();
                if (null != cb)
                {
                    cb(eft);
                }

                // If the template has no FightEffect, cb receives null and the clone is destroyed
                // rather than left in the scene.
                if (null == eft)
                {
                    GameObject.Destroy(buffObj);
                }
            }
        }
    }
    public class EffectPlayer
    {
        /// <summary>
        /// The prefix is joined to the id under "Prefab/fight/skill/"; for example, id 1202 loads
        /// "skleff_1202".
        /// </summary>
        private const string eft_prefix = "skleff_";
        [Serializable]
        public class EftDict : Dictionary<uint, GameObject> { }
        public static EftDict eftDict = new EftDict();

        #region 加载通用特效
        /// <summary>
        /// Every Init group follows the same pattern: it starts its loads and calls cb right away
        /// without waiting for their callbacks, so eftDict may not yet hold these ids when cb runs.
        /// </summary>
        public static void InitCommonEft(System.Action cb)
        {
            InitEft(FED.EID_PetMagAtk);
            InitEft(FED.EID_COMMON_GS);
            cb();
        }
        #endregion
        #region 战士
        public static void InitJJEft(System.Action cb)
        {
            InitEft(FED.EID_JJ_SKL7);
            InitEft(FED.EID_JJ_SKL8);
            cb();
        }
        #endregion
        #region 法师
        /// <summary>
        /// EID_FY_SKL6 is not in this group, so its first Load goes through the miss path.
        /// </summary>
        public static void InitFYEft(System.Action cb)
        {
            InitEft(FED.EID_FY_SKL1);
            InitEft(FED.EID_FY_SKL2);
            InitEft(FED.EID_FY_SKL3);
            InitEft(FED.EID_FY_SKL4);
            InitEft(FED.EID_FY_SKL5);
            InitEft(FED.EID_FY_SKL7);
            InitEft(FED.EID_FY_SKL8);
            cb();
        }
        #endregion
        #region 召唤师
        public static void InitSREft(System.Action cb)
        {         
            InitEft(FED.EID_SR_SKL3);
            InitEft(FED.EID_SR_SKL4);
            InitEft(FED.EID_SR_SKL7);
            InitEft(FED.EID_SR_SKL8);
            cb();
        }
        #endregion
        #region 阴阳
        public static void InitYHEft(System.Action cb)
        {
            InitEft(FED.EID_YH_SKL1);
            InitEft(FED.EID_YH_SKL3);
            InitEft(FED.EID_YH_SKL4);
            InitEft(FED.EID_YH_SKL5);
            InitEft(FED.EID_YH_SKL8);
            cb();
        }
        #endregion
        #region 召唤术士宠
        public static void InitZHZDPetEft(System.Action cb)
        {
            InitEft(FED.EID_ZHLH);
            InitEft(FED.EID_ZHSQ);
            InitEft(FED.EID_ZHBQ);
            InitEft(FED.EID_ZHHD);
            InitEft(FED.EID_ZHFL);
            InitEft(FED.EID_ZHBF);
            InitEft(FED.EID_ZHYC);
            InitEft(FED.EID_ZHYL);
            cb();
        }
        public static void InitZHPetEft(System.Action cb)
        {
            InitEft(FED.EID_ZHEM);
            InitEft(FED.EID_ZHXS);
            InitEft(FED.EID_ZHJL);
            cb();
        }
        #endregion
        #region 巫妖宠
        public static void InitWZZDPetEft(System.Action cb)
        {
            InitEft(FED.EID_WZTL);
            InitEft(FED.EID_WZSH);
            InitEft(FED.EID_WZZR);
            InitEft(FED.EID_WZFY);
            InitEft(FED.EID_WZHR);
            cb();
        }
        #endregion
        #region 通用宠
        public static void InitTYPetEft(System.Action cb)
        {
            InitEft(FED.EID_TYYZ);
            InitEft(FED.EID_TYFY);
            InitEft(FED.EID_TYCB);
            InitEft(FED.EID_TYRZ);
            InitEft(FED.EID_TYHB);
            cb();
        }
        #endregion
        #region 喜玛拉雅宠
        public static void InitXMZDPetEft(System.Action cb)
        {
            InitEft(FED.EID_XMPF);
            InitEft(FED.EID_XMZJ);
            InitEft(FED.EID_XMJZ);
            InitEft(FED.EID_XMCS);
            cb();
        }
        public static void InitXMPetEft(System.Action cb)
        {
            InitEft(FED.EID_XMSL);
            InitEft(FED.EID_XMHH);
            cb();
        }
        #endregion
        #region 万灵宠
        public static void InitWZPetEft(System.Action cb)
        {
            InitEft(FED.EID_WZZB);
            InitEft(FED.EID_WZJW);
            InitEft(FED.EID_WZJF);
            cb();
        }
        #endregion
        #region BOSS
        /// <summary>
        /// This group preloads several boss skill effects; a missing prefab is only logged, and the
        /// other loads still proceed.
        /// </summary>
        public static void InitBOSSEft(System.Action cb)
        {
            InitEft(FED.EID_YL_SKL2);           //雪狼二技能

            InitEft(FED.EID_GM_SKL1);           //古墓一技能
            InitEft(FED.EID_GM_SKL3);           //古墓三技能
            InitEft(FED.EID_GM_SKL4);           //古墓四技能
            InitEft(FED.EID_PHL_SKL2);          //碎花菱二技能

            InitEft(FED.EID_LSM_SKL1);          //炼金术士一技能
            InitEft(FED.EID_DZSF_SKL2);         //道长四技能

            InitEft(FED.EID_DJ_SKL1);           //刀姬一技能
            InitEft(FED.EID_DJ_SKL3);           //刀姬三技能

            InitEft(FED.EID_SD_SKL1);           //死灵一技能
            InitEft(FED.EID_SD_SKL2);           //死灵二技能

            InitEft(FED.EID_BJ_SKL1);           //炼金术士分离
            InitEft(FED.EID_BJ_SKL2);           //炼金术士麻痹
            InitEft(FED.EID_BJ_SKL4);           //炼金术士引爆
            InitEft(FED.EID_BJ_SKL5);           //炼金术士共振

            InitEft(FED.EID_MMWC_SKL1);         //墨魔文城技能1
            InitEft(FED.EID_MMWC_SKL3);         //墨魔文城技能3

            InitEft(FED.EID_SH_SKL1);           //上古神魄技能1
            cb();
        }
        #endregion
        /// <summary>
        /// Same flow as BuffPlayer's loader but for skill prefabs. On failure, only a log line is
        /// written and eftDict is unchanged.
        /// </summary>
        private static void InitEft(uint eftId)
        {
            var eftName = eft_prefix + eftId;
            Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/skill/" + eftName, null, (SpinePlugin s, object go) =>
            {
                if (null == s)
                {
                    Debug.Log(eftName + "特效未加载成功");
                    return;
                }
                var particle = UnityEngine.Object.Instantiate(s);
                particle.gameObject.name = eftName;
                particle.gameObject.SetActive(false);
                OnLoadEft(particle.gameObject, eftId);
            });
        }
        private static void OnLoadEft(GameObject result, uint tag)
        {
            if(null == result)
            {
                return;
            }
            result.SetActive(false);
            // Assigning by index on a repeat load replaces the earlier template instead of
            // throwing.
            if (eftDict.ContainsKey(tag))
            {
                eftDict[tag] = result;
            }
            else
            {
                eftDict.Add(tag, result);
            }
        }

        /// <summary>
        /// Same cache-or-load flow as BuffPlayer.Load, except that when the prefab fails to load,
        /// only a log line is written and cb is not invoked at all.
        /// </summary>
        public static void Load(uint effectId, System.Action<FightEffect> cb = null)
        {                    
            FightEffect eft = null;

            if (!eftDict.ContainsKey(effectId))
            {
                var eftName = eft_prefix + effectId;
                Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/skill/" + eftName, null, (SpinePlugin s, object go) =>
                {
                    if (null == s)
                    {
                        Debug.Log(eftName + "特效未加载成功");
                        return;
                    }
                    var particle = UnityEngine.Object.Instantiate(s);
                    particle.gameObject.name = eftName;
                    particle.gameObject.SetActive(false);
                    // particle is kept as the inactive template, and eftObj, cloned from it, is
                    // the instance passed to cb.
                    var eftObj = UnityEngine.Object.Instantiate(particle);
                    eft = eftObj.GetComponent<FightEffect>();
                    OnLoadEft(particle.gameObject, effectId);
                    if (null != cb)
                    {
                        cb(eft);
                    }
                });
            }
            else
            {
                GameObject eftObj = UnityEngine.Object.Instantiate<GameObject>(eftDict[effectId]);
                eft = eftObj.GetComponent<FightEffect>();
                if (null != cb)
                {
                    cb(eft);
                }

                // A template without a FightEffect gives cb null, and the clone is destroyed so
                // nothing stray stays in the scene.
                if (null == eft)
                {
                    GameObject.Destroy(eftObj);
                }

            }
        }


    }
}
