/*
 * Runs a world-map screen of seven gate objects. Awake caches the UI root, the gate transforms and
 * the back button, and Start registers each gate's index for tap events. The public setTitile,
 * setBg and setOpenChapter calls fill in title art, backgrounds, level labels, and locked or
 * unlocked gate art. A tap on a gate or the back button builds or reuses a MAPID and sends it
 * through sendPack.moveTo. When fn_0x35_0x01 accepts the reply, it shows a black loading screen
 * and changes scene by the chapter in GameData's role info; gateMode picks the fallback chapter.
 */
using UnityEngine;
using Common;


/* 
 * 世界地图
 */
public class worldMap : MonoBehaviour {

    /// <summary>
    /// Template child found in Awake; setChapterLv copies it under each gate to make that gate's
    /// level label.
    /// </summary>
    private UnityEngine.Transform lvPrefab;

    /// <summary>
    /// First entry of UIRoot.list, cached in Awake; every title, background and back-button lookup
    /// searches under it, so those objects must be children of that root.
    /// </summary>
    private UIRoot ui;
    /// <summary>
    /// Added to this object in Awake and used by Start to register gate taps.
    /// </summary>
    private RayEventMgr re;

    /// <summary>
    /// Gate count; Awake, Start, setOpenChapter and OnDestroy all expect children gate0 to gate6
    /// and yun/yun0 to yun/yun6.
    /// </summary>
    private const int MAX_GATE = 7;

    /// <summary>
    /// Indexed by gate number, and that same index is the payload Start registers for each tap.
    /// </summary>
    private Transform[] arr_gates = new Transform[MAX_GATE];
    /// <summary>
    /// Stays single mode until setTitile changes it; gate_Click and back_Click read it to choose
    /// between chapter 0x65 and 0x66.
    /// </summary>
    private dataDefine.GATE_MODE gateMode = dataDefine.GATE_MODE.GATEMODEL_SINGLE;
    
    void Awake() {
        ui = UIRoot.list[0];

        re = gameObject.AddComponent<RayEventMgr>();

        lvPrefab = transform.Find("LvPrefab");

        // Gates are found by the names gate0 to gate6, so each array index matches the number in
        // the child's name.
        for (int i = 0; i < MAX_GATE; i++)
        {
            arr_gates[i] = transform.Find("gate" + i);
        }
        // Btn back
        UIEventListener.Get(ui.transform.Find("Btn_Back/Icon")).SetHande(back_Click);
    }

    void Start() {

        for (int i = 0; i < MAX_GATE; i++)
        {
            // Start runs after Awake, so re and arr_gates are already filled; the boxed int i is
            // what gate_Click later receives as obj.
            re.RegisterUpEvent(arr_gates[i], i, gate_Click);
        }
    }

    void Update() {

    }

