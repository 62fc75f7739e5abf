/*
 * Drives the NPC and monster dialogue panels. For a talk, it asks the task manager which tasks are
 * tied to the NPC or monster, picks one and fills the talk panel with that task's done or not-done
 * lines and buttons; with no usable task it falls back to the NPC's default lines. Task buttons
 * can finish a task through PrepareFinishTask. Default-dialogue buttons are routed by reflection
 * to private fn_ methods, which close the talk panel and open a shop, pet, smithing, exchange,
 * team, compound or task view whose callbacks send requests through sendPack. Shared state lives
 * in the GameData and uiMgr singletons; the class itself holds only a fixed list of item type ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class npcSay_button
{
    /// <summary>
    /// Six item type ids that hasFullSuiPian requires all present in the bag; it is filled once in
    /// the constructor and never changed.
    /// </summary>
    private List<ushort> saizisuipianList;

    public npcSay_button()
    {
        saizisuipianList = new List<ushort>()
        {
            13001,
            13002,
            13003,
            13004,
            13005,
            13006
        };
    }

    //获取礼大创执行的任务 (获取-->主线-->支线)
    private ldbDefine.TASKNPC_SAY LiDaChuangTask(List<ushort> lsTask, Task.TaskType type)
    {
        // Returns the first task in list order whose type matches, so the caller's sort order
        // decides which task wins when several match.
        for(int i = 0; i < lsTask.Count; i++)
        {
            Task.Task task = Common.Singleton<GameData>.Instance._roleInfo.taskMgr.dicIdTask[lsTask[i]];
            if(task.type == type)
            {
                return Common.Singleton<GameData>.Instance._ldb.getTaskNpcSay(lsTask[i]);
            }
        }

       // Null means no task of this type, which callers treat as a cue to fall back.
       return null;
    }
    
    //任务对话
    public void showNpcSay(ushort npcId, Action sayOver = null, Action close = null)
    {
        // Builds a Talk condition for this NPC so CheckIsTask returns the ids of the tasks this
        // conversation can advance.
        Task.TaskEventArgs evt = new Task.TaskEventArgs();
        evt.type = Task.E_ConditionType.Talk;
        evt.typeId = npcId;
        List<ushort> lsTask = Common.Singleton<GameData>.Instance._roleInfo.taskMgr.CheckIsTask(evt);
        if(lsTask.Count == 0)
        {
            showNormalSay(npcId, sayOver, close);
        }
        else
        {
            //排序,找到完成后对话
            lsTask.Sort((x, y) => 
            {
                if(Common.Singleton<GameData>.Instance._roleInfo.taskMgr.CheckFinishOthers(x, npcId))
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            });
            
            ldbDefine.TASKNPC_SAY ts = new ldbDefine.TASKNPC_SAY();
            
            //礼大创
            if(npcId == 20513)
            {
                // For NPC 20513 a main task takes priority over a branch task, whatever the sort
                // placed first; only when neither type is present does it fall back to default
                // dialogue.
                ts = LiDaChuangTask(lsTask, Task.TaskType.Main);
                if(ts == null)
                {
                    ts = LiDaChuangTask(lsTask, Task.TaskType.Branch);
                }
            
                if(ts == null)
                {
                    showNormalSay(npcId, sayOver, close);
                    return;
                }
            }
            else
            {
                ts = Common.Singleton<GameData>.Instance._ldb.getTaskNpcSay(lsTask[0]);
            }
            
            // A record whose taskId is 0 has no task dialogue, so default dialogue is shown
            // instead.
            if(ts.taskId == 0)
            {
                showNormalSay(npcId, sayOver, close);
                return;
            }

            // Computed once, before the panel opens; the closures below capture this snapshot, so
            // progress made while the panel is open does not change which lines or buttons are
            // used.
            bool isFinishOthers = Common.Singleton<GameData>.Instance._roleInfo.taskMgr.CheckFinishOthers(ts.taskId, ts.npcId);

            Common.Singleton<uiMgr>.Instance.showUi<UI_NPCTalk_Panel>(uiDefine.UI_TYPE.UI_NPCTALK, (_baseUi ui) =>
            {
                UI_NPCTalk_Panel.NpcTalkStruct data = new UI_NPCTalk_Panel.NpcTalkStruct();
                data.ButtonInfoList = new List<string>();
                data.progress = string.Empty;

                if(isFinishOthers)
                {
                    // Done lines get the optional done button. Not-done lines get whatever buttons
                    // taskProgress adds, plus its progress text.
                    data.NpcIdSayList = ts.lsDoneSay;
                    if(ts.doneBtn != null)
                    {
                        data.ButtonInfoList.Add(ts.doneBtn);
                    }
                }
                else
                {
                    data.NpcIdSayList = ts.lsNotDoneSay;
                    data.progress = taskProgress(ts.taskId, npcId, data);
                }


                //因为有的特殊npc存在过后看看，领取别的任务
                if(ts.npcId != 20513 && ts.doOthers != null)
                {
                    data.ButtonInfoList.Add(ts.doOthers);
                }

                // A caller-supplied close callback replaces the default close, so the caller then
                // owns closing the panel.
                data.BackGroundClickFunc = () =>
                {
                    if(close != null)
                    {
                        close();
                    }
                    else
                    {
                        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_NPCTALK);
                    }
                };

                data.NpcSayFinishedFunc = () =>
                {
                    if(sayOver != null)
                    {
                        sayOver();
                    }
                };

                 // Every button closes the panel first, and only then does its work, so any panel
                 // opened by the follow-up replaces this one.
                 data.ButtonClickFunc = (int id, string btnName) =>
                 {
                     Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_NPCTALK);

                     switch(btnName)
                     {
                         // Both labels share one path; the task is finished only when the snapshot
                         // said its other conditions were done, so pressing the not-done button
                         // before then only closes the panel.
                         case "完成":
                         case "未完成":
                         {
                             if(isFinishOthers)
                             {
                                 Common.Singleton<GameData>.Instance._roleInfo.taskMgr.PrepareFinishTask(ts.taskId);
                             }
                         }
                         break;
                         // This label is added by taskProgress for a main task of NPC 20513, which
                         // then offers the branch task; for other NPCs the label would come from
                         // doOthers and leads to default dialogue.
                         case "选择做别的":
                         {
                             if(npcId == 20513)
                             {
                                 ShowLiDaChuangBranchTask(npcId, sayOver, close);
                             }
                             else
                             {
                                 showNormalSay(npcId, sayOver, close);
                             }
                         }
                         break;
                         default:
                             break;
                     }
                 };

                ui.initData(data);
            
            });
        }
    }

    //礼大创未完成,支线任务显示的内容
    private string taskProgress(ushort taskId, ushort npcID, UI_NPCTalk_Panel.NpcTalkStruct ns)
     {
        // First() throws if the task has no conditions; only the first condition's counts appear
        // in the progress text.
        Task.Task task = Common.Singleton<GameData>.Instance._roleInfo.taskMgr.dicIdTask[taskId];
        Task.TaskCondition taskCondition = task.dicTypeTaskCondition.Values.First();

        // Every not-done dialogue gets this button, whatever the NPC or task type.
        ns.ButtonInfoList.Add("未完成");
        
        if(npcID == 20513)
        {
            if(task.type == Task.TaskType.Branch)
            {
                // Example: a branch task with nowAmount 2 and tarAmount 5 yields its name, its
                // description in brackets and ": 2/5", wrapped in a hex colour tag that is closed
                // by [-].
                string progress = "[5ae76b]" + task.name + " [" + task.describe + "]: " +  taskCondition.nowAmount + "/" + taskCondition.tarCondition.tarAmount + "[-]";
                return progress;
            }
            else if(task.type == Task.TaskType.Main)
            {
                // A main task of NPC 20513 gets no progress text, but gains a second button that
                // switches to the branch task.
                ns.ButtonInfoList.Add("选择做别的");
            }
        }

        return string.Empty;        
     }

    //查找礼大创支线任务
    private void ShowLiDaChuangBranchTask(ushort npcId, Action sayOver, Action close)
    {
        Task.TaskEventArgs evt = new Task.TaskEventArgs();
        evt.type = Task.E_ConditionType.Talk;
        evt.typeId = npcId;
        // Re-queries the task list instead of reusing the caller's, so the result reflects state
        // at the moment of the button press.
        List<ushort> lsTask = Common.Singleton<GameData>.Instance._roleInfo.taskMgr.CheckIsTask(evt);

        // Takes the first branch task in unsorted query order; main tasks are ignored here.
        ldbDefine.TASKNPC_SAY ts = LiDaChuangTask(lsTask, Task.TaskType.Branch);

        //无支线任务,关闭的时候回到主界面
        if(ts == null)
        {
            // With no branch task the panel is closed, and default dialogue is reopened in its
            // place.
            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_NPCTALK);
            showNormalSay(npcId, sayOver, close);
            return;
        }

        bool isFinishOthers = Common.Singleton<GameData>.Instance._roleInfo.taskMgr.CheckFinishOthers(ts.taskId, ts.npcId);

        Common.Singleton<uiMgr>.Instance.showUi<UI_NPCTalk_Panel>(uiDefine.UI_TYPE.UI_NPCTALK, (_baseUi ui) =>
        {
            UI_NPCTalk_Panel.NpcTalkStruct data = new UI_NPCTalk_Panel.NpcTalkStruct();
            data.ButtonInfoList = new List<string>();
            data.progress = string.Empty;

            if(isFinishOthers)
            {
                data.NpcIdSayList = ts.lsDoneSay;
                // The done button is added here without a null check, unlike in showNpcSay.
                data.ButtonInfoList.Add(ts.doneBtn);
            }
            else
            {
                data.NpcIdSayList = ts.lsNotDoneSay;
                data.progress = taskProgress(ts.taskId, npcId, data);
            }

            // This panel ignores the caller's close callback, and it sets no NpcSayFinishedFunc,
            // so sayOver is not called from this dialogue.
            data.BackGroundClickFunc = () =>
            {
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_NPCTALK);
            };

            data.ButtonClickFunc = (int id, string btnName) =>
            {
                Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_NPCTALK);

                switch(btnName)
                {
                    case "完成":
                    case "未完成":
                    {
                        if(isFinishOthers)
                        {
                            Common.Singleton<GameData>.Instance._roleInfo.taskMgr.PrepareFinishTask(ts.taskId);
                        }
                    }
                    break;
                    default:
                        break;
                }
            };

            ui.initData(data);
            
        });
    }

        //任务碰撞怪物
        public void showMonsterSay(ushort typeId, Action sayOver, Action close, Action<int, string> cbBtnClick)
        {
            Task.TaskEventArgs evt = new Task.TaskEventArgs();
            // Uses a Chapter condition, not Talk, so typeId selects tasks tied to this monster
            // encounter.
            evt.type = Task.E_ConditionType.Chapter;
            evt.typeId = typeId;
            List<ushort> lsTask = Common.Singleton<GameData>.Instance._roleInfo.taskMgr.CheckIsTask(evt);

            //去掉未完成内容为空的任务
            for(int i = lsTask.Count; i > 0; i--)
            {
                ldbDefine.TASKNPC_SAY talk = Common.Singleton<GameData>.Instance._ldb.getTaskNpcSay(lsTask[i - 1]);
                if(talk.lsNotDoneSay.Count == 0 )
                {
                    lsTask.RemoveAt(i - 1 );
                }
            }

            //符合的任务存在
            if(lsTask.Count > 0)
            {
                // This comparator is the reverse of showNpcSay's: it returns 1 when
                // CheckFinishOthers(x, typeId) holds, which pushes tasks that are ready to finish
                // toward the back.
                lsTask.Sort((x, y) => 
                {
                    if(Common.Singleton<GameData>.Instance._roleInfo.taskMgr.CheckFinishOthers(x, typeId))
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                });
                ldbDefine.TASKNPC_SAY ts = Common.Singleton<GameData>.Instance._ldb.getTaskNpcSay(lsTask[0]);

                // Checked against the record's npcId rather than typeId, and snapshotted as in
                // showNpcSay.
                bool isFinishOthers = Common.Singleton<GameData>.Instance._roleInfo.taskMgr.CheckFinishOthers(ts.taskId, ts.npcId);

                Common.Singleton<uiMgr>.Instance.showUi<UI_NPCTalk_Panel>(uiDefine.UI_TYPE.UI_NPCTALK, (_baseUi ui) =>
                {
                    UI_NPCTalk_Panel.NpcTalkStruct data = new UI_NPCTalk_Panel.NpcTalkStruct();
                    data.ButtonInfoList = new List<string>();

                    if(isFinishOthers)
                    {
                        data.NpcIdSayList = ts.lsDoneSay;
                        data.ButtonInfoList.Add(ts.doneBtn);
                    }
                    else
                    {
                        data.NpcIdSayList = ts.lsNotDoneSay;
                        // Unlike NPC dialogue, the not-done case adds the record's notDoneBtn, and
                        // no progress text is set.
                        data.ButtonInfoList.Add(ts.notDoneBtn);
                    }

                    data.BackGroundClickFunc = () =>
                    {
                        if(close != null)
                        {
                            close();
                        }
                        else
                        {
                            Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_NPCTALK);
                        }
                    };

                    data.NpcSayFinishedFunc = () =>
                    {
                        if(sayOver != null)
                        {
                            sayOver();
                        }
                    };

                    // Button handling is left entirely to the caller; nothing here closes the
                    // panel or finishes the task on a press.
                    data.ButtonClickFunc = cbBtnClick;

                    ui.initData(data);
                    
                });


            }
        }


    //默认对话.
    private void showNormalSay(ushort npcId, Action sayOver, Action close)
    {
        // Default dialogue comes from the NPC's NPC_SAY record; its dButton maps each button label
        // to a handler suffix used in the dispatch below.
        ldbDefine.NPC_SAY ns = Common.Singleton<GameData>.Instance._ldb.getNpcSay(npcId);
        Common.Singleton<uiMgr>.Instance.showUi<UI_NPCTalk_Panel>(uiDefine.UI_TYPE.UI_NPCTALK, (_baseUi ui) =>
        {
            UI_NPCTalk_Panel.NpcTalkStruct data = new UI_NPCTalk_Panel.NpcTalkStruct();
            data.NpcIdSayList = new List<UI_NPCTalk_Panel.NpcIdSay>();
            data.ButtonInfoList = new List<string>();
            // Buttons appear in the dictionary's enumeration order, which also decides which
            // button index 1 refers to below.
            foreach(string buttonName in ns.dButton.Keys)
            {
                data.ButtonInfoList.Add(buttonName);
            }

            //没合成骰子碎片
            if(npcId == 20515 && !hasFullSuiPian())
            {
                // Drops the second button when the bag lacks the full item set; this needs at
                // least two entries in dButton, or RemoveAt throws.
                data.ButtonInfoList.RemoveAt(1);
            }

            if(npcId == 20513)
            {
                // Until the current main task id reaches 10113, the NPC only points the player to
                // task 10113, by that record's npcName, and shows no buttons.
                if(Common.Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId() < 10113)
                {
                    string lastTask = Common.Singleton<GameData>.Instance._ldb.getTaskNpcSay(10113).npcName;
                    data.NpcIdSayList.Add(new UI_NPCTalk_Panel.NpcIdSay()
                    {
                        npcId = ns.npcId,
                        npcSay = "少侠,请完成主线任务[" + lastTask + "]之后再来找我吧",
                        npcName = Common.Singleton<GameData>.Instance._ldb.getJobName(ns.npcId)
                    });

                    data.progress = string.Empty;
                    data.ButtonInfoList.Clear();
                }
                else if(Common.Singleton<GameData>.Instance._roleInfo.taskMgr.CanGetCnt <= 0)
                {
                    data.NpcIdSayList.Add(new UI_NPCTalk_Panel.NpcIdSay()
                    {
                        npcId = ns.npcId,
                        npcSay = "你太累了,休息一下。",
                        npcName = Common.Singleton<GameData>.Instance._ldb.getJobName(ns.npcId)
                    });

                    data.ButtonInfoList.Clear();
                }
                else
                {
                    data.NpcIdSayList.Add(new UI_NPCTalk_Panel.NpcIdSay()
                    {
                        npcId = ns.npcId,
                        npcSay = ns.npcSay,
                        npcName = Common.Singleton<GameData>.Instance._ldb.getJobName(ns.npcId)
                    });
                }

                // For NPC 20513 the remaining-pickup count is always shown, in underlined colour
                // tags, in all three cases above.
                data.progress = "[u][5ae76b]可领任务次数: " + Common.Singleton<GameData>.Instance._roleInfo.taskMgr.CanGetCnt + "[-][/u]";
            }
            else
            {
                data.NpcIdSayList.Add(new UI_NPCTalk_Panel.NpcIdSay()
                {
                    npcId = ns.npcId,
                    npcSay = ns.npcSay,
                    npcName = Common.Singleton<GameData>.Instance._ldb.getJobName(ns.npcId)
                });
            }
            

            
            
            
            

            
            data.BackGroundClickFunc = () =>
            {
                if(close != null)
                {
                    close();
                }
                else
                {
                    Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_NPCTALK);
                }
            };

            data.NpcSayFinishedFunc = () =>
            {
                if(sayOver != null)
                {
                    sayOver();
                }
            };

            // Dispatch example: id 20515 with a table value of "2" looks up fn_20515_2. The target
            // must be a private, parameterless instance method of this class, because it is
            // invoked with no arguments; renaming a handler breaks the lookup, which only logs an
            // error and closes the panel.
            data.ButtonClickFunc = (int id, string btnName) => 
            {
                if(ns.dButton.ContainsKey(btnName))
                {
                    string call = ns.dButton[btnName];
                    string actionname = "fn_" + id + "_" + call;
                    var t = typeof(npcSay_button);
                    var m = t.GetMethod(actionname,BindingFlags.NonPublic|BindingFlags.Instance);
                    if(m != null)
                    {
                        m.Invoke(this, null);
                    }
                    else
                    {
                        Debug.LogError("发生严重错误:NPC对话按钮事件不存在->" + actionname);
                        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_NPCTALK);
                    }
                }
                else
                {
                    Debug.LogError("发生严重错误:NPC对话按钮事件不存在->" + "fn_" + id + "_" + btnName);
                    Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_NPCTALK);
                }
            };


            ui.initData(data);
            
        });
    }

#region    //////////////////////////////////////主城/////////////////////////////////////////////
    
    //教学NPC1
    private void fn_20501_1()
    {
        closeNPCTalk();
    }

    /// <summary>
    /// Opens shop type 0; fn_20512_2 opens type 1.
    /// </summary>
    private void fn_20501_2()
    {
        closeNPCTalk();
        initShop(0);
    }

    //教学NPC2
    private void fn_20502_1()
    {
        closeNPCTalk();
    }

    private void fn_20502_2()
    {
        closeNPCTalk();
        initPetAnalyse();
    }

    //铁匠
    private void fn_20511_1()
    {
        closeNPCTalk();
    }

    private void fn_20511_2()
    {
        closeNPCTalk();
        initWeapon();
    }

    //出纳
    private void fn_20514_1()
    {
        closeNPCTalk();
    }

    private void fn_20514_2()
    {
        closeNPCTalk();
        initExchange();
    }

    private void fn_20514_3()
    {
        closeNPCTalk();
    }

    private void fn_20516_1()
    {
        closeNPCTalk();
    }

    private void fn_20516_2()
    {
        closeNPCTalk();
        initTeam();
    }

    //地方NPC
    private void fn_20512_1()
    {
        closeNPCTalk();
    }

    private void fn_20512_2()
    {
        closeNPCTalk();
        initShop(1);
    }

    //政务NPC
    private void fn_20513_1()
    {
        closeNPCTalk();
    }

    private void fn_20513_2()
    {
        closeNPCTalk();
        initTask();
    }

    //特殊NPC
    private void fn_20515_1()
    {
        closeNPCTalk();
    }

    /// <summary>
    /// Unlike the other handlers, this one leaves the talk panel open. With the full item set it
    /// sends activeExchange(1, true); otherwise it shows a message box.
    /// </summary>
    private void fn_20515_2()
    {
        if(hasFullSuiPian())
        {
            sendPack.activeExchange(1, true);
        }
        else
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("骰子碎片不足");
        }      
    }

    //充值
    private void fn_20515_3()
    {
        closeNPCTalk();
        Common.Singleton<uiMainControl>.Instance.initChargeDart();
        
    }

    //出生地
    private void fn_20515_4()
    {
        closeNPCTalk();
        // The scene change runs as the callback of the black loading screen, so the screen is
        // shown before richManScene loads.
        Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => 
        { 
            Common.DDOLSingleton<changeScreen>.Instance.change<cg_richManScene>("richManScene");
        });
        
    }

    //合成
    private void fn_20611_1()
    {
        closeNPCTalk();
    }

    private void fn_20611_2()
    {
        closeNPCTalk();
        showCompound();
    }
#endregion


    //主城业务 .............................................
    private void initShop(int shopType)
    {
        // The shop receives the live item dictionary from role info, not a copy made here.
        Common.Singleton<uiMgr>.Instance.showUi<UI_Shop_Panel>(uiDefine.UI_TYPE.UI_SHOP, (_baseUi ui) =>
        {
            UI_Shop_Panel.ShopStruct data = new UI_Shop_Panel.ShopStruct();
            data.itemDic = Common.Singleton<GameData>.Instance._roleInfo.dItem;

            data.shopType = shopType;

            data.cb_buy = (UI_Shop_Panel.devStruct buy) => 
            {
                // Every purchase is sent as SHOP_NOR, whichever shopType opened the panel.
                sendPack.ShopBuy(dataDefine.SHOP.SHOP_NOR, buy.typeId, buy.itemCount, buy.price, buy.pType);
            };

            data.cb_sell = (ushort id, ushort num) =>
            {
                sendPack.ShopSell(id, num);
            };

            ui.initData(data);
            
        
        });
    }

    private void initPetAnalyse()
    {
        // With no pets, only a message box is shown and the panel never opens.
        if(Common.Singleton<GameData>.Instance._roleInfo.dPet.Count > 0)
        {
            Common.Singleton<uiMgr>.Instance.showUi<UI_PetAnalyse_Panel>(uiDefine.UI_TYPE.UI_PetAnalyse, (_baseUi ui) =>
            {
                UI_PetAnalyse_Panel.PeTAnalyseStruct data = new UI_PetAnalyse_Panel.PeTAnalyseStruct();
                data.petInfoList = new List<structDefine.petInfo>();
                data.petMaxNum = Common.Singleton<GameData>.Instance.getMaxPetCount();

                if(Common.Singleton<GameData>.Instance._roleInfo.dPet.Count != 0)
                {
                    // Copies each pet record from the dictionary into the list the panel displays.
                    foreach(uint n in Common.Singleton<GameData>.Instance._roleInfo.dPet.Keys)
                    {
                        data.petInfoList.Add(Common.Singleton<GameData>.Instance._roleInfo.dPet[n]);
                    }
                }
                

                // Releasing a pet only sends the request; the list shown is not updated here.
                data.cb_analysePet = (uint id) =>
                {
                    sendPack.PetRelease(id);
                };

                data.cb_closeUi = () =>
                {
                    Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_PetAnalyse);
                };

                ui.initData(data);
            
            });
        }
        else
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("没有宠物可以放生");
        }
        
    }

    /////打造
    private void initWeapon()
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_Blacksmith_Panel>(uiDefine.UI_TYPE.UI_BLACKSMITH, (_baseUi ui) =>
        {
            UI_Blacksmith_Panel.BlacksmithStruct data = new UI_Blacksmith_Panel.BlacksmithStruct();
            data.RefreshAttributeFunc = (ushort id) =>
            {
                sendPack.WeaponResetAttr(id);
            };

            data.StrongFunc = (ushort id, byte skill) =>
            {
                sendPack.WeaponStrengthen(id, skill);
            };

            // Looks up the item by type id and passes its count to cb; nothing happens if cb is
            // null.
            data.GetItemData = (ushort typeId, Action<short> cb) =>
            {
                structDefine.itemInfo item = Common.Singleton<GameData>.Instance._roleInfo.getItemByTypeId(typeId);
                if(cb != null)
                {
                    cb(item.itemCount.count);
                }
            };

            data.itemInfoDic = Common.Singleton<GameData>.Instance._roleInfo.dItem;

            data.WeaponMakeFunc = (ushort bookId) =>
            {
                sendPack.MakeEquip(bookId);
            };

            //传承
            data.cb_upEquip = (ushort slot) =>
            {
                // The slot is narrowed to a byte, so only slots 0–255 are sent unchanged; 256, for
                // example, would wrap to 0.
                sendPack.equipQualityUp((byte)slot);
            };

            data.cb_interit = (byte sourceSlot, byte targetSlot) =>
            {
                sendPack.equipQualityMoveTo(sourceSlot, targetSlot);
            };


            ui.initData(data);
            
        });
    }

    private void initExchange()
    {
        Common.Singleton<uiMgr>.Instance.showUi<UI_Exchange_Panel>(uiDefine.UI_TYPE.UI_EXCHANGE, (_baseUi ui) =>
        {
            // Panel data is built only when the sale-item response arrives; fn_0x31_0x15 handles
            // the packet first, and then initData runs inside the response callback.
            sendPack.GetSaleItems(true, (uint s, ParsePack p, deal_recv d) =>
            {
                d.fn_0x31_0x15(p, s);
                UI_Exchange_Panel.EXCHANGE_DATA data = new UI_Exchange_Panel.EXCHANGE_DATA();
                data.selfInfo = Common.Singleton<GameData>.Instance._roleInfo;
                data.cb_itemType = (dataDefine.ITEMTYPE itType, uint idx) =>
                {
                    sendPack.GetExchangeItems((byte)itType, idx);
                };
                data.cb_putOff = (uint id) =>
                {
                    sendPack.PutOffSale_Item(id);
                };
                data.cb_getCoins = () =>
                {
                    sendPack.TakeExchangeMoney();
                };

                data.cb_exchangeBuy = (uint tradeId, ushort typeId, short count, int price) =>
                {
                    sendPack.ExchangeBuy(tradeId, typeId, count, price);
                };

                data.cb_putOn = (ushort slot, short count, int price) =>
                {
                    sendPack.PutOnSale_Item(slot, count, price);
                };
                
                //取回 或购回
                data.cb_getBack = (uint id) =>
                {
                    sendPack.TakeOnSale_Item(id);
                };

                //续售
                data.cb_continueOnSale = (uint id) =>
                {
                    sendPack.ContinueOnSale_Item(id);
                };


                ui.initData(data);
                
            });
        });
    }

    private void initTeam()
    {
        Common.Singleton<uiMainControl>.Instance.showTeam();
    }

    private void showCompound()
    {
        // The panel opens when at least one of the three material types has entries; if all three
        // are empty, only a message box appears.
        if(Common.Singleton<GameData>.Instance._roleInfo.getMatByEtype(dataDefine.E_MATTYPE.STONE).Count == 0 && Common.Singleton<GameData>.Instance._roleInfo.getMatByEtype(dataDefine.E_MATTYPE.HERBAL).Count == 0 && Common.Singleton<GameData>.Instance._roleInfo.getMatByEtype(dataDefine.E_MATTYPE.FUR).Count == 0)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("您当前无材料可合成");
        }
        else
        {
            Common.Singleton<uiMgr>.Instance.showUi<UI_Compound_Panel>(uiDefine.UI_TYPE.UI_COMPOUND, (_baseUi ui) =>
            {
                UI_Compound_Panel.CompoundStruct data = new UI_Compound_Panel.CompoundStruct();
                data.Compound = (ushort type, ushort num) =>
                {
                    sendPack.Compound(type, num);
                };

                ui.initData(data);
            });
        }
        
    }

    private bool hasFullSuiPian()
    {
        List<ushort> tmp = new List<ushort>();
        Dictionary<ushort, structDefine.itemInfo> dic = Common.Singleton<GameData>.Instance._roleInfo.dItem;
        // Collects each listed type id at most once, and only from items whose slot passes
        // checkInBag.
        foreach(var item in dic)
        {
            if(saizisuipianList.Contains(item.Value.itemCount.typeId) && Common.Singleton<GameData>.Instance.checkInBag(item.Value.slot) && !tmp.Contains(item.Value.itemCount.typeId))
            {
                tmp.Add(item.Value.itemCount.typeId);
            }
        }

        // Six distinct ids out of the six in the list means every one is present. Example: two of
        // 13001 plus 13002–13005 give 5 distinct ids, so the result is false.
        if(tmp.Count >= 6)
        {
            return true;
        }


        return false;

    }

    private void initTask()
    {
        // Only sends the task request; no panel is opened here.
        sendPack.RequestTask();
    }

    private void closeNPCTalk()
    {
        Common.Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_NPCTALK);
    }

}
