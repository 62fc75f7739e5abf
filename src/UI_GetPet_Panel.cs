/*
 * Plays a pet-acquisition reveal. initRes must finish first: it loads the backdrop, instantiates
 * the getPet spine under SpinePos and the petStar spine on that spine's "star" bone, and only then
 * reports ready. initData then fills the name panel and builds the pet model through createObject.
 * In that callback it mounts the pet and the name panel on bones of the reveal spine, picks a skin
 * and starts the reveal animation. Closing by clicking the backdrop is enabled only once the first
 * reveal animation reports back. onShow clears that handler so that each showing starts locked,
 * and onHide destroys the mounted pet model.
 */
using Common;
using System;
using UnityEngine;

public class UI_GetPet_Panel : _baseUi
{
    public struct getPet_DATA
    {
        public structDefine.petInfo petInfo;
    }

    UIPanel mainPanel;
    UIPanel childPanel;
    Transform shadow;
    Transform spinePos;
    Transform namePanel;

    /// <summary>
    /// Reveal spine and star spine, both set by initRes. The initData callback dereferences
    /// getSpine, so initData must not run before initRes completes.
    /// </summary>
    Transform getSpine;
    Transform petStarSpine;
    /// <summary>
    /// Pet model mounted on the reveal spine; onHide destroys it.
    /// </summary>
    Transform petSpine;
    getPet_DATA data;

