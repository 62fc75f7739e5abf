/*
 * Keeps the player's current tasks, keyed by a ushort task id, and turns game commands into task
 * progress. The constructor subscribes handlers to commands on the cmdAssign singleton. Most
 * handlers build a TaskEventArgs (condition type, typeId, amount), either from the command
 * parameters or from the GameData singleton's role info, and pass it to UpdateTask. UpdateTask
 * asks each stored Task whether the event applies, lets every matching Task update its conditions,
 * then sends finished tasks to PrepareFinishTask and raises updateEvent for the rest. When a task
 * is added, InitTaskProgress runs the matching handlers once so that progress the player already
 * has is counted. UnRegister removes the same command and handler pairs that the constructor adds.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


namespace Task
{
    public class TaskMgr
    {
        /// <summary>
        /// Raised by UpdateTask when a matching task changed but did not finish. The args carry the
        /// changed conditions of every task that matched the event, keyed by task id.
        /// </summary>
        public event EventHandler<TaskUpdateEventArgs> updateEvent;
        /// <summary>
        /// Raised by NewTask and OwnedTask after the task is stored and its progress is
        /// initialised. args.owned tells the two callers apart.
        /// </summary>
        public event EventHandler<TaskGetArgs> getEvent;
        /// <summary>
        /// 任务完成
        /// </summary>
        public event EventHandler<TaskFinishArgs> finishEvent;
        /// <summary>
        /// 任务取消
        /// </summary>
        public event EventHandler<TaskFinishArgs> cancelEvent;
        /// <summary>
        /// 任务达到完成条件时
        /// </summary>
        public event EventHandler<TaskFinishArgs> prepareFinishEvent;

        #region attr

        /// <summary>
        /// Task id to Task. NewTask and OwnedTask add entries, and FinishTask and CancelTask remove
        /// them. UpdateTask only sees tasks stored here.
        /// </summary>
        public Dictionary<ushort, Task> dicIdTask = new Dictionary<ushort, Task>();
        

        private ushort canGetCnt;

        public ushort CanGetCnt
        {
            get { return canGetCnt; }
            set { canGetCnt = value; }
        }
        #endregion

        #region function

        /// <summary>
        /// 完成任务
        /// </summary>
        public void FinishTask(TaskFinishArgs args)
        {
            // An id that is not stored is ignored and no event fires. The entry is removed before
            // finishEvent is raised, so handlers already see the task gone from dicIdTask.
            if (dicIdTask.ContainsKey(args.taskID))
            {
                dicIdTask.Remove(args.taskID);
                if (finishEvent != null)
                {
                    finishEvent(this, args);
                }
            }
        }

        /// <summary>
        /// 取消任务
        /// </summary>
        public void CancelTask(TaskFinishArgs args)
        {
            // Same order as FinishTask: the entry is removed first, then cancelEvent gets the
            // caller's args unchanged. Unknown ids do nothing.
            if (dicIdTask.ContainsKey(args.taskID))
            {
                dicIdTask.Remove(args.taskID);
                if (cancelEvent != null)
                {
                    cancelEvent(this, args);
                }
            }
        }

        /// <summary>
        /// 接取任务
        /// </summary>
        public void NewTask(ushort taskId, TaskType type)
        {
            // A duplicate id is ignored, so the existing Task keeps its progress and getEvent is
            // not raised again.
            if (!dicIdTask.ContainsKey(taskId))
            {
                Task newtask = new Task(taskId, type, E_TaskState.DOING);
                dicIdTask.Add(taskId, newtask);
                // This runs after Add because the handlers reach tasks only through dicIdTask. If
                // current progress already meets the conditions, PrepareFinishTask can run during
                // this call, before getEvent is raised below.
                InitTaskProgress(newtask);

                TaskGetArgs args = new TaskGetArgs();
                // false marks a task accepted through NewTask. OwnedTask sets true and otherwise
                // builds the task the same way.
                args.owned = false;
                args.newTask = newtask;

                if (getEvent != null)
                {
                    getEvent(this, args);
                }
            }
        }

        /// <summary>
        /// Same steps as NewTask, including the duplicate-id rule and progress initialisation. Only
        /// args.owned differs.
        /// </summary>
        public void OwnedTask(ushort taskId, TaskType type)
        {
            if (!dicIdTask.ContainsKey(taskId))
            {
                Task newtask = new Task(taskId, type, E_TaskState.DOING);
                dicIdTask.Add(taskId, newtask);
                InitTaskProgress(newtask);

                TaskGetArgs args = new TaskGetArgs();
                args.newTask = newtask;
                args.owned = true;

                if (getEvent != null)
                {
                    getEvent(this, args);
                }
            }
        }

        public void RequestFinishTask(ushort taskId, TaskType type, byte typeCnt, List<ushort> lsSlot)
        {
            // Nothing is sent for an unknown id. The task type passed to sendPack comes from the
            // stored Task. typeCnt and lsSlot go through as given.
            if (dicIdTask.ContainsKey(taskId))
            {
                sendPack.FinishTask(taskId, dicIdTask[taskId].type, typeCnt, lsSlot, true, null);
            }
        }

        public void PrepareFinishTask(ushort taskId)
        {
            //如果任务存在于界面UI，则不进行此步操作
            bool isOnButton = false;
            // CheckIsEquip is asked only when the task is stored, so isOnButton stays false for an
            // unknown id.
            if (dicIdTask.ContainsKey(taskId))
            {
                isOnButton = dicIdTask[taskId].CheckIsEquip();
            }

            // When the task reports true, only prepareFinishEvent is raised here and no finish
            // request is sent. That leaves the next step to whoever handles the event.
            if (dicIdTask.ContainsKey(taskId) && isOnButton)
            {
                if (prepareFinishEvent != null)
                {
                    prepareFinishEvent(this, new TaskFinishArgs() { taskID = taskId });
                }
            }
            else
            {
                // Otherwise the finish request goes out at once with typeCnt 0 and an empty slot
                // list.
                RequestFinishTask(taskId, dicIdTask[taskId].type, 0, new List<ushort>());
            }
        }

        /// <summary>
        /// 检查当前使用物品ID是否需要执行
        /// </summary>
        public List<ushort> CheckIsTask(TaskEventArgs e)
        {
            // Gathers every stored task whose own CheckIsTask accepts the event, in dictionary
            // enumeration order. The list is empty when none match, and UpdateTask then returns
            // without raising anything.
            List<ushort> list = new List<ushort>();
            foreach (KeyValuePair<ushort, Task> item in dicIdTask)
            {
                if (item.Value.CheckIsTask(e))
                {
                    list.Add(item.Key);
                }
            }
            return list;
        }


        /// <summary>
        /// 检查是否满足完成条件
        /// </summary>
        public bool CheckFinishOthers(ushort taskId, ushort typeId)
        {
            // Returns false for an unknown id. Otherwise the answer comes from the Task's
            // CheckOthers for that condition type id.
            if (dicIdTask.ContainsKey(taskId))
            {
                return dicIdTask[taskId].CheckOthers(typeId);
            }
            return false;
        }

        public bool CheckNeedGuide(ushort taskId)
        {
            // Returns false for an unknown id. Otherwise it delegates to Task.CheckGuide.
            if (dicIdTask.ContainsKey(taskId))
            {
                return dicIdTask[taskId].CheckGuide();
            }
            return false;
        }

        public ObjPosInfo GetPosInfoByTask(ushort taskId)
        {
            // Returns null for an unknown id, so callers must check before using the result.
            if (dicIdTask.ContainsKey(taskId))
            {
                return dicIdTask[taskId].GetPosInfo();
            }
            return null;
        }

        /// <summary>
        /// 获取当前主线任务
        /// </summary>
        public ushort GetCurMainTaskId()
        {
            // Keeps the largest id among Main tasks. Starting at 0 means 0 comes back when no Main
            // task is held. Example: Main tasks 3 and 12 plus a side task 40 give 12. The loop
            // reads the taskMgr on the GameData singleton's role info rather than this instance's
            // field.
            ushort result = 0;
            foreach (KeyValuePair<ushort,Task> item in Common.Singleton<GameData>.Instance._roleInfo.taskMgr.dicIdTask)
            {
                if (result < item.Key && item.Value.type == TaskType.Main)
                {
                    result = item.Key;
                }
            }
            return result;
        }


        public void UnRegister()
        {
            // Each Unregister mirrors a Register in the constructor with the same command and
            // handler. Commands that carry two handlers (fc_roleLvup, nf_itemSlotChange,
            // nf_itemCount, nf_equipQualityChange, fc_petProficiency) need both removed
            // separately. A handler added to the constructor must be added here too, or it keeps
            // firing after teardown.
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_roleLvup, CheckLvGetTask);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_openNewGate, OpenNewGate);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_fightWin, fightOver);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_itemSlotChange, ChangeSlot);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_itemCount, CollectItems);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_petUseItem, PetUseItem);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_roleLvup, RoleLvUp);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_skillLvup, SkillUp);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_taskNewPet, NewPet);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_saveSingleTeam, PetBattle);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_gateSweep, SweepGate);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_xifuQihun, Xifu);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_practice, Practice);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_digTreasure, DigTreasure);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_taskEquipMake, MakeWeapon);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_weaponResetAttr, ResetWeapon);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_materSync, MakeOre);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_equipQualityChange, QualityUp);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_getWorkReward, cbGetReward);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_equipQualityMove, cbEquipQualityMove);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_equipAttrChange, cbWeaponStrengthen);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_sportsFightOver, sportsFightOver);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_revertPet, RefreshPet);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_petUpStar, UpStarPet);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_petUseBook, LearnPetSkill);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_clickOnePlace, ClickOnePlace);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_tacExpChange, LearnTactical);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_saveTactical, SaveTactical);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_getNewPet, GetNewPet);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_analyWeapon, ResolveEquip);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_petProficiency, PetByFightCount);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_petProficiency, FightCountByPet);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_itemSlotChange, CurWeapon);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_clickOneNPC, ClickOneNPC);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_itemCount, CollectEquip);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_equipQualityChange, CollectEquip);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_roleAttrPoints, RoleAttrAdd);
            Common.Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_useQiHunStone, UseQihunStone);

        }

        #endregion

        #region 任务条件相关


        #region 构造

        /// <summary>
        /// 构造函数中注册监听事件
        /// </summary>
        public TaskMgr()
        {
            // Subscription happens as soon as the instance is built and lasts until UnRegister.
            // fc_roleLvup, nf_itemSlotChange, nf_itemCount, nf_equipQualityChange and
            // fc_petProficiency each get two handlers, so one command can cause two UpdateTask
            // passes.
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_roleLvup, CheckLvGetTask);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_openNewGate, OpenNewGate);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_fightWin, fightOver);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemSlotChange, ChangeSlot);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemCount, CollectItems);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_petUseItem, PetUseItem);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_roleLvup, RoleLvUp);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_skillLvup, SkillUp);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_taskNewPet, NewPet);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_saveSingleTeam, PetBattle);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_gateSweep, SweepGate);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_xifuQihun, Xifu);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_practice, Practice);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_digTreasure, DigTreasure);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_taskEquipMake, MakeWeapon);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_weaponResetAttr, ResetWeapon);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_materSync, MakeOre);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_equipQualityChange, QualityUp);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_getWorkReward, cbGetReward);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_equipQualityMove, cbEquipQualityMove);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_equipAttrChange, cbWeaponStrengthen);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_sportsFightOver, sportsFightOver);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_revertPet, RefreshPet);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_petUpStar, UpStarPet);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_petUseBook, LearnPetSkill);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_clickOnePlace, ClickOnePlace);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_tacExpChange, LearnTactical);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_saveTactical, SaveTactical);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_getNewPet, GetNewPet);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_analyWeapon, ResolveEquip);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_petProficiency, PetByFightCount);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_petProficiency, FightCountByPet);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemSlotChange, CurWeapon);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_clickOneNPC, ClickOneNPC);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemCount, CollectEquip);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_equipQualityChange, CollectEquip);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_roleAttrPoints, RoleAttrAdd);
            Common.Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_useQiHunStone, UseQihunStone);
            
        }
        #endregion
        #region 初始化任务进度

        public void InitTaskProgress(Task task)
        {
            // For each condition of the new task, this calls the handler for that condition type
            // so it reports the role's current state. Most handlers are given null and read
            // everything from role info. Condition types not listed reach default and only move
            // when a later command arrives.
            foreach (KeyValuePair<ushort, TaskCondition> item in task.dicTypeTaskCondition)
            {
                switch (item.Value.tarCondition.type)
                {
                    case E_ConditionType.Collect:
                        object[] obInit = new object[1];
                        // CollectItems counts this item only when its slot is in the bag.
                        obInit[0] = Common.Singleton<GameData>.Instance._roleInfo.getItemByTypeId(item.Value.tarCondition.typeId);
                        CollectItems(obInit);
                        break;
                    case E_ConditionType.LevelUp:
                        // RoleLvUp ignores its parameter and reports the current role level.
                        RoleLvUp(null);
                        break;
                    case E_ConditionType.SkillUp:
                        SkillUp(null);
                        break;
                    case E_ConditionType.LearnNewSkill:
                        // LearnNewSkill shares SkillUp(null), which checks skill index 4 before
                        // index 2 and then reports the highest skill level.
                        SkillUp(null);
                        break;
                    case E_ConditionType.PutOnWeapon:
                        ChangeSlot(null);
                        break;
                    case E_ConditionType.OwnPet:
                        NewPet(null);
                        break;
                    case E_ConditionType.PetBattle:
                        PetBattle(null);
                        break;
                    case E_ConditionType.Chapter:
                        OpenNewGate(null);
                        break;
                    case E_ConditionType.Xifu:
                        Xifu(null);
                        break;
                    case E_ConditionType.Practice:
                        Practice(null);
                        break;
                    case E_ConditionType.IntensifyEquip:
                        // Index 0 stays null, so cbWeaponStrengthen takes its lookup branch. In
                        // that branch it searches the role's equipment against this task's
                        // condition, found through index 1.
                        object[] obIntensify = new object[2];
                        obIntensify[1] = task.taskId;
                        cbWeaponStrengthen(obIntensify);
                        break;
                    case E_ConditionType.Levelequip:
                        // Same layout as above: QualityUp searches by quality level for the task
                        // id in index 1.
                        object[] obQuality = new object[2];
                        obQuality[1] = task.taskId;
                        QualityUp(obQuality);
                        break;
                    case E_ConditionType.LearnTactical:
                        LearnTactical(null);
                        break;
                    case E_ConditionType.SaveTactical:
                        SaveTactical(null);
                        break;
                    case E_ConditionType.PetByFightCount:
                        // Same layout: PetByFightCount searches the pets against this task's
                        // proficiency target.
                        object[] obPetByFight = new object[2];
                        obPetByFight[1] = task.taskId;
                        PetByFightCount(obPetByFight);
                        break;
                    case E_ConditionType.FightCountByPet:
                        FightCountByPet(null);
                        break;
                    case E_ConditionType.CurWeapon:
                        CurWeapon(null);
                        break;
                    case E_ConditionType.CollectEquip:
                        object[] obCollectEquip = new object[1];
                        // Scans the role's items in bag slots for the first one whose type id
                        // equals the condition's item type id. The cast below assumes that item is
                        // an equipInfo.
                        if (Common.Singleton<GameData>.Instance._roleInfo.dItem.Count != 0)
                        {
                            foreach (var itemSlot in Common.Singleton<GameData>.Instance._roleInfo.dItem)
                            {
                                if (Common.Singleton<GameData>.Instance.checkInBag(itemSlot.Value.slot))
                                {
                                    if (itemSlot.Value.itemCount.typeId == item.Value.tarCondition.itemTypeId)
                                    {
                                        structDefine.equipInfo tempequip = (structDefine.equipInfo)itemSlot.Value;
                                        // Holds the equipment only when its quality level reaches
                                        // the condition's tarAmount, otherwise null.
                                        obCollectEquip[0] = tempequip.qualityLv >= item.Value.tarCondition.tarAmount ? tempequip : null;
                                        break;
                                    }
                                }
                            }
                        }
                        // CollectEquip receives what getItemByTypeId returns for the condition's
                        // item type id. CollectEquip returns early when that item is not
                        // equipment.
                        obCollectEquip[0] = Common.Singleton<GameData>.Instance._roleInfo.getItemByTypeId(item.Value.tarCondition.itemTypeId);
                        CollectEquip(obCollectEquip);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion
        #region 检查任务

        public void UpdateTask(TaskEventArgs e)
        {
            // Every handler ends here. Only tasks that accept the event are touched, so condition
            // types that no stored task uses cost just this scan.
            List<ushort> lsTask = CheckIsTask(e);
            if (lsTask.Count <= 0)
            {
                return;//任务不存在，直接返回
            }
            // One args object serves every matching task. Each task's changed conditions go into
            // arg.dicTaskCondition under its task id.
            TaskUpdateEventArgs arg = new TaskUpdateEventArgs();
            Dictionary<ushort, bool> dicIsFinish = new Dictionary<ushort, bool>();

            lsTask.ForEach((taskId) =>
            {
                bool result = false;
                if (dicIdTask.ContainsKey(taskId))
                {
                    Dictionary<ushort, TaskCondition> dRe = new Dictionary<ushort, TaskCondition>();
                    // The Task fills dRe with the conditions it changed and returns true when its
                    // completion conditions are met.
                    result = dicIdTask[taskId].UpdateTask(e, ref dRe);
                    arg.dicTaskCondition.Add(taskId, dRe);  //将返回的信息加入册通知main更新界面
                }
                //检查该任务完成没有，如果完成直接向服务器发起完成——服务器通知完成
                dicIsFinish.Add(taskId, result);
            });

            // Finish results are collected first and acted on afterwards. The loop walks the local
            // dicIsFinish, so anything these calls do to dicIdTask does not disturb it.
            foreach (var item in dicIsFinish)
            {
                if (item.Value)     //任务完成
                {
                    PrepareFinishTask(item.Key);
                }
                else if (updateEvent != null)        //dispatch
                {
                    updateEvent(this, arg);
                }
            }
        }
        #region 检查任务代码

        #region 主线副本完成
        private void CheckLvGetTask(object[] param)
        {
        }
        private void OpenNewGate(object[] param)
        {
            // Packs chapter into the high byte and gate into the low byte. Example: chapter 3,
            // gate 5 gives 3*256+5 = 773.
            ushort mapId = (ushort)(Common.Singleton<GameData>.Instance._roleInfo.openChapter << 8);
            mapId += (ushort)Common.Singleton<GameData>.Instance._roleInfo.openGate;
            foreach (Task item in dicIdTask.Values)
            {
                foreach (TaskCondition cond in item.dicTypeTaskCondition.Values)
                {
                    // A condition counts as reached when its packed target is at or below the
                    // opened map. So with 773 open, a target of 770 (chapter 3, gate 2) qualifies.
                    if (cond.tarCondition.type == E_ConditionType.Chapter &&
                       mapId >= cond.tarCondition.typeId)
                    {
                        TaskEventArgs arg = new TaskEventArgs();
                        // The event carries the condition's own typeId rather than mapId, so it
                        // matches that exact condition. UpdateTask runs once per qualifying
                        // condition.
                        arg.typeId = cond.tarCondition.typeId;
                        arg.type = E_ConditionType.Chapter;
                        arg.amount = 1;
                        UpdateTask(arg);
                    }
                }
            }
        }
        #endregion
        #region 战斗胜利
        private void fightOver(object[] param)
        {
            // param[0] is the room type and param[1] the MAPID. The condition key uses the same
            // chapter and gate packing as OpenNewGate.
            dataDefine.FIGHT_ROOM_TYPE type = (dataDefine.FIGHT_ROOM_TYPE)param[0];
            structDefine.MAPID mapId = (structDefine.MAPID)param[1];
            ushort cond = (ushort)((mapId.chapter << 8) + mapId.gate);


            TaskEventArgs e = new TaskEventArgs();
            e.typeId = cond;
            e.amount = 1;
            if (type == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_PVE)
            {
                e.type = E_ConditionType.WinOneChapter;
            }
            else if (type == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_GROUP || type == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_BOSS)
            {
                e.type = E_ConditionType.WinTeamChapter;
            }
            else if(type == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_ZHENYAOTA)
            {
                e.typeId = 20605;
                e.type = E_ConditionType.MonsterTower;
            }
            else if (type == dataDefine.FIGHT_ROOM_TYPE.FIGHT_TYPE_SHILIAN)
            {
                e.typeId = 20603;
                e.type = E_ConditionType.Trial;
            }
            UpdateTask(e);
        }
        #endregion
        #region 武器穿戴
        /// <summary>
        /// 玩家更改任一物品栏
        /// </summary>
        private void ChangeSlot(object[] param)
        {
            // Runs on every slot change and in the null-parameter initial pass. It reports
            // PutOnWeapon whenever the role has an item keyed by slot 1.
            if (Common.Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(1))
            {
                TaskEventArgs arg = new TaskEventArgs();
                arg.typeId = 6;
                arg.type = E_ConditionType.PutOnWeapon;
                arg.amount = 1;
                UpdateTask(arg);
            }

            // The initial pass passes null and stops after the slot-1 check, because the slot
            // indexes below come from the command.
            if (param == null) return;
            ushort dstSlot = (ushort)param[0];
            ushort srcSlot = (ushort)param[1];

            // A move into the warehouse reports Collect with amount 0 for that item type. A move
            // from a bag slot reports the item's current stack count. Both read dItem[srcSlot], so
            // the source slot must be present.
            if (Common.Singleton<GameData>.Instance.checkInWareHouse(dstSlot))
            {
                TaskEventArgs e = new TaskEventArgs();
                e.typeId = Common.Singleton<GameData>.Instance._roleInfo.dItem[srcSlot].itemCount.typeId;
                e.type = E_ConditionType.Collect;
                e.amount = 0;
                UpdateTask(e);
            }
            else if (Common.Singleton<GameData>.Instance.checkInBag(srcSlot))                //原本在背包中
            {
                TaskEventArgs e = new TaskEventArgs();
                e.typeId = Common.Singleton<GameData>.Instance._roleInfo.dItem[srcSlot].itemCount.typeId;
                e.type = E_ConditionType.Collect;
                e.amount = Common.Singleton<GameData>.Instance._roleInfo.dItem[srcSlot].itemCount.count;
                UpdateTask(e);
            }
        }
        #endregion
        #region 收集道具
        private void CollectItems(object[] param)
        {
            // Only items in bag slots count. The amount is the item's total count, not an
            // increment, so Task receives an absolute value.
            structDefine.itemInfo item = (structDefine.itemInfo)param[0];
            if (Common.Singleton<GameData>.Instance.checkInBag(item.slot))
            {
                TaskEventArgs e = new TaskEventArgs();
                e.typeId = item.itemCount.typeId;
                e.type = E_ConditionType.Collect;
                e.amount = item.itemCount.count;
                UpdateTask(e);
            }
        }
        #endregion
        #region 使用道具
        private void PetUseItem(object[] param)
        {
            // The item type id is read from param[1]. Only the single id checked below produces an
            // event, always with amount 1.
            ushort itemTypeId = (ushort)param[1];
            if (itemTypeId == 11401)   //神葫芦
            {
                TaskEventArgs e = new TaskEventArgs();
                e.typeId = 5;
                e.type = E_ConditionType.UseItem;
                e.amount = 1;
                UpdateTask(e);
            }
        }
        #endregion
        #region 玩家升级 任务进度
        /// <summary>
        /// Also called with null from InitTaskProgress. The amount is the current role level, an
        /// absolute value, so repeated calls report the same level again.
        /// </summary>
        public void RoleLvUp(object[] param)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 1;
            e.type = E_ConditionType.LevelUp;
            e.amount = Common.Singleton<GameData>.Instance._roleInfo.lv;
            UpdateTask(e);
        }
        #endregion
        #region 角色技能提升
        /// <summary>
        /// params[0] 技能类型 params[1] 等级
        /// </summary>
        public void SkillUp(object[] param)
        {
            // The null branch (initial pass) reports only the higher unlocked index: 4 if its
            // level is above 0, otherwise 2. The command branch reads param[1] as a short and,
            // when it equals 1, reports each of 2 and 4 that is unlocked. Example: both unlocked
            // gives amount 4 alone on the null path, but 2 then 4 on the command path. Both
            // branches end by reporting the highest skill level.
            TaskEventArgs e;
            if (param == null)
            {
                //等级为4的技能已解锁，学习新技能
                if (Common.Singleton<GameData>.Instance._roleInfo.getSkillLvByIndex(4) > 0)
                {
                    e = new TaskEventArgs();
                    e.typeId = 3;
                    e.type = E_ConditionType.LearnNewSkill;
                    e.amount = 4;
                    UpdateTask(e);
                }
                else if (Common.Singleton<GameData>.Instance._roleInfo.getSkillLvByIndex(2) > 0)
                {
                    e = new TaskEventArgs();
                    e.typeId = 3;
                    e.type = E_ConditionType.LearnNewSkill;
                    e.amount = 2;
                    UpdateTask(e);
                }
                e = new TaskEventArgs();
                e.typeId = 2;
                e.type = E_ConditionType.SkillUp;
                e.amount = Common.Singleton<GameData>.Instance._roleInfo.getHighestSkillLv();
                UpdateTask(e);
            }
            else
            {
                short result = (short)param[1];
                if (result == 1)
                {
                    if (Common.Singleton<GameData>.Instance._roleInfo.getSkillLvByIndex(2) > 0)
                    {
                        e = new TaskEventArgs();
                        e.typeId = 3;
                        e.type = E_ConditionType.LearnNewSkill;
                        e.amount = 2;
                        UpdateTask(e);
                    }
                    if (Common.Singleton<GameData>.Instance._roleInfo.getSkillLvByIndex(4) > 0)
                    {
                        e = new TaskEventArgs();
                        e.typeId = 3;
                        e.type = E_ConditionType.LearnNewSkill;
                        e.amount = 4;
                        UpdateTask(e);
                    }
                }
                e = new TaskEventArgs();
                e.typeId = 2;
                e.type = E_ConditionType.SkillUp;
                e.amount = Common.Singleton<GameData>.Instance._roleInfo.getHighestSkillLv();
                UpdateTask(e);
            }
        }
        #endregion
        #region 玩家拥有灵宠
        public void NewPet(object[] param)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 20610;
            e.type = E_ConditionType.OwnPet;
            // The amount is the number of pets the role owns, an absolute count.
            e.amount = Common.Singleton<GameData>.Instance._roleInfo.dPet.Count;
            UpdateTask(e);
        }
        #endregion
        #region 玩家拥有的灵宠上阵
        public void PetBattle(object[] param)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 7;
            e.type = E_ConditionType.PetBattle;
            // Counts filled team entries (objId not 0) and reports one less. Example: 3 filled
            // entries report amount 2, and none filled reports -1.
            int index = 0;
            foreach (var item in Common.Singleton<GameData>.Instance._roleInfo.singleTeamInfo.lsPlayerInfo)
            {
                if (item.objId != 0)
                {
                    index++;
                }
            }
            e.amount = index - 1;
            UpdateTask(e);
        }
        #endregion
        #region 巡游任务完成
        public void SweepGate(object[] param)     //副本扫荡
        {
            structDefine.MAPID mapId;
            mapId = new structDefine.MAPID();
            // param[4] holds the packed uint map id. MAPID unpacks chapter and gate, which are
            // repacked below as chapter<<8 plus gate, like fightOver does.
            mapId.mapId = (uint)param[4];
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = (ushort)(mapId.chapter << 8);
            e.typeId += (ushort)mapId.gate;
            e.type = E_ConditionType.Sweep;
            e.amount = 1;
            UpdateTask(e);
        }
        /// <summary>
        /// Not registered in the constructor. It takes an NPC id directly and reports amount 1, and
        /// e.type is not assigned.
        /// </summary>
        public void NpcDialog(ushort npcId)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = npcId;
            e.amount = 1;
            UpdateTask(e);
        }
        #endregion

        #region 除夕角色熙夫
        private void Xifu(object[] obj)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 8;
            e.type = E_ConditionType.Xifu;
            // Reports a fixed amount of 10 once the role has any entry in QihunInfo.dQInfo, and
            // nothing otherwise.
            if (Common.Singleton<GameData>.Instance._roleInfo.QihunInfo.dQInfo.Count > 0)
            {
                e.amount = 10;
                UpdateTask(e);
            }
        }
        #endregion
        #region 除夕角色宿敌龙虎武神
        private void Practice(object[] obj)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 20610;
            e.type = E_ConditionType.Practice;
            // practiceCount is converted through getWeaponLearnLv. Only a positive result reports
            // progress, with amount 1.
            uint param = (uint)Common.Singleton<GameData>.Instance._roleInfo.practiceCount;
            short result = Common.Singleton<GameData>.Instance.getWeaponLearnLv(param);
            if (result > 0)
            {
                e.amount = 1;
                UpdateTask(e);
            }
        }
        #endregion
        #region 除夕角色摸金校尉
        private void DigTreasure(object[] param)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 4;
            e.type = E_ConditionType.Treasure;
            e.amount = 1;
            UpdateTask(e);
        }
        #endregion
        #region 除夕打信物
        private void MakeWeapon(object[] param)
        {
            // param[0] is an item type id mapped to its ITEMTYPE. Weapons and necklaces report
            // different condition types under the same typeId, and other kinds report nothing.
            ushort typeId = (ushort)param[0];
            dataDefine.ITEMTYPE type = Common.Singleton<GameData>.Instance.getITypeByTypeId(typeId);
            if (type == dataDefine.ITEMTYPE.itWEAPON)
            {
                TaskEventArgs e = new TaskEventArgs();
                e.typeId = 20511;
                e.type = E_ConditionType.MakeWeapon;
                e.amount = 1;
                UpdateTask(e);
            }
            if (type == dataDefine.ITEMTYPE.itNECKLACE)
            {
                TaskEventArgs e = new TaskEventArgs();
                e.typeId = 20511;
                e.type = E_ConditionType.MakeNecklace;
                e.amount = 1;
                UpdateTask(e);
            }
        }
        #endregion
        #region 除夕工坊洗练
        private void ResetWeapon(object[] param)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 20511;
            e.type = E_ConditionType.ResetWeapon;
            e.amount = 1;
            UpdateTask(e);
        }
        #endregion
        #region 除夕镇妖塔
        /// <summary>
        /// Not registered in the constructor. fightOver builds the same condition type and typeId
        /// for the matching room type.
        /// </summary>
        private void MonsterTower(object[] param)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 20605;
            e.type = E_ConditionType.MonsterTower;
            e.amount = 1;
            UpdateTask(e);
        }
        #endregion
        #region 除夕元神同步
        private void MakeOre(object[] param)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 20610;
            e.type = E_ConditionType.MakeOre;
            e.amount = 1;
            UpdateTask(e);
        }
        #endregion
        #region 除夕物品升级
        private void QualityUp(params object[] param)
        {
            // From the command, param[0] is the changed equipInfo. From InitTaskProgress, param[0]
            // is null and param[1] is the task id. The lookup then reads that task's "20511"
            // condition and takes the first equipment whose kind (iType) or exact type id matches
            // and whose qualityLv is at least tarAmount. Example: with tarAmount 3, a matching
            // item at quality 4 is chosen and reports 4.
            structDefine.equipInfo param_0 = null;
            if (param[0] != null)
            {
                param_0 = (structDefine.equipInfo)param[0];
            }
            else
            {
                ushort taskId = (ushort)param[1];
                ldbDefine.TaskStruct ts = Common.Singleton<GameData>.Instance._ldb.getTaskStructByTaskId(taskId);
                ushort type = ts.dicCondition["20511"].itemType;
                ushort itemTypeId = ts.dicCondition["20511"].itemTypeId;
                int tarAmount = ts.dicCondition["20511"].tarAmount;
                foreach (KeyValuePair<ushort, structDefine.itemInfo> item in Common.Singleton<GameData>.Instance._roleInfo.dItem)
                {
                    if (!item.Value.isEquip)
                    {
                        continue;
                    }
                    structDefine.equipInfo temp = (structDefine.equipInfo)item.Value;
                    if (((byte)temp.iType == type && temp.qualityLv >= tarAmount) || (temp.itemCount.typeId == itemTypeId && temp.qualityLv >= tarAmount))
                    {
                        param_0 = temp;
                        break;
                    }
                }
            }
            // No matching equipment means no event, so the condition stays as it was.
            if (param_0 == null)
            {
                return;
            }
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 20511;
            e.type = E_ConditionType.Levelequip;
            // The amount is the absolute quality level. itemType and itemTypeId let the Task check
            // either the kind or the specific item.
            e.amount = param_0.qualityLv;
            e.itemType = (byte)param_0.iType;
            e.itemTypeId = param_0.itemCount.typeId;
            UpdateTask(e);
        }
        #endregion
        #region 除夕美猴王
        private void cbGetReward(object[] param)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 20610;
            e.type = E_ConditionType.Explore;
            e.amount = 1;
            UpdateTask(e);
        }
        #endregion
        #region 除夕素娥嫦嫌
        private void cbEquipQualityMove(object[] param)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 20511;
            e.type = E_ConditionType.InheritEquip;
            e.amount = 1;
            UpdateTask(e);
        }
        #endregion
        private void cbWeaponStrengthen(params object[] param)
        {
            // Same two entry paths as QualityUp, but the threshold is compared with getIntensify()
            // instead of qualityLv. Without a match nothing is reported.
            structDefine.equipInfo param_0 = null;
            if (param[0] != null)
            {
                param_0 = (structDefine.equipInfo)param[0];
            }
            else
            {
                ushort taskId = (ushort)param[1];
                ldbDefine.TaskStruct ts = Common.Singleton<GameData>.Instance._ldb.getTaskStructByTaskId(taskId);
                ushort type = ts.dicCondition["20511"].itemType;
                ushort itemTypeId = ts.dicCondition["20511"].itemTypeId;
                int tarAmount = ts.dicCondition["20511"].tarAmount;
                foreach (KeyValuePair<ushort, structDefine.itemInfo> item in Common.Singleton<GameData>.Instance._roleInfo.dItem)
                {
                    if (!item.Value.isEquip)
                    {
                        continue;
                    }
                    structDefine.equipInfo temp = (structDefine.equipInfo)item.Value;
                    if (((byte)temp.iType == type && temp.getIntensify() >= tarAmount) || (temp.itemCount.typeId == itemTypeId && temp.getIntensify() >= tarAmount))
                    {
                        param_0 = temp;
                        break;
                    }
                }
            }
            if (param_0 == null)
            {
                return;
            }
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 20511;
            e.type = E_ConditionType.IntensifyEquip;
            e.amount = param_0.getIntensify();
            e.itemType = (byte)param_0.iType;
            e.itemTypeId = param_0.itemCount.typeId;
            UpdateTask(e);
        }
        #region 除夕竞速模式
        private void sportsFightOver(object[] param)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 20604;
            e.type = E_ConditionType.SportFight;
            e.amount = 1;
            UpdateTask(e);
        }
        #endregion
        #region 除夕灵宠刷新
        private void RefreshPet(object[] param)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 9;
            e.type = E_ConditionType.RefreshPet;
            e.amount = 1;
            UpdateTask(e);
        }
        #endregion
        #region 除夕灵宠升星
        private void UpStarPet(object[] param)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 10;
            e.type = E_ConditionType.UpStarPet;
            e.amount = 1;
            UpdateTask(e);
        }
        #endregion
        #region 除夕英雄点拨
        private void LearnPetSkill(object[] param)
        {
            // param[0] tells whether learning succeeded. A failure reports nothing.
            bool success = (bool)param[0];
            if (success)
            {
                TaskEventArgs e = new TaskEventArgs();
                e.typeId = 11;
                e.type = E_ConditionType.LearnPetSkill;
                e.amount = 1;
                UpdateTask(e);
            }
        }
        #endregion
        #region 除夕遗迹放火
        private void ClickOnePlace(object[] param)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 15;
            e.type = E_ConditionType.ClickOnePlace;
            e.amount = 1;
            UpdateTask(e);
        }
        #endregion
        #region 除夕跨擂台
        private void LearnTactical(object[] param)
        {
            // The null branch reports LearnTactical once if any lsTactical entry is non-zero, and
            // break stops after the first. The command branch treats param[1] as the previous
            // value and param[2] as the new one. A previous value of 0 reports LearnTactical, and
            // otherwise a rise of at least 1 reports FightWithTactical. Example: 0→1 learns, 2→3
            // fights, 3→3 reports nothing.
            if (param == null)
            {
                for (int i = 0; i < Common.Singleton<GameData>.Instance._roleInfo.lsTactical.Count; i++)
                {
                    if (Common.Singleton<GameData>.Instance._roleInfo.lsTactical[i] != 0)
                    {
                        TaskEventArgs e = new TaskEventArgs();
                        e.typeId = 12;
                        e.type = E_ConditionType.LearnTactical;
                        e.amount = 1;
                        UpdateTask(e);
                        break;
                    }
                }
            }
            else
            {
                int index = (int)param[1];  //pre
                int param_int = (int)param[2];
                int i = param_int - index;
                if (index == 0)
                {
                    TaskEventArgs e = new TaskEventArgs();
                    e.typeId = 12;
                    e.type = E_ConditionType.LearnTactical;
                    e.amount = 1;
                    UpdateTask(e);
                }
                else
                {
                    if (i >= 1)
                    {
                        TaskEventArgs e = new TaskEventArgs();
                        e.typeId = 14;
                        e.type = E_ConditionType.FightWithTactical;
                        e.amount = 1;
                        UpdateTask(e);
                    }
                }
            }
        }
        #endregion
        #region 除夕跨阵型
        private void SaveTactical(object[] param)
        {
            // Either the single team or the team having a tactical above 0 is enough to report.
            if (Common.Singleton<GameData>.Instance._roleInfo.singleTeamInfo.tactical > 0 || Common.Singleton<GameData>.Instance._roleInfo.teamInfo.tactical > 0)
            {
                TaskEventArgs e = new TaskEventArgs();
                e.typeId = 13;
                e.type = E_ConditionType.SaveTactical;
                e.amount = 1;
                UpdateTask(e);
            }
        }
        #endregion

        #region 除夕亲密度达成
        private void GetNewPet(object[] param)
        {
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 20610;
            e.type = E_ConditionType.GetNewPet;
            e.amount = 1;
            UpdateTask(e);
        }
        #endregion
        #region 除夕分解装备
        private void ResolveEquip(object[] param)
        {
            // Reports the kind of the item taken apart, with amount 1. itemTypeId is left unset,
            // so only kind-based conditions can match.
            ushort typeId = (ushort)param[0];
            dataDefine.ITEMTYPE type = Common.Singleton<GameData>.Instance.getITypeByTypeId(typeId);
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 16;
            e.type = E_ConditionType.ResolveEquip;
            e.amount = 1;
            e.itemType = (byte)type;
            UpdateTask(e);
        }
        #endregion
        #region 除夕熟练度达成
        private void PetByFightCount(params object[] param)
        {
            // Same two entry paths as QualityUp, using pet proficiency against the task's "17"
            // condition. The first pet at or above the target is chosen, and without one nothing
            // is sent.
            structDefine.petInfo param_0 = null;
            if (param[0] != null)
            {
                param_0 = (structDefine.petInfo)param[0];
            }
            else
            {
                ushort taskId = (ushort)param[1];
                ldbDefine.TaskStruct ts = Common.Singleton<GameData>.Instance._ldb.getTaskStructByTaskId(taskId);
                int tarAmount = ts.dicCondition["17"].tarAmount;
                foreach (var item in Common.Singleton<GameData>.Instance._roleInfo.dPet)
                {
                    if (item.Value.proficiency >= tarAmount)
                    {
                        param_0 = item.Value;
                        break;
                    }
                }
            }
            if (param_0 == null)
            {
                return;
            }
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 17;
            e.type = E_ConditionType.PetByFightCount;
            e.amount = param_0.proficiency;
            UpdateTask(e);
        }
        #endregion
        #region 除夕熟练灵宠数
        private void FightCountByPet(object[] param)
        {
            // Counts pets whose proficiency is at least 500 and reports that count. Example: pets
            // at 600, 500 and 200 report 2.
            int index = 0;
            foreach (var item in Common.Singleton<GameData>.Instance._roleInfo.dPet)
            {
                if (item.Value.proficiency >= 500)
                {
                    index++;
                }
            }

            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 18;
            e.type = E_ConditionType.FightCountByPet;
            e.amount = index;
            UpdateTask(e);
        }
        #endregion
        #region 除夕当前武器
        private void CurWeapon(object[] param)
        {
            // Slot key 1 is cast to equipInfo. The amount is its quality level, and itemType
            // carries the item's lv rather than its iType.
            if (Common.Singleton<GameData>.Instance._roleInfo.dItem.ContainsKey(1))
            {
                structDefine.equipInfo weapon = (structDefine.equipInfo)Common.Singleton<GameData>.Instance._roleInfo.dItem[1];
                TaskEventArgs e = new TaskEventArgs();
                e.typeId = 19;
                e.type = E_ConditionType.CurWeapon;
                e.amount = weapon.qualityLv;
                e.itemType = (ushort)weapon.lv;
                e.itemTypeId = weapon.itemCount.typeId;
                UpdateTask(e);
            }
        }
        #endregion
        #region 除夕点击NPC
        private void ClickOneNPC(object[] param)
        {
            // Takes the text before the first '(' as the NPC id. Example: "105(abc)" yields 105.
            // ushort.Parse throws when that part is not a number from 0 to 65535.
            string text = param[0].ToString();
            string[] temp = text.Split('(');

            TaskEventArgs e = new TaskEventArgs();
            e.typeId = ushort.Parse(temp[0]);
            e.type = E_ConditionType.ClickOneNPC;
            e.amount = 1;
            UpdateTask(e);
        }
        #endregion
        #region 除夕装备一个XXX装备
        private void CollectEquip(object[] param)
        {
            structDefine.itemInfo item = (structDefine.itemInfo)param[0];
            // Items that are not equipment are ignored. For equipment, the amount is the quality
            // level, with kind and type id attached for matching.
            if (!item.isEquip) return;
            structDefine.equipInfo equip = (structDefine.equipInfo)item;
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 20;
            e.type = E_ConditionType.CollectEquip;
            e.amount = equip.qualityLv;
            e.itemType = (byte)equip.iType;
            e.itemTypeId = equip.itemCount.typeId;
            UpdateTask(e);
        }
        #endregion
        private void RoleAttrAdd(object[] param)
        {
            // Each fc_roleAttrPoints command counts as one step, whatever its parameters.
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 22;
            e.type = E_ConditionType.RoleAttrAdd;
            e.amount = 1;
            UpdateTask(e);
        }

        private void UseQihunStone(object[] param)
        {
            // Each fc_useQiHunStone command counts as one step, whatever its parameters.
            TaskEventArgs e = new TaskEventArgs();
            e.typeId = 23;
            e.type = E_ConditionType.UseQihunStone;
            e.amount = 1;
            UpdateTask(e);
        }



        #endregion 检查任务代码
        #endregion
        #endregion
    }
}
