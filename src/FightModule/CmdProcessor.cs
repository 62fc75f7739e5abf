/*
 * Plays a battle command tree as animation, one frame at a time. PlayCmd takes a root CMD, and
 * _PlayCmd builds each command's list of animation parts and adds the command to a shared pool.
 * Each frame, Update moves every pooled command to its next part once nothing holds it back. Each
 * step is announced through ThrowEventKey, which records the event, starts subcommands keyed to it
 * and releases subcommands parked on it. A command leaves the pool when its parts run out, and the
 * completion callback fires once the pool is empty.
 */
using System;
using UnityEngine;

namespace FightModule
{
    public class CmdProcessor
    {
        /// <summary>
        /// Source of FI, which builds part lists, computes damage and applies HP, SP, death and
        /// position changes.
        /// </summary>
        private ControlCentre cc;
        /// <summary>
        /// Non-null while a run started by PlayCmd is in progress; Update does nothing while it is
        /// null.
        /// </summary>
        private CMD rootCmd = null;
        /// <summary>
        /// Completion callback for the current run; it is cleared before it is invoked, so it fires
        /// at most once.
        /// </summary>
        private System.Action cbExecOver;
        /// <summary>
        /// Every command currently playing, the root and its subcommands alike; Update walks it
        /// each frame.
        /// </summary>
        private CmdPool cmdPool = new CmdPool();

        public CmdProcessor(ControlCentre controlCentre)
        {
            this.cc = controlCentre;
        }

        /// <summary>
        /// 每次执行一个步骤动画
        /// </summary>
        public void Update()
        {
            // No run has started, or the last one has already finished.
            if (rootCmd == null)
            {
                return;
            }
            if (cmdPool.Count == 0)
            {
                // The pool has drained, so the run ends. The callback is copied and the field
                // cleared before the call, so a callback that starts a new run with PlayCmd keeps
                // its own new callback.
                rootCmd = null;
                if (this.cbExecOver != null)
                {
                    System.Action cb = this.cbExecOver;
                    this.cbExecOver = null;
                    cb();
                }
                return;
            }

            int i = 0;
            while (i < cmdPool.Count)
            {
                #region body
                CMD cmd = cmdPool[i];
                // A command moves on only when no event is holding it (wait), its current part has
                // not yet been started or has signalled OnEnd (execing), and no counted subcommand
                // is still outstanding (waitRef).
                if ((!cmd.extend.wait) && (!cmd.extend.execing) && (!cmd.extend.waitRef()))
                {
                    // idx starts at -1 from _PlayCmd, so the first advance plays part 0.
                    cmd.extend.aa.idx++;
                    // Past the last part, the closing events are thrown and the command is
                    // dropped; i is not incremented because RemoveAt shifts the next command into
                    // slot i.
                    if (cmd.extend.aa.idx >= cmd.extend.aa.Count)
                    {
                        ThrowEventKey_End(cmd);
                        cmdPool.RemoveAt(i);
                        continue;
                    }
                    else
                    {
                        ExecCmd(cmd);
                    }
                }
                #endregion
                ++i;
            }
        }

        /// <summary>
        /// Plays the part at the command's current idx by routing on its type. Attack and Buff
        /// parts share the attack path and the five HP-style types share ExecCmd_Hp. A part of any
        /// other type starts nothing, so the next Update moves straight past it.
        /// </summary>
        public void ExecCmd(CMD cmd)
        {
            AnimPart ap = cmd.extend.aa[cmd.extend.aa.idx];
            switch (ap.type)
            {
                case AnimPartType.Move:
                    ExecCmd_Move(cmd, (AnimPart_Move)ap);
                    break;
                case AnimPartType.Attack:
                case AnimPartType.Buff:
                    ExecCmd_Attack(cmd, (AnimPart_Attack)ap);
                    break;
                case AnimPartType.Hurt:
                case AnimPartType.CritHit:
                case AnimPartType.Hp:
                case AnimPartType.Dead:
                case AnimPartType.CritDead:
                    ExecCmd_Hp(cmd, ap);
                    break;
                case AnimPartType.Sp:
                    ExecCmd_Sp(cmd, (AnimPart_Sp)ap);
                    break;
                case AnimPartType.Miss:
                    ExecCmd_Miss(cmd, (AnimPart_Miss)ap);
                    break;
                case AnimPartType.Transpos:
                    ExecCmd_Transpos(cmd, (AnimPart_Transpos)ap);
                    break;
            }
        }

