/*
 * Walks characters along paths with Spine walk and idle animations, and routes the player
 * automatically between scenes. AutoMove first shows the find-way animation, then picks a route
 * from the target's chapter. The MoveToX methods recurse through intermediate scenes; each hop
 * walks to a door with MoveToDoor and switches scenes with ChangeScene, which loads only after a
 * server reply passes its check. Every routing step reads the role's current map id from the
 * GameData singleton, so each recursive call re-checks where the role now is. In the final scene,
 * GetCb finds the target object and its event is run.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveMgr
{
    /// <summary>
    /// Also the x range within which MoveToObj treats the mover as already arrived.
    /// </summary>
    private const float OFFSET = 2f;        //偏离值，防止移动的时候发生碰撞
    /// <summary>
    /// Passed to Move for door walks; objMove multiplies speed by Time.deltaTime, so this is units
    /// per second.
    /// </summary>
    private const float autoMoveSpeed = 7f;         //自动寻路移动速度

    /// <summary>
    /// Uses an objMove on ts itself, added if missing, so a new call replaces any path that
    /// component is following. The walk loop starts only if it isn't already the last animation, so
    /// walking isn't restarted. On arrival it loops idle_city in cities or idle elsewhere, then
    /// runs cb. The default speed of 300 is units per second.
    /// </summary>
    public static void Move(Transform ts, List<Vector3> target, SpinePlugin sp, System.Action cb, float speed = 300, bool isInCity = true)
    {
        string idleNmae = isInCity ? "idle_city" : "idle";
        objMove _o = ts.GetComponent<objMove>();
        if (_o == null)
            _o = ts.gameObject.AddComponent<objMove>();
        if (sp.getLastAnimName() != "walk")
            sp.play(new SPINE_PLUGIN_ANIM_INFO(
                                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                                null,
                                new string[1] { "walk" }));
        _o.Move(target, speed, true, () =>
        {
            sp.play(new SPINE_PLUGIN_ANIM_INFO(
                                          SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                                          null,
                                          new string[1] { idleNmae }));
            if (cb != null)
                cb();
        });
    }

    /// <summary>
    /// Moves ts's parent, not ts, along x only, keeping the parent's y and z. Example: parent x 0,
    /// target x 6: the difference is -6, so the Spine node turns to 180; distance 6 exceeds 2, so
    /// it walks; target x is positive, so _dir is 1 and the stop point is 6 - 2 = 4.
    /// </summary>
    public static void MoveToObj(Transform ts, Transform target, SpinePlugin sp, System.Action cb, float speed = 7f, bool isInCity = true)
    {
        string idleNmae = isInCity ? "idle_city" : "idle";
        // Facing is set before the distance test, so it changes even when no walk follows.
        if (ts.parent.localPosition.x - target.localPosition.x < 0)
        {
            sp.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
        else
        {
            sp.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }

        // When already this close, cb runs at once with no animation change.
        if (Mathf.Abs(ts.parent.localPosition.x - target.localPosition.x) <= OFFSET)    //表示离得不远，直接返回
        {
            if (cb != null)
                cb();
            return;
        }

        Transform _parent = ts.parent;
        objMove _o = _parent.GetComponent<objMove>();
        if (_o == null)
            _o = _parent.gameObject.AddComponent<objMove>();
        if (sp.getLastAnimName() != "walk")
            sp.play(new SPINE_PLUGIN_ANIM_INFO(
                                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                                null,
                                new string[1] { "walk" }));

        //添加X平偏移量
        int _dir = target.localPosition.x > 0 ? 1 : -1;
        // y and z come from the parent at call time, so the walk is horizontal.
        Vector3 _tarPos = new Vector3(target.localPosition.x, _parent.localPosition.y, _parent.localPosition.z);
        // The stop point is pulled OFFSET toward the origin: target x -5 gives _dir -1 and stop x
        // -3.
        _tarPos.x = target.localPosition.x - _dir * OFFSET;
        _o.Move(new List<Vector3> { _tarPos }, speed, true, () =>
        {
            sp.play(new SPINE_PLUGIN_ANIM_INFO(
                                                 SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                                                 null,
                                                 new string[1] { idleNmae }));
            if (cb != null)
                cb();
        });

    }

    /// <summary>
    /// Does nothing for ids below 24, when the target chapter is at most 100 and the role's chapter
    /// is below 100, or when both are in HOME. Otherwise routing starts only from the find-way
    /// animation's callback, which runs once that animation is shown.
    /// </summary>
    public static void AutoMove(ObjPosInfo tarPos)
    {
        if (tarPos.id < 24)
            return;

        if (tarPos.mapId.chapter <= 100 && Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter < 100)
            return;

        if (tarPos.mapId.chapter == (byte)dataDefine.E_SCENE_ID.HOME && Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter == (byte)dataDefine.E_SCENE_ID.HOME)
            return;
        ShowFindWayAni(true, () =>
        {
            switch (tarPos.mapId.chapter)
            {
                // Each branch, once in the destination scene, looks up the target's event in the
                // now-current scene; if the object or event is missing, the trip ends there.
                case (byte)dataDefine.E_SCENE_ID.MAIN:
                    MoveToMain(tarPos.mapId, () =>
                    {
                        System.Action cb = GetCb(tarPos, GetCurScene());
                        if (cb != null)
                            cb();
                    });
                    break;
                case (byte)dataDefine.E_SCENE_ID.LWC:
                    MoveToLwc(tarPos.mapId, () =>
                    {
                        System.Action cb = GetCb(tarPos, GetCurScene());
                        if (cb != null)
                            cb();
                    });
                    break;
                case (byte)dataDefine.E_SCENE_ID.HOME:
                    MoveToHome(tarPos.mapId, () =>
                    {
                        System.Action cb = GetCb(tarPos, GetCurScene());
                        if (cb != null)
                            cb();
                    });
                    break;
                // DEFAULT covers chapter targets: flag 1 means the single chapter, and anything
                // else means the team chapter, which needs a team.
                case (byte)dataDefine.E_SCENE_ID.DEFAULT:
                    if (tarPos.mapId.flag == 1)
                    {
                        MoveToSingleChapter(tarPos.mapId, () =>
                        {
                            System.Action cb = GetCb(tarPos, GetCurScene());
                            if (cb != null)
                                cb();
                        });
                    }
                    else
                    {
                        // With no team (teamId 0), the role is sent to LWC instead. The target is
                        // rewritten to object 20516 in LWC, so GetCb searches for that object.
                        if (Common.Singleton<GameData>.Instance._roleInfo.teamInfo.teamId == 0)
                        {
                            MoveToLwc(tarPos.mapId, () =>
                            {
                                tarPos.id = 20516;
                                tarPos.mapId.chapter = (byte)dataDefine.E_SCENE_ID.LWC;
                                System.Action cb = GetCb(tarPos, GetCurScene());
                                if (cb != null)
                                    cb();
                            });
                        }
                        else
                        {
                            MoveToTeamChapter(tarPos.mapId, () =>
                            {
                                System.Action cb = GetCb(tarPos, GetCurScene());
                                if (cb != null)
                                    cb();
                            });
                        }
                    }
                    break;
            }
        });

    }


    /// <summary>
    /// From flag 2 (team chapter), the route goes through LWC first and then recurses. From
    /// anywhere else it walks to the MAIN door and changes scene. The recursion ends only once the
    /// role's stored chapter reads MAIN.
    /// </summary>
    private static void MoveToMain(structDefine.MAPID tarPos, System.Action cb)
    {
        if (Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter == (byte)dataDefine.E_SCENE_ID.MAIN)
        {
            if (cb != null)
                cb();

            return;
        }

        if (Common.Singleton<GameData>.Instance._roleInfo.mapId.flag == 2)
        {
            MoveToLwc(tarPos, () =>
            {
                MoveToMain(tarPos, cb);
            });
        }
        else
        {
            MoveToDoor(dataDefine.E_SCENE_ID.MAIN, () =>
            {
                ChangeScene(dataDefine.E_SCENE_ID.MAIN, cb);
            });
        }

    }

    /// <summary>
    /// LWC is entered directly from MAIN or from the team chapter (flag 2); any other place goes
    /// through MAIN first and then retries. Example from HOME: MoveToMain walks to the door and
    /// loads MAIN, then this method runs again and, now in MAIN, walks to the LWC door.
    /// </summary>
    private static void MoveToLwc(structDefine.MAPID tarPos, System.Action cb)
    {
        if (Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter == (byte)dataDefine.E_SCENE_ID.LWC)
        {
            if (cb != null)
                cb();
            return;
        }

        if (Common.Singleton<GameData>.Instance._roleInfo.mapId.flag == 2 || Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter == (byte)dataDefine.E_SCENE_ID.MAIN)
        {
            MoveToDoor(dataDefine.E_SCENE_ID.LWC, () =>
            {
                ChangeScene(dataDefine.E_SCENE_ID.LWC, cb);
            });
        }
        else
        {
            MoveToMain(tarPos, () =>
            {
                MoveToLwc(tarPos, cb);
            });
        }
    }

    /// <summary>
    /// HOME is entered only from MAIN; any other place routes through MAIN and then retries.
    /// </summary>
    private static void MoveToHome(structDefine.MAPID tarPos, System.Action cb)
    {
        if (Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter == (byte)dataDefine.E_SCENE_ID.HOME)
        {
            if (cb != null)
                cb();
            return;
        }

        if (Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter == (byte)dataDefine.E_SCENE_ID.MAIN)
        {
            MoveToDoor(dataDefine.E_SCENE_ID.HOME, () =>
            {
                ChangeScene(dataDefine.E_SCENE_ID.HOME, cb);
            });
        }
        else
        {
            MoveToMain(tarPos, () =>
            {
                MoveToHome(tarPos, cb);
            });
        }
    }

    /// <summary>
    /// Already done when the role is in a chapter (chapter at most 100) with flag 1. Otherwise the
    /// chapter is entered from MAIN, and other places go through MAIN first.
    /// </summary>
    private static void MoveToSingleChapter(structDefine.MAPID tarPos, System.Action cb)
    {
        if (Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter <= 100 && Common.Singleton<GameData>.Instance._roleInfo.mapId.flag == 1)
        {
            if (cb != null)
                cb();

            return;
        }

        if (Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter == (byte)dataDefine.E_SCENE_ID.MAIN)
        {
            MoveToDoor(dataDefine.E_SCENE_ID.SINGLECHAPTER, () =>
            {
                ChangeScene(dataDefine.E_SCENE_ID.SINGLECHAPTER, cb);
            });
        }
        else
        {
            MoveToMain(tarPos, () =>
            {
                MoveToSingleChapter(tarPos, cb);
            });
        }
    }

    /// <summary>
    /// Already done when the role is in a chapter with flag 2. The team chapter is entered only
    /// from LWC, so any other place routes through LWC first.
    /// </summary>
    private static void MoveToTeamChapter(structDefine.MAPID tarPos, System.Action cb)
    {
        if (Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter <= 100 && Common.Singleton<GameData>.Instance._roleInfo.mapId.flag == 2)
        {
            if (cb != null)
                cb();

            return;
        }

        if (Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter == (byte)dataDefine.E_SCENE_ID.LWC)
        {
            MoveToDoor(dataDefine.E_SCENE_ID.TEAMCHAPTER, () =>
            {
                ChangeScene(dataDefine.E_SCENE_ID.TEAMCHAPTER, cb);
            });
        }
        else
        {
            MoveToLwc(tarPos, () =>
            {
                MoveToTeamChapter(tarPos, cb);
            });
        }
    }

    /// <summary>
    /// Builds the destination map id and a closure that loads the matching scene, then asks the
    /// server to move there. Only when the reply check returns true does the black loading screen
    /// show and the closure run. cb fires after the scene load completes, so a failed check never
    /// calls cb.
    /// </summary>
    private static void ChangeScene(dataDefine.E_SCENE_ID sceneId, System.Action cb)
    {
        System.Action changeScene = null;
        structDefine.MAPID tarPos = new structDefine.MAPID();
        switch (sceneId)
        {
            case dataDefine.E_SCENE_ID.MAIN:
                tarPos.chapter = 101;
                // The gate depends on the origin: from HOME it is -10 stored as a byte (246);
                // otherwise it is 10.
                if (Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter == (byte)dataDefine.E_SCENE_ID.HOME)
                    tarPos.gate = unchecked((byte)-10);
                else
                    tarPos.gate = 10;

                changeScene = () =>
                {
                    Common.DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene", () =>
                    {
                        if (cb != null)
                            cb();
                    });
                };
                break;
            case dataDefine.E_SCENE_ID.LWC:
                tarPos.chapter = 102;
                // From the team chapter (flag 2) the gate is 10; otherwise it is -10 wrapped to a
                // byte.
                if (Common.Singleton<GameData>.Instance._roleInfo.mapId.flag == 2)
                    tarPos.gate = 10;
                else
                    tarPos.gate = unchecked((byte)-10);
                changeScene = () =>
                {
                    Common.DDOLSingleton<changeScreen>.Instance.change<cg_lwcScene>("lwcScene", () =>
                    {
                        if (cb != null)
                            cb();
                    });
                };
                break;
            case dataDefine.E_SCENE_ID.HOME:
                tarPos.chapter = 103;
                tarPos.gate = unchecked((byte)-10);
                changeScene = () =>
                {
                    Common.DDOLSingleton<changeScreen>.Instance.change<cg_homeScene>("homeScene", () =>
                        {
                            if (cb != null)
                                cb();
                        });
                };
                break;
            case dataDefine.E_SCENE_ID.SINGLECHAPTER:
                tarPos.chapter = 103;
                tarPos.flag = 1;
                // The chapter entered is the role's openChapter, with flag 1.
                tarPos.chapter = Common.Singleton<GameData>.Instance._roleInfo.openChapter;
                changeScene = () =>
                {
                    Common.DDOLSingleton<changeScreen>.Instance.change<cg_chapterScene>("chapterScene", () =>
                    {
                        if (cb != null)
                            cb();
                    });
                };
                break;
            case dataDefine.E_SCENE_ID.TEAMCHAPTER:
                tarPos.flag = 2;
                // The team chapter uses flag 2 and the team's chapter from getMaxChapter.
                tarPos.chapter = Common.Singleton<GameData>.Instance._roleInfo.teamInfo.getMaxChapter();
                changeScene = () =>
                {
                    Common.DDOLSingleton<changeScreen>.Instance.change<cg_chapterScene>("chapterScene", () =>
                    {
                        if (cb != null)
                            cb();
                    });
                };
                break;
        }

        // The scene closure is only built here and runs inside the loading screen's callback,
        // after the reply.
        sendPack.moveTo(tarPos.mapId, true, true,
                                     (uint s, ParsePack p, deal_recv d) =>
                                     {
                                         if (!d.fn_0x35_0x01(p, s))
                                             return;
                                         Common.Singleton<LoadingMgr>.Instance.Show(ShowLoadingType.BLACK, () =>
                                         {
                                             changeScene();
                                         });
                                     }
                                     );
    }

    /// <summary>
    /// Finds the target by its instance name, which is the id followed by (Clone) as Unity names
    /// prefab instances; id 30012 gives 30012(Clone). Returns null when no such object exists, so
    /// the caller skips the event.
    /// </summary>
    private static System.Action GetCb(ObjPosInfo objInfo, baseScene scene)
    {
        GameObject go = GameObject.Find(objInfo.id.ToString() + "(Clone)");
        if (go == null)
            return null;

        return scene.re.GetDesignUpEvent(go.transform);
    }

    /// <summary>
    /// Chooses the scene component type from the role's chapter. Any chapter other than MAIN, LWC
    /// and HOME is treated as a chapter scene. The result is null when GetSceneByMap finds nothing.
    /// </summary>
    private static baseScene GetCurScene()
    {
        dataDefine.E_SCENE_ID mapId = (dataDefine.E_SCENE_ID)Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter;
        baseScene _scene = null;
        switch (mapId)
        {
            case dataDefine.E_SCENE_ID.MAIN:
                _scene = GetSceneByMap<mainScene>();
                break;
            case dataDefine.E_SCENE_ID.LWC:
                _scene = GetSceneByMap<lwcScene>();
                break;
            case dataDefine.E_SCENE_ID.HOME:
                _scene = GetSceneByMap<homeScene>();
                break;
            default:
                _scene = GetSceneByMap<chapterScene>();
                break;
        }

        return _scene;
    }

    /// <summary>
    /// Finds the scene's root object by a fixed name per chapter and returns its T component. It
    /// returns null when either the object or the component is missing.
    /// </summary>
    private static T GetSceneByMap<T>() where T:baseScene
    {
        dataDefine.E_SCENE_ID mapId = (dataDefine.E_SCENE_ID)Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter;
        string sceneName = null;
        switch (mapId)
        {
            case dataDefine.E_SCENE_ID.MAIN:
                sceneName = "MainScene";
                break;
            case dataDefine.E_SCENE_ID.LWC:
                sceneName = "CityScene";
                break;
            case dataDefine.E_SCENE_ID.HOME:
                sceneName = "homeScene";
                break;
            default:
                sceneName = "UI_ChapterScene";
                break;
        }

        GameObject p = GameObject.Find(sceneName);
        if (p == null)
            return null;

        T _scene = p.GetComponent<T>();
        if (_scene == null)
            return null;

        return _scene;
    }

    /// <summary>
    /// Skips the walk, running cb at once, when the role is already in tarScene or in a chapter
    /// (chapter below 100). Otherwise it walks to x -12 or 12, chosen by LeftOrRight, keeping y and
    /// z, at autoMoveSpeed.
    /// </summary>
    private static void MoveToDoor(dataDefine.E_SCENE_ID tarScene, System.Action cb)
    {   
        if (Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter == (byte)tarScene || Common.Singleton<GameData>.Instance._roleInfo.mapId.chapter < 100)
        {
            if (cb != null)
                cb();
            return;
        }
        bool isLeft = LeftOrRight(Common.Singleton<GameData>.Instance._roleInfo.mapId, tarScene);
        float _offset = 0;
        if (isLeft)
            _offset = -12;
        else
            _offset = 12;

        baseScene scene = GetCurScene();
        SpinePlugin sp = scene.selfRoleInfo.sp;
        // The Spine node's parent is what moves; Move attaches objMove to it.
        Transform m_trans = sp.transform.parent;
        MoveMgr.Move(m_trans, new List<Vector3> { new Vector3(_offset, sp.transform.parent.localPosition.y, sp.transform.parent.localPosition.z) }, sp, () =>
        {
            if (cb != null)
                cb();
        }, autoMoveSpeed);
    }

    //是否往左移动
    private static bool LeftOrRight(structDefine.MAPID selfPos, dataDefine.E_SCENE_ID tarScene)
    {
        // Flag 2 marks the team chapter whatever the chapter number; otherwise the chapter is cast
        // to the scene enum.
        dataDefine.E_SCENE_ID selfScene = selfPos.flag == 2 ? dataDefine.E_SCENE_ID.TEAMCHAPTER : (dataDefine.E_SCENE_ID)selfPos.chapter;

        // HOME doors are on the left and chapter doors on the right. MAIN is to the left only when
        // coming from HOME or LWC; LWC is to the right only from MAIN. Example: from LWC toward
        // MAIN this returns true, giving x -12.
        if (tarScene == dataDefine.E_SCENE_ID.HOME)
            return true;
        else if (tarScene == dataDefine.E_SCENE_ID.SINGLECHAPTER || tarScene == dataDefine.E_SCENE_ID.TEAMCHAPTER)
            return false;
        else if (tarScene == dataDefine.E_SCENE_ID.MAIN)
        {
            return selfScene == dataDefine.E_SCENE_ID.HOME || selfScene == dataDefine.E_SCENE_ID.LWC;
        }
        else if (tarScene == dataDefine.E_SCENE_ID.LWC)
        {
            return selfScene == dataDefine.E_SCENE_ID.MAIN ? false : true;
        }

        return true;
    }

    /// <summary>
    /// Keeps a single find-way object named zidongxunlu, which survives scene loads. The first show
    /// loads the prefab asynchronously, instantiates it and names it so later Find calls succeed;
    /// cb runs after the load even if it returned nothing. Later shows and hides set the UIPanel
    /// alpha and toggle the z_zdxlz child.
    /// </summary>
    public static void ShowFindWayAni(bool flag, System.Action cb)
    {
        GameObject obj = GameObject.Find("zidongxunlu");
        if (flag)
        {
            if (obj == null)
            {
                Common.Singleton<resLoad>.Instance.loadRes("Prefab/spine/ui/zidongxunlu", (Object _go) =>
                 {
                     if (_go != null)
                     {
                         GameObject go = GameObject.Instantiate(_go) as GameObject;
                         Object.DontDestroyOnLoad(go);
                         go.name = "zidongxunlu";
                         go.transform.Find("z_zdxlz").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(
                                            SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                                            (string s) =>
                                            {
                                                return;
                                            },
                                            new string[1] { "anim_1" }));
                         // Placement and scale are applied only when the object is first created.
                         go.transform.localPosition = new Vector3(0, 10.0f, 0);
                         go.transform.localScale = new Vector3(0.36f, 0.36f, 0.36f);
                     }

                     cb();
                 });
            }
            else
            {
                obj.GetComponent<UIPanel>().alpha = 100;
                obj.transform.Find("z_zdxlz").gameObject.SetActive(flag);
                cb();
            }
        }
        else
        {
            // Hiding when no such object exists does nothing, and cb is not called.
            if (obj != null)
            {
                obj.GetComponent<UIPanel>().alpha = 0;
                obj.transform.Find("z_zdxlz").gameObject.SetActive(flag);
                cb();
            }
        }
    }

}
