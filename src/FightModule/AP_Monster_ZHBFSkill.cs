/*
 * Plays a monster attack2 whose attack event loads one effect and clones it. The two copies are
 * shown at different scales, positions and sort orders. A coroutine starts them 0.1 s apart. Only
 * the clone's callbacks are wired, so the hits and the effect-side end come from it. The skill
 * ends once the clone and attack2 have both finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

namespace FightModule
{
    public class AP_Monster_ZHBFSkill : AnimPart_Attack
    {
        /// <summary>
        /// These are kept in fields, not locals, so playEff can reach the copies and the caster
        /// after the load callback returns.
        /// </summary>
        FightEffect eff;
        FightEffect eff2;

        FIGHT_OBJECT gfo;

        public override void Play(FIGHT_OBJECT _gfo, StagePos target, StagePos src)
        {
            int wait = 2;
            gfo = _gfo;

            gfo.sp.onAttackEvent = delegate()
            {
                EffectPlayer.Load(11516, delegate(FightEffect _eff)
                {
                    //特效没加载出来，直接结束
                    if (null == _eff)
                    {
                        OnHurt(1, 1);
                        OnEnd();
                        return;
                    }

                    eff = _eff;
                    // The clone copies the loaded effect's GameObject. Callbacks are assigned only
                    // to this copy, and the original gets none.
                    GameObject eff2Obj = GameObject.Instantiate(eff.gameObject);
                    eff2 = eff2Obj.GetComponent<FightEffect>();

                    eff.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                    eff2.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

                    eff2.OnHurt = delegate(int cur, int count)
                    {
                        OnHurt(cur, count);
                    };

                    eff2.OnEnd = delegate()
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
                        // Offsets mirror by camp: Red places the copies at positive x, and Blue
                        // uses the same values with x negated. Any other camp leaves the positions
                        // unchanged.
                        eff.transform.localPosition = new Vector3(4.4f, 0.06f, 0);
                        eff2.transform.localPosition = new Vector3(3.73f, -2f, -3f);
                    }
                    else if (gfo.pos.camp == FightObjCamp.Blue)
                    {
                        eff.transform.localPosition = new Vector3(-4.4f, 0.06f, 0);
                        eff2.transform.localPosition = new Vector3(-3.73f, -2f, -3f);
                    }
                    //修改层级
                    eff.GetComponent<SpinePlugin>().SetSortOrder(10);
                    eff2.GetComponent<SpinePlugin>().SetSortOrder(11);

                    // This runs through comStart.Instance's coroutine runner. eff starts at once
                    // and eff2 starts 0.1 s later.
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
        /// eff and eff2 play with a null target, so they rely on the local positions set in the
        /// load callback.
        /// </summary>
        IEnumerator playEff()
        {
            eff.Play(gfo, null);
            yield return new WaitForSeconds(0.1f);

            eff2.Play(gfo, null);
        }
    }
}
