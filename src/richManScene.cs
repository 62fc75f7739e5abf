/*
 * Runs the board-game scene. It loads the background and cell sprites one after another, then
 * creates the dice spine and the panel. It lays out one clone of the grid template per map cell
 * and places the player's role on its current cell. Dice results arrive through the
 * fc_throwTheDice command: the handler plays the dice animation, builds the list of cells to walk
 * and moves the role along them, then shows either a single award or, when the run ends, a box
 * panel and a rebuilt board. mapid and curGridIndex are set by CreateGrid and advanced on each
 * throw; objinfo holds the role.
 */
using LitJson;
using Common;
using UnityEngine.SceneManagement;
using structDefine;
using UnityEngine.UI;
using static uiDefine;
using UnityEngine;
using System.Collections.Generic;
using System;
using ldbDefine;

public class richManScene : MonoBehaviour
{
    public SpriteRenderer bg;
    public SpriteRenderer beginGridSp;
    private Sprite bestGirdSp;
    private Sprite normalGirdSp;
    private Sprite nullGridSp;
    public GameObject grid;
    private UI_RichMan_Panel richManUI;
    /// <summary>
    /// Maps string keys to the three cell sprites; it is filled once in SetBg and handed to every
    /// RichManGridItem.InitData call, so CreateGrid must run after SetBg has finished.
    /// </summary>
    private Dictionary<string, Sprite> diTexDic = new Dictionary<string, Sprite>();
    private byte mapid;
    /// <summary>
    /// One-based position of the role on the map; 0 means the role stands on the start point off
    /// the board, which is why cells are read at index curGridIndex - 1.
    /// </summary>
    private int curGridIndex;
    private RichManMapInfo mapInfo;
    List<RichManGridItem> gridItemList = new List<RichManGridItem>();

    public SpinePlugin diceSpine;
    /// <summary>
    /// Set only when createRole calls back inside CreateRoleObj; the throw handler and the reuse
    /// branch of CreateGrid both dereference it.
    /// </summary>
    private createObject.OBJECT_INFO objinfo;

