/*
 * Shows a sideways-scrolling row of skill books from the player's bag that one pet may learn, and
 * hands the chosen book back through a callback. onShow creates three empty placeholder slots, and
 * initData relies on them when it fills the row with books filtered by skill kind, pet character
 * and skills the pet already has, then selects one. SkillItemClick stores the picked book's bag
 * slot and typeId, which LearnSkill reads before it invokes the callback and closes the panel.
 * ArrowClick scrolls the row 100 units per step, and onHide destroys every slot and resets the
 * scroll.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class UI_PetLearnSkill_Panel : _baseUi
{
    /// <summary>
    /// Input passed to initData: the pet, the skill index (0 keeps only active skills, any other
    /// value keeps only passive ones) and the callback that receives the pet id, that index and the
    /// book's bag slot.
    /// </summary>
    public struct PetLearnSkillStruct {
        public structDefine.petInfo pInfo;
        public byte skillIndex;
        public Action<uint, byte, ushort> cb_learnSkillFunc; 
    }
    public GameObject learnBtn;
    public SkillBookItem bookItem;
    public UIPanel bookItemPanel;
    public Transform bookContent;
    public UITexture skillIcon;
    public UILabel skillDesLabel;
    public UILabel skilltypeLabel;
    public UILabel skillNameLabel;

    public GameObject leftArrow;
    public GameObject rightArrow;

    /// <summary>
    /// Number of 100-unit steps the row is currently shifted left; three items are visible at once.
    /// </summary>
    private int moveIndex;
    private UI_PetLearnSkill_Panel.PetLearnSkillStruct data;
    private Dictionary<dataDefine.PETCHARACTER, string> characterDic = new Dictionary<dataDefine.PETCHARACTER, string>();
    private Dictionary<ushort, structDefine.itemInfo> itemDic;
    private List<SkillBookItem> bookItemlist = new List<SkillBookItem>();

    /// <summary>
    /// Set by SkillItemClick; typeId 0 means nothing is selected. Clear does not reset these, so
    /// initData can reselect the last chosen slot.
    /// </summary>
    private ushort slot;
    private ushort typeId;

    void Awake()
    {
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/playerInfo/cw_10_jnxx", null, (Texture t, object go) =>
            {
                this.transform.Find("Bg").GetComponent<UITexture>().mainTexture =t;
            });
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (Texture t, object go) =>
            {
                this.transform.Find("Bg/Mask").GetComponent<UITexture>().mainTexture = t;
            });

        // Labels for the pet characters. SkillItemClick looks up a skill's character here, so that
        // character must be one of these four keys.
        characterDic.Add(dataDefine.PETCHARACTER.CHARACTER_ALL, "全能型");
        characterDic.Add(dataDefine.PETCHARACTER.CHARACTER_INTELLIGENCE, "智慧型");
        characterDic.Add(dataDefine.PETCHARACTER.CHARACTER_FEROCITY, "凶猛型");
        characterDic.Add(dataDefine.PETCHARACTER.CHARACTER_PLODDISH, "稳重型");
       
        UIEventListener.Get(transform.Find("Bg/Mask"))
                .SetHande(this.CloseUI);
        UIEventListener.Get(learnBtn).SetHande(this.LearnSkill);
        UIEventListener.Get(leftArrow).SetHande(this.ArrowClick);
        UIEventListener.Get(rightArrow).SetHande(this.ArrowClick);

        this.setFont(base.transform);
    }

    private void ArrowClick(GameObject go,object[] _params) {
        // Three or fewer books fit without scrolling. With 5 books, moveIndex ranges 0 to 2: the
        // right arrow stops once 3 + 2 >= 5.
        if (bookItemlist.Count <= 3) {
            return;
        }
        Vector3 nowPosition = this.bookContent.localPosition;
        if (go.name == "LeftArrow") {
            if (moveIndex <= 0) {
                return;
            } else {
                // Moving the content right by 100 shows the previous book on the left.
                TweenPosition.Begin(bookContent.gameObject, 0.1f, nowPosition + new Vector3(100f, 0, 0));
                moveIndex--;
            }
        } else {
            if (3 + moveIndex >= bookItemlist.Count) {
                return;
            } else {
                TweenPosition.Begin(bookContent.gameObject, 0.1f, nowPosition - new Vector3(100f, 0, 0));
                moveIndex++;
            }
        }
    }

    void InitItem() {
        // Placeholders sit at x = -94, 6 and 106 and start with no item, so the row always shows
        // three slots.
        for (int i = 0; i < 3; i++) { 
            SkillBookItem item = (SkillBookItem)Instantiate(this.bookItem);
            item.gameObject.SetActive(true);
            item.transform.parent = bookContent;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(-94 + i * 100, 14.7f, 0f);
            item.InitData(null);
            bookItemlist.Add(item);
        }
    }

    private void LearnSkill(GameObject go, object[] _params) {
        // No book is selected yet.
        if (typeId == 0) {
            return;
        }

        // getSkillSlot returns -1 when the pet lacks the skill. Otherwise the learn is refused and
        // the panel closes.
        if (data.pInfo.getSkillSlot(typeId) != -1) {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("不能学习重复的技能");
            Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_PETLearnSKILL);
            return;
        }
        // The callback runs only for a positive bag slot, but the panel closes either way.
        if (data.cb_learnSkillFunc != null && slot > 0) {
            data.cb_learnSkillFunc(data.pInfo.id,data.skillIndex,slot);
        }
        Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_PETLearnSKILL);
    }

    private void CloseUI(GameObject go, object[] _params) {
        Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_PETLearnSKILL);
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        cb_finished(this);
    }

    public override void onShow()
    {
        this.InitItem();
    }

    public override void onHide()
    {
        this.Clear();
    }

    public override void setSortOrder(int sortOrder)
    {
        this.transform.GetComponent<UIPanel>().depth = sortOrder;
        this.transform.GetComponent<UIPanel>().sortingOrder = sortOrder;
        // The book list is drawn one depth above the panel so the books render over the
        // background.
        bookItemPanel.depth = sortOrder + 1;
        bookItemPanel.sortingOrder = sortOrder;
    }

    public override void initData(object _data)
    {
        this.data = (PetLearnSkillStruct)_data;
        this.itemDic = Singleton<GameData>.Instance._roleInfo.dItem;

        int index = 0;
        foreach (var key in this.itemDic)
        {
            structDefine.itemInfo item = key.Value;
            // Only itITEM7 items that checkInBag accepts are offered.
            if (item.iType == dataDefine.ITEMTYPE.itITEM7 && Singleton<GameData>.Instance.checkInBag(item.slot))
            {
                //检查宠物是否可以学习该技能
                dataDefine.PETCHARACTER character = Singleton<GameData>.Instance._ldb.getPetSkillDes(item.itemCount.typeId).character;
                ldbDefine.PETSKILL_DES.SKILL_TYPE skillType = Singleton<GameData>.Instance._ldb.getPetSkillDes(item.itemCount.typeId).skillType;
                // The skill kind must match the slot type: active for index 0, passive for any
                // other index.
                if (data.skillIndex == 0 && skillType != ldbDefine.PETSKILL_DES.SKILL_TYPE.SKILL_ACTIVE) {
                    continue;
                } else if (data.skillIndex != 0 && skillType != ldbDefine.PETSKILL_DES.SKILL_TYPE.SKILL_UNACTIVE) {
                    continue;
                }
                if (data.pInfo.getSkillSlot(item.itemCount.typeId) != -1) {
                    continue;
                }
                // A book is shown if its character matches the pet's or is CHARACTER_ALL. Books
                // the pet already knows were skipped above.
                if (data.pInfo.character == character || character == dataDefine.PETCHARACTER.CHARACTER_ALL) {
                    // The first three matches reuse the placeholders. Later ones get new slots at
                    // x = -94 + index * 100, so index 4 sits at 306.
                    if (index < 3) {
                        bookItemlist[index].InitData(item);
                        UIEventListener.Get(bookItemlist[index].gameObject).SetHande(this.SkillItemClick);
                    } else {
                        SkillBookItem _skillBook = (SkillBookItem)Instantiate(bookItem);
                        _skillBook.gameObject.SetActive(true);
                        _skillBook.transform.parent = bookContent;
                        _skillBook.transform.localScale = Vector3.one;
                        _skillBook.transform.localPosition = new Vector3(-94 + index * 100, 14.7f, 0f);
                        _skillBook.InitData(item);
                        bookItemlist.Add(_skillBook);
                        UIEventListener.Get(_skillBook.gameObject).SetHande(this.SkillItemClick);
                    }
                    index++;
                }
            }
        }

        // Reselects the book in the previously chosen bag slot. If it sits at index i > 2, the row
        // shifts left by 100 * (i - 2) so the book shows in the rightmost visible position. For
        // example, i = 4 shifts the row by 200 and sets moveIndex to 2.
        for (var i = 0; i < bookItemlist.Count; i++) {
            if (bookItemlist[i].info != null && bookItemlist[i].info.slot == slot) {
                if (i > 2) {
                    bookContent.localPosition -= new Vector3(100 * (i - 2), 0, 0);
                    moveIndex = i - 2;
                }
                SkillItemClick(bookItemlist[i].gameObject);
                return;
            }
        }
        // If no book is in the remembered slot, the first slot is selected.
        SkillItemClick(bookItemlist[0].gameObject);
    }

    /// <summary>
    /// Records the clicked book's slot and typeId and highlights only that item. It then loads the
    /// icon asynchronously from "Icon/skill/" plus the typeId and fills the name, type and
    /// description labels from the skill table.
    /// </summary>
    private void SkillItemClick(GameObject go,params object[] p) {
        SkillBookItem _item = go.GetComponent<SkillBookItem>();
        this.slot = _item.info.slot;
        this.typeId = _item.info.itemCount.typeId;
        for (var i = 0; i < bookItemlist.Count; i++) {
            if (bookItemlist[i] == _item) {
                bookItemlist[i].BSelecte(true);
            } else { 
                bookItemlist[i].BSelecte(false);
            }
        }
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/skill/" + typeId, null, (Texture t, object ps) =>
        {
            skillIcon.mainTexture = t;
        });
        ldbDefine.PETSKILL_DES _des = Singleton<GameData>.Instance._ldb.getPetSkillDes(typeId);

        skillNameLabel.text = _des.name;
        skilltypeLabel.text = "技能类型:"+characterDic[Singleton<GameData>.Instance._ldb.getPetSkillDes(typeId).character];
        skillDesLabel.text = _des.des;
    }

    /// <summary>
    /// Destroys the placeholders as well as the added books, so the next onShow builds three new
    /// ones. The scroll offset and moveIndex return to zero so the arrow bounds stay consistent.
    /// </summary>
    private void Clear() {
        for (var i = 0; i < bookItemlist.Count; i++) { 
            Destroy(bookItemlist[i].gameObject);
        }
        bookItemlist.Clear();
        moveIndex = 0;

        skillIcon.mainTexture = null;
        skillNameLabel.text = string.Empty;
        skilltypeLabel.text = string.Empty;
        skillDesLabel.text = string.Empty;
        this.bookContent.transform.localPosition = Vector3.zero;
    }
}
