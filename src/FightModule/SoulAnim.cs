/*
 * Movement and three attacks for the soul minion, using the same SpinePlugin callbacks and
 * OnHurt/OnEnd contract as the boss attacks. AP_SR_Move walks the object to a skill-specific
 * attack position and signals OnEnd on arrival. The attack classes report hits from Spine attack
 * events and end when their clip finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using FightModule;

namespace FightModule
{
    //角色动画系统统一移动的处理类

    //灵魂小怪
    public class AP_SR_Move : AnimPart_Move
    {
        public override void Play(AnimPartInterface api, FIGHT_OBJECT gfo, StagePos target, uint sklId)
        {
            // GetGoFightObj resolves the target slot to a live object, which may be null.
            FIGHT_OBJECT targetObj = api.GetGoFightObj(target);
            Vector3 moveToPos = Vector3.zero;
            // A dead object does not move. OnEnd is signalled immediately so the sequence
            // continues.
            if(gfo.sp.getLastAnimName() == "dead")
            {
                OnEnd();
                return;
            }
            // With no object at the target, or when the target is the object's own slot (a move
            // back home), the stage position is used. Otherwise the target's current transform
            // position is used.
            if(targetObj == null || gfo.pos == target)
            {
                moveToPos = fm_calc.CalcSklAttackPos(gfo.pos, target.ToVector3(), target.camp, sklId);
            }
            else
            {
                moveToPos = fm_calc.CalcSklAttackPos(gfo.pos, targetObj.tf_p.position, target.camp, sklId);
            }
            // Depth is set to the destination's z before moving, so it already matches during the
            // walk.
            gfo.tf_p.localPosition = new Vector3(gfo.tf_p.localPosition.x, gfo.tf_p.localPosition.y, moveToPos.z);
            List<Vector3> lstPos = new List<Vector3>();
            lstPos.Add(moveToPos);
            MoveMgr.Move(gfo.tf_p, lstPos, gfo.sp, () => {
                OnEnd();
                // Arriving home restores facing: Red gets a 180 degree y rotation and Blue none.
                if(moveToPos == gfo.pos.ToVector3())
                {
                    if(gfo.pos.camp == FightObjCamp.Red)
                    {
                        gfo.sp.transform.localEulerAngles = new Vector3(0, 180, 0);
                    }else if(gfo.pos.camp == FightObjCamp.Blue)
                    {
                        gfo.sp.transform.localEulerAngles = Vector3.zero;
                    }
                }
                // Snaps to the exact destination after OnEnd has been called.
                gfo.tf_p.localPosition = moveToPos;
            });
        }
    }

    //技能1
    public class AP_SR_SKL1 : AnimPart_Attack
    {
        //播放技能动素
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Two hits, reported as 1/2 and 2/2. Damage numbers appear after the second.
            int cur = 0;
            gfo.sp.onAttackEvent = () => {
                cur += 1;
                OnHurt(cur, 2);
                if(cur == 2)
                {
                    ShowHarmValue.Show();
                }
            };
            gfo.sp.onSoundEvent = () => {
                PlayEffect.Play(EFFECT_TYPE.FIGHT_TYJZ);
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if (str == "attack1")
                {
                    OnEnd();
                    // The sound handler is cleared on completion so later clips on this
                    // SpinePlugin do not replay the sound.
                    gfo.sp.onSoundEvent = null;
                }
            }, "attack1", "idle"));
        }
    }

    //技能2
    public class AP_SR_SKL2 : AnimPart_Attack
    {
        //播放技能动素
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Same as SKL1 but driven by the "skill1" clip.
            int cur = 0;
            gfo.sp.onAttackEvent = () => {
                cur += 1;
                OnHurt(cur, 2);
                if(cur == 2)
                {
                    ShowHarmValue.Show();
                }
            };
            gfo.sp.onSoundEvent = () => {
                PlayEffect.Play(EFFECT_TYPE.FIGHT_TYJZ);
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if (str == "skill1")
                {
                    OnEnd();
                    gfo.sp.onSoundEvent = null;
                }
            }, "skill1", "idle"));
        }
    }

    //技能3
    public class AP_SR_SKL3 : AnimPart_Attack
    {
        //播放技能动素
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Effect 1303 and the "skill2" clip must both finish before OnEnd. A failed load
            // reports one hit and ends at once.
            int wait = 2;
            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(1303u, (FightEffect eff) =>
                {
                    if (null == eff)
                    {
                        OnHurt(1, 1);
                        OnEnd();
                        return;
                    }
                    eff.OnHurt = (int cur, int count) => 
                    {
                        OnHurt(cur, count);
                    };
                    eff.OnEnd = () => {
                        wait -= 1;
                        if (wait == 0)
                        {
                            OnEnd();
                        }
                    };
                    eff.Play(gfo, target);
                });
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if (str == "skill2")
                {
                    wait -= 1;
                    if (wait == 0)
                    {
                        OnEnd();
                    }
                }
            }, "skill2", "idle"));
        }
    }
}
