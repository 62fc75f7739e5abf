/*
 * Boss attack animations, one class per skill, each overriding Play to drive the boss's
 * SpinePlugin (gfo.sp) and report results through the inherited OnHurt and OnEnd. Hit timing comes
 * from the Spine attack event. Each Play installs a handler in onAttackEvent before starting the
 * clip, and that handler either reports a hit itself or loads an effect by id whose own hit and
 * end callbacks take over. Completion is found in the play callback by matching the skill clip's
 * name, after which the clip chains to idle. Where an effect is used, a local wait counter
 * starting at 2 delays OnEnd until both the clip and the effect have finished. Some skills also
 * move gfo.tf_p during the attack and put it back at gfo.pos afterward.
 */
using System.Collections.Generic;
using UnityEngine;
using System; 
using FightModule;

namespace FightModule
{
    public class AP_BOSS_BJSKILL5 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Two completions are needed before OnEnd: the effect's OnEnd and the end of the
            // "attack2" clip. Both lambdas capture this same local, so whichever finishes second
            // takes it from 1 to 0 and ends the attack. For example, the clip ends first (2→1) and
            // the effect ends later (1→0, OnEnd).
            int wait = 2;
            gfo.sp.onAttackEvent = () => {
                // The effect is loaded only when the clip reaches its attack event, so it starts
                // in step with the swing rather than when Play is called. The load callback may
                // run later than this.
                EffectPlayer.Load(20375u, (FightEffect eff) =>
                {
                    // If the effect cannot be loaded, one full hit (1 of 1) is reported and the
                    // attack ends at once, without waiting for the clip's completion.
                    if (null == eff)
                    {
                        OnHurt(1, 1);
                        OnEnd();
                        return;
                    }
                    // The effect counts the hits itself, so its (cur, count) pair is passed
                    // straight through to OnHurt.
                    eff.OnHurt = (int cur, int count) => {
                        OnHurt(cur, count);
                    };
                    eff.OnEnd = () => {
                        wait -= 1;
                        if(wait == 0)
                        {
                            OnEnd();
                        }
                    };
                    eff.Play(gfo, target);
                });
            };
            // LOOPLAST plays "attack2" and then stays on "idle". The name check means only the
            // skill clip's completion counts toward wait.
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if (str == "attack2")
                {
                    wait -= 1;
                    if (wait == 0)
                    {
                        OnEnd();
                    }
                }
            }, "attack2", "idle"));
        }
    }

    /// <summary>
    /// Single-hit skill: the attack event reports hit 1 of 1, and the attack ends when the "skill1"
    /// clip completes. No effect is loaded and nothing is moved.
    /// </summary>
    public class AP_BOSS_WXLSKILL2 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            gfo.sp.onAttackEvent = () => {
                OnHurt(1, 1);
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if(str == "skill1")
                {
                    OnEnd();
                }
            }, "skill1", "idle"));
        }
    }
    /// <summary>
    /// Same shape as WXLSKILL2 but keyed on the "skill2" clip.
    /// </summary>
    public class AP_BOSS_WXLSKILL3 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            gfo.sp.onAttackEvent = () => {
                OnHurt(1, 1);
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if(str == "skill2")
                {
                    OnEnd();
                }
            }, "skill2", "idle"));
        }
    }
    public class AP_BOSS_TWSKILL2 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Counts attack events. The skill expects three of them, reported as hits 1/3, 2/3 and
            // 3/3.
            int cur = 0;
            gfo.sp.onAttackEvent = () => {
                cur++;
                if(cur == 1)
                {
                    // On the first hit the boss is placed at the target's stage position, so all
                    // three hits play there.
                    gfo.tf_p.position = target.ToVector3();
                }
                OnHurt(cur, 3);
                if (cur == 3)
                {
                    // After the third hit the boss goes back to its own slot (gfo.pos) and the
                    // damage numbers are shown. If fewer than three attack events fire, neither of
                    // these happens.
                    gfo.tf_p.position = gfo.pos.ToVector3();
                    ShowHarmValue.Show();
                }
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if(str == "skill1")
                {
                    OnEnd();
                }
            }, "skill1", "idle"));
        }
    }
    public class AP_BOSS_TWSKILL3 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            gfo.sp.onAttackEvent = () => {
                OnHurt(1, 1);
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if(str == "skill2")
                {
                    OnEnd();
                }
            }, "skill2", "idle"));
        }
    }
    public class AP_BOSS_YJSKILL2 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            gfo.sp.onAttackEvent = () => {
                OnHurt(1, 1);
                // Damage numbers are shown straight after the only hit.
                ShowHarmValue.Show();
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if(str == "skill1")
                {
                    OnEnd();
                }
            }, "skill1", "idle"));
        }
    }
    public class AP_BOSS_YJSKILL3 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Three hits as in TWSKILL2, but without moving the boss. Damage numbers appear after
            // hit 3 of 3, and the attack ends on the "skill2" clip.
            int cur = 0;
            gfo.sp.onAttackEvent = () => {
                cur += 1;
                OnHurt(cur, 3);
                if(cur == 3)
                {
                    ShowHarmValue.Show();
                }
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if(str == "skill2")
                {
                    OnEnd();
                }
            }, "skill2", "idle"));
        }
    }
    public class AP_BOSS_YJSKILL4 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // One hit, ended by the "skill3" clip.
            gfo.sp.onAttackEvent = () => {
                OnHurt(1, 1);
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if(str == "skill3")
                {
                    OnEnd();
                }
            }, "skill3", "idle"));
        }
    }
    public class AP_BOSS_WWSKILL2 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Two hits, reported as OnHurt(1,2) then OnHurt(2,2), followed by the damage numbers.
            int cur = 0;
            gfo.sp.onAttackEvent = () => {
                cur++;
                OnHurt(cur, 2);
                if(cur == 2)
                {
                    ShowHarmValue.Show();
                }
            };
            // Before the clip starts, the boss jumps to the opposite camp's AOE point: Blue goes
            // to the red-side point and Red to the blue-side point. Any other camp stays where it
            // is.
            if(gfo.pos.camp == FightObjCamp.Blue)
            {
                gfo.tf_p.position = StagePos.v3_posAOE_red;
            }else if(gfo.pos.camp == FightObjCamp.Red)
            {
                gfo.tf_p.position = StagePos.v3_posAOE_blue;
            }
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if(str == "skill2")
                {
                    // OnEnd runs before the boss is moved back to its own slot, so code run
                    // synchronously from OnEnd still sees it at the AOE point.
                    OnEnd();
                    gfo.tf_p.position = gfo.pos.ToVector3();
                }
            }, "skill2", "idle"));
        }
    }
    public class AP_BOSS_WWSKILL3 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // One hit, ended by the "skill3" clip.
            gfo.sp.onAttackEvent = () => {
                OnHurt(1, 1);
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if(str == "skill3")
                {
                    OnEnd();
                }
            }, "skill3", "idle"));
        }
    }
    public class AP_BOSS_MMWCSKILL1 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Same two-completion countdown as BJSKILL5, here with effect 20661 and the "attack2"
            // clip.
            int wait = 2;
            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(20661u, (FightEffect eff) =>
                {
                    if (null == eff)
                    {
                        OnHurt(1, 1);
                        OnEnd();
                        return;
                    }
                    eff.OnHurt = (int cur, int count) => {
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
                if (str == "attack2")
                {
                    wait -= 1;
                    if (wait == 0)
                    {
                        OnEnd();
                    }
                }
            }, "attack2", "idle"));
        }
    }
    public class AP_BOSS_MMWCSKILL2 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // One hit, ended by the "skill1" clip.
            gfo.sp.onAttackEvent = () => {
                OnHurt(1, 1);
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if(str == "skill1")
                {
                    OnEnd();
                }
            }, "skill1", "idle"));
        }
    }
    public class AP_BOSS_MMWCSKILL3 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Effect 20663 and the "skill2" clip share the two-step countdown, and a failed load
            // reports one hit and ends at once.
            int wait = 2;
            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(20663u, (FightEffect eff) =>
                {
                    if (null == eff)
                    {
                        OnHurt(1, 1);
                        OnEnd();
                        return;
                    }
                    eff.OnHurt = (int cur, int count) => {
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
    public class AP_BOSS_SHSKILL1 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Three-part clip sequence. "skill2_1" plays once (NONE), and its completion callback,
            // which does not check the name, starts everything else.
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (str) => {
                Vector3 pos = target.ToVector3();
                // The boss is placed at the target's position with z lowered by 0.01, so it does
                // not sit at exactly the target's depth.
                gfo.tf_p.position = new Vector3(pos.x, pos.y, pos.z - 0.01f);
                // Counter shared by the effect's OnEnd and the final clip's callback. It is
                // declared inside this callback, so each run of skill2_1's completion gets its own
                // counter.
                int wait = 2;
                EffectPlayer.Load(20671u, (FightEffect eff) =>
                {
                    if (null == eff)
                    {
                        OnHurt(1, 1);
                        OnEnd();
                        return;
                    }
                    eff.OnEnd = () => {
                        wait -= 1;
                        if (wait == 0)
                        {
                            OnEnd();
                        }
                    };
                    eff.Play(gfo, target);
                    // Hit forwarding is attached to the effect only when the boss's attack event
                    // fires after the effect has loaded, so the effect's hits reach OnHurt from
                    // that point on.
                    gfo.sp.onAttackEvent = () => {
                        eff.OnHurt = (int count, int c) => { 
                            OnHurt(count, c);
                        };
                    };
                });
                
                // "skill2_2" plays once. When it completes, the boss returns to its own slot and
                // "skill2_3" plays, then idle.
                gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (str2) => {
                    gfo.tf_p.position = gfo.pos.ToVector3();
                    gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str3) => {
                        // This callback has no name check, so every call it receives decrements
                        // wait.
                        wait -= 1;
                        if (wait == 0)
                        {
                            OnEnd();
                        }
                    }, "skill2_3", "idle"));
                }, "skill2_2"));
            }, "skill2_1"));
        }
    }
    public class AP_BOSS_SHSKILL2 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // One hit, ended by the "skill1" clip.
            gfo.sp.onAttackEvent = () => {
                OnHurt(1, 1);
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if(str == "skill1")
                {
                    OnEnd();
                }
            }, "skill1", "idle"));
        }
    }
    /// <summary>
    /// The effect's hits are forwarded; the attack ends once both "attack1" and the effect have
    /// finished.
    /// </summary>
    public class AP_BOSS_LSMSKILL1 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Effect 30011 paired with the "attack1" clip; see BJSKILL5 for how wait reaches 0.
            int wait = 2;
            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(30011u, (FightEffect eff) =>
                {
                    if (null == eff)
                    {
                        OnHurt(1, 1);
                        OnEnd();
                        return;
                    }
                    eff.OnHurt = (int cur, int count) => {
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
                if (str == "attack1")
                {
                    wait -= 1;
                    if (wait == 0)
                    {
                        OnEnd();
                    }
                }
            }, "attack1", "idle"));
        }
    }
    public class AP_BOSS_LSMSKILL2 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // One hit, ended by the "skill1" clip.
            gfo.sp.onAttackEvent = () => {
                OnHurt(1, 1);
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) =>{
                if(str == "skill1")
                {
                    OnEnd();
                }
            }, "skill1", "idle"));
        }
    }
    public class AP_BOSS_LSMSKILL3 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            gfo.sp.onAttackEvent = () => {
                OnHurt(1, 1);
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                // The clip driving this skill is named "life".
                if(str == "life")
                {
                    OnEnd();
                }
            }, "life", "idle"));

            // Extra step only for fight object type 20035. GameObject.Find looks up the overlay by
            // name among active objects, so an existing one is reused rather than spawned again.
            if (gfo.typeId == 20035)
            {
                GameObject buff = GameObject.Find("Buff_QPD");
                if (buff == null)
                {
                    //buff不存在时播放特效
                    Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/fight/common_QPD", null, (sp, go) =>
                    {
                        // If the prefab fails to load, no overlay is created. The attack itself
                        // still ends through the "life" clip.
                        if (sp == null)
                            return; 
                        SpinePlugin o = UnityEngine.Object.Instantiate(sp) as SpinePlugin;
                        // Naming the instance lets later GameObject.Find("Buff_QPD") calls find
                        // it.
                        o.gameObject.name = "Buff_QPD";
                        o.SetSortOrder(10);
                        // The overlay gets a fixed world position and sort order, independent of
                        // the boss or the target. It plays anim_1 once, then stays on anim_2, and
                        // its completion callback is empty.
                        o.transform.position = new Vector3(2.11f, 0, 0);
                        o.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (s) =>
                        {
                        }, "anim_1", "anim_2"));
                    });
                }
            }
        }
    }
    public class AP_BOSS_SNSKILL2 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // The destination stays at the world origin for a camp that is neither Blue nor Red.
            Vector3 moveToPos = Vector3.zero;
            if(gfo.pos.camp == FightObjCamp.Blue)
            {
                // Blue moves to the red side's front point and Red to the blue side's.
                moveToPos = StagePos.v3_posFront_red;
            }else if(gfo.pos.camp == FightObjCamp.Red)
            {
                moveToPos = StagePos.v3_posFront_blue;
            }
            List<Vector3> lstPos = new List<Vector3>();
            lstPos.Add(moveToPos);
            // The attack handler and clip are set up only in MoveMgr.Move's completion callback,
            // so no hits are reported while walking. The boss is not moved back here.
            MoveMgr.Move(gfo.tf_p, lstPos, gfo.sp, () => {
                gfo.sp.onAttackEvent = () => {
                    OnHurt(1, 1);
                };
                gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                    if (str == "skill1")
                    {
                        OnEnd();
                    }
                }, "skill1", "idle"));
            });
        }
    }
    public class AP_BOSS_SNSKILL3 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // One hit, ended by the "skill2" clip.
            gfo.sp.onAttackEvent = () => {
                OnHurt(1, 1);
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if(str == "skill2")
                {
                    OnEnd();
                }
            }, "skill2", "idle"));
        }
    }
    public class AP_BOSS_HHESKILL1 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Three hits, reported as 1/3 to 3/3, from an "attack1" clip. Damage numbers follow
            // the third.
            int cur = 0;
            gfo.sp.onAttackEvent = () => {
                cur++;
                OnHurt(cur, 3);
                if(cur == 3)
                {
                    ShowHarmValue.Show();
                }
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if(str == "attack1")
                {
                    OnEnd();
                }
            }, "attack1", "idle"));
        }
    }
    public class AP_BOSS_HHESKILL2 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // One hit, ended by the "skill1" clip.
            gfo.sp.onAttackEvent = () => {
                OnHurt(1, 1);
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
                if(str == "skill1")
                {
                    OnEnd();
                }
            }, "skill1", "idle"));
        }
    }
    public class AP_BOSS_DZSFSKILL2 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Effect 30042 with the "skill1" clip in the two-completion countdown.
            int wait = 2;
            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(30042u, (FightEffect eff) =>
                {
                    if (null == eff)
                    {
                        OnHurt(1, 1);
                        OnEnd();
                        return;
                    }
                    eff.OnHurt = (int cur, int count) => {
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
                if (str == "skill1")
                {
                    wait -= 1;
                    if (wait == 0)
                    {
                        OnEnd();
                    }
                }
            }, "skill1", "idle"));
        }
    }
    public class AP_BOSS_SDSKILL1 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Effect 30051 with the "attack1" clip. OnEnd waits for both, unless the load fails.
            int wait = 2;
            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(30051u, (FightEffect eff) =>
                {
                    if (null == eff)
                    {
                        OnHurt(1, 1);
                        OnEnd();
                        return;
                    }
                    eff.OnHurt = (int cur, int count) => {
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
                if (str == "attack1")
                {
                    wait -= 1;
                    if (wait == 0)
                    {
                        OnEnd();
                    }
                }
            }, "attack1", "idle"));
        }
    }
    public class AP_BOSS_SDSKILL2 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Effect 30052 with the "skill1" clip. OnEnd fires only after both have reported.
            int wait = 2;
            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(30052u, (FightEffect eff) =>
                {
                    if (null == eff)
                    {
                        OnHurt(1, 1);
                        OnEnd();
                        return;
                    }
                    eff.OnHurt = (int cur, int count) => {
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
                if (str == "skill1")
                {
                    wait -= 1;
                    if (wait == 0)
                    {
                        OnEnd();
                    }
                }
            }, "skill1", "idle"));
        }
    }
}