        #region 执行动作片段列表

        /// <summary>
        /// A move part goes forward to the target when it is the command's first step (curStep is
        /// still Begin) and back to cmd.obj otherwise, throwing MoveF or MoveB. Only Skill commands
        /// pass their value as the skill id; others pass 0.
        /// </summary>
        public void ExecCmd_Move(CMD cmd, AnimPart_Move ap)
        {
            StagePos spEnd;
            uint sklId = 0;
            EventKey evt;
            if (cmd.extend.curStep == EventKey.Begin)
            {
                evt = EventKey.MoveF;
                spEnd = cmd.target;

                if (cmd.type == CmdType.Skill)
                {
                    sklId = cmd.value;
                }
            }
            else
            {
                evt = EventKey.MoveB;
                spEnd = cmd.obj;
            }
            // The play runs as ThrowEventKey's finish callback, so it starts only after
            // subcommands tied to this event have been started or released. execing blocks Update
            // until OnEnd clears it, and OnEnd is assigned before Play.
            ThrowEventKey(cmd, evt, () =>
            {
                cmd.extend.execing = true;
                ap.OnEnd = () => { cmd.extend.execing = false; };
                var fo = cc.FI.api.GetGoFightObj(cmd.obj);
                ap.api = cc.FI.api;
                ap.Play(cc.FI.api, fo, spEnd, sklId);
            });
        }

        /// <summary>
        /// When the attack is the first part, a MoveF event is thrown before it, so subcommands
        /// keyed to MoveF still fire for skills that have no move part.
        /// </summary>
        public void ExecCmd_Attack(CMD cmd, AnimPart_Attack ap)
        {
            if (cmd.extend.curStep == EventKey.Begin)
            {
                ThrowEventKey(cmd, EventKey.MoveF, () =>
                {
                    ExecCmd_Attack_Sub(cmd, ap);
                });
            }
            else
            {
                ExecCmd_Attack_Sub(cmd, ap);
            }
        }
        private void ExecCmd_Attack_Sub(CMD cmd, AnimPart_Attack ap)
        {
            ThrowEventKey(cmd, EventKey.Attack, () =>
            {
                cmd.extend.execing = true;
                // Each hit reported by the part becomes a Hurt event carrying (cur, count), which
                // ThrowEventKey hands to hit-type subcommands.
                ap.OnHurt = (int cur, int count) =>
                {
                    ThrowEventKey(cmd, EventKey.Hurt, null, cur, count);
                };
                ap.OnEnd = () => { cmd.extend.execing = false; };
                var curObj = cc.FI.api.GetGoFightObj(cmd.obj);
                ap.api = cc.FI.api;
                ap.Play(curObj, cmd.target, cmd.obj);
            });
        }

