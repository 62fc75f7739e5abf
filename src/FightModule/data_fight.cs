/*
 * Defines the command data a fight round is built from. A CMD carries the acting slot, the target
 * slot, its type, its value and the event keys it raises and depends on, and nested CMDs in subCmd
 * form a tree. Each CMD owns one CmdExtend for playback state such as wait flags, a reference
 * count and pending callbacks. Round, SubCmd and CmdPool are plain lists of CMD, and EventKeyList
 * is a list of EventKey with a linear membership test.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FightModule
{
    public class SubCmd : List<CMD> { }
    public class EventKeyList : List<EventKey>
    {
        /// <summary>
        /// 是否存在
        /// </summary>
        public bool isExist(EventKey evt)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (evt == this[i])
                    return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 指令处理扩展数据
    /// </summary>
    public class CmdExtend
    {
        public CMD parent;
        public bool waitRelyOn;
        public System.Action cbRelyOn;

        public bool wait;
        public int refCount;
        public System.Action cbRef;

        public EventKey curStep;
        public EventKeyList eks = new EventKeyList();

        public bool execing;

        public AnimArray aa;

        public uint atkId;
        public int atkNum;
        public int atkCount;
        public int hp;
        public bool isDead;
        /// <summary>
        /// 唯一id
        /// </summary>
        public uint tag;
        /// <summary>
        /// A command counts as still waiting while refCount is non-zero, whether positive or
        /// negative.
        /// </summary>
        public bool waitRef()
        {
            return 0 != refCount;
        }
        public void FinishWaitRef()
        {
            // The callback field is cleared before it is invoked. It therefore runs once, and if
            // it stores a new cbRef, that new one is kept.
            wait = false;
            if (null != cbRef)
            {
                System.Action _c = cbRef;
                cbRef = null;
                _c();
            }
        }
    }
    /// <summary>
    /// 指令定义
    /// </summary>
    public class CMD
    {
        /// <summary>
        /// 指令事件Key
        /// </summary>
        public EventKey eventKey;
        /// <summary>
        /// 指令依存
        /// </summary>
        public EventKey relyOn;
        /// <summary>
        /// 发送者
        /// </summary>
        public StagePos obj;
        /// <summary>
        /// 目标物位置
        /// </summary>
        public StagePos target;
        /// <summary>
        /// 指令类型
        /// </summary>
        public CmdType type;
        /// <summary>
        /// 附带值
        /// </summary>
        public uint value;

        public SubCmd subCmd;

        public CmdExtend extend = new CmdExtend();

        public CMD()
        {
            eventKey = EventKey.None;
            relyOn = EventKey.None;
            // Every CMD starts with an empty subCmd list, so createCmd can add children without a
            // null check.
            subCmd = new SubCmd();
        }
    }
    public class CmdPool : List<CMD>
    {
        /// <summary>
        /// 指定对象是否已经存在
        /// </summary>
        public bool Exist(CMD c)
        {
            // CMD declares no == of its own, so this is a reference check; two CMDs with equal
            // fields count as different entries.
            for (int i = 0; i < this.Count; i++)
            {
                if(c == this[i])
                    return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 回合
    /// </summary>
    public class Round : List<CMD> { }
}
