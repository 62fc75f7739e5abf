/*
 * Plays a monster attack2 whose attack event loads one effect and clones it four times. A
 * coroutine then plays the five copies 0.1 s apart. The first three aim at slots 1 to 3 of the
 * opposing camp, and the last two play with no target at fixed, camp-mirrored offsets. Only the
 * third copy's callbacks are wired, so it supplies the hits and the effect-side end, and the skill
 * ends once it and attack2 have both finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

namespace FightModule
{
    public class AP_Monster_ZHYCSkill : AnimPart_Attack
    {
        /// <summary>
        /// These are fields rather than locals so that playEff, started from the load callback, can
        /// reach the copies, targets and caster.
        /// </summary>
        FightEffect eff;
        FightEffect eff2;
        FightEffect eff3;
        FightEffect eff4;
        FightEffect eff5;

        /// <summary>
        /// Set only when the caster's camp is Red or Blue, in which case they name slots 1, 2 and 3
        /// of the other camp.
        /// </summary>
        StagePos target1, target2, target3;

        FIGHT_OBJECT gfo;

        public override void Play(FIGHT_OBJECT _gfo, StagePos target, StagePos src)
        {
            // Two completions are owed, eff3's end and attack2, and the second to arrive reaches 0
            // and calls OnEnd.
            int wait = 2;
            gfo = _gfo;

            gfo.sp.onAttackEvent = delegate()
            {
                EffectPlayer.Load(11517, delegate(FightEffect _eff)
                {
                    //特效没加载出来，直接结束
                    if (null == _eff)
                    {
                        OnHurt(1, 1);
                        OnEnd();
                        return;
                    }

                    eff = _eff;
                    GameObject eff2Obj = GameObject.Instantiate(eff.gameObject);
                    eff2 = eff2Obj.GetComponent<FightEffect>();
                    GameObject eff3Obj = GameObject.Instantiate(eff.gameObject);
                    eff3 = eff3Obj.GetComponent<FightEffect>();
                    GameObject eff4Obj = GameObject.Instantiate(eff.gameObject);
                    eff4 = eff4Obj.GetComponent<FightEffect>();
                    GameObject eff5Obj = GameObject.Instantiate(eff.gameObject);
                    eff5 = eff5Obj.GetComponent<FightEffect>();

                    // Only eff2 is rescaled, to 1.1 on every axis, while the other copies keep
                    // eff's scale.
                    eff2.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

                    // Only eff3 forwards hits and its end. eff, eff2, eff4 and eff5 have no
                    // callbacks assigned here.
                    eff3.OnHurt = delegate(int cur, int count)
                    {
                        OnHurt(cur, count);
                    };

                    eff3.OnEnd = delegate()
                    {
                        wait--;
                        if (wait == 0)
                        {
                            OnEnd();
                        }
                    };

                    //修改特效的位置
                    if (gfo.pos.camp == FightObjCamp.Red)
                    {
                        target1 = new StagePos(FightObjCamp.Blue, 1);
                        target2 = new StagePos(FightObjCamp.Blue, 2);
                        target3 = new StagePos(FightObjCamp.Blue, 3);

                        // eff4 and eff5 get fixed offsets, and these are mirrored in x for Blue.
                        eff4.transform.localPosition = new Vector3(2f, -1f, -0.12f);
                        eff5.transform.localPosition = new Vector3(3f, -0.2f, -0.22f);
                    }
                    else if (gfo.pos.camp == FightObjCamp.Blue)
                    {
                        target1 = new StagePos(FightObjCamp.Red, 1);
                        target2 = new StagePos(FightObjCamp.Red, 2);
                        target3 = new StagePos(FightObjCamp.Red, 3);

                        eff4.transform.localPosition = new Vector3(-2, -1f, -0.12f);
                        eff5.transform.localPosition = new Vector3(-3f, -0.2f, -0.22f);
                    }
                    //修改层级
                    eff.GetComponent<SpinePlugin>().SetSortOrder(10);
                    // Sort orders rise from 10 to 14 in the same order the copies are played.
                    eff2.GetComponent<SpinePlugin>().SetSortOrder(11);
                    eff3.GetComponent<SpinePlugin>().SetSortOrder(12);
                    eff4.GetComponent<SpinePlugin>().SetSortOrder(13);
                    eff5.GetComponent<SpinePlugin>().SetSortOrder(14);

                    comStart.Instance.StartCoroutine(playEff());
                });
            };

            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate(string str)
            {
                if (str == "attack2")
                {
                    wait--;
                    if (wait == 0)
                    {
                        OnEnd();
                    }
                }
            }, new string[] { "attack2", "idle" }));
        }

        /// <summary>
        /// Timeline from the coroutine's start: eff plays at 0 s, eff2 at 0.1, eff3 at 0.2, eff4 at
        /// 0.3 and eff5 at 0.4. The hit-reporting copy therefore starts third.
        /// </summary>
        IEnumerator playEff()
        {
            eff.Play(gfo, target1);
            yield return new WaitForSeconds(0.1f);

            eff2.Play(gfo, target2);
            yield return new WaitForSeconds(0.1f);

            eff3.Play(gfo, target3);
            yield return new WaitForSeconds(0.1f);

            eff4.Play(gfo, null);
            yield return new WaitForSeconds(0.1f);

            eff5.Play(gfo, null);
        }
    }
}
