/*
 * Drives boss attack skills in a fight. Each class overrides Play to start a Spine clip on the
 * attacker, hook that clip's attack event, and report hits and completion through the
 * AnimPart_Attack base's OnHurt and OnEnd. Simple parts report one hit per attack event and end
 * when the skill clip finishes. Effect parts load a numbered effect from the attack event and
 * forward its hit reports; a per-call counter starting at 2 makes OnEnd fire only once both the
 * effect and the clip have finished. One part clones a loaded effect twice and uses a coroutine to
 * stagger three plays across the opposing camp.
 */
using Common;
using UnityEngine;

namespace FightModule {

    #region[椒鈯]

    /// <summary>
    /// 椒鈯
    /// </summary>
    public class AP_BOSS_YLSKILL1 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Counts attack events within this Play call; each call captures a fresh counter that
            // starts at zero.
            int num = 0;
            // Plain assignment, so this replaces whatever handler an earlier part left on gfo.sp.
            // It is set before the clip starts, so it is in place when the clip raises attack
            // events.
            gfo.sp.onAttackEvent = () => {

                // Over two attack events the first gives OnHurt(1, 2) and the second gives
                // OnHurt(2, 2), and only the second shows the damage numbers. A third event would
                // report OnHurt(3, 2) and show nothing.
                num++;
                this.OnHurt(num, 2);
                if (num == 2) {
                    ShowHarmValue.Show();
                }
            };