    /// <summary>
    /// Each load starts inside the previous load's callback, so the steps run strictly in order and
    /// loadFinish fires only after every sprite, the dice and the panel request exist.
    /// </summary>
    public void SetBg(Action loadFinish)
    {
        resLoad.Instance.loadResAsync<Sprite>("BigBg/richManScene/beij1", null,
            (Sprite _bg, object obj) =>
            {
                bg.sprite = _bg;

                resLoad.Instance.loadResAsync<Sprite>("BigBg/richManScene/ygf_gz4", null,
                    (Sprite _begin, object _b) =>
                    {
                        beginGridSp.sprite = _begin;
                        resLoad.Instance.loadResAsync<Sprite>("BigBg/richManScene/ygf_gz1", null,
                            (Sprite gz1, object _gz1) =>
                            {
                                bestGirdSp = gz1;
                                resLoad.Instance.loadResAsync<Sprite>("BigBg/richManScene/ygf_gz2", null,
                                    (Sprite gz2, object _gz2) =>
                                    {
                                        normalGirdSp = gz2;
                                        resLoad.Instance.loadResAsync<Sprite>("BigBg/richManScene/ygf_gz3", null,
                                            (Sprite gz3, object _gz3) =>
                                            {
                                                nullGridSp = gz3;
                                                // Dictionary.Add throws on a key that is already
                                                // present, so this chain can complete only once per
                                                // instance.
                                                diTexDic.Add("8", nullGridSp);
                                                diTexDic.Add("5", normalGirdSp);
                                                diTexDic.Add("1", bestGirdSp);

                                                resLoad.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/dice", null,
                                                    (SpinePlugin sp, object obj1) =>
                                                    {
                                                        diceSpine = GameObject.Instantiate(sp);
                                                        // Parents the dice under the camera's "Wall" child
                                                        // so it follows the camera; it stays hidden until
                                                        // the panel plays it.
                                                        diceSpine.transform.parent = Camera.main.transform.Find("Wall");
                                                        diceSpine.transform.localPosition = new Vector3(1.1f, 0, 10);
                                                        diceSpine.transform.localScale = Vector3.one;
                                                        diceSpine.gameObject.SetActive(false);
                                                        ShowUi();
                                                        loadFinish();
                                                    });
                                            });
                                    });
                            });
                    });
            });
    }

    //显示UI面板
    void ShowUi()
    {
        // The panel's buttons call back into this scene, and richManUI is only set once this
        // callback runs, so a throw result before then has no panel to re-enable.
        uiMgr.Instance.showUi<UI_RichMan_Panel>(uiDefine.UI_TYPE.UI_RICHMAN, (ui) =>
        {
            var data = new UI_RichMan_Panel.richManData();

            data.throwDice = () => { sendPack.Throwthedice(true); };
            data.backFunc = () =>
            {
                LoadingMgr.Instance.Show(ShowLoadingType.BLACK, () =>
                {
                    DDOLSingleton<changeScreen>.Instance.change<cg_lwcScene>("lwcScene");
                });
            };
            data.buyDiceFunc = () =>
            {
                sendPack.BuyDice();
            };
            // The dice count is copied from role data when the panel opens and is not refreshed by
            // this method.
            data.hasNum = Singleton<GameData>.Instance._roleInfo.checkerboardInfo.canUseTime;
            data.addDiceForce = AddDiceFore;
            data.diceSpine = diceSpine;
            ui.initData(data);
            richManUI = (UI_RichMan_Panel)ui;
        });
    }

    /// <summary>
    /// Registering in Awake and removing in OnDestroy ties the throw handler to this component's
    /// lifetime.
    /// </summary>
    void Awake()
    {
        cmdAssign.Instance.Register(cmdAssign.CMD.fc_throwTheDice, cb_throwDic);
    }

    void OnDestroy()
    {
        cmdAssign.Instance.UnRegister(cmdAssign.CMD.fc_throwTheDice, cb_throwDic);
    }

    /// <summary>
    /// obj[1] is the dice value and obj[2] marks the end of a run. obj[3] is read as a List of
    /// itemCount when the run ends and as a single itemCount otherwise.
    /// </summary>
    void cb_throwDic(object[] obj)
    {
        byte saiziNum = (byte)obj[1];
        bool isEnd = (bool)obj[2];

        // The walk logic runs in the callback of the dice animation, whose name is built from the
        // value, for example "anim_4".
        diceSpine.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, aniName =>
        {
            Dictionary<string, RichManMapInfo> mapDic = Common.Singleton<GameData>.Instance._ldb.getRichManMapInfo;

            // Cell numbers in gridList are one-based, from 1 to totalGridNum.
            var totalGridNum = mapDic[mapid.ToString()].gridInfoList.Count;
            List<int> gridList = new List<int>();
            //普通情况
            if (curGridIndex + saiziNum < totalGridNum)
            {
                // Example with 20 cells: at 3 with a throw of 4, cells 4, 5, 6 and 7 are walked
                // and the position becomes 7.
                for (int i = (int)(curGridIndex + 1); i <= curGridIndex + saiziNum; i++)
                {
                    gridList.Add(i);
                }

                curGridIndex += saiziNum;
            }
            //刚刚好
            else if (curGridIndex + saiziNum == totalGridNum)
            {
                // Example: at 16 with a throw of 4, cells 17 to 20 are walked and the position
                // becomes 20, the last cell.
                for (int i = curGridIndex + 1; i <= totalGridNum; i++)
                {
                    gridList.Add(i);
                }

                curGridIndex += saiziNum;
            }
            //需要绕一圈
            else if (curGridIndex + saiziNum > totalGridNum)
            {
                // Overshooting bounces back from the last cell. Example: at 18 with a throw of 5,
                // the role walks 19 and 20, lastNum is 3 and the new position is 17, so the
                // backward loop adds 19, 18 and 17.
                for (int i = curGridIndex + 1; i <= totalGridNum; i++)
                {
                    gridList.Add(i);
                }

                int lastNum = curGridIndex + saiziNum - totalGridNum;
                curGridIndex = totalGridNum - lastNum;

                for (int i = (int)(totalGridNum - 1); i >= totalGridNum - lastNum; i--)
                {
                    gridList.Add(i);
                }
            }

            List<Vector3> posList = new List<Vector3>();
            List<RichManGridInfo> gridInfoList = Common.Singleton<GameData>.Instance._ldb.getRichManMapInfo[mapid.ToString()].gridInfoList;
            for (int i = 0; i < gridList.Count; i++)
            {
                // Converts the one-based cell number back to a list index; z copies posY, the same
                // placement CreateGrid uses for the cells.
                var info = gridInfoList[gridList[i] - 1];
                posList.Add(new Vector3((float)info.posX, (float)info.posY,(float)info.posY));
            }

            // The role's parent object is what moves; once it arrives, the award or box is shown
            // and the camera and dice button are updated.
            MoveMgr.Move(objinfo.parent.transform, posList,objinfo.sp , () =>
            {
                objinfo.parent.transform.localPosition = new Vector3(objinfo.parent.transform.localPosition.x, objinfo.parent.transform.localPosition.y, objinfo.parent.transform.localPosition.z);
                if (isEnd)
                {
                    uiMgr.Instance.showUi<UI_OpenBox_Panel>(UI_TYPE.UI_OPENBOX, (ui) =>
                    {
                        UI_OpenBox_Panel.OpenBoxStruct o = new UI_OpenBox_Panel.OpenBoxStruct();
                        // The box id and the item list from obj[3] are passed unchanged to the
                        // open-box panel.
                        o.boxId = 3;
                        o.lis = (List<itemCount>)obj[3];
                        o.Close = () =>
                        {
                            uiMgr.Instance.closeUi(UI_TYPE.UI_OPENBOX);
                        };

                        ui.initData(o);
                    });

                    // Rebuilding re-reads the map id and position from role data, so the board can
                    // switch maps and the role returns to the start point.
                    CreateGrid();
                }
                else
                {
                    ShowAward((itemCount)obj[3]);
                }
                // The camera target is taken after CreateGrid, so at the end of a run it follows
                // the role back to the start point.
                Camera.main.GetComponent<RichManCamera>().SetTargetPos(objinfo.parent.transform.position);
                richManUI.DisableDiceBtn(true);
            }, 5, true);
        }, "anim_" + saiziNum));

    }

    /// <summary>
    /// The first call clones the grid template and creates the role. Later calls reuse the existing
    /// cells by index, so the current map must have no more cells than gridItemList holds.
    /// </summary>
    public void CreateGrid()
    {
        mapid = Common.Singleton<GameData>.Instance._roleInfo.checkerboardInfo.checkerboardId;
        curGridIndex = (int)Common.Singleton<GameData>.Instance._roleInfo.checkerboardInfo.curIdx;

        Dictionary<string, RichManMapInfo> mapDic = Common.Singleton<GameData>.Instance._ldb.getRichManMapInfo;
        mapInfo = mapDic[mapid.ToString()];

        List<RichManGridInfo> gridInfoList = mapInfo.gridInfoList;

        if (gridItemList.Count <= 0)
        {
            for (int i = 0; i < gridInfoList.Count; i++)
            {
                var g = GameObject.Instantiate(grid);
                // Each clone is named after its cell index and placed beside the template under
                // the same parent.
                g.name = gridInfoList[i].index.ToString();
                g.transform.parent = grid.transform.parent;
                g.transform.localScale = Vector3.one;
                g.SetActive(true);
                g.transform.localPosition = new Vector3((float)gridInfoList[i].posX, (float)gridInfoList[i].posY, (float)gridInfoList[i].posY);
                g.GetComponent<RichManGridItem>().InitData(gridInfoList[i], diTexDic);
                gridItemList.Add(g.GetComponent<RichManGridItem>());
            }

            // The role is created only on the first build; later builds move the existing role
            // object instead.
            CreateRoleObj();
        }
        else
        {
            for (int i = 0; i < gridInfoList.Count; i++)
            {
                gridItemList[i].transform.localPosition = new Vector3((float)gridInfoList[i].posX, (float)gridInfoList[i].posY, (float)gridInfoList[i].posY);
                gridItemList[i].InitData(gridInfoList[i], diTexDic);
            }
            // The same start point that CreateRoleObj uses when curGridIndex is 0.
            objinfo.parent.transform.localPosition = new Vector3(-11.7f, 0, 0);
        }
    }

    public void CreateRoleObj()
    {
        //默认的都是目前到达的格子
        Vector3 beginPos;
        // Example: curGridIndex 3 reads gridInfoList[2], the third cell.
        if (curGridIndex == 0)
        {
             beginPos = new Vector3(-11.7f, 0, 0);
        }
        else
        {
            var posx = mapInfo.gridInfoList[curGridIndex - 1].posX;
            var posy = mapInfo.gridInfoList[curGridIndex - 1].posY;

            beginPos = new Vector3((float)posx, (float)posy,(float)posy);
        }

        // The camera is aimed at the start position before the role exists, since the role is
        // created asynchronously.
        Camera.main.GetComponent<RichManCamera>().SetTargetPos(beginPos);
        getRoleInfo i = Common.Singleton<GameData>.Instance._roleInfo;
        (new createObject()).createRole(  Common.Singleton<GameData>.Instance.JobToTypeId(i.job), i.createPinfo().fashion, Common.Singleton<GameData>.Instance._roleInfo.playerid, 
        
        (createObject.OBJECT_INFO obj) =>
        { objinfo = obj;
            obj.parent.transform.SetParent(transform);

            // The skin comes from the item in slot 1 when it is equipment: its typeId selects the
            // skin and its weapon light sets the effect. Otherwise skin "0" is used.
            itemInfo s = Common.Singleton<GameData>.Instance._roleInfo.getItemBySlot(1);
            equipInfo e = null;
            if (s != null)
            {
                if (s.isEquip)
                    e = (equipInfo)s;
            }
            if (e == null)
            {
                objinfo.sp.SetSkin("0");
            }
            else
            {
                objinfo.sp.SetSkin(e.itemCount.typeId.ToString());

                byte el = (byte)e.getWeaponLight();
                objinfo.sp.setWeaponEffect(el);
            }
            obj.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "idle_city"));

            obj.sp.SetSortOrder(2);
            // The 180-degree turn about Y mirrors the role sprite.
            objinfo.sp.transform.localRotation = Quaternion.Euler(0, 180, 0);
            obj.parent.transform.localPosition = beginPos;
            obj.parent.transform.localScale = Vector3.one;


        } );
    }

    /// <summary>
    /// Passed to the panel as addDiceForce so the panel can push the dice's Rigidbody2D.
    /// </summary>
    void AddDiceFore(Vector3 force)
    {
        diceSpine.gameObject.GetComponent<Rigidbody2D>().AddForce(force);
    }

    void ShowAward(itemCount info)
    {
        // A missing award or a typeId of 0 or below shows nothing.
        if (info == null || info.typeId <= 0) { return; }
        Singleton<UI_ItemPlusMgr>.Instance.NewPlus(info);
    }
}