        /// <summary>
        /// Uses the same MoveF-then-Attack sequencing as ExecCmd_Attack, for parts that change HP
        /// or kill.
        /// </summary>
        private void ExecCmd_Hp(CMD cmd, AnimPart ap)
        {
            if (cmd.extend.curStep == EventKey.Begin)
            {
                ThrowEventKey(cmd, EventKey.MoveF, () =>
                {
                    ExecCmd_Hp_Sub(cmd, ap);
                });
            }
            else
            {
                ExecCmd_Hp_Sub(cmd, ap);
            }
        }
        private void ExecCmd_Hp_Sub(CMD cmd, AnimPart ap)
        {
            ThrowEventKey(cmd, EventKey.Attack, () =>
            {
                cmd.extend.execing = true;
                int value = 0;
                // With a single hit the whole cmd.value is shown. With several hits, CalcHurt gets
                // the attacker's id, the total, the amount already dealt in extend.hp, and the hit
                // index and count. The returned share is added to extend.hp, so the next hit sees
                // the running total.
                if (cmd.extend.atkCount == 1)
                {
                    value = (int)cmd.value;
                }
                else
                {
                    value = cc.FI.CalcHurt(cc.FI.api, cmd.extend.atkId, (int)cmd.value, cmd.extend.hp, cmd.extend.atkNum, cmd.extend.atkCount);
                    cmd.extend.hp += value;
                }
                // Running total of shown damage; it is reset only when a Skill command is started
                // in _PlayCmd.
                ShowHarmValue.value += value;

                ap.api = cc.FI.api;
                var obj = cc.FI.api.GetGoFightObj(cmd.obj);
                // Each OnHurt closure captures value, so the HP change or death is applied at the
                // hit moment the part reports, not when the part starts. The Hurt event then
                // passes that hit on to this command's own subcommands.
                switch (ap.type)
                {
                    case AnimPartType.Hurt:
                        ((AnimPart_Hurt)ap).OnHurt = (int cur, int count) =>
                        {
                            cc.FI.ChangeHp(cc.FI.api, cmd.obj, value);
                            ThrowEventKey(cmd, EventKey.Hurt, null, cur, count);
                        };
                        ((AnimPart_Hurt)ap).OnEnd = () => { cmd.extend.execing = false; };
                        ((AnimPart_Hurt)ap).Play(obj, value, cmd.extend.atkNum, cmd.extend.atkCount);
                        break;
                    case AnimPartType.Hp:
                        ((AnimPart_Hp)ap).OnHurt = (int cur, int count) =>
                        {
                            cc.FI.ChangeHp(cc.FI.api, cmd.obj, value);
                            ThrowEventKey(cmd, EventKey.Hurt, null, cur, count);
                        };
                        ((AnimPart_Hp)ap).OnEnd = () => { cmd.extend.execing = false; };
                        ((AnimPart_Hp)ap).Play(obj, value, cmd.extend.atkNum, cmd.extend.atkCount);
                        break;
                    case AnimPartType.CritHit:
                        ((AnimPart_CritHit)ap).OnHurt = (int cur, int count) =>
                        {
                            cc.FI.ChangeHp(cc.FI.api, cmd.obj, value);
                            ThrowEventKey(cmd, EventKey.Hurt, null, cur, count);
                        };
                        ((AnimPart_CritHit)ap).OnEnd = () => { cmd.extend.execing = false; };
                        ((AnimPart_CritHit)ap).Play(obj, value, cmd.extend.atkNum, cmd.extend.atkCount);
                        break;
                    case AnimPartType.Dead:
                        ((AnimPart_Dead)ap).OnHurt = (int cur, int count) =>
                        {
                            cc.FI.Dead(cc.FI.api, cmd.obj);
                            ThrowEventKey(cmd, EventKey.Hurt, null, cur, count);
                        };
                        ((AnimPart_Dead)ap).OnEnd = () => { cmd.extend.execing = false; };
                        ((AnimPart_Dead)ap).Play(obj, value, cmd.extend.atkNum, cmd.extend.atkCount);
                        break;
                    case AnimPartType.CritDead:
                        ((AnimPart_CritDead)ap).OnHurt = (int cur, int count) =>
                        {
                            cc.FI.Dead(cc.FI.api, cmd.obj);
                            ThrowEventKey(cmd, EventKey.Hurt, null, cur, count);
                        };
                        ((AnimPart_CritDead)ap).OnEnd = () => { cmd.extend.execing = false; };
                        ((AnimPart_CritDead)ap).Play(obj, value, cmd.extend.atkNum, cmd.extend.atkCount);
                        break;
                }
            });
        }

        private void ExecCmd_Sp(CMD cmd, AnimPart_Sp ap)
        {
            if (cmd.extend.curStep == EventKey.Begin)
            {
                ThrowEventKey(cmd, EventKey.MoveF, () =>
                {
                    ExecCmd_Sp_Sub(cmd, ap);
                });
            }
            else
            {
                ExecCmd_Sp_Sub(cmd, ap);
            }
        }
        private void ExecCmd_Sp_Sub(CMD cmd, AnimPart_Sp ap)
        {
            ThrowEventKey(cmd, EventKey.Attack, () =>
            {
                cmd.extend.execing = true;

                // SP uses cmd.value whole, with no per-hit split, and applies it in OnHurt.
                int value = (int)cmd.value;
                ap.OnHurt = (int cur, int count) =>
                {
                    cc.FI.ChangeSp(cc.FI.api, cmd.obj, value);
                    ThrowEventKey(cmd, EventKey.Hurt, null, cur, count);
                };
                ap.OnEnd = () => { cmd.extend.execing = false; };
                ap.api = cc.FI.api;
                var obj = cc.FI.api.GetGoFightObj(cmd.obj);
                ap.Play(obj, value, cmd.extend.atkNum, cmd.extend.atkCount);
            });
        }

