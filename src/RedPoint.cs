/*
 * Decides which red-point notices the UI should show and sends them as lists of E_RedPointType
 * through the nf_showRedPoint command. InitRedPoint runs all seven checks once against the role
 * data in GameData and sends every passing type in one list. After Init, each registered command
 * or task event reevaluates only its own condition and sends a one-element list when it holds. The
 * checks only read GameData and the _ldb tables, while addMail can also show a message box and ask
 * the server to delete a mail. Dispose removes what Init registered.
 */
using Common;
using System;
using System.Collections.Generic;

public class RedPoint : Singleton<RedPoint>
{
    public RedPoint()
    {
    }

    /// <summary>
    /// Builds one list so the UI gets a single nf_showRedPoint for all types that currently apply,
    /// in the order they are checked.
    /// </summary>
    public void InitRedPoint()
    {
        List<E_RedPointType> lsType = new List<E_RedPointType>();
        if (!lsType.Contains(E_RedPointType.Skill) && this.CheckRole())
        {
            lsType.Add(E_RedPointType.Skill);
        }
        if (!lsType.Contains(E_RedPointType.PetUpStar) && this.CheckPet())
        {
            lsType.Add(E_RedPointType.PetUpStar);
        }
        if (!lsType.Contains(E_RedPointType.MainTask) && this.CheckMainTask())
        {
            lsType.Add(E_RedPointType.MainTask);
        }
        if (!lsType.Contains(E_RedPointType.DailyTask) && this.CheckDailyTask())
        {
            lsType.Add(E_RedPointType.DailyTask);
        }
        if (!lsType.Contains(E_RedPointType.UnreadMail) && this.CheckMail())
        {
            lsType.Add(E_RedPointType.UnreadMail);
        }
        if (!lsType.Contains(E_RedPointType.ReqFriend) && this.CheckFriend())
        {
            lsType.Add(E_RedPointType.ReqFriend);
        }
        if (!lsType.Contains(E_RedPointType.TacticalBook) && this.CheckHasTacBook())
        {
            lsType.Add(E_RedPointType.TacticalBook);
        }
        this.NoticeUI(lsType);
    }

