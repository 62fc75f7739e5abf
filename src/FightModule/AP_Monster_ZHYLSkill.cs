/*
 * Plays a monster attack2 whose attack event loads one effect and clones it twice. The three
 * copies are then played 0.1 s apart against slots 1, 2 and 3 of the opposing camp. Only the third
 * copy forwards hits and its end, and the skill finishes once that copy and attack2 have both
 * completed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

namespace FightModule
{
    public class AP_Monster_ZHYLSkill : AnimPart_Attack
    {
        /// <summary>
        /// These are fields so playEff can use the copies, targets and caster after the load
        /// callback has returned.
        /// </summary>
        FightEffect eff;
        FightEffect eff2;
        FightEffect eff3;

        /// <summary>
        /// Assigned only for a Red or Blue caster, and always pointing at the other camp's slots 1
        /// to 3.
        /// </summary>
        StagePos target1, target2, target3;

        FIGHT_OBJECT gfo;

        public override void Play(FIGHT_OBJECT _gfo, StagePos target, StagePos src)
        {
            // Two completions are owed, eff3's end and attack2, and whichever comes second calls
            // OnEnd.
            int wait = 2;
            gfo = _gfo;

            gfo.sp.onAttackEvent = delegate()
            {
                EffectPlayer.Load(11518, delegate(FightEffect _eff)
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

                    // eff3 is the only copy with callbacks, so the hits counted by OnHurt come
                    // from the strike on target3.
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
                    }
                    else if (gfo.pos.camp == FightObjCamp.Blue)
                    {
                        target1 = new StagePos(FightObjCamp.Red, 1);
                        target2 = new StagePos(FightObjCamp.Red, 2);
                        target3 = new StagePos(FightObjCamp.Red, 3);
                    }
                    //修改层级
                    eff.GetComponent<SpinePlugin>().SetSortOrder(10);
                    // Sort orders rise 10, 11, 12 in play order.
                    eff2.GetComponent<SpinePlugin>().SetSortOrder(11);
                    eff3.GetComponent<SpinePlugin>().SetSortOrder(12);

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
        /// eff starts at once, eff2 after 0.1 s and eff3 after 0.2 s, so the skill cannot end
        /// before eff3 has played.
        /// </summary>
        IEnumerator playEff()
        {
            eff.Play(gfo, target1);
            yield return new WaitForSeconds(0.1f);

            eff2.Play(gfo, target2);
            yield return new WaitForSeconds(0.1f);

            eff3.Play(gfo, target3);
        }
    }
}