        private void ExecCmd_Miss(CMD cmd, AnimPart_Miss ap)
        {
            if (cmd.extend.curStep == EventKey.Begin)
            {
                ThrowEventKey(cmd, EventKey.MoveF, () =>
                {
                    ExecCmd_Miss_Sub(cmd, ap);
                });
            }
            else
            {
                ExecCmd_Miss_Sub(cmd, ap);
            }
        }
        /// <summary>
        /// A miss plays between cmd.obj and cmd.target and changes no stats.
        /// </summary>
        private void ExecCmd_Miss_Sub(CMD cmd, AnimPart_Miss ap)
        {
            ThrowEventKey(cmd, EventKey.Attack, () =>
            {
                cmd.extend.execing = true;
                ap.OnEnd = () => { cmd.extend.execing = false; };
                ap.api = cc.FI.api;
                ap.Play(cmd.obj, cmd.target);
            });
        }

        private void ExecCmd_Transpos(CMD cmd, AnimPart_Transpos ap)
        {
            if (cmd.extend.curStep == EventKey.Begin)
            {
                ThrowEventKey(cmd, EventKey.MoveF, () =>
                {
                    ExecCmd_Transpos_Sub(cmd, ap);
                });
            }
            else
            {
                ExecCmd_Transpos_Sub(cmd, ap);
            }
        }
        private void ExecCmd_Transpos_Sub(CMD cmd, AnimPart_Transpos ap)
        {
            ThrowEventKey(cmd, EventKey.Attack, () =>
            {
                cmd.extend.execing = true;

                // cmd.value packs two stage positions: bits 16-23 hold the start and the low 8
                // bits hold the target. For example, 0x00020005 gives start 2 and target 5;
                // _PlayCmd decodes it the same way.
                StagePos sPos = new StagePos((byte)(cmd.value >> 16));
                StagePos tPos = new StagePos((byte)(cmd.value));
                ap.api = cc.FI.api;
                ap.Play(sPos, tPos);
                // The logical position swap through FI.Transpos happens only when the animation
                // ends.
                ap.OnEnd = () =>
                {
                    cc.FI.Transpos(cc.FI.api, sPos, tPos);
                    cmd.extend.execing = false;
                };
            });
        }
        #endregion

        /// <summary>
        /// Entry point for a whole command tree. Starting a new run replaces any pending completion
        /// callback without calling it.
        /// </summary>
        public void PlayCmd(CMD cmd, System.Action cb)
        {
            rootCmd = cmd;
            cbExecOver = cb;
            _PlayCmd(cmd, cb);
        }