    void Awake()
    {
        mainPanel = transform.GetComponent<UIPanel>();
        childPanel = transform.Find("NamePanel").GetComponent<UIPanel>();
        getSpine = null;
        petStarSpine = null;
        shadow = transform.Find("Shadow");
        spinePos = transform.Find("SpinePos");
        namePanel = transform.Find("NamePanel");
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/getPet/hc_heidi", null, (Texture x, object i) =>
        {
            namePanel.Find("Name/Bg").GetComponent<UITexture>().mainTexture = x;
        });
        Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas t, object p) =>
        {
            namePanel.Find("Lv").GetComponent<UISprite>().atlas = t;
            namePanel.Find("Character").GetComponent<UISprite>().atlas = t;
        });
        // Fonts are set once here, while the label texts are written for each pet in initData.
        namePanel.Find("Name").GetComponent<UILabel>().trueTypeFont = Singleton<GameData>.Instance._font2;
        namePanel.Find("Lv/Val").GetComponent<UILabel>().trueTypeFont = Singleton<GameData>.Instance._font2;
    }

    public override void initData(object _data)
    {
        data = (getPet_DATA)_data;
        namePanel.Find("Name").GetComponent<UILabel>().text = Singleton<GameData>.Instance._ldb.getJobName(data.petInfo.typeId);
        // The level is derived from the pet's experience rather than stored. The character sprite
        // name is "character" plus the enum's integer value; for example, value 2 gives
        // "character2".
        namePanel.Find("Lv/Val").GetComponent<UILabel>().text = Singleton<GameData>.Instance.getPetLv(data.petInfo.exp).ToString();
        namePanel.Find("Character").GetComponent<UISprite>().spriteName = "character" + (int)data.petInfo.character;
        createObject co = new createObject();
        co.createObj(data.petInfo.typeId, data.petInfo.id, objinfo =>
        {
            petSpine = null;
            // Layer 5 is Unity's UI layer. The pet sorts one above the reveal spine so that it
            // draws in front of it.
            objinfo.parent.transform.SetParent(getSpine.GetComponent<SpinePlugin>().getBone("pet").transform);
            objinfo.parent.layer = 5;
            objinfo.parent.transform.localPosition = new Vector3(0, -1, 0);
            objinfo.parent.transform.localScale = Vector3.one;
            objinfo.sp.gameObject.layer = 5;
            objinfo.sp.SetSortOrder(getSpine.GetComponent<SpinePlugin>().GetSortingOrder()+1);
            objinfo.sp.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (string x) => { }, "idle"));
            petSpine = objinfo.parent.transform;

            namePanel.transform.SetParent(getSpine.GetComponent<SpinePlugin>().getBone("name").transform);
            namePanel.transform.localPosition = Vector3.zero;
            // The 0.01 scale offsets the ×100 scale that initRes gives the reveal spine root (100
            // × 0.01 = 1).
            namePanel.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

            // Only CHARACTER_STRONG gets skin pet_2; every other character uses pet_1.
            if(data.petInfo.character == dataDefine.PETCHARACTER.CHARACTER_STRONG)
            {
                getSpine.GetComponent<SpinePlugin>().SetSkin("pet_2");
            }
            else
            {
                getSpine.GetComponent<SpinePlugin>().SetSkin("pet_1");
            }
            
            // The callback receives an animation name. Only when that name is anim_1 are the
            // backdrop close click and the guide registration attached.
            getSpine.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (string x) => {
                if(x == "anim_1")
                {
                    UIEventListener.Get(shadow).SetHande(close_Click);
                    BtnGuideRegisterMgr.Instance.Register(shadow.gameObject, "10007,5");
                }
            },"anim_1", "anim_2"));

            getSpine.GetComponent<SpinePlugin>().onAttackEvent = () =>
            {
                // The star count selects the star animation; for example, 3 stars play anim_3, and
                // a pet with 0 stars plays none.
                if(data.petInfo.star>0)
                {
                    petStarSpine.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (string x) => { }, "anim_" + data.petInfo.star));
                }
            };
        });
        
    }

    void close_Click(GameObject go, params object[] _params)
    {
        Singleton<uiMgr>.Instance.closeUi(uiDefine.UI_TYPE.UI_GETPET);
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        // The loads are chained so that getSpine exists before the star spine is attached to its
        // bone. cb_finished runs only after both spines are in place.
        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (Texture x, object n) =>
        {
            shadow.GetComponent<UITexture>().mainTexture = x;
            Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/getPet", null, (SpinePlugin sp, object s) =>
            {
                sp = UnityEngine.Object.Instantiate(sp);
                sp.transform.parent = spinePos;
                sp.gameObject.layer = 5;
                sp.transform.localPosition = Vector3.zero;
                sp.transform.localScale = new Vector3(100, 100, 100);
                getSpine = sp.transform;
                Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/petStar", null, (SpinePlugin sp2, object s2) =>
                {
                    sp2 = UnityEngine.Object.Instantiate(sp2);
                    sp2.transform.parent = getSpine.GetComponent<SpinePlugin>().getBone("star").transform;
                    sp2.gameObject.layer = 5;
                    sp2.transform.localPosition = Vector3.zero;
                    sp2.transform.localScale = new Vector3(1, 1, 1);
                    petStarSpine = sp2.transform;
                    cb_finished(this);
                });
            });
        });
    }


    public override void onHide()
    {

        if (petSpine != null)
        {
            UnityEngine.Object.Destroy(petSpine.gameObject);
        }
    }

    public override void onShow()
    {
        // Clears the backdrop handler so a new showing cannot be closed until the reveal animation
        // enables it again.
        UIEventListener.Get(shadow).SetHande(null);
    }

    public override void setSortOrder(int sortOrder)
    {
        // Example with sortOrder 10: the main panel gets 10 (depth 11), the reveal spine 11, the
        // star spine 12 and the name panel 12 (depth 13). The spines are re-sorted only if initRes
        // has created them; the pet model keeps the order it got when it was created.
        mainPanel.sortingOrder = sortOrder;
        mainPanel.depth = sortOrder + 1;
        childPanel.sortingOrder = mainPanel.sortingOrder + 2;
        childPanel.depth = mainPanel.depth + 2;
        if(getSpine!=null)
        {
            getSpine.GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 1);
        }

        if(petStarSpine!=null)
        {
            petStarSpine.GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 2);
        }
    }
}
