/*
 * Drives a formation-editing panel with three stand slots on the left, a grid of up to nine pets
 * and six tactic buttons. initRes loads the big textures and a spine effect. Awake caches the
 * hierarchy, and initData takes a Tactical_DATA, deep-copies its BattleArray into ba, and builds
 * slot models through InitModel and CreateModel. The team leader can drag slot contents to swap
 * them, pets can be placed (local and sports types) or sent to fight (online type), and Click_Save
 * passes the edited ba to the caller. The slot ids pos1..pos3, PetPos and dic_TeamObj are shared
 * state that the press, click and server-notification handlers all read and rewrite. onHide tears
 * down what initData built, so the next initData starts from empty collections.
 */
using UnityEngine;
using System.Collections;
using Common;
using System.Collections.Generic;
using System;
using System.Linq;

/// <summary>
/// Per opening, initData fills the panel and onShow registers notifications. onHide unregisters
/// them and resets every list, model and button that initData touched.
/// </summary>
public class UI_Tactical : _baseUi
{
    /// <summary>
    /// Base for all layering: setSortOrder sets its depth and sortingOrder, and every spine model
    /// and cloned label panel is then placed at offsets of +1 to +4 from it.
    /// </summary>
    private UIPanel mainPanel;
    /// <summary>
    /// Pet selection panel, kept one depth above mainPanel by setSortOrder.
    /// </summary>
    private UIPanel childPanel;
    /// <summary>
    /// The DragItem child of the slot being dragged. Update moves it with the mouse while isDown
    /// and isDrag are both set, and release sets it back to null.
    /// </summary>
    private Transform dragItem;
    /// <summary>
    /// Parent of the pet cells pet0..pet8. initData renames each filled cell to its pet id, so
    /// grid.Find(id.ToString()) reaches a pet's cell and Click_Pet can parse the id back from the
    /// name.
    /// </summary>
    private Transform grid;
    /// <summary>
    /// Tactic buttons named "0".."5". Button 0 is always enabled; button i+1 is enabled only when
    /// l_AllTacticalLv[i] is above zero.
    /// </summary>
    private Transform[] arr_Tac = new Transform[6];
    private Transform selectTac;
    /// <summary>
    /// Level labels and icons for the pet cells, indexed by position in data.l_AllPet, so that list
    /// must hold at most MAX_PET_NUMBER entries.
    /// </summary>
    private UILabel[] arr_PetLevel = new UILabel[9];
    private UITexture[] arr_Pet = new UITexture[9];
    /// <summary>
    /// Template cloned by addPetT for the pet info shown above a placed pet in the non-online
    /// types.
    /// </summary>
    private Transform PetT;
    /// <summary>
    /// UIGrid that holds one sprite per digit of the fight value, cloned from ValLab.
    /// </summary>
    private Transform fightVal;
    private Transform ValLab;
    /// <summary>
    /// Template cloned by addOnlineDes under an online pet model that belongs to the local player's
    /// pet list.
    /// </summary>
    private Transform onlineDes;
    /// <summary>
    /// Template cloned by addRoleName for the name and leader flag above an online or local role
    /// model.
    /// </summary>
    private Transform roleName;
    /// <summary>
    /// Slot that holds the local player in online mode, found on each Click_Pet and handed to
    /// ShowOnLineClickPet.
    /// </summary>
    private Transform SelfTr;
    private UITexture MidBg;
    /// <summary>
    /// Looping spine effect created in initRes; setSortOrder keeps it one order above mainPanel.
    /// </summary>
    private GameObject Speed;
    /// <summary>
    /// Sorting order of the dragged model before it was raised by 100, restored when the press
    /// ends.
    /// </summary>
    private int sort;
    /// <summary>
    /// Hold time before a slot press becomes a drag. The pet info long-press in Update waits twice
    /// this, 0.25 seconds.
    /// </summary>
    private const float PRESS_TIME = 0.125f;
    private const int MAX_PET_NUMBER = 9;
    private const int MAX_TAC_NUMBER = 6;
    private const int MAX_PET_OUT = 2;

    /// <summary>
    /// True only after a slot press has been held for PRESS_TIME; it blocks Click_Pet and
    /// Click_Close and lets Update move dragItem.
    /// </summary>
    private bool isDrag = false;
    /// <summary>
    /// True from a slot press until its release; the delayed Drag action checks it, so a release
    /// within PRESS_TIME cancels the drag.
    /// </summary>
    private bool isDown = false;
    /// <summary>
    /// Id held by the dragged slot when the drag began; 0 means an empty slot, and release then
    /// changes nothing.
    /// </summary>
    private uint isDownPos = 0;
    /// <summary>
    /// Online is handled on its own branch: dic_objInfo keys 1..3 hold players and 11..13 hold
    /// their pets. The other three values share one branch, where keys 1..3 hold whatever stands in
    /// each slot.
    /// </summary>
    public enum TacticalType
    {
        local = 0,
        online = 1,
        sportsAttack = 2,
        sportsDefend = 3
    }

    /// <summary>
    /// Formation being edited; initData deep-copies it into ba, and the copy is what Click_Save
    /// hands back.
    /// </summary>
    [Serializable]
    public class BattleArray
    {
        /// <summary>
        /// Compared with data.roleInfo.playerid to allow dragging and saving only for the leader,
        /// and used to show the leader flag on online role names.
        /// </summary>
        public uint LeaderId;
        public TacticalType tt;
        /// <summary>
        /// Index of the selected tactic button, 0..5; initData clicks arr_Tac[tacticalId], so it
        /// must stay within that range.
        /// </summary>
        public uint tacticalId;
        /// <summary>
        /// Levels of tactics 1..5 at indices 0..4; a level of 0 leaves that button locked. Every
        /// loop here reads five entries.
        /// </summary>
        public List<byte> l_AllTacticalLv;
        /// <summary>
        /// Slot key to occupant. Keys 1..3 are slots 0..2; in online mode 11..13 are the pets of
        /// those slots' players. An entry with id 0 marks an empty slot.
        /// </summary>
        public Dictionary<int, ObjInfo> dic_objInfo;
        /// <summary>
        /// Drawn digit by digit as jjc_ sprites in initData.
        /// </summary>
        public int fightVal;
    }

    /// <summary>
    /// One slot occupant. Id 0 means empty, and isPlayer keeps players out of PetPos in the
    /// non-online types.
    /// </summary>
    [Serializable]
    public class ObjInfo
    {
        public uint id;
        public bool isEmployer;
        public bool isPlayer;
        public short vipLv;
        public ushort vit;
        public bool onLine;
        public ulong offLineTime;
        public ushort bossCount;
        public dataDefine.JOB job;
        public ushort lv;
        public byte weaponEf;
        public ushort roleSkin;
        public ushort headFashionId;
        public ushort fashion;
        public uint fightVal;
        public uint mapid;
        public string name;
        /// <summary>
        /// Compared with the type id of JOB_YH in CreateModel: at or below it a role model is
        /// built, above it a pet or other object.
        /// </summary>
        public ushort typeId;
    }

    /// <summary>
    /// Input to initData. Each callback is checked for null before it is invoked.
    /// </summary>
    public struct Tactical_DATA
    {
        public BattleArray ba;
        public List<structDefine.petInfo> l_AllPet;
        public Action<BattleArray> cb_Save;
        public Action cb_CloseUI;
        /// <summary>
        /// Called with a pet id and the fight or no-fight state when the online player toggles a
        /// pet.
        /// </summary>
        public Action<uint, dataDefine.PETSTATE> cb_changeFightPet;
        public getRoleInfo roleInfo;
        public Action cb_TacInfo;
        /// <summary>
        /// Shows the zfxq effect next to the tactic info button; Click_TacInfo hides it again.
        /// </summary>
        public bool tacticalLvUp;
    }