        /// <summary>
        /// Starts one command: it links the children to it, picks its part list by type, pools it
        /// and throws Begin. Subcommands that name a relyOn event are started here at once and
        /// later pause at that event until the parent reaches their eventKey. The rest start later
        /// from ThrowEventKey.
        /// </summary>
        private void _PlayCmd(CMD cmd, System.Action cb = null)
        {
            cmd.extend.execing = false;
            for (int i = 0, count = cmd.subCmd.Count; i < count; ++i)
            {
                // FixRefCount and the relyOn check in ThrowEventKey both read these parent links.
                cmd.subCmd[i].extend.parent = cmd;
            }

            // The Begin thrown at the end leaves curStep at Begin, which the part executors read
            // as "first part".
            cmd.extend.curStep = EventKey.None;

            switch (cmd.type)
            {
                case CmdType.Skill:
                    // Each Skill starts a fresh damage total.
                    ShowHarmValue.value = 0;
                    cmd.extend.aa = cc.FI.MakeAA_Skill(cc.FI.api, cmd.value, cmd.obj);
                    break;
                case CmdType.BuffAdd:
                    cmd.extend.aa = cc.FI.MakeAA_Buff_Add(cc.FI.api, cmd.value, cmd.obj);
                    break;
                case CmdType.BuffDel:
                    cmd.extend.aa = cc.FI.MakeAA_Buff_Del(cc.FI.api, cmd.value, cmd.obj);
                    break;
                case CmdType.Hurt:
                    cmd.extend.aa = cc.FI.MakeAA_Hurt(cc.FI.api, cmd.obj);
                    break;
                case CmdType.CritHit:
                    cmd.extend.aa = cc.FI.MakeAA_CritHit(cc.FI.api, cmd.obj);
                    break;
                case CmdType.HP:
                    cmd.extend.aa = cc.FI.MakeAA_Hp(cc.FI.api, cmd.obj);
                    break;
                case CmdType.SP:
                    cmd.extend.aa = cc.FI.MakeAA_Sp(cc.FI.api, cmd.obj);
                    break;
                case CmdType.Dead:
                    cmd.extend.aa = cc.FI.MakeAA_Dead(cc.FI.api, cmd.obj);
                    break;
                case CmdType.CritDead:
                    cmd.extend.aa = cc.FI.MakeAA_CritDead(cc.FI.api, cmd.obj);
                    break;
                case CmdType.Miss:
                    cmd.extend.aa = cc.FI.MakeAA_Miss(cc.FI.api, cmd.obj,cmd.target);
                    break;
                case CmdType.Transpos:
                    StagePos startPos = new StagePos((byte)(cmd.value >> 16));
                    StagePos targetPos = new StagePos((byte)(cmd.value));
                    cmd.extend.aa = cc.FI.MakeAA_Transpos(cc.FI.api, startPos, targetPos);
                    break;
                // A command of any other type plays nothing, and its callback is called now. If
                // that callback is the run's callback, it is also cleared from cbExecOver, so the
                // next Update, finding the pool empty, does not call it a second time.
                default:
                    if (cb != null)
                    {
                        if (cbExecOver == cb)
                        {
                            cbExecOver = null;
                        }
                        cb();
                    }
                    return;
            }

            // A command without parts is never pooled and never throws Begin, so none of its
            // subcommands are started through it.
            if (cmd.extend.aa == null)
            {
                return;
            }

            // Update pre-increments, so -1 makes part 0 the first played.
            cmd.extend.aa.idx = -1;

            cmdPool.Add(cmd);
            for (int i = 0; i < cmd.subCmd.Count; ++i)
            {
                var subCmd = cmd.subCmd[i];
                if (subCmd.relyOn != EventKey.None)
                {
                    _PlayCmd(subCmd);
                }
            }

            // Begin bumps the parent's refCount for counted types and starts children keyed to
            // Begin.
            ThrowEventKey(cmd, EventKey.Begin, () => { });
        }

        /// <summary>
        /// Announces that cmd reached evt. It marks the command as waiting, logs evt in eks for its
        /// children's relyOn checks, adjusts reference counts, and starts or releases subcommands
        /// keyed to evt. It then runs cbFinish at once, or parks it until the parent (relyOn) or
        /// counted subcommands (cbRef) allow. Because cbFinish runs synchronously, chained events
        /// such as MoveB then End can all happen within one call.
        /// </summary>
        private void ThrowEventKey(CMD cmd, EventKey evt, System.Action cbFinish = null, params object[] param)
        {
            cmd.extend.wait = true;
            cmd.extend.curStep = evt;
            cmd.extend.eks.Add(evt);

            int value = 0;
            int count = 0;
            // Callers throwing Hurt must pass the hit index and hit count as two ints; other
            // events leave both at 0.
            if (evt == EventKey.Hurt)
            {
                value = (int)param[0];
                count = (int)param[1];
            }

            FixRefCount(cmd, evt);

            #region 执行依赖动作
            for (int i = 0, len_subCmd = cmd.subCmd.Count; i < len_subCmd; ++i)
            {
                var subCmd = cmd.subCmd[i];
                if (subCmd.relyOn == EventKey.None)
                {
                    // Subcommands without relyOn start when the parent throws their eventKey.
                    if (evt == subCmd.eventKey)
                    {
                        switch (subCmd.type)
                        {
                            case CmdType.Hurt:
                            case CmdType.CritHit:
                            case CmdType.HP:
                            case CmdType.Dead:
                            case CmdType.CritDead:
                            case CmdType.Miss:
                                // Hit-type subcommands are started on every matching event, with
                                // the parent's value as atkId and the current hit index and count,
                                // which ExecCmd_Hp_Sub uses to split damage.
                                subCmd.extend.atkId = cmd.value;
                                subCmd.extend.atkNum = value;
                                subCmd.extend.atkCount = count;
                                _PlayCmd(subCmd);
                                break;
                            default:
                                // Other subcommands start only when value equals count. For events
                                // other than Hurt both are 0, so they start at once. On Hurt they
                                // wait for the hit whose index equals the count, for example hit 3
                                // of 3.
                                if (value == count)
                                    _PlayCmd(subCmd);
                                break;
                        }
                    }
                }
                else
                {
                    // A child that started early and is parked at its relyOn event resumes here
                    // when the parent throws its eventKey. Its wait is cleared and its parked
                    // callback runs once.
                    if (subCmd.extend.waitRelyOn)
                    {
                        if (evt == subCmd.eventKey)
                        {
                            subCmd.extend.wait = false;
                            if (subCmd.extend.cbRelyOn != null)
                            { subCmd.extend.cbRelyOn(); subCmd.extend.cbRelyOn = null; }
                            subCmd.extend.waitRelyOn = false;
                        }
                    }
                }
            }
            #endregion

            // On reaching its own relyOn event, a subcommand checks whether the parent has already
            // thrown its eventKey. If not, it keeps wait set and parks cbFinish until the loop
            // above releases it. For example, relyOn MoveF with eventKey Attack lets the child
            // finish its forward move, then hold until the parent attacks. Since parent is read
            // here, only subcommands can use relyOn.
            if (evt == cmd.relyOn)
            {
                if (!cmd.extend.parent.extend.eks.isExist(cmd.eventKey))
                {
                    cmd.extend.waitRelyOn = true;
                    cmd.extend.cbRelyOn = cbFinish;
                }
                else
                {
                    cmd.extend.wait = false;
                    if (cbFinish != null) cbFinish();
                }
            }
            else
            {
                // While counted subcommands are outstanding, cbFinish is kept in cbRef and wait
                // stays set; otherwise the step continues now.
                if (cmd.extend.waitRef())
                {
                    cmd.extend.cbRef = cbFinish;
                }
                else
                {
                    cmd.extend.wait = false;
                    if (cbFinish != null) cbFinish();
                }
            }
        }

