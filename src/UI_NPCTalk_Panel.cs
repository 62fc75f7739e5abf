/*
 * Plays a sequence of dialogue lines, one at a time, with a typewriter effect on the content
 * label, then offers choice buttons. initData stores the NpcTalkStruct, adds a TypewriterEffect,
 * shows the first line and creates the buttons. A background click first speeds up the line being
 * typed; once it has finished, the next click advances. The typewriter's finish event marks each
 * line done; after the last line it activates the buttons and calls NpcSayFinishedFunc. onHide
 * destroys the buttons and the typewriter and resets the line index for the next use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_NPCTalk_Panel : _baseUi
{
    /// <summary>
    /// An npcId of -1 or 20611 makes ShowNpc use the player's own portrait and name. npcName is
    /// replaced by ShowNpc in every case, and npcSay is a format string whose {0} becomes the
    /// player's name.
    /// </summary>
    public struct NpcIdSay
    {
        public string npcName;
        public int npcId;
        public string npcSay;
    }
    public struct NpcTalkStruct
    {
        public List<NpcIdSay> NpcIdSayList;
        public List<string> ButtonInfoList;
        public Action<int, string> ButtonClickFunc;
        public Action BackGroundClickFunc;
        public Action NpcSayFinishedFunc;
        public string progress;
    }

    private UITexture npcPic;
    private UILabel npcNameLable;
    private UILabel contentlabel;
    private UILabel progressLabel;
    private GameObject btnModel;

    private List<GameObject> btnList = new List<GameObject>();
    private TypewriterEffect typeWriter;
    /// <summary>
    /// True from the moment a line finishes typing until the next background click starts another
    /// line.
    /// </summary>
    private bool npcSayFinished = false;
    private NpcTalkStruct _data;
    private int index = 0;
    /// <summary>
    /// Normal typing speed and the speed used when a click skips ahead, in characters per second.
    /// </summary>
    private int minSpeed = 10, maxSpeed = 500;


    void Awake()
    {
        npcPic = transform.Find("BG/NPC").GetComponent<UITexture>();
        npcNameLable = transform.Find("NpcName").GetComponent<UILabel>();
        contentlabel = transform.Find("Content").GetComponent<UILabel>();
        progressLabel = transform.Find("ProgressLabel").GetComponent<UILabel>();
        btnModel = transform.Find("Btn_A").gameObject;
        UIEventListener.Get(transform.Find("BG")).SetHande(OnBackGroundClick);

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (t, p) =>
        {
            this.transform.Find("MaskPic").GetComponent<UITexture>().mainTexture = t;
        });

    }

    /// <summary>
    /// Reports ready only after the background texture has loaded and been assigned.
    /// </summary>
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/npctalk/npcl_npclk", null, (t, go) =>
        {
            this.transform.Find("BG").GetComponent<UITexture>().mainTexture = t;
            cb_finished(this);
        });
    }

    public override void onShow()
    {

    }

    public override void onHide()
    {
        npcSayFinished = false;
        for (int i = 0; i < btnList.Count; i++)
        {
            Destroy(btnList[i].gameObject);
        }
        btnList.Clear();
        // Removing the component lets the next initData add a fresh one instead of stacking a
        // second typewriter on the label.
        Destroy(typeWriter);
        npcPic.mainTexture = null;
        index = 0;
        contentlabel.text = string.Empty;
    }

    public override void setSortOrder(int sortOrder)
    {
        transform.GetComponent<UIPanel>().depth = sortOrder;
        transform.GetComponent<UIPanel>().sortingOrder = sortOrder;

    }

    public override void initData(object data)
    {
        npcSayFinished = false;
        _data = (NpcTalkStruct)data;
        // With no lines, no typewriter or buttons are created; a background click then calls
        // BackGroundClickFunc directly.
        if (_data.NpcIdSayList.Count == 0)
            return;

        npcNameLable.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        contentlabel.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        progressLabel.trueTypeFont = Common.Singleton<GameData>.Instance._font2;

        typeWriter = contentlabel.gameObject.AddComponent<TypewriterEffect>();
        typeWriter.onFinished.Add(new EventDelegate(OneNpcSayFinish));

        ShowNextSay(index);
        progressLabel.text = _data.progress;
        // Buttons are created now but made active by OneNpcSayFinish after the last line has
        // typed.
        CreateBtnAndLable(_data.ButtonInfoList);
    }

    private void ShowNextSay(int _index)
    {
        NpcIdSay temp = _data.NpcIdSayList[_index];
        ShowNpc(temp.npcId, temp.npcName); ;
        ShowNpcSayTxt(temp.npcSay, minSpeed);
    }

    private void OnBackGroundClick(GameObject go, params object[] _params)
    {
        if (_data.NpcIdSayList.Count == 0)
        {
            if (_data.BackGroundClickFunc != null)
            {
                _data.BackGroundClickFunc();
            }
            return;
        }
        if (!npcSayFinished)
        {
            FinishOneNpcSay();
        }
        else
        {
            if (index < _data.NpcIdSayList.Count)
            {
                npcSayFinished = false;
                ShowNextSay(index);
                typeWriter.ResetToBeginning();
            }
            else
            {
                if (_data.ButtonInfoList.Count <= 0)
                {
                    if (_data.BackGroundClickFunc != null)
                    {
                        _data.BackGroundClickFunc();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each clone is offset 170 units left of btnModel per index, so the third button sits at x -
    /// 340. Every button carries the last line's npcId and its own label text for BtnOnClick.
    /// </summary>
    private void CreateBtnAndLable(List<string> buttonInfoLis)
    {
        Vector3 tempPos = btnModel.transform.localPosition;
        for (int i = 0; i < buttonInfoLis.Count; i++)
        {
            GameObject b = Instantiate(btnModel) as GameObject;
            b.name = "btn" + (i + 1);
            b.transform.Find("Lab").GetComponent<UILabel>().trueTypeFont = Common.Singleton<GameData>.Instance._font2;
            b.transform.parent = base.gameObject.transform;
            b.transform.localPosition = tempPos + new Vector3(-170 * i, 0, 0);
            b.transform.localScale = Vector3.one;
            UIEventListener.Get(b).SetHande(BtnOnClick, _data.NpcIdSayList[_data.NpcIdSayList.Count - 1].npcId, buttonInfoLis[i]);
            UILabel l = b.transform.Find("Lab").GetComponent<UILabel>();
            l.text = buttonInfoLis[i];
            if (i == 0)
            {
                b.GetComponent<UISprite>().spriteName = "anj1";
            }
            btnList.Add(b);
        }
    }

    /// <summary>
    /// Portrait cache by id, so a repeated speaker skips the async load.
    /// </summary>
    private Dictionary<int, Texture> npc_lhDic = new Dictionary<int, Texture>();

    private void ShowNpc(int npcPicId, string npcName)
    {
        if (npcPicId == -1 || npcPicId == 20611)
        {
            npcPicId = Common.Singleton<GameData>.Instance.JobToTypeId(Common.Singleton<GameData>.Instance._roleInfo.job);
            npcName = Common.Singleton<GameData>.Instance._roleInfo.name;
        }
        else {
            npcName = Common.Singleton<GameData>.Instance._ldb.getJobName((ushort)npcPicId);
        }
        if (npc_lhDic.ContainsKey(npcPicId))
        {
            npcPic.mainTexture = npc_lhDic[npcPicId];
        }
        else
        {
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/npc_lh/" + npcPicId, null, (t, p) =>
            {
                npcPic.mainTexture = t;
                // Two loads for the same id can be in flight before either finishes, so the key is
                // checked before adding.
                if (!npc_lhDic.ContainsKey(npcPicId))
                {
                    npc_lhDic.Add(npcPicId, t);
                }
            });
        }
        npcNameLable.text = npcName;
    }

    private void ShowNpcSayTxt(string sayStr,int count = 10)
    {
        // The player's name fills {0} in the line, so any literal braces in the dialogue text must
        // be doubled for string.Format.
        contentlabel.text = string.Format(sayStr, (Common.Singleton<GameData>.Instance._roleInfo.name));
        typeWriter.charsPerSecond = count;
    }

    /// <summary>
    /// Only raises the speed; the line still ends through the typewriter's onFinished event, which
    /// calls OneNpcSayFinish.
    /// </summary>
    private void FinishOneNpcSay()
    {
        typeWriter.charsPerSecond = maxSpeed;
    }

    private void OneNpcSayFinish()
    {
        npcSayFinished = true;
        index++;
        if (index >= _data.NpcIdSayList.Count)
        {
            for (int i = 0; i < btnList.Count; i++)
            {
                // Only the third button, when present, is registered with the guide manager under
                // a fixed key.
                if (i == 2)
                {
                    BtnGuideRegisterMgr.Instance.Register(btnList[i], "10102,0");
                }
                btnList[i].SetActive(true);
            }

            if (_data.NpcSayFinishedFunc != null)
            {
                _data.NpcSayFinishedFunc();
            }
        }
    }

    private void BtnOnClick(GameObject obj, params object[] param)
    {
        if (_data.ButtonClickFunc != null)
        {
            // param[0] is the last line's npcId and param[1] the button's text, as attached in
            // CreateBtnAndLable.
            _data.ButtonClickFunc(Convert.ToInt32(param[0]), param[1].ToString());
        }
    }
}
/// <summary>
/// Button label constants; fight and attack share the same text, so a comparison cannot tell them
/// apart.
/// </summary>
public class DialogBtnType {
    public const string done="完成";
    public const string notDone="未完成";
    public const string fight="开战";
    public const string attack="开战";
    public const string doOthers="选择做别的";
}
