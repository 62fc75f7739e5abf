/*
 * Drives minion attacks in a fight, with each class overriding Play and reporting hits and
 * completion through the AnimPart_Attack base's OnHurt and OnEnd. Most parts load a numbered
 * effect, forward its hit reports, and end when it ends; if the load fails they report one full
 * hit and end at once. One part plays its effect before the attacker's own clip and counts hits
 * from that clip's attack events, doubling them when FIGHT_MODEL.DoubleResult says so. Another
 * applies a buff to the target after its effect ends.
 */
using Common;
using FightModule;
using UnityEngine;
using UnityEngine.UI;

namespace FightModule {
    /// <summary>
    /// 妖魔副本小怪攻击
    /// </summary>
    public class AP_Monster_XMCSSkill : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {

            // In eff.OnEnd the attack1 clip is started and wait drops from 2 to 1. When attack1
            // later finishes it drops from 1 to 0 and OnEnd runs.
            int wait = 2;
            // Attack events seen so far, used as the hit index passed to OnHurt.
            int num = 0;
            //加载皮肤图
            EffectPlayer.Load(11505, (eff) => {
                if (null == eff) {
                    // If the effect fails to load, the hit is reported at once with num still 0,
                    // split two ways or one as DoubleResult decides. The part then ends without
                    // playing the attacker's clip.
                    if (FIGHT_MODEL.DoubleResult(gfo.typeId)) {
                        this.OnHurt(num, 2);
                        if (num == 2) {
                            ShowHarmValue.Show();
                        }
                    } else {
                        this.OnHurt(num, 1);
                    }

                    this.OnEnd();
                    return;
                }

                // The attack-event handler is installed only after the effect loads, and the clip
                // that raises those events starts only when the effect ends.
                gfo.sp.onAttackEvent = () => {
                    num++;
                    //延时显示伤害值
                    if (FIGHT_MODEL.DoubleResult(gfo.typeId)) {
                        this.OnHurt(num, 2); //伤害数额,伤害的次数
                        if (num == 2) {
                            ShowHarmValue.Show();
                        }
                    } else {
                        this.OnHurt(num, 1); //伤害数额,伤害的次数
                    }
                };

                eff.OnEnd = () => {
                    // The attacker's attack1 clip runs only after the effect has ended; its finish
                    // is the second completion counted by wait.
                    gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                        if (str == "attack1") { //如果完成attack之后，就执行后面的
                            wait--;
                            if (wait == 0) {
                                this.OnEnd();
                            }
                        }
                    }, "attack1", "idle"));
                    wait--;
                    if (wait == 0) {
                        this.OnEnd();
                    }
                };
                eff.Play(gfo, target);
            });
        }
    }
    /// <summary>
    /// 妖魔副本小怪群攻
    /// </summary>
    public class AP_Monster_XMSLSkill : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            //加载皮肤图
            EffectPlayer.Load(11538, (eff) => {
                if (null == eff) {
                    this.OnHurt(1, 1);
                    this.OnEnd();
                    return;
                }
                //计算伤害总值
                eff.OnHurt = (cur, count) => {
                    this.OnHurt(cur, count);//伤害数额,伤害的次数
                };

                // After effect 11538 ends, buff 10152 is requested for the same target and the
                // part ends straight away. OnEnd does not wait for the buff to load or play.
                eff.OnEnd = () => {
                    Play2(gfo, target, src);
                    this.OnEnd();
                };

                eff.Play(gfo, target);
            });

        }
        /// <summary>
        /// Loads buff 10152 and plays it from gfo on target. A failed load is ignored and reports
        /// no hit.
        /// </summary>
        public void Play2(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            BuffPlayer.Load(10152, (eff) => {
                if (null == eff) {
                    return;
                }
                eff.Play(gfo, target);
            });
        }
    }

    /// <summary>
    /// 妖魔副本小怪火海
    /// </summary>
    public class AP_Monster_XMHHSkill : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            //加载皮肤图
            EffectPlayer.Load(11535, (eff) => {
                if (null == eff) {
                    this.OnHurt(1, 1);
                    this.OnEnd();
                    return;
                }
                //计算伤害总值
                eff.OnHurt = (cur, count) => {
                    this.OnHurt(cur, count);//伤害数额,伤害的次数
                };

                // Ends together with the effect; no attacker clip is played, so there is nothing
                // else to wait for.
                eff.OnEnd = () => {
                    this.OnEnd();
                };

                eff.Play(gfo, target);
            });

        }
    }

    /// <summary>
    /// 突袭妖灵副本小怪涌浪
    /// </summary>
    public class AP_Monster_TYYZSkill : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Effect 11591 alone drives this part: hit reports pass through unchanged and the
            // effect's end ends the part.
            EffectPlayer.Load(11591, (eff) => {
                if (null == eff) {
                    this.OnHurt(1, 1);
                    this.OnEnd();
                    return;
                }
                //计算伤害总值
                eff.OnHurt = (cur, count) => {
                    this.OnHurt(cur, count);
                };
                eff.OnEnd = () => {
                    this.OnEnd();
                };

                eff.Play(gfo, target);
            });
        }
    }
    /// <summary>
    /// 突袭妖灵副本小怪飞沙
    /// </summary>
    public class AP_Monster_TYFYSkill : AnimPart_Attack {
        /// <summary>
        /// Effect 11595 forwards its hit reports and ends the part. On a load failure one full hit
        /// is reported.
        /// </summary>
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            EffectPlayer.Load(11595, (eff) => {
                if (null == eff) {
                    this.OnHurt(1, 1);
                    this.OnEnd();
                    return;
                }
                //计算伤害总值
                eff.OnHurt = (cur, count) => {
                    this.OnHurt(cur, count);
                };

                eff.OnEnd = () => {
                    this.OnEnd();
                };

                eff.Play(gfo, target);
            });

        }
    }
    /// <summary>
    /// 突袭妖灵副本小怪冲撞
    /// </summary>
    public class AP_Monster_TYCBSkill : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Same effect-only flow, using effect 11596.
            EffectPlayer.Load(11596, (eff) => {
                if (null == eff) {
                    this.OnHurt(1, 1);
                    this.OnEnd();
                    return;
                }
                //计算伤害总值
                eff.OnHurt = (cur, count) => {
                    this.OnHurt(cur, count);
                };
                eff.OnEnd = () => {
                    this.OnEnd();
                };

                eff.Play(gfo, target);
            });
        }
    }
    /// <summary>
    ///突袭妖魔副本小怪冉焙
    /// </summary>
    public class AP_Monster_TYRZSkill : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Same effect-only flow, using effect 11599.
            EffectPlayer.Load(11599, (eff) => {
                if (null == eff) {
                    this.OnHurt(1, 1);
                    this.OnEnd();
                    return;
                }
                //计算伤害总值
                eff.OnHurt = (cur, count) => {
                    this.OnHurt(cur, count);
                };
                eff.OnEnd = () => {
                    this.OnEnd();
                };

                eff.Play(gfo, target);
            });
        }
    }


    /// <summary>
    /// 突袭妖魔副本小怪寒冰
    /// </summary>
    public class AP_Monster_TYHBSkill : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Same effect-only flow, using effect 11602.
            EffectPlayer.Load(11602, (eff) => {
                if (null == eff) {
                    this.OnHurt(1, 1);
                    this.OnEnd();
                    return;
                }
                //计算伤害总值
                eff.OnHurt = (cur, count) => {
                    this.OnHurt(cur, count);
                };
                eff.OnEnd = () => {
                    this.OnEnd();
                };

                eff.Play(gfo, target);
            });
        }
    }



}