    /// <summary>
    /// True when some skill has stored value 0 and the role's level has reached that skill's
    /// learnLv in the skill table; for example, a value-0 skill with learnLv 12 passes at level 12
    /// or above.
    /// </summary>
    private bool CheckRole()
    {
        foreach (KeyValuePair<ushort, short> pair in Singleton<GameData>.Instance._roleInfo.dSkillInfo)
        {
            if (((short)0) == pair.Value)
            {
                if (((int)Singleton<GameData>.Instance._roleInfo.lv) >= Singleton<GameData>.Instance._ldb.getSkillDesInfo(pair.Key).learnLv)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when a pet under 3 stars could rise: the role holds at least as many of the item named
    /// by the pet config's jingpoTypeId as getPetStarLvNeedItemCount gives for the current star.
    /// Pets at 3 stars or more are skipped.
    /// </summary>
    private bool CheckPet()
    {
        foreach (KeyValuePair<uint, structDefine.petInfo> pair in Singleton<GameData>.Instance._roleInfo.dPet)
        {
            if (pair.Value.star < 3)
            {
                ushort num = Singleton<GameData>.Instance._ldb.getPetConfigInfo(pair.Value.typeId).jingpoTypeId;
                short num2 = Singleton<GameData>.Instance.getPetStarLvNeedItemCount(pair.Value.star);
                structDefine.itemInfo itemByTypeId = Singleton<GameData>.Instance._roleInfo.getItemByTypeId(num);
                if ((int)itemByTypeId.itemCount.count >= num2)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Any task present in taskMgr's dictionary counts.
    /// </summary>
    private bool CheckMainTask()
    {
        return Singleton<GameData>.Instance._roleInfo.taskMgr.dicIdTask.Count > 0;
    }

    /// <summary>
    /// True as soon as one daily task's curVal reaches the tarVal of its table entry.
    /// </summary>
    private bool CheckDailyTask()
    {
        foreach (structDefine.dayTask.datTaskStruct task in Singleton<GameData>.Instance._roleInfo.dayTask.lsDayTask)
        {
            ldbDefine.TASK_DES dailyTaskDes = Singleton<GameData>.Instance._ldb.getDailyTaskDes(task.id);
            if ((int)task.curVal >= dailyTaskDes.tarVal)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A mail counts if it carries an item (typeId above 0), even when it has already been read, or
    /// if it is unread.
    /// </summary>
    private bool CheckMail()
    {
        foreach (KeyValuePair<uint, structDefine.emailInfo> pair in Singleton<GameData>.Instance._roleInfo.dMail)
        {
            if (pair.Value.item.typeId > 0)
            {
                return true;
            }
            if (!pair.Value.isRead)
            {
                return true;
            }
        }
        return false;
    }

    private bool CheckFriend()
    {
        return Singleton<GameData>.Instance._roleInfo.dQueryFriend.Count > 0;
    }

    /// <summary>
    /// True when an item whose key checkInBag accepts has one of the five listed type ids; items
    /// that fail checkInBag are ignored.
    /// </summary>
    private bool CheckHasTacBook()
    {
        foreach (KeyValuePair<ushort, structDefine.itemInfo> pair in Singleton<GameData>.Instance._roleInfo.dItem)
        {
            if (Singleton<GameData>.Instance.checkInBag(pair.Key))
            {
                if (((pair.Value.itemCount.typeId != 0x2b11) && (pair.Value.itemCount.typeId != 0x2b12)) && (((pair.Value.itemCount.typeId != 0x2b13) && (pair.Value.itemCount.typeId != 0x2b14)) && (pair.Value.itemCount.typeId != 0x2b15)))
                {
                    continue;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sends NewFriend, not the ReqFriend type that InitRedPoint uses, whenever dQueryFriend is
    /// non-empty; the params are ignored.
    /// </summary>
    private void addFriend(params object[] param)
    {
        if (this.CheckFriend())
        {
            this.NoticeUI(E_RedPointType.NewFriend);
        }
    }

    private void addTactical()
    {
        foreach (int num in Singleton<GameData>.Instance._roleInfo.lsTactical)
        {
        }
    }

    private void addTeam()
    {
    }

    /// <summary>
    /// After the unread or attachment check, the mail count is limited: above 15 a warning box is
    /// shown, and above 20 one mail is picked for deletion on each call.
    /// </summary>
    private void addMail(params object[] param)
    {
        if (this.CheckMail())
        {
            this.NoticeUI(E_RedPointType.UnreadMail);
        }
        if (Singleton<GameData>.Instance._roleInfo.dMail.Count > 15)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("邮件过多，请及时清理邮件，以免物品遗失");
        }
        if (Singleton<GameData>.Instance._roleInfo.dMail.Count > 20)
        {
            List<structDefine.emailInfo> list = new List<structDefine.emailInfo>();
            foreach (structDefine.emailInfo item in Singleton<GameData>.Instance._roleInfo.dMail.Values)
            {
                list.Add(item);
            }
            // Unread sorts before read (false before true), and newest first within each group, so
            // the last entry is the oldest read mail, or the oldest unread one when none is read.
            // For example, unread mails at times 5 and 9 and read ones at 3 and 7 sort to 9, 5, 7,
            // 3, and the mail at 3 is deleted.
            list.Sort(delegate (structDefine.emailInfo x, structDefine.emailInfo y)
            {
                int num = x.isRead.CompareTo(y.isRead);
                if (num == 0)
                {
                    num = y.time.CompareTo(x.time);
                }
                return num;
            });
            sendPack.DelMail(list[list.Count - 1].id, true, null);
        }
    }

    private void addMainTask(object sender, Task.TaskGetArgs e)
    {
        if (this.CheckMainTask())
        {
            this.NoticeUI(E_RedPointType.MainTask);
        }
    }

    private void addDailyTask(params object[] param)
    {
        if (this.CheckDailyTask())
        {
            this.NoticeUI(E_RedPointType.DailyTask);
        }
    }

    /// <summary>
    /// New items and item count changes can affect both pet star materials and tactical books, so
    /// both checks run here.
    /// </summary>
    private void addPet(params object[] param)
    {
        if (this.CheckPet())
        {
            this.NoticeUI(E_RedPointType.PetUpStar);
        }
        if (this.CheckHasTacBook())
        {
            this.NoticeUI(E_RedPointType.TacticalBook);
        }
    }

    private void addRole(params object[] param)
    {
        if (this.CheckRole())
        {
            this.NoticeUI(E_RedPointType.Skill);
        }
    }

    /// <summary>
    /// param[1] and param[2] are the old and new experience. A notice is sent for each threshold
    /// from getTacticalExp in (oldExp, curExp]; with thresholds 100 and 200, going from 90 to 210
    /// sends two, and going from 100 to 150 sends none.
    /// </summary>
    private void addTacExp(params object[] param)
    {
        int oldExp = (int)param[1];
        int curExp = (int)param[2];
        List<int> tacticalExp = Singleton<GameData>.Instance._ldb.getTacticalExp();
        tacticalExp.ForEach(delegate (int x)
        {
            if ((x > oldExp) && (x <= curExp))
            {
                this.NoticeUI(E_RedPointType.TacticalExp);
            }
        });
    }

    private void NoticeUI(List<E_RedPointType> lsType)
    {
        Singleton<cmdAssign>.Instance.sendCmd(cmdAssign.CMD.nf_showRedPoint, new object[] { lsType });
    }

    /// <summary>
    /// Wraps the single type in a one-element list so the UI gets the same payload shape as from
    /// InitRedPoint.
    /// </summary>
    private void NoticeUI(E_RedPointType type)
    {
        cmdAssign instance = Singleton<cmdAssign>.Instance;
        cmdAssign.CMD cmd = cmdAssign.CMD.nf_showRedPoint;
        object[] objArray = new object[1];
        object[] args = objArray;
        int index = 0;
        List<E_RedPointType> list = new List<E_RedPointType>();
        list.Add(type);
        args[index] = list;
        instance.sendCmd(cmd, objArray);
    }

    /// <summary>
    /// nf_newItem and nf_itemCount both go to addPet, and nf_queryFriend and nf_addFriend both go
    /// to addFriend; main tasks arrive through taskMgr's getEvent instead of a command.
    /// </summary>
    public override void Init()
    {
        base.Init();
        Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_queryFriend, new Action<object[]>(this.addFriend));
        Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_addFriend, new Action<object[]>(this.addFriend));
        Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_newMail, new Action<object[]>(this.addMail));
        Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_dayTask, new Action<object[]>(this.addDailyTask));
        Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_newItem, new Action<object[]>(this.addPet));
        Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_itemCount, new Action<object[]>(this.addPet));
        Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.fc_roleLvup, new Action<object[]>(this.addRole));
        Singleton<cmdAssign>.Instance.Register(cmdAssign.CMD.nf_tacExpChange, new Action<object[]>(this.addTacExp));
        Singleton<GameData>.Instance._roleInfo.taskMgr.getEvent += new EventHandler<Task.TaskGetArgs>(this.addMainTask);
    }

    /// <summary>
    /// Removing from getEvent with a newly built delegate works because delegates to the same
    /// method on the same instance compare equal.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_queryFriend, new Action<object[]>(this.addFriend));
        Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_addFriend, new Action<object[]>(this.addFriend));
        Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_newMail, new Action<object[]>(this.addMail));
        Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_dayTask, new Action<object[]>(this.addDailyTask));
        Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_newItem, new Action<object[]>(this.addPet));
        Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_itemCount, new Action<object[]>(this.addPet));
        Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.fc_roleLvup, new Action<object[]>(this.addRole));
        Singleton<cmdAssign>.Instance.UnRegister(cmdAssign.CMD.nf_tacExpChange, new Action<object[]>(this.addTacExp));
        Singleton<GameData>.Instance._roleInfo.taskMgr.getEvent -= new EventHandler<Task.TaskGetArgs>(this.addMainTask);
    }
}