    /// <summary>
    /// Each load starts inside the previous one's callback, so cb_finished runs only after both
    /// backgrounds, the right-hand texture and the Speed effect are ready. The two backgrounds are
    /// cached for initData to reuse without loading again.
    /// </summary>
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/setTactical/bz_beij1", null, delegate (Texture x, object p) {
            onlineBg = x;
            resLoad.Instance.loadResAsync<Texture>("BigBg/ui/setTactical/bz_beij2", null, delegate (Texture y, object q)
            {
                singleBg = y;
                resLoad.Instance.loadResAsync<Texture>("BigBg/ui/setTactical/bz_dak", null, delegate (Texture z, object n)
                {
                    transform.Find("Right").GetComponent<UITexture>().mainTexture = z;
                    resLoad.Instance.loadRes("Prefab/spine/ui/fz_sd", delegate (UnityEngine.Object go)
                    {
                        Speed = UnityEngine.Object.Instantiate(go) as GameObject;
                        Speed.transform.SetParent(transform);
                        Speed.transform.localPosition = new Vector3(-391,-88,0);
                        // Layer 5 is Unity's built-in UI layer, the same one SetLayer assigns by
                        // name to models.
                        Speed.layer = 5;
                        Speed.transform.localScale = Vector3.one * 100;
                        Speed.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,(s)=> { }, "anim_1"));
                        cb_finished(this);
                    });
                });
            });
        });
    }
    /// <summary>
    /// Slot whose background is swapped to the highlight texture while it is dragged, and swapped
    /// back on release.
    /// </summary>
    Transform selfparent;
    /// <summary>
    /// Caches the transforms every later method expects. The names pet0..pet8, tactic buttons 0..5
    /// and slots Left/0..Left/2 must exist, or Find returns null and the next call throws.
    /// </summary>
    private void Awake()
    {
        mainPanel = transform.GetComponent<UIPanel>();
        childPanel = transform.Find("Right/SelectPet").GetComponent<UIPanel>();
        MidBg = transform.Find("Bg/MidBg").GetComponent<UITexture>();
        grid = transform.Find("Right/SelectPet/Grid");
        selectTac = transform.Find("Right/SelectTac");
        PetT = transform.Find("Left/PetT");
        fightVal = transform.Find("Left/FightVal/Grid");
        ValLab = transform.Find("Left/ValLab");
        onlineDes = transform.Find("Left/OnlineDes");
        roleName = transform.Find("Left/RoleName");
        for (int i = 0; i < MAX_PET_NUMBER; i++)
        {
            Transform obj = grid.Find("pet" + i);
            arr_PetLevel[i] = obj.Find("Level").GetComponent<UILabel>();
            arr_Pet[i] = obj.GetComponent<UITexture>();
        }
        for (int i = 0; i < MAX_TAC_NUMBER; i++)
        {
            arr_Tac[i] = selectTac.Find(i.ToString());
        }
        // Fills arr_ParentPos with the three slots and routes presses on them to PosOnPress, which
        // handles both drag start and drop.
        for (int i = 0; i < 3; i++)
        {
            arr_ParentPos[i] = transform.Find("Left/" + i);
            UIEventListener.Get(arr_ParentPos[i]).onPress = PosOnPress;
        }
        UIEventListener.Get(transform.Find("BtnBg/Btn_Close")).SetHande(Click_Close);
        UIEventListener.Get(transform.Find("Right/BtnShadow/Btn_Save")).SetHande(Click_Save);
        UIEventListener.Get(transform.Find("Right/BtnBg/Btn_TacInfo")).SetHande(Click_TacInfo);
        // Ties the save and close buttons to the guide manager under string keys; a third key is
        // given to the first pet cell in initData.
        BtnGuideRegisterMgr.Instance.Register(transform.Find("Right/BtnShadow/Btn_Save").gameObject, "10008,2");
        BtnGuideRegisterMgr.Instance.Register(transform.Find("BtnBg/Btn_Close").gameObject, "10008,3");
    }

    private void Start()
    {
        InitUI();
    }

    /// <summary>
    /// Backgrounds for the non-online and online types, filled by initRes or by a lazy load in
    /// initData, and released in OnDestroy.
    /// </summary>
    private Texture singleBg;
    private Texture onlineBg;
    /// <summary>
    /// Starts independent asynchronous loads whose callbacks assign textures and atlases as each
    /// arrives, so they may land in any order. Nothing here depends on the formation data.
    /// </summary>
    private void InitUI()
    {
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/ditu_s", null, delegate (Texture x, object p)
        {
            transform.Find("Bg/TopBg").GetComponent<UITexture>().mainTexture = x;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/shared/ditu_x", null, delegate (Texture x, object p)
        {
            transform.Find("Bg/BottomBg").GetComponent<UITexture>().mainTexture = x;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/setTactical/bz_ajyy", null, delegate (Texture x, object n)
        {
            transform.Find("Right/BtnShadow").GetComponent<UITexture>().mainTexture = x;
        });
        resLoad.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/circle_fz", null, delegate (SpinePlugin sp, object n)
        {
            // The select spine ring is created hidden under Left; setSortOrder adjusts it only
            // once it exists.
            select = SpinePlugin.Instantiate(sp);
            select.gameObject.name = "Selected";
            select.gameObject.transform.parent = transform.Find("Left");
            select.gameObject.layer = 5;
            select.transform.localScale = new Vector3(100, 100, 100);
            select.gameObject.SetActive(false);
        });
        for (byte i = 0; i < 3; i++)
        {
            // The boxed byte i is passed as the load parameter, so the callback knows which slot
            // to paint. It must be unboxed as byte, because unboxing to int would throw.
            resLoad.Instance.loadResAsync<Texture>("BigBg/ui/setTactical/bz_02_rwd", i, delegate (Texture t, object p)
            {
                arr_ParentPos[(byte)p].Find("Bg").GetComponent<UITexture>().mainTexture = t;
            });
        }

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/setTactical/bz_0018_hld", null, delegate (Texture x, object i)
        {
            transform.Find("Left/Tac/Name/Bg").GetComponent<UITexture>().mainTexture = x;
        });
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/setTactical/bz_hld", null, delegate (Texture x, object i)
        {
            transform.Find("Left/FightVal/Bg").GetComponent<UITexture>().mainTexture = x;
        });
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, delegate (UIAtlas t, object p)
        {
            transform.Find("Left/FightVal").GetComponent<UISprite>().atlas = t;
            transform.Find("BtnBg/Btn_Close").GetComponent<UISprite>().atlas = t;
            transform.Find("BtnBg").GetComponent<UISprite>().atlas = t;
        });
        resLoad.Instance.loadResAsync<Texture>("Icon/item/cwk", null, delegate (Texture t, object n)
        {
            for (int i = 0; i < MAX_PET_NUMBER; i++)
            {
                arr_Pet[i].transform.Find("Frame").GetComponent<UITexture>().mainTexture = t;
            }
        });

        // Lays out the fight-value grid now instead of waiting for the grid's own update.
        fightVal.GetComponent<UIGrid>().repositionNow = true;
        fightVal.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Example: sortOrder 10 gives mainPanel depth 11 and order 10, and childPanel depth 12 and
    /// order 10. select and Speed get order 11, and the zfxq effect gets mainPanel.depth + 1, which
    /// is 12.
    /// </summary>
    public override void setSortOrder(int sortOrder)
    {
        mainPanel.depth = sortOrder + 1;
        mainPanel.sortingOrder = sortOrder;
        childPanel.depth = mainPanel.depth + 1;
        childPanel.sortingOrder = sortOrder;
        if (select != null)
            select.GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 1);
        if (Speed != null)
            Speed.GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 1);
        transform.Find("Right/BtnBg/zfxq").GetComponent<SpinePlugin>().SetSortOrder(mainPanel.depth + 1);
    }

    /// <summary>
    /// Last Tactical_DATA passed in. Display choices read data.ba, while edits go to ba.
    /// </summary>
    Tactical_DATA data;
    Action<BattleArray> func_Save;
    Action func_CloseUI;
    Action<uint, dataDefine.PETSTATE> func_changeFightPet;
    Action func_TacInfo;
    /// <summary>
    /// Deep copy of data.ba that slot, tactic and drag edits change and Click_Save sends out.
    /// </summary>
    BattleArray ba;
    private SpinePlugin select;

    /// <summary>
    /// Unboxing throws if _data is not a Tactical_DATA. The order matters: InitModel must run
    /// before the pet loop, because it fills pos1..pos3 and PetPos, which the State markers are
    /// drawn from.
    /// </summary>
    public override void initData(System.Object _data)
    {
        data = (Tactical_DATA)_data;
        ba = (BattleArray)Common.COM.DeepCopy(data.ba);
        func_Save = data.cb_Save;
        func_CloseUI = data.cb_CloseUI;
        func_changeFightPet = data.cb_changeFightPet;
        func_TacInfo = data.cb_TacInfo;
        // Online shows one background and sprite, and every other type shows the other pair; the
        // cached texture is used when available.
        string bgName = data.ba.tt == TacticalType.online ? "BigBg/ui/setTactical/bz_beij1" : "BigBg/ui/setTactical/bz_beij2";
        transform.Find("Type").GetComponent<UISprite>().spriteName = data.ba.tt == TacticalType.online ? "bz_ztbz" : "bz_drbz";
        // Saved so a later leave notification can find the leaving player's pet id in dPet.
        localTeamInfo = GameData.Instance._roleInfo.teamInfo;
        if (data.ba.tt == TacticalType.online)
        {
            if (onlineBg != null)
            {
                MidBg.mainTexture = onlineBg;
            }
            else
            {
                resLoad.Instance.loadResAsync<Texture>(bgName, null, delegate (Texture x, object p)
                {
                    onlineBg = x;
                    MidBg.mainTexture = x;
                });
            }
        }
        else
        {
            if (singleBg != null)
            {
                MidBg.mainTexture = singleBg;
            }
            else
            {
                resLoad.Instance.loadResAsync<Texture>(bgName, null, delegate (Texture x, object p)
                {
                    singleBg = x;
                    MidBg.mainTexture = x;
                });
            }
        }
        InitModel(data.ba.dic_objInfo);
        // Pet i fills grid cell i. Entries with id 0 are skipped and keep their pet+i name, so
        // Click_Pet ignores presses on them.
        for (int i = 0; i < data.l_AllPet.Count; i++)
        {
            if (data.l_AllPet[i].id != 0)
            {
                // The boxed index i comes back in the callback as n; the star count turns on Star0
                // up to Star(star-1).
                resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", i, delegate (UIAtlas t, object n)
                {
                    for (int j = 0; j < data.l_AllPet[(int)n].star; j++)
                    {
                        arr_Pet[(int)n].transform.Find("Star" + j).GetComponent<UISprite>().atlas = t;
                        arr_Pet[(int)n].transform.Find("Star" + j).gameObject.SetActive(true);
                    }
                });

                arr_PetLevel[i].text = (GameData.Instance.getPetLv(data.l_AllPet[i].exp)).ToString();
                resLoad.Instance.loadResAsync<Texture>("Icon/head/fight_" + data.l_AllPet[i].typeId, i, delegate (Texture t, object p)
                {
                    arr_Pet[(int)p].mainTexture = t;
                    arr_Pet[(int)p].MakePixelPerfect();
                });

                arr_PetLevel[i].gameObject.SetActive(true);
                // Renaming the cell to the pet id is what later lookups rely on: grid.Find(id),
                // uint.Parse in Click_Pet, and FindClearPosChild.
                arr_Pet[i].gameObject.name = data.l_AllPet[i].id.ToString();
            }
        }
        // Marks the State overlay on pets already in the formation. In the non-online types a pet
        // whose id equals a slot id is marked. In online mode only the pet stored under 10 plus
        // the local player's slot is marked, and that key is read only after the slot check
        // succeeds.
        for (int i = 0; i < data.l_AllPet.Count; i++)
        {
            if (data.l_AllPet[i].id != 0)
            {
                if (data.ba.tt == TacticalType.local || data.ba.tt == TacticalType.sportsAttack || data.ba.tt == TacticalType.sportsDefend)
                {
                    if (pos1 != 0 && data.l_AllPet[i].id == pos1)
                    {
                        grid.Find(pos1.ToString()).Find("State").gameObject.SetActive(true);
                    }
                    if (pos2 != 0 && data.l_AllPet[i].id == pos2)
                    {
                        grid.Find(pos2.ToString()).Find("State").gameObject.SetActive(true);
                    }
                    if (pos3 != 0 && data.l_AllPet[i].id == pos3)
                    {
                        grid.Find(pos3.ToString()).Find("State").gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (pos1 != 0 && pos1 == data.roleInfo.playerid && data.ba.dic_objInfo[11].id != 0)
                    {
                        grid.Find(data.ba.dic_objInfo[11].id.ToString()).Find("State").gameObject.SetActive(true);
                    }
                    if (pos2 != 0 && pos2 == data.roleInfo.playerid && data.ba.dic_objInfo[12].id != 0)
                    {
                        grid.Find(data.ba.dic_objInfo[12].id.ToString()).Find("State").gameObject.SetActive(true);
                    }
                    if (pos3 != 0 && pos3 == data.roleInfo.playerid && data.ba.dic_objInfo[13].id != 0)
                    {
                        grid.Find(data.ba.dic_objInfo[13].id.ToString()).Find("State").gameObject.SetActive(true);
                    }
                }
                // Click_Pet unboxes the first parameter as ushort and the second as short, so
                // typeId and useLv must be boxed with exactly those types.
                UIEventListener.Get(arr_Pet[i].gameObject).SetHande(Click_Pet, data.l_AllPet[i].typeId, data.l_AllPet[i].useLv);
                if (i == 0)
                {
                    BtnGuideRegisterMgr.Instance.Register(arr_Pet[i].gameObject, "10008,1");
                }
            }
        }
        // Tactic 0 is always clickable. Locked tactics keep a null handler and their unlocked
        // look, which onHide restores.
        UIEventListener.Get(arr_Tac[0]).SetHande(Click_Tactical);
        for (int i = 0; i < MAX_TAC_NUMBER - 1; i++)
        {
            if (data.ba.l_AllTacticalLv[i] > 0)
            {
                UIEventListener.Get(arr_Tac[i + 1]).SetHande(Click_Tactical);
                arr_Tac[i + 1].GetComponent<UISprite>().spriteName = "zfn0" + (i + 1);
                arr_Tac[i + 1].Find("Lv").GetComponent<UILabel>().text = "Lv." + data.ba.l_AllTacticalLv[i];
                arr_Tac[i + 1].Find("Lv").GetComponent<UILabel>().effectColor = new Color32(50, 50, 50, 255);
                arr_Tac[i + 1].Find("Lv").gameObject.SetActive(true);
            }
        }
        // Example: a fight value of 1234 yields four clones with sprites jjc_1..jjc_4 at x 0, 15,
        // 30 and 45. go is declared inside the loop, so each atlas callback sets its own digit.
        for (int i = 0; i < data.ba.fightVal.ToString().Length; i++)
        {

            GameObject go = NGUITools.AddChild(fightVal.gameObject, ValLab.gameObject);
            go.transform.GetComponent<UISprite>().spriteName = "jjc_" + data.ba.fightVal.ToString()[i];
            go.SetActive(true);
            go.transform.localPosition = new Vector3(i * 15, 0);
            resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, delegate (UIAtlas t, object p)
            {
                go.GetComponent<UISprite>().atlas = t;
            });
        }
        transform.Find("Right/BtnBg/zfxq").gameObject.SetActive(data.tacticalLvUp);
        // Selects the saved tactic through the same handler as a click, which also writes
        // tacticalId back into ba.
        Click_Tactical(arr_Tac[data.ba.tacticalId].gameObject, null);
        setFont(transform);
    }

    /// <summary>
    /// Root objects created by CreateModel, destroyed by ClearModel in reverse order.
    /// </summary>
    private List<GameObject> l_Model = new List<GameObject>();
    /// <summary>
    /// Ids standing in slots 0, 1 and 2 (Left/0..Left/2), with 0 for empty. In online mode they
    /// hold player ids; otherwise they hold player or pet ids.
    /// </summary>
    uint pos1 = 0;
    uint pos2 = 0;
    uint pos3 = 0;
    /// <summary>
    /// Resets the three slot ids and rebuilds them from the formation. Non-online: key n in 1..3
    /// maps to slot n-1, and non-player entries also enter PetPos. Online: keys 1..3 set the slot
    /// ids, and keys 11..13 map to slot key-10 and go to PetPos. For example, key 12 gives n = 2
    /// and slot arr_ParentPos[1]. Every non-empty entry gets a model under its slot's DragItem.
    /// PetPos.Add throws on a repeated id, which is why onHide clears it.
    /// </summary>
    private void InitModel(Dictionary<int, ObjInfo> dic)
    {
        pos1 = 0;
        pos2 = 0;
        pos3 = 0;
        if (dic.Count == 0)
        {
            return;
        }
        foreach (var kvp in dic)
        {
            if (kvp.Value.id == 0)
            {
                continue;
            }
            else
            {
                int n = 0;
                if (data.ba.tt == TacticalType.local || data.ba.tt == TacticalType.sportsAttack || data.ba.tt == TacticalType.sportsDefend)
                {
                    n = kvp.Key;
                    if (n == 1)
                    {
                        pos1 = kvp.Value.id;
                    }
                    if (n == 2)
                    {
                        pos2 = kvp.Value.id;
                    }
                    if (n == 3)
                    {
                        pos3 = kvp.Value.id;
                    }
                    if (!kvp.Value.isPlayer)
                    {
                        PetPos.Add(kvp.Value.id, arr_ParentPos[n - 1]);
                    }
                }
                else
                {
                    n = kvp.Key > 10 ? kvp.Key - 10 : kvp.Key;
                    if (kvp.Key < 11)
                    {
                        if (n == 1)
                        {
                            pos1 = kvp.Value.id;
                        }
                        if (n == 2)
                        {
                            pos2 = kvp.Value.id;
                        }
                        if (n == 3)
                        {
                            pos3 = kvp.Value.id;
                        }
                    }
                    else
                    {
                        PetPos.Add(kvp.Value.id, arr_ParentPos[n - 1]);
                    }
                }


                CreateModel(kvp.Value.typeId, kvp.Value.id, kvp.Value.name, kvp.Value.roleSkin, kvp.Value.weaponEf,
                    kvp.Value.fashion, arr_ParentPos[n - 1].Find("DragItem"), data.l_AllPet);
            }
        }
    }

    /// <summary>
    /// Type ids up to the JOB_YH type are built as roles with a fashion, and higher ones as
    /// objects. Both builders report back through a callback, where the model is parented, scaled,
    /// sorted and put on the UI layer. In online mode each model is named by its id and stored in
    /// dic_TeamObj so team notifications can move or remove it.
    /// </summary>
    private void CreateModel(ushort typeId, uint id, string name, ushort roleSkin, byte weaponEf, ushort fashion, Transform parent, List<structDefine.petInfo> petinfo)
    {
        ushort maxRoleTypeId = GameData.Instance.JobToTypeId(dataDefine.JOB.JOB_YH);
        if (typeId <= maxRoleTypeId)
        {
            new createObject().createRole(typeId, fashion, id, delegate (createObject.OBJECT_INFO objinfo)
            {
                objinfo.parent.transform.SetParent(parent);
                if (data.ba.tt == TacticalType.online)
                {
                    objinfo.sp.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    // The later SetSortOrder calls override this one, so online roles end at
                    // mainPanel order +3, or +4 in the middle slot.
                    objinfo.sp.SetSortOrder(mainPanel.sortingOrder + 2);
                    objinfo.parent.name = id.ToString();
                    dic_TeamObj.Add(id, objinfo.parent);
                    objinfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, new System.Action<string>(x => { }), "idle"));
                    objinfo.sp.SetSkin(roleSkin.ToString());
                    objinfo.sp.setWeaponEffect(weaponEf);
                    objinfo.parent.transform.SetAsFirstSibling();
                    objinfo.parent.transform.localScale = new Vector3(100, 100, 0);
                    objinfo.parent.transform.localPosition = new Vector3(40, 0, 0);
                    objinfo.sp.SetSortOrder(mainPanel.sortingOrder + 3);
                    // parent is a DragItem, so parent.parent is the slot; the slot named "1" draws
                    // its models one order higher than the other two.
                    if (parent.parent.name == "1")
                    {
                        objinfo.sp.SetSortOrder(mainPanel.sortingOrder + 4);
                    }
                    addRoleName(objinfo.parent.transform, name, data.ba.LeaderId == id);
                    // The child count includes the new model. The role was made first sibling, so
                    // with a pet already present it stays at x 40 beside the pet at -60. When
                    // alone it is moved back to the centre, undoing the earlier offset.
                    if (parent.childCount != 0)
                    {
                        if (parent.childCount > 1)
                        {
                            parent.GetChild(0).localPosition = new Vector3(40, 0, 0);
                        }
                        else
                        {
                            parent.GetChild(0).localPosition = Vector3.zero;
                        }
                    }
                }
                else
                {
                    objinfo.sp.SetSkin(roleSkin.ToString());
                    objinfo.sp.setWeaponEffect(weaponEf);
                    // In the non-online types the name label never shows the leader flag.
                    addRoleName(objinfo.parent.transform, name, false);
                    objinfo.parent.transform.SetAsFirstSibling();
                    objinfo.sp.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    objinfo.parent.transform.localScale = new Vector3(100, 100, 0);
                    objinfo.parent.transform.localPosition = Vector3.zero;
                    objinfo.sp.SetSortOrder(mainPanel.sortingOrder + 2);
                    if (parent.parent.name == "1")
                    {
                        objinfo.sp.SetSortOrder(mainPanel.sortingOrder + 3);
                    }
                    objinfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, new System.Action<string>(x => { }), "idle"));
                }
                l_Model.Add(objinfo.parent);
                SetLayer(objinfo.parent.gameObject, "UI");
            });
        }
        else
        {
            new createObject().createObj(typeId, id, delegate (createObject.OBJECT_INFO objinfo)
            {
                objinfo.parent.transform.SetParent(parent);
                if (data.ba.tt == TacticalType.online)
                {
                    objinfo.sp.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    // Online pets are smaller than roles and sit at x -60, to the left of their
                    // player at x 40.
                    objinfo.parent.transform.localScale = new Vector3(80, 80, 0);
                    objinfo.parent.transform.localPosition = new Vector3(0 - 60, 0, 0);
                    objinfo.sp.SetSortOrder(mainPanel.sortingOrder + 2);
                    objinfo.parent.name = id.ToString();
                    dic_TeamObj.Add(id, objinfo.parent);
                    objinfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, new System.Action<string>(x => { }), "idle"));
                    // Only pets from the local player's own list get the long-press description.
                    for (int i = 0; i < data.l_AllPet.Count; i++)
                    {
                        if (id == data.l_AllPet[i].id)
                        {
                            addOnlineDes(objinfo.parent.transform, id);
                        }
                    }
                    // The pet was not moved to first sibling, so child 0 is the player already in
                    // the slot and moves to x 40. A lone pet is child 0 itself and is centred.
                    if (parent.childCount != 0)
                    {
                        if (parent.childCount > 1)
                        {
                            parent.GetChild(0).localPosition = new Vector3(40, 0, 0);
                        }
                        else
                        {
                            parent.GetChild(0).localPosition = Vector3.zero;
                        }
                    }
                }
                else
                {
                    // The info panel is added after the model is parented and the model is made
                    // first sibling, so DragItem child 0 stays the model. PosOnPress relies on
                    // this when it reads GetChild(0).GetChild(0) for the SpinePlugin.
                    addPetT(parent, id, petinfo);
                    objinfo.parent.transform.SetAsFirstSibling();
                    objinfo.sp.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    objinfo.parent.transform.localScale = new Vector3(100, 100, 0);
                    objinfo.parent.transform.localPosition = Vector3.zero;
                    objinfo.sp.SetSortOrder(mainPanel.sortingOrder + 2);
                    if (parent.parent.name == "1")
                    {
                        objinfo.sp.SetSortOrder(mainPanel.sortingOrder + 3);
                    }
                    objinfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, new System.Action<string>(x => { }), "idle"));
                }
                l_Model.Add(objinfo.parent);
                SetLayer(objinfo.parent.gameObject, "UI");
            });
        }
    }

    /// <summary>
    /// Depth-first walk that gives the object and every descendant the layer with the given name,
    /// so the whole spine hierarchy renders with the UI camera.
    /// </summary>
    private void SetLayer(GameObject go, string layer)
    {
        int layerIndex = LayerMask.NameToLayer(layer);
        go.layer = layerIndex;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            child.gameObject.layer = layerIndex;
            SetLayer(child, layer);
        }
    }

    /// <summary>
    /// Starts listening to server notifications each time the panel is shown; onHide removes the
    /// same three handlers.
    /// </summary>
    public override void onShow()
    {
        Register();
    }
    void Register()
    {
        cmdAssign.Instance.Register(cmdAssign.CMD.nf_fightPetChange, cbFightPetChange);
        cmdAssign.Instance.Register(cmdAssign.CMD.nf_teamRoleChange, cbTeamRoleChange);
        cmdAssign.Instance.Register(cmdAssign.CMD.nf_teamJoin, cbTeamJoinOrLeave);
    }

    void UnRegister()
    {
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.nf_fightPetChange, cbFightPetChange);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.nf_teamRoleChange, cbTeamRoleChange);
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.nf_teamJoin, cbTeamJoinOrLeave);
    }

    /// <summary>
    /// Handlers are removed first, so no notification touches models while they are destroyed.
    /// Clearing PetPos and dic_TeamObj lets the next InitModel and CreateModel add the same ids
    /// again without throwing.
    /// </summary>
    public override void onHide()
    {
        UnRegister();
        PetPos.Clear();
        dic_TeamObj.Clear();
        ResetPetList();
        ClearModel();
        NGUITools.DestroyChildren(fightVal);
        // Uses the same level test as initData, so only the buttons that were unlocked get their
        // handler removed and their locked look back.
        for (int i = 0; i < MAX_TAC_NUMBER - 1; i++)
        {
            if (data.ba.l_AllTacticalLv[i] > 0)
            {
                UIEventListener.Get(arr_Tac[i + 1]).SetHande(null);
                arr_Tac[i + 1].GetComponent<UISprite>().spriteName = "zfb0" + (i + 1);
                arr_Tac[i + 1].Find("Lv").GetComponent<UILabel>().text = string.Empty;
                arr_Tac[i + 1].Find("Lv").gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Walks l_Model backwards so removal does not shift unvisited indices. It then empties every
    /// DragItem, which also removes label clones and pets placed by ShowClickPet or setOnlinePet
    /// that never entered l_Model.
    /// </summary>
    void ClearModel()
    {
        for (int i = l_Model.Count; i > 0; i--)
        {
            Destroy(l_Model[i - 1]);
            l_Model.Remove(l_Model[i - 1]);
        }
        for (int i = 0; i < arr_ParentPos.Length; i++)
        {
            NGUITools.DestroyChildren(arr_ParentPos[i].Find("DragItem"));
        }

    }

    void OnDestroy()
    {
        select = null;
        singleBg = null;
        onlineBg = null;
    }
    /// <summary>
    /// Long-press state for the Notice buttons: press sets ispress and pressPetId, and Update
    /// counts presstime and fills pressPetInfo.
    /// </summary>
    bool ispress = false;
    float presstime = 0f;
    uint pressPetId = 0;
    structDefine.petInfo pressPetInfo = null;
    /// <summary>
    /// After a Notice press is held for twice PRESS_TIME, the pressed id is looked up in the local
    /// pet list and its info panel opens at showPos. ispress is then cleared, so the panel opens
    /// once per press. If the id is not in the list, the lookup repeats every frame until release.
    /// </summary>
    private void Update()
    {
        if (ispress)
        {
            presstime += Time.deltaTime;
            if (presstime >= PRESS_TIME * 2)
            {
                for (int i = 0; i < data.l_AllPet.Count; i++)
                {
                    if (pressPetId == data.l_AllPet[i].id)
                    {
                        pressPetInfo = data.l_AllPet[i];
                        break;
                    }
                }
                if (pressPetInfo != null)
                {
                    Debug.Log("have宠物信息:" + pressPetInfo);
                    uiMgr.Instance.showUi<UI_SmallPetInfo_Panel>(uiDefine.UI_TYPE.UI_SMALLPETINFO, (_baseUi ui) =>
                    {
                        UI_SmallPetInfo_Panel.PetStuct _petdata = new UI_SmallPetInfo_Panel.PetStuct();
                        _petdata.pet = pressPetInfo;
                        _petdata.showPos = showPos;
                        ui.initData(_petdata);
                    });
                    ispress = false;
                    presstime = 0f;
                }
            }
        }

        #region 拖拽队形
        // The dragged DragItem follows the mouse only while the press is held, the drag delay has
        // passed and a slot was chosen. Its world z becomes 0.
        if (!isDown)
        {
            return;
        }
        if (!isDrag)
        {
            return;
        }
        if (dragItem == null)
        {
            return;
        }
        dragItem.position = new Vector3(UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition).x, UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition).y);
        #endregion
    }
    /// <summary>
    /// Position for the small pet info panel, chosen in press from the slot that holds the pressed
    /// Notice.
    /// </summary>
    Vector3 showPos;
    /// <summary>
    /// A press down, for the leader only and outside an ongoing drag, starts a PRESS_TIME timer
    /// whose action begins the drag. That action picks the slot's DragItem and its id, raises the
    /// model's sort order by 100 and highlights the slot. Release restores the background, drops
    /// onto the hovered slot, swaps the ids and DragItems, and rewrites ba through SetNewPos.
    /// </summary>
    private void PosOnPress(GameObject go, bool _isDown)
    {
        if (_isDown)
        {
            if (data.roleInfo.playerid != data.ba.LeaderId)
            {
                UI_MsgBox.Instance.NewBox("队长才能移动站位");
                return;
            }
            if (isDrag)
            {
                return;
            }
            isDown = true;
            StartCoroutine(Drag(delegate
            {
                // A release within PRESS_TIME has already cleared isDown, so a short tap never
                // becomes a drag.
                if (!isDown)
                {
                    return;
                }
                isDrag = true;
                switch (go.name)
                {
                    case "0":
                        dragItem = go.transform.Find("DragItem");
                        isDownPos = pos1;
                        break;
                    case "1":
                        dragItem = go.transform.Find("DragItem");
                        isDownPos = pos2;
                        break;
                    case "2":
                        dragItem = go.transform.Find("DragItem");
                        isDownPos = pos3;
                        break;
                }
                if (dragItem == null)
                {
                    return;
                }
                if (dragItem.childCount == 0)
                {
                    return;
                }
                // DragItem child 0 is the model root, and its child 0 carries the SpinePlugin.
                // Adding 100 draws the dragged model above everything else in the panel.
                sort = dragItem.transform.GetChild(0).GetChild(0).GetComponent<SpinePlugin>().GetSortingOrder();
                dragItem.transform.GetChild(0).GetChild(0).GetComponent<SpinePlugin>().SetSortOrder(sort + 100);
                selfparent = dragItem.parent;
                resLoad.Instance.loadResAsync<Texture>("BigBg/ui/setTactical/bz_02_rwd_1", null, delegate (Texture t1, object p)
                {
                    selfparent.FindChild("Bg").GetComponent<UITexture>().mainTexture = t1;
                });
                if (dragItem.gameObject.GetComponent<BoxCollider>())
                {
                    BoxCollider colllider = dragItem.gameObject.GetComponent<BoxCollider>();
                    colllider.center = Vector3.zero;
                }
                else
                {
                    BoxCollider colllider = dragItem.gameObject.AddComponent<BoxCollider>();
                    colllider.center = Vector3.zero;
                }

            }, PRESS_TIME));
        }
        else
        {
            if (selfparent != null)
            {
                resLoad.Instance.loadResAsync<Texture>("BigBg/ui/setTactical/bz_02_rwd", null, delegate (Texture t1, object p)
                {
                    selfparent.FindChild("Bg").GetComponent<UITexture>().mainTexture = t1;
                });
            }
            if (data.roleInfo.playerid != data.ba.LeaderId)
            {
                return;
            }
            isDown = false;
            isDrag = false;
            // Drop target is whatever the UI camera hovers at release. With nothing hovered the
            // item falls back to its own slot and snaps back in place.
            GameObject target = UICamera.hoveredObject;
            if (dragItem != null && dragItem.childCount != 0)
            {
                dragItem.transform.GetChild(0).GetChild(0).GetComponent<SpinePlugin>().SetSortOrder(sort);
            }
            if (target == null && dragItem != null)
            {
                target = dragItem.parent.gameObject;
            }
           

            if (target != null && dragItem != null)
            {
               
                // Only a slot has a DragItem child. Dropping anywhere else, or dragging an empty
                // DragItem, just re-centres the item.
                Transform targetDragItem = target.transform.Find("DragItem");
                if (targetDragItem == null || dragItem.childCount == 0)
                {
                    dragItem.localPosition = Vector3.zero;
                    dragItem = null;
                    return;
                }

                uint tempPos = 0;
                if (isDownPos == 0)
                {
                    return;
                }
                // Swap example: pos1 = A and pos2 = B, with B dragged from slot 1 onto slot 0,
                // gives tempPos A, then pos1 = B and pos2 = A. The model moving into the middle
                // slot is set to order +3, and models in the outer slots to +2.
                if (target.name == "0")
                {
                    dragItem.GetChild(0).GetChild(0).GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 2);
                    if (targetDragItem.childCount != 0)
                    {
                        targetDragItem.GetChild(0).GetChild(0).GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 2);
                    }
                    tempPos = pos1;
                    if (isDownPos == pos1)
                    {
                        pos1 = tempPos;
                    }
                    else if (isDownPos == pos2)
                    {
                        if (targetDragItem.childCount != 0)
                        {
                            targetDragItem.GetChild(0).GetChild(0).GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder +
                                3);
                        }
                        pos1 = pos2;
                        pos2 = tempPos;
                    }
                    else if (isDownPos == pos3)
                    {
                        pos1 = pos3;
                        pos3 = tempPos;
                    }
                }
                else if (target.name == "1")
                {
                    dragItem.GetChild(0).GetChild(0).GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 3);
                    if (targetDragItem.childCount != 0)
                    {
                        targetDragItem.GetChild(0).GetChild(0).GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder +
                            2);
                    }
                    tempPos = pos2;
                    if (isDownPos == pos1)
                    {
                        pos2 = pos1;
                        pos1 = tempPos;
                    }
                    else if (isDownPos == pos2)
                    {
                        pos2 = tempPos;
                    }

                    else if (isDownPos == pos3)
                    {
                        pos2 = pos3;
                        pos3 = tempPos;
                    }
                }

                else if (target.name == "2")
                {
                    dragItem.GetChild(0).GetChild(0).GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 2);
                    if (targetDragItem.childCount != 0)
                    {
                        targetDragItem.GetChild(0).GetChild(0).GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder +
                            2);
                    }
                    tempPos = pos3;
                    if (isDownPos == pos1)
                    {
                        pos3 = pos1;
                        pos1 = tempPos;
                    }
                    else if (isDownPos == pos2)
                    {
                        if (targetDragItem.childCount != 0)
                        {
                            targetDragItem.GetChild(0).GetChild(0).GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder +
                                3);
                        }
                        pos3 = pos2;
                        pos2 = tempPos;
                    }
                    else if (isDownPos == pos3)
                    {
                        pos3 = tempPos;
                    }
                }
                // The two DragItem objects trade parents, so each slot's models move together with
                // their labels. SetNewPos then re-keys ba to match the new ids.
                targetDragItem.SetParent(dragItem.parent);
                dragItem.SetParent(target.transform);
                dragItem.localPosition = Vector3.zero;
                targetDragItem.localPosition = Vector3.zero;
                dragItem = null;
                isDownPos = 0;
                SetNewPos();
            }
        }
    }

    /// <summary>
    /// Waits the given time and then runs the action; the action itself must check whether the
    /// press is still held.
    /// </summary>
    IEnumerator Drag(System.Action action, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action();
    }
    /// <summary>
    /// Pet id to the slot that holds it. In the non-online types ShowClickPet keeps at most two
    /// entries and removes the first enumerated one to make room.
    /// </summary>
    Dictionary<uint, Transform> PetPos = new Dictionary<uint, Transform>();

    /// <summary>
    /// Keeps only slot entries (keys up to 10) and re-keys each one by which of pos1..pos3 now
    /// holds its id. In online mode, the owner's pet entry is re-added under 10 plus the new slot.
    /// </summary>
    private void SetNewPos()
    {
        // Example: entries {1:A, 2:B, 3:empty} with pos1 = B, pos2 = A and pos3 = 0 give {1:B,
        // 2:A, 3:empty}, since the empty entry's id 0 matches pos3. The ContainsKey checks keep
        // one entry per slot, and entries matching no slot are dropped.
        Dictionary<int, ObjInfo> temp = new Dictionary<int, ObjInfo>();
        foreach (var kvp in ba.dic_objInfo)
        {
            if (kvp.Key > 10)
            {
                continue;
            }
            if (kvp.Value.id == pos1 && !temp.ContainsKey(1))
            {
                temp.Add(1, kvp.Value);
                if (ba.tt == TacticalType.online && ba.dic_objInfo.ContainsKey(kvp.Key + 10))
                {
                    temp.Add(11, ba.dic_objInfo[kvp.Key + 10]);
                }
                continue;
            }
            if (kvp.Value.id == pos2 && !temp.ContainsKey(2))
            {
                temp.Add(2, kvp.Value);
                if (ba.tt == TacticalType.online && ba.dic_objInfo.ContainsKey(kvp.Key + 10))
                {
                    temp.Add(12, ba.dic_objInfo[kvp.Key + 10]);
                }
                continue;
            }
            if (kvp.Value.id == pos3 && !temp.ContainsKey(3))
            {
                temp.Add(3, kvp.Value);
                if (ba.tt == TacticalType.online && ba.dic_objInfo.ContainsKey(kvp.Key + 10))
                {
                    temp.Add(13, ba.dic_objInfo[kvp.Key + 10]);
                }
                continue;
            }
        }
        ba.dic_objInfo = temp;
    }
    /// <summary>
    /// Online model roots keyed by player or pet id, used to move models on team changes and to
    /// delete them when a player leaves or swaps pets.
    /// </summary>
    Dictionary<uint, GameObject> dic_TeamObj = new Dictionary<uint, GameObject>();
    /// <summary>
    /// cmd[0] is a player id and cmd[1] that player's new fighting pet, or null when no pet fights.
    /// Only a player standing in one of the three slots has its slot updated; others are ignored.
    /// </summary>
    void cbFightPetChange(object[] cmd)
    {
        uint playerId = (uint)cmd[0];
        structDefine.petInfo petinfo = (structDefine.petInfo)cmd[1];
        if (playerId == pos1)
        {
            if (petinfo == null)
            {
                deleteCurPet(arr_ParentPos[0].Find("DragItem"));
            }
            else
            {
                StartCoroutine(setOnlinePet(arr_ParentPos[0].Find("DragItem"), petinfo.id, petinfo.typeId, playerId));
            }
        }
        else if (playerId == pos2)
        {
            if (petinfo == null)
            {
                deleteCurPet(arr_ParentPos[1].Find("DragItem"));
            }
            else
            {
                StartCoroutine(setOnlinePet(arr_ParentPos[1].Find("DragItem"), petinfo.id, petinfo.typeId, playerId));
            }
        }
        else if (playerId == pos3)
        {
            if (petinfo == null)
            {
                deleteCurPet(arr_ParentPos[2].Find("DragItem"));
            }
            else
            {
                StartCoroutine(setOnlinePet(arr_ParentPos[2].Find("DragItem"), petinfo.id, petinfo.typeId, playerId));
            }
        }

    }

    //队伍信息改变
    structDefine.teamInfo localTeamInfo;
    /// <summary>
    /// Copies the new slot of each listed player into pos1..pos3. Players whose model is known are
    /// moved into that slot's DragItem and centred. When the player's pet model is also known, it
    /// goes to x -60 beside the player at x 40. Players with objId 0 are skipped.
    /// </summary>
    void cbTeamRoleChange(object[] cmd)
    {
        structDefine.teamInfo teaminfo = (structDefine.teamInfo)cmd[0];
        List<structDefine.teamInfo.pInfo> playerInfo = teaminfo.lsPlayerInfo;
        localTeamInfo = teaminfo;
        for (int i = 0; i < playerInfo.Count; i++)
        {
            if (playerInfo[i].objId != 0)
            {
                switch (playerInfo[i].pos)
                {
                    case 1:
                        pos1 = playerInfo[i].objId;
                        if (dic_TeamObj.ContainsKey(playerInfo[i].objId))
                        {
                            dic_TeamObj[playerInfo[i].objId].transform.SetParent(arr_ParentPos[0].Find("DragItem"));
                            dic_TeamObj[playerInfo[i].objId].transform.localPosition = new Vector3(0, 0, 0);
                            if (teaminfo.dPet.ContainsKey(playerInfo[i].objId))
                            {
                                if (dic_TeamObj.ContainsKey(teaminfo.dPet[playerInfo[i].objId].id))
                                {
                                    dic_TeamObj[teaminfo.dPet[playerInfo[i].objId].id].transform.SetParent(arr_ParentPos[0].Find("DragItem"));
                                    dic_TeamObj[teaminfo.dPet[playerInfo[i].objId].id].transform.localPosition = new Vector3(0 - 60, 0, 0);
                                    dic_TeamObj[playerInfo[i].objId].transform.localPosition = new Vector3(40, 0, 0);
                                }
                            }
                        }
                        break;
                    case 2:
                        pos2 = playerInfo[i].objId;
                        if (dic_TeamObj.ContainsKey(playerInfo[i].objId))
                        {
                            dic_TeamObj[playerInfo[i].objId].transform.SetParent(arr_ParentPos[1].Find("DragItem"));
                            dic_TeamObj[playerInfo[i].objId].transform.localPosition = new Vector3(0, 0, 0);
                            if (teaminfo.dPet.ContainsKey(playerInfo[i].objId))
                            {
                                if (dic_TeamObj.ContainsKey(teaminfo.dPet[playerInfo[i].objId].id))
                                {
                                    dic_TeamObj[teaminfo.dPet[playerInfo[i].objId].id].transform.SetParent(arr_ParentPos[1].Find("DragItem"));
                                    dic_TeamObj[teaminfo.dPet[playerInfo[i].objId].id].transform.localPosition = new Vector3(0 - 60, 0, 0);
                                    dic_TeamObj[playerInfo[i].objId].transform.localPosition = new Vector3(40, 0, 0);
                                }
                            }
                        }
                        break;
                    case 3:
                        pos3 = playerInfo[i].objId;
                        if (dic_TeamObj.ContainsKey(playerInfo[i].objId))
                        {
                            dic_TeamObj[playerInfo[i].objId].transform.SetParent(arr_ParentPos[2].Find("DragItem"));
                            dic_TeamObj[playerInfo[i].objId].transform.localPosition = new Vector3(0, 0, 0);
                            if (teaminfo.dPet.ContainsKey(playerInfo[i].objId))
                            {
                                if (dic_TeamObj.ContainsKey(teaminfo.dPet[playerInfo[i].objId].id))
                                {
                                    dic_TeamObj[teaminfo.dPet[playerInfo[i].objId].id].transform.SetParent(arr_ParentPos[2].Find("DragItem"));
                                    dic_TeamObj[teaminfo.dPet[playerInfo[i].objId].id].transform.localPosition = new Vector3(0 - 60, 0, 0);
                                    dic_TeamObj[playerInfo[i].objId].transform.localPosition = new Vector3(40, 0, 0);
                                }
                            }
                        }
                        break;
                }
            }
        }
    }

    //队伍成员的离开
    void cbTeamJoinOrLeave(object[] cmd)
    {
        // cmd holds a boxed bool, uint and byte in that order, so the casts must match those
        // types. Only leaving is acted on; a join changes nothing here.
        bool isjoin = (bool)cmd[0];
        uint playerId = (uint)cmd[1];
        byte pos = (byte)cmd[2];
        if (!isjoin)
        {
            if (dic_TeamObj.ContainsKey(playerId))
            {
                // Empties the whole DragItem holding the player's model, removing the player and
                // its pet together. Then both ids leave dic_TeamObj and the pet leaves the saved
                // team info.
                NGUITools.DestroyChildren(dic_TeamObj[playerId].transform.parent);
                dic_TeamObj.Remove(playerId);
                if (localTeamInfo.dPet.ContainsKey(playerId))
                {
                    dic_TeamObj.Remove(localTeamInfo.dPet[playerId].id);
                    localTeamInfo.dPet.Remove(playerId);
                }
            }
        }
    }

    /// <summary>
    /// Guards run in order: role level below the pet's use level, the online one-second cooldown,
    /// an active drag, and cells still named pet+i, which hold no pet. The slot holding the local
    /// player sets SelfTr and pet key 11, 12 or 13; if the player stands in none, SelfTr keeps its
    /// earlier value and the key is 0.
    /// </summary>
    void Click_Pet(GameObject go, object[] _params)
    {
        short petLv = (short)_params[1];
        if(data.roleInfo.lv < petLv)
        {
            UI_MsgBox.Instance.NewBox("人物等级不足,无法出战");
            return;
        }
        if (petClickCold && data.ba.tt == TacticalType.online)
        {
            UI_MsgBox.Instance.NewBox("操作频繁");
            return;
        }
        if (isDrag)
        {
            return;
        }
        if (go.name.IndexOf("pet") != -1)
        {
            return;
        }
        int SelfPetKey = 0;
        uint _PetID = uint.Parse(go.name);
        ushort _PetTypeId = (ushort)_params[0];
        if (pos1 == data.roleInfo.playerid)
        {
            SelfTr = arr_ParentPos[0];
            SelfPetKey = 11;
        }
        if (pos2 == data.roleInfo.playerid)
        {
            SelfTr = arr_ParentPos[1];
            SelfPetKey = 12;
            
        }
        if (pos3 == data.roleInfo.playerid)
        {
            SelfTr = arr_ParentPos[2];
            SelfPetKey = 13;
        }
        // The cooldown is set for every type but checked only online. Its reset runs as a
        // coroutine on the comStart instance, not on this panel.
        petClickCold = true;
        DDOLSingleton<comStart>.Instance.StartCoroutine(petClickColdDown(1));
        switch (data.ba.tt)
        {
            case TacticalType.local:
            case TacticalType.sportsAttack:
            case TacticalType.sportsDefend:
                StartCoroutine(ShowClickPet(go, _PetID, _PetTypeId));
                break;

            case TacticalType.online:
                StartCoroutine(ShowOnLineClickPet(go, _PetID, _PetTypeId,SelfTr,SelfPetKey));
                break;
        }
    }

    bool petClickCold = false;
    /// <summary>
    /// A marked pet is removed from its slot and unmarked. Otherwise, with two pets already placed,
    /// the first listed one is removed; after a 0.01-second wait the new model goes to the first
    /// empty slot, or else replaces the first slot not held by the player. Example: player in slot
    /// 0, pet in slot 1 and slot 2 empty puts the new pet in slot 2, with pos3 and ba key 3 set to
    /// it. The State marker turns on at once, before the model arrives.
    /// </summary>
    private IEnumerator ShowClickPet(GameObject go, uint _PetID, ushort _PetTypeId)
    {
        createObject co = new createObject();
        Transform state = go.transform.Find("State");
        if (state.gameObject.activeSelf)
        {
            FindClearPosChild(go.name);
            state.gameObject.SetActive(false);
            PetPos.Remove(uint.Parse(go.name));
            yield return null;
        }
        else
        {
            if (PetPos.Count >= 2)
            {
                FindClearPosChild(PetPos.Keys.First().ToString());
                grid.Find(PetPos.Keys.First().ToString()).Find("State").gameObject.SetActive(false);
                PetPos.Remove(PetPos.Keys.First());
            }
            // The short wait lets the objects destroyed above leave the hierarchy before the
            // childCount checks below run.
            yield return new WaitForSeconds(0.01f);
            co.createObj(_PetTypeId, _PetID, delegate (createObject.OBJECT_INFO objinfo)
            {
                objinfo.sp.transform.localRotation = Quaternion.Euler(0, 180, 0);
                objinfo.sp.SetSortOrder(mainPanel.sortingOrder + 2);
                if (arr_ParentPos[0].Find("DragItem").childCount == 0)
                {
                    objinfo.parent.transform.SetParent(arr_ParentPos[0].Find("DragItem"));
                    addPetT(arr_ParentPos[0].Find("DragItem"), _PetID, data.l_AllPet);
                    pos1 = objinfo.id;
                    PetPos.Add(pos1, arr_ParentPos[0]);
                    changeDic(_PetID, 1);
                }
                else if (arr_ParentPos[1].Find("DragItem").childCount == 0)
                {
                    objinfo.parent.transform.SetParent(arr_ParentPos[1].Find("DragItem"));
                    // The middle slot draws its model one order higher, as in CreateModel and the
                    // drag code.
                    objinfo.sp.SetSortOrder(mainPanel.sortingOrder + 3);
                    addPetT(arr_ParentPos[1].Find("DragItem"), _PetID, data.l_AllPet);
                    pos2 = objinfo.id;
                    PetPos.Add(pos2, arr_ParentPos[1]);
                    changeDic(_PetID, 2);
                }
                else if (arr_ParentPos[2].Find("DragItem").childCount == 0)
                {
                    objinfo.parent.transform.SetParent(arr_ParentPos[2].Find("DragItem"));
                    addPetT(arr_ParentPos[2].Find("DragItem"), _PetID, data.l_AllPet);
                    pos3 = objinfo.id;
                    PetPos.Add(pos3, arr_ParentPos[2]);
                    changeDic(_PetID, 3);
                }
                else if (pos1 != data.roleInfo.playerid)
                {
                    NGUITools.DestroyChildren(arr_ParentPos[0].Find("DragItem"));
                    objinfo.parent.transform.SetParent(arr_ParentPos[0].Find("DragItem"));
                    addPetT(arr_ParentPos[0].Find("DragItem"), _PetID, data.l_AllPet);
                    pos1 = objinfo.id;
                    PetPos.Add(pos1, arr_ParentPos[0]);
                    changeDic(_PetID, 1);
                }
                else if (pos2 != data.roleInfo.playerid)
                {
                    NGUITools.DestroyChildren(arr_ParentPos[1].Find("DragItem"));
                    objinfo.parent.transform.SetParent(arr_ParentPos[1].Find("DragItem"));
                    addPetT(arr_ParentPos[1].Find("DragItem"), _PetID, data.l_AllPet);
                    pos2 = objinfo.id;
                    PetPos.Add(pos2, arr_ParentPos[1]);
                    changeDic(_PetID, 2);
                }
                else if (pos3 != data.roleInfo.playerid)
                {
                    NGUITools.DestroyChildren(arr_ParentPos[2].Find("DragItem"));
                    objinfo.parent.transform.SetParent(arr_ParentPos[2].Find("DragItem"));
                    objinfo.sp.SetSortOrder(mainPanel.sortingOrder + 3);
                    addPetT(arr_ParentPos[2].Find("DragItem"), _PetID, data.l_AllPet);
                    pos3 = objinfo.id;
                    PetPos.Add(pos3, arr_ParentPos[2]);
                    changeDic(_PetID, 3);
                }
                objinfo.parent.transform.localScale = new Vector3(100, 100, 0);
                objinfo.parent.transform.localPosition = Vector3.zero;
                SetLayer(objinfo.parent.gameObject, "UI");
                objinfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, new System.Action<string>(x => {}), "idle"));
            });
            state.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Online toggle for the player's own pet. Unmarking sends no-fight and re-centres the player
    /// model. Marking sends fight and shifts the player to x 40, clearing all other markers first
    /// if the slot already held a pet. The new pet model itself is placed only by cbFightPetChange.
    /// </summary>
    private IEnumerator ShowOnLineClickPet(GameObject go, uint _PetID, ushort _PetTypeId, Transform SelfTr, int selfpetkey)
    {
        Transform state = go.transform.Find("State");
        if (state.gameObject.activeSelf)
        {
            if (func_changeFightPet != null)
                func_changeFightPet(_PetID, dataDefine.PETSTATE.STATE_NOFIGHT);
            GameData.Instance._roleInfo.updatePetFightState(_PetID, dataDefine.PETSTATE.STATE_NOFIGHT);
            state.gameObject.SetActive(false);
            // The player's model root is named by its player id in CreateModel, which is how it is
            // found under DragItem.
            SelfTr.Find("DragItem").Find(data.roleInfo.playerid.ToString()).localPosition = Vector3.zero;
            yield return null;
        }
        else
        {
            if (SelfTr.Find("DragItem").childCount >= 2)
            {
                for (int i = 0; i < data.l_AllPet.Count; i++)
                {
                    grid.GetChild(i).Find("State").gameObject.SetActive(false);
                }
            }

            yield return new WaitForSeconds(0.01f);
            if (func_changeFightPet != null)
                func_changeFightPet(_PetID, dataDefine.PETSTATE.STATE_FIGHT);
            GameData.Instance._roleInfo.updatePetFightState(_PetID, dataDefine.PETSTATE.STATE_FIGHT);

            state.gameObject.SetActive(true);
            SelfTr.Find("DragItem").Find(data.roleInfo.playerid.ToString()).localPosition = new Vector3(40, 0, 0);
        }
    }

    /// <summary>
    /// name is a pet id as text. Every slot holding that id is emptied and its ba entry replaced by
    /// an id-0 ObjInfo, so the key stays present and SetNewPos and the saved formation see an empty
    /// slot.
    /// </summary>
    private void FindClearPosChild(string name)
    {
        if (pos1 == uint.Parse(name))
        {
            NGUITools.DestroyChildren(arr_ParentPos[0].Find("DragItem"));
            pos1 = 0;
            ba.dic_objInfo.Remove(1);
            ba.dic_objInfo.Add(1, new ObjInfo() { id = 0, name = null, typeId = 0, roleSkin = 0, isPlayer = false });
        }
        if (pos2 == uint.Parse(name))
        {
            NGUITools.DestroyChildren(arr_ParentPos[1].Find("DragItem"));
            pos2 = 0;
            ba.dic_objInfo.Remove(2);
            ba.dic_objInfo.Add(2, new ObjInfo() { id = 0, name = null, typeId = 0, roleSkin = 0, isPlayer = false });
        }
        if (pos3 == uint.Parse(name))
        {
            NGUITools.DestroyChildren(arr_ParentPos[2].Find("DragItem"));
            pos3 = 0;
            ba.dic_objInfo.Remove(3);
            ba.dic_objInfo.Add(3, new ObjInfo() { id = 0, name = null, typeId = 0, roleSkin = 0, isPlayer = false });
        }
    }

    /// <summary>
    /// Undoes the per-pet setup from initData. Renaming cells back to pet+i makes Click_Pet ignore
    /// them until the next initData; all three stars are cleared whatever the pet's count was.
    /// </summary>
    private void ResetPetList()
    {
        for (int i = 0; i < data.l_AllPet.Count; i++)
        {
            arr_Pet[i].gameObject.name = "pet" + i;
            arr_Pet[i].mainTexture = null;
            UIEventListener.Get(arr_Pet[i].gameObject).SetHande(null);
            arr_Pet[i].transform.Find("State").gameObject.SetActive(false);
            arr_PetLevel[i].text = string.Empty;
            arr_PetLevel[i].gameObject.SetActive(false);
            for (int j = 0; j < 3; j++)
            {
                arr_Pet[i].transform.Find("Star" + j).GetComponent<UISprite>().atlas = null;
                arr_Pet[i].transform.Find("Star" + j).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Resets every unlocked tactic to its normal look, so only the button clicked next shows the
    /// selected sprite and darker level outline.
    /// </summary>
    private void ResetTac()
    {
        arr_Tac[0].GetComponent<UISprite>().spriteName = "zfn00";
        for (int i = 0; i < MAX_TAC_NUMBER - 1; i++)
        {
            if (data.ba.l_AllTacticalLv[i] > 0)
            {
                arr_Tac[i + 1].GetComponent<UISprite>().spriteName = "zfn0" + (i + 1);
                arr_Tac[i + 1].Find("Lv").GetComponent<UILabel>().text = "Lv." + data.ba.l_AllTacticalLv[i];
                arr_Tac[i + 1].Find("Lv").GetComponent<UILabel>().effectColor = new Color32(50, 50, 50, 255);
                arr_Tac[i + 1].Find("Lv").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Clones the pet info template under a slot's DragItem, 250 units up and drawn above the
    /// models. It fills stars, character sprite and name from the matching petInfo, and renames its
    /// Notice to the pet id so press can parse it.
    /// </summary>
    private void addPetT(Transform parent, uint petId, List<structDefine.petInfo> petInfo)
    {
        GameObject go = Instantiate(PetT.gameObject);
        go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
        go.GetComponent<UIPanel>().sortingOrder = mainPanel.sortingOrder + 3;
        go.GetComponent<UIPanel>().depth = mainPanel.depth + 4;
        go.transform.localPosition = new Vector3(0, 250, 0);
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, delegate (UIAtlas t, object n)
        {
            go.transform.Find("Ctype").GetComponent<UISprite>().atlas = t;
            for (int i = 0; i < 3; i++)
            {
                go.transform.Find("Star" + i).GetComponent<UISprite>().atlas = t;
            }
        });
        for (int i = 0; i < petInfo.Count; i++)
        {
            if (petId == petInfo[i].id)
            {
                for (int j = 0; j < petInfo[i].star; j++)
                {
                    go.transform.Find("Star" + j).gameObject.SetActive(true);
                }
                go.transform.Find("Ctype").GetComponent<UISprite>().spriteName = "character" + (int)petInfo[i].character;
                go.transform.Find("Name").GetComponent<UILabel>().text = GameData.Instance._ldb.getJobName(petInfo[i].typeId);
            }
        }
        UIEventListener.Get(go.transform.Find("Notice")).onPress = press;
        go.transform.Find("Notice").name = petId.ToString();
        go.SetActive(true);
    }

    /// <summary>
    /// Attached to the pet model root rather than the DragItem, so it moves with the model. Its
    /// Notice is renamed to the pet id for press to read.
    /// </summary>
    private void addOnlineDes(Transform parent, uint petId)
    {
        GameObject go = Instantiate(onlineDes.gameObject);
        go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
        go.GetComponent<UIPanel>().sortingOrder = mainPanel.sortingOrder + 3;
        go.GetComponent<UIPanel>().depth = mainPanel.depth + 4;
        go.transform.localPosition = new Vector3(-1, 2, 0);
        go.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        UIEventListener.Get(go.transform.Find("Notice")).onPress = press;
        go.transform.Find("Notice").name = petId.ToString();
        go.SetActive(true);
    }

    /// <summary>
    /// Label sits under the model root at a 0.01 scale; the flag shows only when isLeader is set.
    /// </summary>
    private void addRoleName(Transform parent, string name, bool isLeader = false)
    {
        GameObject go = Instantiate(roleName.gameObject);
        go.transform.parent = parent;
        go.GetComponent<UIPanel>().sortingOrder = mainPanel.sortingOrder + 3;
        go.GetComponent<UIPanel>().depth = mainPanel.depth + 4;
        go.transform.localPosition = new Vector3(0, 2.47f, 0);
        go.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        go.transform.Find("Name").GetComponent<UILabel>().text = name;
        go.transform.Find("flag").gameObject.SetActive(isLeader);
        go.SetActive(true);
    }

    /// <summary>
    /// Replaces the slot's ba entry with a pet entry built from the local pet list. If the id is
    /// not in the list, the key is only removed.
    /// </summary>
    private void changeDic(uint _PetID, int pos)
    {
        ba.dic_objInfo.Remove(pos);
        for (int i = 0; i < data.l_AllPet.Count; i++)
        {
            if (_PetID == data.l_AllPet[i].id)
            {
                ba.dic_objInfo.Add(pos, new ObjInfo() { id = data.l_AllPet[i].id, typeId = data.l_AllPet[i].typeId, name = null, isPlayer = false, roleSkin = 0 });
            }
        }
    }

    /// <summary>
    /// Tactic 0 hides the tactic panel and shows no buff. For 1..5 the level is parsed from the
    /// label text, for example "Lv.3" gives Substring(3) = "3", and the buff text comes from the
    /// config for that tactic and level. The clicked button gets the selected look, and
    /// ba.tacticalId is set to its name.
    /// </summary>
    void Click_Tactical(GameObject go, object[] _params)
    {
        ResetTac();
        string name = null;
        string buff = null;
        Vector3 namePos = new Vector3(0, 20.5f, 0);
        string lv = null;
        switch (go.name)
        {
            case "0":
                name = "普通";
                buff = string.Empty;
                namePos = new Vector3(0, 2f, 0);
                transform.Find("Left/Tac").gameObject.SetActive(false);
                break;
            case "1":
            case "2":
            case "3":
            case "4":
            case "5":
                switch (go.name)
                {
                    case "1":
                        name = "曜震阵";
                        break;
                    case "2":
                        name = "云下阵";
                        break;
                    case "3":
                        name = "翠围阵";
                        break;
                    case "4":
                        name = "士血阵";
                        break;
                    case "5":
                        name = "地载阵";
                        break;
                }
                break;
        }
        if (go.name != "0")
        {
            transform.Find("Left/Tac").gameObject.SetActive(true);
            lv = go.transform.Find("Lv").GetComponent<UILabel>().text;
            buff = GameData.Instance._ldb.getTacticalConfig(byte.Parse(go.name), short.Parse(lv.Substring(3))).allEffect;
        }

        transform.Find("Left/Tac/Name").localPosition = namePos;
        transform.Find("Left/Tac/Name").GetComponent<UILabel>().text = name;
        transform.Find("Left/Tac/Buff").GetComponent<UILabel>().text = buff;
        go.GetComponent<UISprite>().spriteName = "zf0" + go.name;
        go.transform.Find("Lv").GetComponent<UILabel>().effectColor = new Color32(96, 96, 96, 255);
        ba.tacticalId = uint.Parse(go.name);
    }

    bool canSave = true;
    /// <summary>
    /// Only the leader may save. After a save, further clicks only show a message until the
    /// two-second coroutine sets canSave again. The callback receives ba, the edited copy, not the
    /// original data.ba.
    /// </summary>
    void Click_Save(GameObject go, object[] _params)
    {
        if (data.roleInfo.playerid != data.ba.LeaderId)
        {
            UI_MsgBox.Instance.NewBox("队长才能保存阵容");
            return;
        }
        if (canSave)
        {
            UI_MsgBox.Instance.NewBox("保存成功");
            canSave = false;
            DDOLSingleton<comStart>.Instance.StartCoroutine(BtnClickColdDown(2));
            if (func_Save != null)
            {
                func_Save(ba);
            }
        }
        else
        {
            UI_MsgBox.Instance.NewBox("操作频繁");
        }
    }

    /// <summary>
    /// Runs the caller's info callback and hides the zfxq effect shown when tacticalLvUp was set.
    /// </summary>
    void Click_TacInfo(GameObject go, object[] _params)
    {
        if (func_TacInfo != null)
        {
            func_TacInfo();
        }

        transform.Find("Right/BtnBg/zfxq").gameObject.SetActive(false);
    }
    /// <summary>
    /// Re-enables saving after the given seconds; it runs on comStart, so it does not stop with
    /// this panel's coroutines.
    /// </summary>
    private IEnumerator BtnClickColdDown(float time)
    {
        yield return new WaitForSeconds(time);
        canSave = true;
    }

    /// <summary>
    /// Ends the online pet-click cooldown set in Click_Pet.
    /// </summary>
    private IEnumerator petClickColdDown(float time)
    {
        yield return new WaitForSeconds(time);
        petClickCold = false;
    }

    /// <summary>
    /// Ignored while a drag is active. Clears the pet icons and middle background before the
    /// caller's close callback runs.
    /// </summary>
    void Click_Close(GameObject go, object[] _params)
    {
        if (isDrag)
        {
            return;
        }
        for (int i = 0; i < arr_Pet.Length; i++)
        {
            arr_Pet[i].mainTexture = null;
        }
        MidBg.mainTexture = null;
        if (func_CloseUI != null)
        {
            func_CloseUI();
        }
    }

    /// <summary>
    /// A press down records the pet id from the Notice name and an info position per slot. Online
    /// Notices sit four levels below the slot (Notice, description, model root, DragItem); local
    /// ones sit three (Notice, info panel, DragItem). Update opens the panel later; release closes
    /// it and clears the press state.
    /// </summary>
    private void press(GameObject go, bool pressed)
    {
        if (pressed)
        {
            if (data.ba.tt == TacticalType.online)
            {
                switch (go.transform.parent.parent.parent.parent.name)
                {
                    case "0":
                        showPos = new Vector3(-13, 58);
                        break;
                    case "1":
                        showPos = new Vector3(-180, -117);
                        break;
                    case "2":
                        showPos = new Vector3(-370, -2);
                        break;
                }
            }
            else
            {
                switch (go.transform.parent.parent.parent.name)
                {
                    case "0":
                        showPos = new Vector3(113, 166);
                        break;
                    case "1":
                        showPos = new Vector3(6, -13);
                        break;
                    case "2":
                        showPos = new Vector3(-183, 104);
                        break;
                }
            }
            pressPetId = uint.Parse(go.name);
            ispress = true;
        }
        else
        {
            uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_SMALLPETINFO);
            ispress = false;
            pressPetId = 0;
            presstime = 0f;
            pressPetInfo = null;
            Debug.Log("have宠物信息:" + pressPetInfo);
        }
    }

    /// <summary>
    /// Removes the slot's current pet, waits briefly, then builds the new one. The pet is placed
    /// last so child 0 stays the player, which moves to x 40 while the pet sits at x -60. Only the
    /// local player's pet gets the description.
    /// </summary>
    IEnumerator setOnlinePet(Transform parent, uint id, ushort typeid, uint playerId)
    {
        deleteCurPet(parent);
        yield return new WaitForSeconds(0.01f);
        new createObject().createObj(typeid, id, delegate (createObject.OBJECT_INFO objinfo)
        {
            objinfo.sp.transform.localRotation = Quaternion.Euler(0, 180, 0);
            objinfo.parent.transform.SetParent(parent);
            objinfo.parent.transform.SetAsLastSibling();
            objinfo.parent.transform.localScale = new Vector3(80, 80, 0);
            objinfo.parent.transform.localPosition = new Vector3(0 - 60, 0, 0);
            parent.GetChild(0).localPosition = new Vector3(40, 0, 0);
            objinfo.sp.SetSortOrder(mainPanel.sortingOrder + 2);
            SetLayer(objinfo.parent.gameObject, "UI");
            objinfo.parent.name = id.ToString();
            dic_TeamObj.Add(id, objinfo.parent);

            objinfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, new System.Action<string>(x => { }), "idle"));
            if (playerId == data.roleInfo.playerid)
            {
                addOnlineDes(objinfo.parent.transform, id);
            }
        });
    }
    /// <summary>
    /// Acts only when the slot holds exactly the player and a pet. Destroy is deferred to the end
    /// of the frame, so the pet's name can still be read for the dictionary removal; the player is
    /// then re-centred.
    /// </summary>
    void deleteCurPet(Transform parent)
    {
        if (parent.childCount == 2)
        {
            Destroy(parent.GetChild(1).gameObject);
            dic_TeamObj.Remove(uint.Parse(parent.GetChild(1).gameObject.name));
            parent.GetChild(0).localPosition = Vector3.zero;
        }
    }
    /// <summary>
    /// Slots Left/0..Left/2, indexed by slot name; index 0, 1 and 2 match pos1, pos2 and pos3.
    /// </summary>
    Transform[] arr_ParentPos = new Transform[3];
}