        /// <summary>
        /// Tracks the parent's refCount of running subcommands of types Skill, BuffDel, Hurt and
        /// Dead that have no relyOn: Begin adds one and End removes one. While waitRef() is true,
        /// Update will not advance the parent and ThrowEventKey parks its callbacks. Once the count
        /// drops far enough, FinishWaitRef is called on the parent. Other subcommand types never
        /// hold the parent back.
        /// </summary>
        public void FixRefCount(CMD cmd, EventKey evt)
        {
            if (cmd.extend.parent != null && cmd.relyOn == EventKey.None)
            {
                switch (cmd.type)
                {
                    case CmdType.Skill:
                    case CmdType.BuffDel:
                    case CmdType.Hurt:
                    case CmdType.Dead:
                        switch (evt)
                        {
                            case EventKey.Begin:
                                cmd.extend.parent.extend.refCount++;
                                break;
                            case EventKey.End:
                                cmd.extend.parent.extend.refCount--;
                                if (!cmd.extend.parent.extend.waitRef())
                                {
                                    cmd.extend.parent.extend.FinishWaitRef();
                                }
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Closes a command whose parts are used up. If the last event was not MoveB, a MoveB is
        /// thrown first so subcommands keyed to MoveB still start. End follows, which also releases
        /// the parent's reference through FixRefCount.
        /// </summary>
        private void ThrowEventKey_End(CMD cmd)
        {
            if (cmd.extend.curStep == EventKey.MoveB)
            {
                ThrowEventKey(cmd, EventKey.End, null);
            }
            else if (cmd.extend.curStep != EventKey.MoveB)
            {
                ThrowEventKey(cmd, EventKey.MoveB, () =>
                {
                    ThrowEventKey(cmd, EventKey.End, null);
                });
            }
            else if (cmd.extend.curStep != EventKey.Attack)
            {
                ThrowEventKey(cmd, EventKey.Attack, () =>
                {
                    ThrowEventKey(cmd, EventKey.MoveB, () =>
                    {
                        ThrowEventKey(cmd, EventKey.End, null);
                    });
                });
            }
            else if (cmd.extend.curStep != EventKey.MoveF)
            {
                ThrowEventKey(cmd, EventKey.MoveF, () =>
                {
                    ThrowEventKey(cmd, EventKey.Attack, () =>
                    {
                        ThrowEventKey(cmd, EventKey.MoveB, () =>
                        {
                            ThrowEventKey(cmd, EventKey.End, null);
                        });
                    });
                });
            }
            else
            {
                ThrowEventKey(cmd, EventKey.End, null);
            }
        }
    }
}
