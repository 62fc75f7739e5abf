/*
 * Runs an opening sequence of scripted events. initScreen attaches or reuses a UI_Prelude_Demo
 * component on the first UIRoot, then starts a coroutine. For the four listed jobs, that coroutine
 * fills _lsEvent from the prelude table and asks the UI to load its config. runEvent then walks
 * _lsEvent in order, and each event's callback starts the next one. An event either shows NPC talk
 * lines or invokes a UI_Prelude_Demo method found by name through reflection. After the last
 * event, finishedPrelude reports the guide as finished and switches to the main scene; initScreen
 * must run first, because runEvent relies on the component and the list it sets up.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Common;
using System;
using ldbDefine;

[System.Reflection.Obfuscation(Exclude = true)]
public partial class Logic_Prelude_Demo {
    private dataDefine.JOB _job;
    
    /// <summary>
    /// Filled by load_Config in table order and read by runEvent by index.
    /// </summary>
    private List<tagEvent_Info> _lsEvent = new List<tagEvent_Info>();
    private UI_Prelude_Demo _uiPre;

    private string iniContest = string.Empty;

    public void initScreen(dataDefine.JOB job, Action<float> finish_val) {
        _job = job;
        // Reuses an existing UI_Prelude_Demo on the same object, so the reflected event calls
        // always target a single component there.
        if (!UIRoot.list[0].gameObject.GetComponent<UI_Prelude_Demo>()) {
            _uiPre = UIRoot.list[0].gameObject.AddComponent<UI_Prelude_Demo>();
        }
        else {
            _uiPre = UIRoot.list[0].gameObject.GetComponent<UI_Prelude_Demo>();
        }

        // The coroutine runs on the UIRoot's MonoBehaviour, because this class has no base type
        // that could start one.
        UIRoot.list[0].StartCoroutine(LoadIni(finish_val));
    }
    IEnumerator LoadIni(Action<float> finish_val) {
        // For jobs outside these four, nothing is loaded, _lsEvent stays empty and finish_val is
        // never passed on.
        switch (_job) {
            case dataDefine.JOB.JOB_JJ:
            case dataDefine.JOB.JOB_FY:
            case dataDefine.JOB.JOB_SR:
            case dataDefine.JOB.JOB_YH:
                iniContest = "1";
                load_Config(iniContest);                                             //加载表格配置
                _uiPre.load_ui_config(iniContest, finish_val, _uiPre.set_Ui);  //加载广播台UI
                break;
            default: break;
        }
        yield return null;
    }

    /// <summary>
    /// Events run one at a time: each event's completion callback calls runEvent with index + 1.
    /// Example: with 3 events, indices 0, 1 and 2 run in turn, and then 3 &gt;= 3 ends the prelude.
    /// With an empty list, runEvent(0) finishes at once.
    /// </summary>
    public void runEvent(int index) {
        if (index >= _lsEvent.Count) {
            finishedPrelude();
            return;
        }
        dealEvent(_lsEvent[index], () =>
        {
            index++;
            runEvent(index);
        });
    }

    /// <summary>
    /// 加载开关配置
    /// </summary>
    /// <param name="jobId"></param>
    void load_Config(string jobId)
    {
        preludeAnims openType = Common.Singleton<GameData>.Instance._ldb.getPrelude[jobId];
        int sizelenth = openType.fightEvent.Count;
        // Runs i from 1 to Count and reads row i - 1, so rows are copied in table order.
        for (int i = 1; i <= sizelenth; ++i)
        {
            tagEvent_Info lpd_info;
            // The raw table value is cast to the enum without a range check. Values other than 1
            // or 2 reach dealEvent's final branch and are skipped.
            lpd_info.type = (tagEvent_Info.enumEvent_Type)(openType.fightEvent[i - 1].type);
            lpd_info.eventId = openType.fightEvent[i - 1].eventId;
            Type method = typeof(UI_Prelude_Demo);
            string funcStr = openType.fightEvent[i - 1].fn_Event;
            if (funcStr != null) {
                // Type.GetMethod looks up a public method by this name and yields null when none
                // matches. A null fn_Event is later treated as an event with nothing to run.
                lpd_info.fn_Event = method.GetMethod(funcStr);
            }
            else {
                lpd_info.fn_Event = null;
            }
            _lsEvent.Add(lpd_info);
        }
    }
    void dealEvent(tagEvent_Info eventInfo, Action cb_over)
    {
        if (eventInfo.type == tagEvent_Info.enumEvent_Type.TYPE_SAY) {
            // The next event starts only when the talk panel's background is clicked, because that
            // click both closes the panel and calls cb_over.
            Singleton<uiMgr>.Instance.showUi<UI_NPCTalk_Panel>(uiDefine.UI_TYPE.UI_NPCTALK, (ui) =>
            {
                UI_NPCTalk_Panel.NpcTalkStruct nts = new UI_NPCTalk_Panel.NpcTalkStruct();
                List<UI_NPCTalk_Panel.NpcIdSay> tempLs = new List<UI_NPCTalk_Panel.NpcIdSay>();
                Dictionary<string, preludeNPCTalk> saying = Common.Singleton<GameData>.Instance._ldb.getPreludeTalk;
                // Talk lines are looked up by the numeric eventId converted to a string key.
                tempLs = saying[eventInfo.eventId.ToString()].lspreludeTalk;
                nts.NpcIdSayList = tempLs;
                nts.BackGroundClickFunc = () => {
                    Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_NPCTALK);
                    cb_over();
                };
                nts.ButtonInfoList = new List<string>();
                ui.initData(nts);
            });
        }
        else if (eventInfo.type == tagEvent_Info.enumEvent_Type.TYPE_EVENT) {
            // event id 与func 映射
            object[] objs = { cb_over };
            if (eventInfo.fn_Event != null) {
                eventInfo.fn_Event.Invoke(_uiPre, objs);
            }
            else {
                cb_over();
            }
            
        }
        else {
            // TYPE_NONE and any unknown type continue immediately.
            cb_over();
        }
    }
    private void finishedPrelude() {
        // Stays 0 when the role has no stored progress for GUIDE_TYPE_1.
        byte NewGuideIndex = 0;
        if (Common.Singleton<GameData>.Instance._roleInfo.dNewGuideIndex.ContainsKey(dataDefine.NEWGUIDE_TYPE.GUIDE_TYPE_1)) {
            NewGuideIndex = Common.Singleton<GameData>.Instance._roleInfo.dNewGuideIndex[dataDefine.NEWGUIDE_TYPE.GUIDE_TYPE_1];
        }
        sendPack.FinishGuide(dataDefine.NEWGUIDE_TYPE.GUIDE_TYPE_1, NewGuideIndex, true, null);
        
        // The scene switch runs in the loading screen's callback, so it happens only after the
        // black screen is shown.
        Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
            Common.DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene");
        });

        
    }
}

/// <summary>
/// 定义开场动画类型
/// </summary>
[System.Reflection.Obfuscation(Exclude = true)]
partial class Logic_Prelude_Demo {
    /// <summary>
    /// @brief: 开场动画事件信息
    /// </summary>
    private struct tagEvent_Info {
        /// <summary>
        /// @brief: 开场动画枚举类型 【1： NPC说话】【 2：事件处理】
        /// </summary>
        public enum enumEvent_Type : int {
            TYPE_NONE = 0,
            TYPE_SAY = 1,
            TYPE_EVENT = 2
        }
        public enumEvent_Type type;
        public ushort eventId;
        /// <summary>
        /// Resolved once in load_Config. It is null when the table gives no name or no public
        /// method matches.
        /// </summary>
        public MethodInfo fn_Event;
    }
}