    /// <summary>
    /// Turns a tapped gate index into a map id and asks the server to move there. For example, gate
    /// 0 in multiple mode gives chapter 0x66, gate 10 and flag 0, while gate 3 gives chapter 3,
    /// gate 0 and a flag equal to the numeric value of gateMode.
    /// </summary>
    void gate_Click(object obj)
    {
        // Expects the gate index registered in Start; Convert.ToByte throws for values outside 0
        // to 255.
        byte chapter = System.Convert.ToByte(obj);
        // Gate 0 has no chapter of its own: single mode maps it to 0x65 and multiple mode to 0x66,
        // but in none mode it stays 0 and goes on as an ordinary chapter.
        if (chapter == 0)
        {
            switch (gateMode)
            {
                case dataDefine.GATE_MODE.GATEMODEL_SINGLE:
                    chapter = 0x65;
                    break;
                case dataDefine.GATE_MODE.GATEMODEL_MULTIPLE:
                    chapter = 0x66;
                    break;
                case dataDefine.GATE_MODE.GATEMODEL_NONE:
                    break;
            }
        }

        structDefine.MAPID mapId = new structDefine.MAPID();
        mapId.chapter = chapter;
        mapId.isWorld = 0;
        mapId.gate = 0;
        // The two fallback chapters always enter at gate 10 with flag 0; every other chapter
        // enters at gate 0 with the current gateMode as its flag.
        if (chapter == 0x65 || chapter == 0x66)
        {
            mapId.flag = 0;
            mapId.gate = 10;
        }
        else
        {
            mapId.flag = (byte)gateMode;
        }

        // mapId
        sendPack.moveTo(mapId.mapId, true, true, (uint s, ParsePack p, deal_recv d) =>
        {
            // Nothing further happens unless fn_0x35_0x01 accepts the reply packet and status.
            if (!d.fn_0x35_0x01(p, s))
                return;

            // Branches on the chapter now held in GameData's role info, not on the chapter just
            // sent.
            if (Singleton<GameData>.Instance._roleInfo.mapId.chapter == 0x65)
            {
                Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                    // Fires the same guide key that setBg registers on gate 0, before the main
                    // scene is loaded.
                    GuideMgr.Instance.SpineButtonClick("10003,1");
                    DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene", null);
                });
            }
            else if (Singleton<GameData>.Instance._roleInfo.mapId.chapter == 0x66)
            {
                Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                    DDOLSingleton<changeScreen>.Instance.change<cg_lwcScene>("lwcScene", null);
                });
            }
            else // 普通场景
            {                
                // Any other chapter, such as those from gates 1 to 6, loads the chapter scene.
                Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                    DDOLSingleton<changeScreen>.Instance.change<cg_chapterScene>("chapterScene", null);
                });
            }
        });
    }

    /// <summary>
    /// Leaves the world map based on the role's current chapter. For 0x65, 0x66 and 0x67 it
    /// re-sends the current map id and loads the main, lwc or home scene. For any other chapter it
    /// moves to gate 10 of chapter 0x65 or 0x66, as chosen by gateMode.
    /// </summary>
    void back_Click(GameObject go, object[] _params) {
        if (Singleton<GameData>.Instance._roleInfo.mapId.chapter == 0x65) {
            // mapId
            sendPack.moveTo(Singleton<GameData>.Instance._roleInfo.mapId.mapId, true, true, (uint s, ParsePack p, deal_recv d) => {
                if (!d.fn_0x35_0x01(p, s))
                    return;
                Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                    DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene", null);
                });
            });
        }
        else if (Singleton<GameData>.Instance._roleInfo.mapId.chapter == 0x66) {
            // mapId
            sendPack.moveTo(Singleton<GameData>.Instance._roleInfo.mapId.mapId, true, true, (uint s, ParsePack p, deal_recv d) => {
                if (!d.fn_0x35_0x01(p, s))
                    return;
                Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                    DDOLSingleton<changeScreen>.Instance.change<cg_lwcScene>("lwcScene", null);
                });
            });
        }
        else if (Singleton<GameData>.Instance._roleInfo.mapId.chapter == 0x67)
        { 
            // mapId
            sendPack.moveTo(Singleton<GameData>.Instance._roleInfo.mapId.mapId, true, true, (uint s, ParsePack p, deal_recv d) => {
                if (!d.fn_0x35_0x01(p, s))
                   return;
                Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                    DDOLSingleton<changeScreen>.Instance.change<cg_homeScene>("homeScene", null);
                });
            });
        }
        else {
            // Fallback for every other current chapter: only single mode goes to 0x65 and the main
            // scene, while both multiple and none modes take the else branch to 0x66 and lwcScene.
            structDefine.MAPID mapId = new structDefine.MAPID();
            if (gateMode == dataDefine.GATE_MODE.GATEMODEL_SINGLE)
            {
                mapId.chapter = 0x65;
                mapId.gate = 10;
                mapId.isWorld = 0;
                mapId.flag = 0;
                // mapId
                sendPack.moveTo(mapId.mapId, true, true, (uint s, ParsePack p, deal_recv d) =>
                {
                    if (!d.fn_0x35_0x01(p, s))
                        return;
                    Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                        DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene", null);
                    });
                });
            }
            else
            {
                mapId.chapter = 0x66;
                mapId.gate = 10;
                mapId.isWorld = 0;
                mapId.flag = 0;
                // mapId
                sendPack.moveTo(mapId.mapId, true, true, (uint s, ParsePack p, deal_recv d) =>
                {
                    if (!d.fn_0x35_0x01(p, s))
                        return;
                    Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () => {
                        DDOLSingleton<changeScreen>.Instance.change<cg_lwcScene>("lwcScene", null);
                    });
                });
            }
        }
    }

    /// <summary>
    /// Stores the mode that gate_Click and back_Click read later, then loads the title texture for
    /// single or multiple mode. None mode still updates the stored mode but leaves the title
    /// texture unchanged.
    /// </summary>
    public void setTitile(dataDefine.GATE_MODE gateMode) 
    {
        this.gateMode = gateMode;
        if (gateMode == dataDefine.GATE_MODE.GATEMODEL_SINGLE)
        {
            Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/worldMap/ditu_dr", null, (Texture x, object p) =>
            {
                ui.transform.Find("Bg/Title").GetComponent<UITexture>().mainTexture = x;
            });
        }
        else if(gateMode == dataDefine.GATE_MODE.GATEMODEL_MULTIPLE)
        {
            Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/worldMap/ditu_zd", null, (Texture x, object p) =>
            {
                ui.transform.Find("Bg/Title").GetComponent<UITexture>().mainTexture = x;
            });
        }

    }
    /// <summary>
    /// Starts async loads for the shared top and bottom bars, the map backdrop, the title frame and
    /// the back-button atlas, then adds a level label under each gate. Each load callback fills its
    /// target whenever it finishes, so the order of the calls here does not decide the order things
    /// appear.
    /// </summary>
    public void setBg() {
		Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/ditu_s", null, (Texture x, object p) => {
	        ui.transform.Find("Bg/TopBg").GetComponent<UITexture>().mainTexture = x;      
	    });
	
		// The backdrop is a SpriteRenderer under this object, not a UI texture under the root,
		// which is why it is loaded as a Sprite.
		Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/beijing", null, (Sprite x, object p) => {
	        transform.Find("Bg").GetComponent<SpriteRenderer>().sprite = x;      
	    });

		Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/shared/ditu_x", null, (Texture x, object p) => {
	        ui.transform.Find("Bg/BottomBg").GetComponent<UITexture>().mainTexture = x;      
	    });

        Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/worldMap/ditu_dk", null, (Texture x, object p) => {
            ui.transform.Find("Bg/Title/Bg").GetComponent<UITexture>().mainTexture = x;
        });

        // The back button and its icon share one atlas, so both are set in the same callback.
        Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas _atlas, object p) => {
	        ui.transform.Find("Btn_Back").GetComponent<UISprite>().atlas = _atlas;
	        ui.transform.Find("Btn_Back/Icon").GetComponent<UISprite>().atlas = _atlas;
	    });

        // Gate 0 reads the description of chapter 0x65, the same chapter gate_Click uses for it in
        // single mode, and shows the level in white without brackets. Gates 1 to 6 read chapters 1
        // to 6, each with its own NGUI colour tag and brackets.
        setChapterLv(transform.Find("gate0/Lv"), "[FFFFFF]" + Singleton<GameData>.Instance._ldb.getChapterDes(0x65).recomondLv);
        setChapterLv(transform.Find("gate1/Lv"), "[1AFB2A]( " + Singleton<GameData>.Instance._ldb.getChapterDes(1).recomondLv + " )");
        setChapterLv(transform.Find("gate2/Lv"), "[C2D027]( " + Singleton<GameData>.Instance._ldb.getChapterDes(2).recomondLv + " )");
        setChapterLv(transform.Find("gate3/Lv"), "[80CCFC]( " + Singleton<GameData>.Instance._ldb.getChapterDes(3).recomondLv + " )");
        setChapterLv(transform.Find("gate4/Lv"), "[FABFFE]( " + Singleton<GameData>.Instance._ldb.getChapterDes(4).recomondLv + " )");
        setChapterLv(transform.Find("gate5/Lv"), "[F7BF68]( " + Singleton<GameData>.Instance._ldb.getChapterDes(5).recomondLv + " )");
        setChapterLv(transform.Find("gate6/Lv"), "[F62C2C]( " + Singleton<GameData>.Instance._ldb.getChapterDes(6).recomondLv + " )");
        // Reads arr_gates, so setBg must run after Awake; the key matches the one gate_Click fires
        // once chapter 0x65 is reached.
        BtnGuideRegisterMgr.Instance.Register(arr_gates[0].gameObject, "10003,1");
    }

    /// <summary>
    /// Each call adds a new copy of lvPrefab as a child of parent, and nothing here removes earlier
    /// copies.
    /// </summary>
    void setChapterLv(Transform parent, string cont) {
        GameObject nlv = NGUITools.AddChild(parent.gameObject, lvPrefab.gameObject);
        // The copy is moved to the UI layer and given GameData's shared font, so it renders with
        // the other UI text.
        Common.COM.SetLayer(nlv.transform, "UI");
        nlv.GetComponent<UILabel>().trueTypeFont = Singleton<GameData>.Instance._font2;
        nlv.GetComponent<UILabel>().text = cont;
        // A uniform local scale of about 1/72 on each axis, set on the copy after it is parented.
        nlv.transform.localScale = new UnityEngine.Vector3(
            0.0138888888888889f,
            0.0138888888888889f,
            0.0138888888888889f);
        // The copy is activated only after its layer, font, text and scale are all set.
        nlv.SetActive(true);
    }

    /// <summary>
    /// Gates with an index up to chapter are open: their collider is turned on and unlocked art
    /// loads. Higher gates get a cloud sprite and locked art. For example, chapter 2 opens gates 0,
    /// 1 and 2 and clouds 3 to 6, while chapter 6 or more opens all seven. Colliders on locked
    /// gates are not changed here.
    /// </summary>
    public void setOpenChapter(byte chapter)
    {
        for(int i = 0; i < MAX_GATE; ++i)
        {
            if (i > chapter)
            {
                // i is passed as the load state and read back as n, because every lambda in this
                // loop would otherwise share the one loop variable, which may have moved on by the
                // time an async callback runs.
                Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_yun", i, (Sprite x, object n) =>
                {
                    transform.Find("yun/yun" + (int)n).GetComponent<SpriteRenderer>().sprite = x;
                });
                // Locked art for each gate: the gate sprite loads first, and only inside its
                // callback does the name sprite with the _1 suffix start loading for gate N/Name.
                switch (i)
                {
                    case 0:
                        {
                            Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_12_db6", i, (Sprite x, object n) =>
                            {
                                transform.Find("gate" + (int)n).GetComponent<SpriteRenderer>().sprite = x;
                                // The name load passes null as state and reuses n, captured from
                                // the outer callback.
                                Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_06_dmk_1", null, (Sprite y, object z) =>
                                {
                                    this.transform.Find("gate" + (int)n + "/Name").GetComponent<SpriteRenderer>().sprite = y;
                                });
                            });
                        }
                        break;

                    case 1:
                        {
                            Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_06_db3", i, (Sprite x, object n) =>
                            {
                                transform.Find("gate" + (int)n).GetComponent<SpriteRenderer>().sprite = x;
                                Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_07_dmk_1", null, (Sprite y, object z) =>
                                {
                                    this.transform.Find("gate" + (int)n + "/Name").GetComponent<SpriteRenderer>().sprite = y;
                                });
                            });
                        }
                        break;

                    case 2:
                        {
                            Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_08_db4", i, (Sprite x, object n) =>
                            {
                                transform.Find("gate" + (int)n).GetComponent<SpriteRenderer>().sprite = x;
                                Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_08_dmk_1", null, (Sprite y, object z) =>
                                {
                                    this.transform.Find("gate" + (int)n + "/Name").GetComponent<SpriteRenderer>().sprite = y;
                                });
                            });
                        }
                        break;

                    case 3:
                        {
                            Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_16_db8", i, (Sprite x, object n) =>
                            {
                                transform.Find("gate" + (int)n).GetComponent<SpriteRenderer>().sprite = x;
                                Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_02_dmk_1", null, (Sprite y, object z) =>
                                {
                                    this.transform.Find("gate" + (int)n + "/Name").GetComponent<SpriteRenderer>().sprite = y;
                                });
                            });
                        }
                        break;

                    case 4:
                        {
                            Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_10_db5", i, (Sprite x, object n) =>
                            {
                                transform.Find("gate" + (int)n).GetComponent<SpriteRenderer>().sprite = x;
                                Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_01_dmk_1", null, (Sprite y, object z) =>
                                {
                                    this.transform.Find("gate" + (int)n + "/Name").GetComponent<SpriteRenderer>().sprite = y;
                                });
                            });
                        }
                        break;

                    case 5:
                        {
                            Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_02_db1", i, (Sprite x, object n) =>
                            {
                                transform.Find("gate" + (int)n).GetComponent<SpriteRenderer>().sprite = x;
                                Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_04_dmk_1", null, (Sprite y, object z) =>
                                {
                                    this.transform.Find("gate" + (int)n + "/Name").GetComponent<SpriteRenderer>().sprite = y;
                                });
                            });
                        }
                        break;

                    case 6:
                        {
                            Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_04_db2", i, (Sprite x, object n) =>
                            {
                                transform.Find("gate" + (int)n).GetComponent<SpriteRenderer>().sprite = x;
                                Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_05_dmk_1", null, (Sprite y, object z) =>
                                {
                                    this.transform.Find("gate" + (int)n + "/Name").GetComponent<SpriteRenderer>().sprite = y;
                                });
                            });
                        }
                        break;
                }

            }
            else
            {
                // 碰撞体开启
                transform.Find("gate" + i).GetComponent<BoxCollider>().enabled = true;

                // Unlocked art follows the same two-step chain as the locked table, with different
                // gate sprites and name sprites without the _1 suffix.
                switch (i)
                {
                    case 0:
                        {
                            Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_11_db6", i, (Sprite x, object n) =>
                            {
                                transform.Find("gate" + (int)n).GetComponent<SpriteRenderer>().sprite = x;
                                Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_06_dmk", null, (Sprite y, object z) =>
                                {
                                    this.transform.Find("gate" + (int)n + "/Name").GetComponent<SpriteRenderer>().sprite = y;
                                });
                            });
                        }
                        break;

                    case 1:
                        {
                            Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_05_db3", i, (Sprite x, object n) =>
                            {
                                transform.Find("gate" + (int)n).GetComponent<SpriteRenderer>().sprite = x;
                                Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_07_dmk", null, (Sprite y, object z) =>
                                {
                                    this.transform.Find("gate" + (int)n + "/Name").GetComponent<SpriteRenderer>().sprite = y;
                                });
                            });
                        }
                        break;

                    case 2:
                        {
                            Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_07_db4", i, (Sprite x, object n) =>
                            {
                                transform.Find("gate" + (int)n).GetComponent<SpriteRenderer>().sprite = x;
                                Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_08_dmk", null, (Sprite y, object z) =>
                                {
                                    this.transform.Find("gate" + (int)n + "/Name").GetComponent<SpriteRenderer>().sprite = y;
                                });
                            });
                        }
                        break;

                    case 3:
                        {
                            Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_15_db8", i, (Sprite x, object n) =>
                            {
                                transform.Find("gate" + (int)n).GetComponent<SpriteRenderer>().sprite = x;
                                Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_02_dmk", null, (Sprite y, object z) =>
                                {
                                    this.transform.Find("gate" + (int)n + "/Name").GetComponent<SpriteRenderer>().sprite = y;
                                });
                            });
                        }
                        break;

                    case 4:
                        {
                            Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_09_db5", i, (Sprite x, object n) =>
                            {
                                transform.Find("gate" + (int)n).GetComponent<SpriteRenderer>().sprite = x;
                                Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_01_dmk", null, (Sprite y, object z) =>
                                {
                                    this.transform.Find("gate" + (int)n + "/Name").GetComponent<SpriteRenderer>().sprite = y;
                                });
                            });
                        }
                        break;

                    case 5:
                        {
                            Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_01_db1", i, (Sprite x, object n) =>
                            {
                                transform.Find("gate" + (int)n).GetComponent<SpriteRenderer>().sprite = x;
                                Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_04_dmk", null, (Sprite y, object z) =>
                                {
                                    this.transform.Find("gate" + (int)n + "/Name").GetComponent<SpriteRenderer>().sprite = y;
                                });
                            });
                        }
                        break;

                    case 6:
                        {
                            Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_03_db2", i, (Sprite x, object n) =>
                            {
                                transform.Find("gate" + (int)n).GetComponent<SpriteRenderer>().sprite = x;
                                Singleton<resLoad>.Instance.loadResAsync<Sprite>("BigBg/worldMap/ditu_05_dmk", null, (Sprite y, object z) =>
                                {
                                    this.transform.Find("gate" + (int)n + "/Name").GetComponent<SpriteRenderer>().sprite = y;
                                });
                            });
                        }
                        break;
                }

            }
        }
    }

    /// <summary>
    /// Clears the sprite on each cloud child, yun0 to yun6, including those setOpenChapter never
    /// filled; Find needs all seven children to exist.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < MAX_GATE; ++i)
        {
            transform.Find("yun/yun" + i).GetComponent<SpriteRenderer>().sprite = null;
        }
    }
}