            // Plays skill1 and then idle. The callback receives clip names and ends the part only
            // on the skill1 report, so reports for idle are ignored.
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "skill1") {
                    OnEnd();
                }
            }, "skill1", "idle"));
        }

    }

    /// <summary>
    /// 椒鈯2
    /// </summary>
    public class AP_BOSS_YLSKILL2 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Two completions must arrive before OnEnd: the effect's own end and the skill2 clip's
            // finish, in either order. Example: the clip finishes first (2 to 1), then the effect
            // ends (1 to 0) and OnEnd runs once.
            int wait = 2;
            gfo.sp.onAttackEvent = () => {
                // Effect 20162 is requested from inside the attack event rather than when Play
                // starts; the loaded effect, or null, arrives through this callback.
                EffectPlayer.Load(20162, (eff) => {
                    // With no effect, one full hit is reported and the part ends at once. The
                    // clip's later finish only takes wait from 2 to 1, so OnEnd is not called a
                    // second time.
                    if (null == eff) {
                        this.OnHurt(1, 1);
                        this.OnEnd();
                        return;
                    }
                    //计算伤害总值
                    eff.OnHurt = (cur, count) => {
                        this.OnHurt(cur, count); //伤害数额,伤害的次数
                    };

                    // The effect's end is one of the two completions counted by wait.
                    eff.OnEnd = () => {
                        wait--;
                        if (wait == 0) {
                            this.OnEnd();
                        }
                    };
                    // Plays the loaded effect from the attacker toward the target passed to Play.
                    eff.Play(gfo, target);
                });
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "skill2") {
                    wait--;
                    if (wait == 0) {
                        this.OnEnd();
                    }
                }
            }, "skill2", "idle"));
        }
    }

    #endregion[椒鈯]

    #region[珨]

    /// <summary>
    /// 珨1
    /// </summary>
    public class AP_BOSS_GMSKILL1 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Same two-completion countdown as the part above, gated by effect 20171's end and the
            // attack2 clip's finish.
            int wait = 2;
            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(20171, (eff) => {
                    if (null == eff) {
                        this.OnHurt(1, 1);
                        this.OnEnd();
                        return;
                    }
                    //计算伤害总值
                    eff.OnHurt = (cur, count) => {
                        this.OnHurt(cur, count); //伤害数额,伤害的次数
                    };

                    eff.OnEnd = () => {
                        wait--;
                        if (wait == 0) {
                            this.OnEnd();
                        }
                    };
                    eff.Play(gfo, target);
                });
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "attack2") {
                    wait--;
                    if (wait == 0) {
                        this.OnEnd();
                    }
                }
            }, "attack2", "idle"));
        }

    }

    /// <summary>
    /// 珨2
    /// </summary>
    public class AP_BOSS_GMSKILL2 : AnimPart_Attack {
        /// <summary>
        /// The loaded effect; it is also the template that the two clones are instantiated from.
        /// </summary>
        private FightEffect eff;
        /// <summary>
        /// First clone of eff, played at the second target slot.
        /// </summary>
        private FightEffect eff2;
        /// <summary>
        /// Second clone. It is the only copy whose hit and end callbacks are set here, so it alone
        /// reports damage and counts toward ending the part.
        /// </summary>
        private FightEffect eff3;
        /// <summary>
        /// The opposing camp's slots 1, 2 and 3. They are filled in the load callback and read
        /// later by playEff.
        /// </summary>
        private StagePos target1;
        private StagePos target2;
        private StagePos target3;
        /// <summary>
        /// Kept in a field because playEff runs as a coroutine after Play has returned.
        /// </summary>
        private FIGHT_OBJECT gfo;
        public override void Play(FIGHT_OBJECT _gfo, StagePos target, StagePos src) {
            // Counts down the skill1 clip's finish and eff3's end, in either order.
            int wait = 2;
            gfo = _gfo;
            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(11515, (_eff) => {
                    if (null == _eff) {
                        this.OnHurt(1, 1);
                        this.OnEnd();
                        return;
                    }
                    eff = _eff;
                    // Instantiate copies the loaded effect's GameObject twice, giving three
                    // separate FightEffect components from a single load.
                    GameObject obj = GameObject.Instantiate(eff.gameObject);
                    eff2 = obj.GetComponent<FightEffect>();
                    GameObject obj2 = GameObject.Instantiate(eff.gameObject);
                    eff3 = obj2.GetComponent<FightEffect>();
                    // Each report from eff3 becomes one full hit, OnHurt(1, 1), whatever cur and
                    // count it passes.
                    eff3.OnHurt = (cur, count) => {
                        OnHurt(1, 1);//伤害数额,伤害的次数
                    };
                    eff3.OnEnd = () => {
                        wait--;
                        if (wait == 0) {
                            this.OnEnd();
                        }
                    };

                    // Targets are slots 1 to 3 of the camp opposite the attacker: a Red attacker
                    // aims at Blue and a Blue attacker at Red. For any other camp, the three
                    // target fields keep whatever values they already held.
                    if (gfo.pos.camp == FightObjCamp.Red) {
                        target1 = new StagePos(FightObjCamp.Blue, 1);
                        target2 = new StagePos(FightObjCamp.Blue, 2);
                        target3 = new StagePos(FightObjCamp.Blue, 3);
                    } else if (gfo.pos.camp == FightObjCamp.Blue) {
                        target1 = new StagePos(FightObjCamp.Red, 1);
                        target2 = new StagePos(FightObjCamp.Red, 2);
                        target3 = new StagePos(FightObjCamp.Red, 3);
                    }
                    // Gives the three copies distinct sort orders: eff 10, eff3 11 and eff2 12.
                    eff.GetComponent<SpinePlugin>().SetSortOrder(10);
                    eff2.GetComponent<SpinePlugin>().SetSortOrder(12);
                    eff3.GetComponent<SpinePlugin>().SetSortOrder(11);
                    // The staggered plays need waits, so they run as a coroutine started on the
                    // comStart singleton instead of inline in this callback.
                    DDOLSingleton<comStart>.Instance.StartCoroutine(playEff());
                });
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "skill1") {
                    wait--;
                    if (wait == 0) {
                        this.OnEnd();
                    }
                }
            }, "skill1", "idle"));
        }

        /// <summary>
        /// Starts the three copies 0.1 seconds apart: eff at target1 at once, eff2 at target2 after
        /// 0.1 s, and eff3 at target3 after 0.2 s. It reads fields assigned in Play's load
        /// callback, so it must start only after that assignment.
        /// </summary>
        private System.Collections.IEnumerator playEff() {
            eff.Play(gfo, target1);
            yield return new WaitForSeconds(0.1f);
            eff2.Play(gfo, target2);
            yield return new WaitForSeconds(0.1f);
            eff3.Play(gfo, target3);
        }
    }

    /// <summary>
    /// 珨3
    /// </summary>
    public class AP_BOSS_GMSKILL3 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Two-completion countdown, gated by effect 20173's end and the skill2 clip's finish.
            int wait = 2;

            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(20173, (eff) => {
                    if (null == eff) {
                        this.OnHurt(1, 1);
                        this.OnEnd();
                        return;
                    }
                    eff.OnHurt = (cur, count) => {
                        OnHurt(cur, count);
                    };
                    eff.OnEnd = () => {
                        wait--;
                        if (wait == 0) {
                            this.OnEnd();
                        }
                    };
                    eff.Play(gfo, target);
                });
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "skill2") {
                    wait--;
                    if (wait == 0) {
                        this.OnEnd();
                    }
                }
            }, "skill2", "idle"));
        }

    }

    /// <summary>
    /// 珨4
    /// </summary>
    public class AP_BOSS_GMSKILL4 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Two-completion countdown, gated by effect 20174's end and the skill3 clip's finish.
            int wait = 2;
            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(20174, (eff) => {
                    if (null == eff) {
                        this.OnHurt(1, 1);
                        this.OnEnd();
                        return;
                    }
                    eff.OnHurt = (cur, count) => {
                        this.OnHurt(cur, count); //伤害数额,伤害的次数
                    };
                    eff.OnEnd = () => {
                        wait--;
                        if (wait == 0) {
                            this.OnEnd();
                        }
                    };
                    eff.Play(gfo, target);
                });
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "skill3") {
                    wait--;
                    if (wait == 0) {
                        this.OnEnd();
                    }
                }
            }, "skill3", "idle"));
        }
    }

    #endregion[珨]

    #region[破海郎]

    /// <summary>
    /// 破海郎1
    /// </summary>
    public class AP_BOSS_PHLSKILL1 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // With no effect involved, each attack event reports one full hit directly. The part
            // ends as soon as attack1 finishes, so no countdown is needed because only the clip
            // has to complete.
            gfo.sp.onAttackEvent = () => {
                this.OnHurt(1, 1); //伤害数额,伤害的次数
            };

            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "attack1") {
                    OnEnd();
                }
            }, "attack1", "idle"));
        }
    }

    /// <summary>
    /// 破海郎2
    /// </summary>
    public class AP_BOSS_PHLSKILL2 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Two-completion countdown, gated by effect 20262's end and the skill1 clip's finish.
            int wait = 2;
            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(20262, (eff) => {
                    if (null == eff) {
                        this.OnHurt(1, 1);
                        this.OnEnd();
                        return;
                    }
                    eff.OnHurt = (cur, count) => {
                        this.OnHurt(cur, count); //伤害数额,伤害的次数
                    };
                    eff.OnEnd = () => {
                        wait--;
                        if (wait == 0) {
                            this.OnEnd();
                        }
                    };
                    eff.Play(gfo, target);
                });
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "skill1") {
                    wait--;
                    if (wait == 0) {
                        this.OnEnd();
                    }
                }
            }, "skill1", "idle"));
        }
    }

    /// <summary>
    /// 破海郎3
    /// </summary>
    public class AP_BOSS_PHLSKILL3 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            gfo.sp.onAttackEvent = () => {
                this.OnHurt(1, 1);//伤害数额,伤害的次数
            };
            // If the attacker's last clip was dead, skill2 is followed by dead with
            // LOOP_TYPE.NONE, so the body returns to its dead clip after the skill. Otherwise it
            // returns to a looping idle as the other parts do.
            if (gfo.sp.getLastAnimName() == "dead") {
                gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (string str) => {
                    if (str == "skill2") {
                        OnEnd();
                    }
                }, "skill2", "dead"));
            } else {
                gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                    if (str == "skill2") {
                        OnEnd();
                    }
                }, "skill2", "idle"));
            }
        }
    }


    #endregion[破海郎]

    #region[地鬼]

    /// <summary>
    /// 地鬼1
    /// </summary>
    public class AP_BOSS_DJSKILL1 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Two-completion countdown, gated by effect 20271's end and the attack1 clip's finish.
            int wait = 2;
            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(20271, (eff) => {
                    if (null == eff) {
                        this.OnHurt(1, 1);
                        this.OnEnd();
                        return;
                    }
                    eff.OnHurt = (cur, count) => {
                        this.OnHurt(cur, count);//伤害数额,伤害的次数
                    };
                    eff.OnEnd = () => {
                        wait--;
                        if (wait == 0) {
                            this.OnEnd();
                        }
                    };
                    eff.Play(gfo, target);
                });
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "attack1") {
                    wait--;
                    if (wait == 0) {
                        this.OnEnd();
                    }
                }
            }, "attack1", "idle"));
        }
    }
    /// <summary>
    /// 地鬼2
    /// </summary>
    public class AP_BOSS_DJSKILL2 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Single-hit flow: each attack event reports OnHurt(1, 1), and the skill1 clip's
            // finish ends the part.
            gfo.sp.onAttackEvent = () => {
                this.OnHurt(1, 1);//伤害数额,伤害的次数
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "skill1") {
                    OnEnd();
                }
            }, "skill1", "idle"));
        }
    }

    /// <summary>
    /// 地鬼复活
    /// </summary>
    public class AP_BOSS_DJFUHUO : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Same single-hit flow as the part above, ended by the skill2 clip's finish.
            gfo.sp.onAttackEvent = () => {
                this.OnHurt(1, 1);//伤害数额,伤害的次数
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "skill2") {
                    OnEnd();
                }
            }, "skill2", "idle"));
        }
    }

    /// <summary>
    /// 地鬼3
    /// </summary>
    public class AP_BOSS_DJSKILL3 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Two-completion countdown, gated by effect 20273's end and the skill3 clip's finish.
            int wait = 2;
            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(20273, (eff) => {
                    if (null == eff) {
                        this.OnHurt(1, 1);
                        this.OnEnd();
                        return;
                    }
                    eff.OnHurt = (cur, count) => {
                        this.OnHurt(cur, count); //伤害数额,伤害的次数
                    };
                    eff.OnEnd = () => {
                        wait--;
                        if (wait == 0) {
                            this.OnEnd();
                        }
                    };
                    eff.Play(gfo, target);
                });
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "skill3") {
                    wait--;
                    if (wait == 0) {
                        this.OnEnd();
                    }
                }
            }, "skill3", "idle"));
        }

    }


    #endregion[地鬼]

    #region[日奔]

    /// <summary>
    /// 日奔2
    /// </summary>
    public class AP_BOSS_RBSKILL2 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Single-hit flow ended by the skill1 clip's finish.
            gfo.sp.onAttackEvent = () => {
                this.OnHurt(1, 1);//伤害数额,伤害的次数
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "skill1") {
                    OnEnd();
                }
            }, "skill1", "idle"));
        }
    }
    /// <summary>
    /// 日奔3
    /// </summary>
    public class AP_BOSS_RBSKILL3 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Single-hit flow ended by the skill2 clip's finish.
            gfo.sp.onAttackEvent = () => {
                this.OnHurt(1, 1);//伤害数额,伤害的次数
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "skill2") {
                    OnEnd();
                }
            }, "skill2", "idle"));
        }

    }


    #endregion[日奔]

    #region[北冥]

    /// <summary>
    /// 北冥1
    /// </summary>
    public class AP_BOSS_BJSKILL1 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Two-completion countdown, gated by effect 20371's end and the attack2 clip's finish.
            int wait = 2;
            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(20371, (eff) => {
                    if (null == eff) {
                        this.OnHurt(1, 1);
                        this.OnEnd();
                        return;
                    }
                    eff.OnHurt = (cur, count) => {
                        this.OnHurt(cur, count); //伤害数额,伤害的次数
                    };
                    eff.OnEnd = () => {
                        wait--;
                        if (wait == 0) {
                            this.OnEnd();
                        }
                    };
                    eff.Play(gfo, target);
                });
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "attack2") {
                    wait--;
                    if (wait == 0) {
                        this.OnEnd();
                    }
                }
            }, "attack2", "idle"));
        }
    }

    /// <summary>
    /// 北冥2
    /// </summary>
    public class AP_BOSS_BJSKILL2 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Two-completion countdown, gated by effect 20372's end and the skill1 clip's finish.
            int wait = 2;
            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(20372, (eff) => {
                    if (null == eff) {
                        this.OnHurt(1, 1);
                        this.OnEnd();
                        return;
                    }
                    eff.OnHurt = (cur, count) => {
                        this.OnHurt(cur, count); //伤害数额,伤害的次数
                    };
                    eff.OnEnd = () => {
                        wait--;
                        if (wait == 0) {
                            this.OnEnd();
                        }
                    };
                    eff.Play(gfo, target);
                });
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "skill1") {
                    wait--;
                    if (wait == 0) {
                        this.OnEnd();
                    }
                }
            }, "skill1", "idle"));
        }

    }

    /// <summary>
    /// 北冥3
    /// </summary>
    public class AP_BOSS_BJSKILL3 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            // Single-hit flow ended by the skill2 clip's finish.
            gfo.sp.onAttackEvent = () => {
                this.OnHurt(1, 1);//伤害数额,伤害的次数
            };
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "skill2") {
                    OnEnd();
                }
            }, "skill2", "idle"));
        }
    }

    /// <summary>
    /// 北冥4
    /// </summary>
    public class AP_BOSS_BJSKILL4 : AnimPart_Attack {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src) {
            int wait = 2;
            // Two-completion countdown, gated by effect 20374's end and the skill1 clip's finish.
            gfo.sp.onAttackEvent = () => {
                EffectPlayer.Load(20374, (eff) => {
                    if (null == eff) {
                        this.OnHurt(1, 1);
                        this.OnEnd();
                        return;
                    }
                    eff.OnHurt = (cur, count) => {
                        this.OnHurt(cur, count); //伤害数额,伤害的次数
                    };
                    eff.OnEnd = () => {
                        wait--;
                        if (wait == 0) {
                            this.OnEnd();
                        }
                    };
                    eff.Play(gfo, target);
                });
            };
            // Falls back to idle2 rather than idle after skill1; the callback still counts only
            // the skill1 finish.
            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string str) => {
                if (str == "skill1") {
                    wait--;
                    if (wait == 0) {
                        this.OnEnd();
                    }
                }
            }, "skill1", "idle2"));
        }
    }

    #endregion[北冥]

}
