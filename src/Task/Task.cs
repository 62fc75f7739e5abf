/*
 * Models one quest: its data is loaded from the config table by id, and its completion conditions
 * are kept in a dictionary keyed by a ushort condition id. Callers feed progress to UpdateTask
 * with a TaskEventArgs. It overwrites the matching condition's current amount and reports whether
 * every condition is now met; the Check methods answer narrower questions over the same
 * dictionary. GetPosInfo picks the first unmet condition and finds its target by scanning the gate
 * tables of chapters 101 to 103. The remaining classes are the condition records and the event
 * argument types used by task logic.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;
using Common;
using structDefine;
using ldbDefine;

namespace Task
{
    /// <summary>
    /// 单条任务类型不能重复.
    /// id 为任务的id
    /// </summary>
    public class Task
    {

        public ushort taskId;
        public TaskType type;
        ///  判断任务的状态 
        E_TaskState taskState;
        public TaskReward taskReward;
        public string name;
        public string describe;
        public string iconPic;
        public string info;
        
        /// <summary>
        /// Maps a condition id to its progress record. The Check methods and GetPosInfo read it,
        /// and UpdateTask hands this same dictionary back to its caller.
        /// </summary>
        public Dictionary<ushort, TaskCondition> dicTypeTaskCondition = new Dictionary<ushort, TaskCondition>();

        /// <summary>
        ///  初始化任务  根据任务的id  获取任务的条件  类型 描述  奖励 
        /// </summary>
        /// <param name="taskId">任务的 ID</param>
        /// <param name="type">任务类型 主线番外...</param>
        /// <param name="taskState">任务的状态 默认 未领取</param>
        public Task(ushort taskId, TaskType type, E_TaskState taskState = E_TaskState.DOING)
        {
            this.taskId = taskId;
            this.type = type;
            this.taskState = taskState;
            // Config is read after the fields are set; the state defaults to DOING.
            InitByConfig(taskId);
        }

        private void InitByConfig(ushort taskId)
        {
            TaskStruct ts = Common.Singleton<GameData>.Instance._ldb.getTaskStructByTaskId(taskId);
            ///  任务的描述  任务类型 任务的描述 任务的奖励 
            name = ts.taskName;
            describe = ts.taskDes;
            taskReward = ts.reward;
            iconPic = ts.iconPic;
            info = ts.taskInformation;

            ///  根据任务的类型获取任务的要求 
            foreach (var tarCondition in ts.dicCondition)
            {
                TaskCondition tc = new TaskCondition();
                tc.tarCondition = tarCondition.Value;
                // Config keys are strings and must parse as ushort (0 to 65535), otherwise
                // ushort.Parse throws. Two keys that parse to the same number, like "7" and "07",
                // make Add throw.
                dicTypeTaskCondition.Add(ushort.Parse(tarCondition.Key), tc);
            }
        }

        public E_TaskState getTaskState()
        {
            return taskState;
        }
        public void setTaskState(E_TaskState taskState)
        {
            this.taskState = taskState;
        }
        /// <summary>
        /// 更新  为满足条件的时候 修改任务是否能提交的状态
        /// </summary>
        /// <param name="e"> 任务的基本信息</param>
        /// <param name="dicCondition">任务更新后的条件</param>
        /// <returns></returns>
        public bool UpdateTask(TaskEventArgs e, ref Dictionary<ushort, TaskCondition> dicCondition)
        {
           
            /// 更新 针对某一条
            if (dicTypeTaskCondition.ContainsKey(e.typeId))
            {
                /// 判断 是否要更新对应的条件 
                if (dicTypeTaskCondition[e.typeId].tarCondition.itemType > 0)
                {
                    // A condition with an itemType accepts only events with that itemType; failing
                    // that, one with an itemTypeId accepts only that id; with neither set, any
                    // event of this typeId counts. The amount is assigned, not added, so the event
                    // must carry the running total.
                    if (dicTypeTaskCondition[e.typeId].tarCondition.itemType == e.itemType)
                    {
                        dicTypeTaskCondition[e.typeId].nowAmount = e.amount;
                    }
                }else if(dicTypeTaskCondition[e.typeId].tarCondition.itemTypeId > 0)
                {
                    if (dicTypeTaskCondition[e.typeId].tarCondition.itemTypeId == e.itemTypeId)
                    {
                        dicTypeTaskCondition[e.typeId].nowAmount = e.amount;
                    }
                }
                else
                {
                    dicTypeTaskCondition[e.typeId].nowAmount = e.amount;
                }

                /// 将现在的金币和需求之间的对话刷新   防止 剧情战斗和对话同时进行的而未及时更新数值的
                if (dicTypeTaskCondition[e.typeId].nowAmount >= dicTypeTaskCondition[e.typeId].tarCondition.tarAmount)
                {
                    // Once the condition is met, every Talk condition before the first one whose
                    // target typeId equals the event's is marked complete. Order is the
                    // dictionary's enumeration order, and later conditions are untouched.
                    List<TaskCondition> l = dicTypeTaskCondition.Values.ToList();
                    for (int i = 0; i < l.Count; i++)
                    {
                        if (l[i].tarCondition.typeId == e.typeId)
                        {
                            for (int j = 0; j < i; j++)
                            {
                                if (l[j].tarCondition.type == E_ConditionType.Talk)
                                {
                                    l[j].nowAmount = l[j].tarCondition.tarAmount;
                                }
                            }

                            break;

                        }
                    }
                }
            }
            // Hands back this task's own dictionary, not a copy, so the caller sees and can change
            // the live progress.
            dicCondition = dicTypeTaskCondition;
            return CheckFinishTask();
        }

        /// <summary>
        /// True when every condition has reached its target; a task with no conditions counts as
        /// finished.
        /// </summary>
        public bool CheckFinishTask()
        {
            foreach (TaskCondition tc in dicTypeTaskCondition.Values)
            {
                if (tc.nowAmount < tc.tarCondition.tarAmount)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 检查其他条件是否满足
        /// </summary>
        /// <returns></returns>
        public bool CheckOthers(ushort typeId)
        {
            // Same test as CheckFinishTask, but skips the condition whose key is typeId.
            foreach (KeyValuePair<ushort, TaskCondition> kvp in dicTypeTaskCondition)
            {
                if (kvp.Key != typeId)
                {
                    if (kvp.Value.nowAmount < kvp.Value.tarCondition.tarAmount)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 检查是否装备
        /// </summary>
        /// <returns></returns>
        public bool CheckIsEquip()
        {
            // True as soon as GameData reports any condition key as equipped.
            foreach (KeyValuePair<ushort, TaskCondition> kvp in dicTypeTaskCondition)
            {
                if(Common.Singleton<GameData>.Instance.IsEquip(kvp.Key))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 教学任务用
        /// </summary>
        /// <returns></returns>
        public bool CheckGuide()
        {
            // True only while no condition has reached its target, and also for a task with no
            // conditions.
            int count = 0;
            foreach (KeyValuePair<ushort, TaskCondition> kvp in dicTypeTaskCondition)
            {
                if (kvp.Value.nowAmount >= kvp.Value.tarCondition.tarAmount)
                {
                    count++;
                }
            }
            if(count==0)
                return true;
            return false;
        }

        /// <summary>
        /// 检查是否为任务
        /// </summary>
        public bool CheckIsTask(TaskEventArgs e)
        {
            bool ret = false;
            // The condition key must exist and its configured type must equal the event type;
            // amounts are not checked.
            if (dicTypeTaskCondition.ContainsKey(e.typeId))
            {
                if (dicTypeTaskCondition[e.typeId].tarCondition.type == e.type)
                {
                    ret = true;
                }
            }
            return ret;
        }

        public ObjPosInfo GetPosInfo()
        {
            // Keeps its defaults when every condition is met.
            ObjPosInfo objPos = new ObjPosInfo();
            foreach (KeyValuePair<ushort, TaskCondition> kvp in dicTypeTaskCondition)
            {

                if (kvp.Value.nowAmount < kvp.Value.tarCondition.tarAmount)
                {
                    // Takes the first unmet condition in enumeration order: its key is looked up
                    // on the chapter maps, and flag becomes 2 for a WinTeamChapter condition and 1
                    // otherwise.
                    objPos.id = kvp.Key;
                    objPos.mapId = GetPosByNpcId(objPos.id);
                    objPos.mapId.flag = (byte)(kvp.Value.tarCondition.type == E_ConditionType.WinTeamChapter ? 2 : 1);
                    break;
                }
            }
            return objPos;
        }

        private structDefine.MAPID GetPosByNpcId(ushort npcId)
        {
			structDefine.MAPID mapId = new structDefine.MAPID ();
            // Maps gate typeId to x, keeping the first gate seen for each typeId. Chapters 101,
            // 102 and 103 are added in turn and searched after each, so an earlier chapter wins.
            Dictionary<ushort, float> dic = new Dictionary<ushort, float>();
            foreach (ldbDefine.CHAPACTER_INFO.gateInfo gate in Common.Singleton<GameData>.Instance._ldb.getChapterConfigInfo(101).Values)
            {
                if (gate.typeId != 0)
                {
                    if (!dic.ContainsKey(gate.typeId))
                    {
                        dic.Add(gate.typeId, (float)gate.x);
                    }
                }
            }

            if (dic.ContainsKey(npcId))
            {
                mapId.chapter = 101;
                // x is truncated to a byte for the gate, so 4.0 gives 4.
                mapId.gate = (byte)dic[npcId];
                return mapId;
            }

            foreach (ldbDefine.CHAPACTER_INFO.gateInfo gate in Common.Singleton<GameData>.Instance._ldb.getChapterConfigInfo(102).Values)
            {
                if (gate.typeId != 0)
                {
                    if (!dic.ContainsKey(gate.typeId))
                    {
                        dic.Add(gate.typeId, (float)gate.x);
                    }
                }
            }

            if (dic.ContainsKey(npcId))
            {
                mapId.chapter = 102;
                mapId.gate = (byte)dic[npcId];
                return mapId;
            }

            foreach (ldbDefine.CHAPACTER_INFO.gateInfo gate in Common.Singleton<GameData>.Instance._ldb.getChapterConfigInfo(103).Values)
            {
                if (gate.typeId != 0)
                {
                    if (!dic.ContainsKey(gate.typeId))
                    {
                        dic.Add(gate.typeId, (float)gate.x);
                    }
                }
            }

            if (dic.ContainsKey(npcId))
            {
                mapId.chapter = 103;
                mapId.gate = (byte)dic[npcId];
                return mapId;
            }

            // Found in none of the three chapters: chapter 100, with the gate left at its default.
            mapId.chapter = 100;

            return mapId;
        }
    }

    /// <summary>
    /// 完成条件
    /// </summary>
    public class TarCondition
    {
        public E_ConditionType type;
        public ushort typeId;
        public ushort itemType;
        public ushort itemTypeId;
        /// <summary>
        /// Defaults to 1, so a condition without a configured amount is met by a single occurrence.
        /// </summary>
        public int tarAmount = 1;
    }

    /// <summary>
    /// 任务完成过程中创建的任务条件（具体任务里创建）
    /// </summary>
    public class TaskCondition
    {
        public int nowAmount = 0;   /// 现在的条件数 
        public TarCondition tarCondition = new TarCondition();  /// 条件 类型 目的 总数

        public TaskCondition()
        {

        }

        /// <summary>
        /// Builds a condition with progress starting at 0.
        /// </summary>
        public TaskCondition(E_ConditionType t, int tar, ushort typeId, ushort itemType, ushort itemTypeId)
        {
            tarCondition.type = t;
            tarCondition.tarAmount = tar;
            tarCondition.typeId = typeId;
            tarCondition.itemType = itemType;
            tarCondition.itemTypeId = itemTypeId;
        }
    }

    /// <summary>
    /// 任务逻辑的事件变动的参数
    /// as 、更新名字为update
    /// </summary>
    public class TaskEventArgs : EventArgs
    {
        public ushort typeId;          ///  任务里的
        public E_ConditionType type;   ///  任务的类型 
        public int amount;             ///   需求个数
        public ushort itemType;        ///  目标类型
        public ushort itemTypeId;      ///   目标ID
    }

    /// <summary>
    /// 获取任务逻辑的事件变动的参数
    /// as 、更新名字为get
    /// </summary>
    public class TaskGetArgs : EventArgs
    {
        public bool owned;
        public Task newTask;
    }

    /// <summary>
    ///  提交任务的参数
    /// </summary>
    public class TaskFinishArgs : EventArgs
    {
        public ushort taskID;
    }

    /// <summary>
    /// 任务逻辑的事件的参数
    /// as 、更新名字为Task
    /// </summary>
    public class TaskUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// Keyed by ushort, with each value in the same shape as Task.dicTypeTaskCondition.
        /// </summary>
        public Dictionary<ushort, Dictionary<ushort, TaskCondition>> dicTaskCondition = new Dictionary<ushort, Dictionary<ushort, TaskCondition>>();
    }

}
