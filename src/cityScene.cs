/*
 * Base behaviour for city scenes, where the player's role walks along a horizontal strip and its
 * gate value serves as the x coordinate. Init loads a click guide prefab, SetSelfRole places the
 * role and attaches a bounded camera follower, and LoadConfig fills the gate positions before
 * handing over to the subclass's LoadModel. Each frame, Update first turns floor clicks into
 * RoleMove calls, which report the new gate to the server when it moves by at least one unit. It
 * then drives the daily question countdown. isRespondEvent decides whether a finished move still
 * runs its callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using structDefine;

public abstract class cityScene : baseScene
{
    /// <summary>
    /// Y at which the click guide is spawned; -22 lies inside the clickable floor band that
    /// HitFloor checks (-22.25 to -20.25).
    /// </summary>
    public float guidePosY = -22;
    /// <summary>
    /// Gate positions in chapter-config order; LoadConfig appends to this list without clearing it,
    /// so a second call adds the entries again.
    /// </summary>
    protected List<Vector3> lsGatePos = new List<Vector3>();
    protected override void Init()
    {
        base.Init();
        UIRoot.list[0].GetComponent<UIPanel>().sortingOrder = 1;
        // The guide prefab arrives through a callback, so guide may still be null for early
        // clicks; RoleMove then simply skips the guide.
        resLoad.Instance.loadRes("Prefab/spine/ui/guide/guide", delegate(UnityEngine.Object o)
        {
            guide = o;
        });
    }

    protected override void Destroy()
    {
        base.Destroy();
        guide = null;
    }

    protected override void SetSelfRole()
    {
        // The stored gate byte is cast to sbyte and used directly as the role's local x; y and z
        // keep their current values.
        sbyte i = (sbyte)GameData.Instance._roleInfo.mapId.gate;
        selfRoleInfo.parent.transform.localPosition = new Vector3(i, selfRoleInfo.parent.transform.localPosition.y, selfRoleInfo.parent.transform.localPosition.z);
        cameraFollow cameraFollow = null;
        cameraFollow = UnityEngine.Camera.main.transform.GetComponent<cameraFollow>();
        // Bounds are set only when the follower is first added; a follower already on the main
        // camera keeps whatever bounds it had.
        if (cameraFollow == null)
        {
            cameraFollow = UnityEngine.Camera.main.gameObject.AddComponent<cameraFollow>();
            ldbDefine.cityConfig cfg = null;
            // Chapters 101, 102 and 103 read the configs CHAPTER_CRTY1, CHAPTER_CRTY3 and
            // CHAPTER_CRTY2 respectively; any other chapter falls back to CHAPTER_CRTY1.
            switch (GameData.Instance._roleInfo.mapId.chapter)
            {
                case 101:
                    cfg = GameData.Instance._ldb.getCityConfig(dataDefine.CRTY_CHAPTER.CHAPTER_CRTY1);
                    cameraFollow.maxBound = (float)cfg.maxX;
                    cameraFollow.minBound = (float)cfg.minX;
                    break;
                case 102:
                    cfg = GameData.Instance._ldb.getCityConfig(dataDefine.CRTY_CHAPTER.CHAPTER_CRTY3);
                    cameraFollow.maxBound = (float)cfg.maxX;
                    cameraFollow.minBound = (float)cfg.minX;
                    break;
                case 103:
                    cfg = GameData.Instance._ldb.getCityConfig(dataDefine.CRTY_CHAPTER.CHAPTER_CRTY2);
                    cameraFollow.maxBound = (float)cfg.maxX;
                    cameraFollow.minBound = (float)cfg.minX;
                    break;
                default:
                    cfg = GameData.Instance._ldb.getCityConfig(dataDefine.CRTY_CHAPTER.CHAPTER_CRTY1);
                    cameraFollow.maxBound = (float)cfg.maxX;
                    cameraFollow.minBound = (float)cfg.minX;
                    break;
            }
        }
        cameraFollow.SetMainRole(selfRoleInfo.parent.transform);
    }
    /// <summary>
    /// SetRepondEvent(false) clears this to suppress RoleMove's callback; RoleMove sets it back to
    /// true at the start of every move.
    /// </summary>
    public bool isRespondEvent= false;

    protected override void CbTeamMove(createObject.OBJECT_INFO info, MAPID mapId, System.Action cb)
    {
        if (info.self != null)
        {
            int index = 0;
            // index is one more than the matching entry's position, or 0 if the id is absent; with
            // duplicate ids the last match wins.
            for (int i = 0; i < GameData.Instance._roleInfo.teamInfo.lsPlayerInfo.Count; i++)
            {
                if (GameData.Instance._roleInfo.teamInfo.lsPlayerInfo[i].objId == info.id)
                {
                    index = i + 1;
                }
            }
            sbyte i2 = (sbyte)mapId.gate;
            // Example: a match at i = 2 gives index 3 and x = -2 + 0.3 = -1.7, used as both y and
            // z, so team members stand slightly apart.
            float x = -2 + index * 0.1f;
            MoveMgr.Move(info.parent.transform, new List<Vector3> { new Vector3(i2, x, x) }, info.sp, cb, 7, true);
        }
    }
    private GameObject go;
    private bool disableMove = false;
    private UnityEngine.Object guide;
    public void LoadConfig(byte chapter,System.Action cb)
    {
        Dictionary<string, ldbDefine.CHAPACTER_INFO.gateInfo> dic = GameData.Instance._ldb.getChapterConfigInfo(chapter);
        // Entries are fetched by the keys "0", "1", ... up to Count-1, so the keys must be exactly
        // that run of numbers or the lookup throws KeyNotFoundException.
        for (int i = 0; i < dic.Count; i++)
        {
            ldbDefine.CHAPACTER_INFO.gateInfo item = dic[i.ToString()];
            lsGatePos.Add(new Vector3((float)item.x, (float)item.y));
        }
        // The subclass's model loading starts only after all gate positions are in lsGatePos.
        LoadModel(cb);
    }

    protected abstract void LoadModel(System.Action cb);

    /// <summary>
    /// 设置是否响应点击事件
    /// </summary>
    /// <param name="isRepond"></param>
    public void SetRepondEvent(bool isRepond)
    {
        isRespondEvent = isRepond;
    }

    /// <summary>
    /// 角色自动移动
    /// </summary>
    /// <param name="posX"></param>
    /// <param name="cb"></param>
    /// <param name="showGuide"></param>
    protected void RoleMove(float posX, System.Action cb,bool showGuide=false)
    {
        MoveMgr.ShowFindWayAni(false, () => { });
        // Set before the move so a false left by an earlier SetRepondEvent call does not block
        // this move's callback.
        isRespondEvent = true;
        // Only one guide exists at a time: a guide from an unfinished earlier move is removed
        // first.
        if (go != null)
        {
            GameObject.Destroy(go);
        }
        MAPID map = GameData.Instance._roleInfo.mapId;
        // The server is told only when the target is at least one unit from the stored gate.
        // Example: gate 5 and posX 6.8 give space 1.8, so map.gate is set to (byte)6.8 = 6 and
        // map.mapId is sent; posX 5.6 gives 0.6 and nothing is sent.
        float space = Mathf.Abs(posX - map.gate);
        if (space >= 1)
        {
            map.gate = (byte)posX;
            sendPack.moveTo(map.mapId, false, false);
        }
        if (showGuide && guide != null)
        {
            go = Instantiate(guide) as GameObject;
            // The guide appears at the clicked world x, at height guidePosY, with z -1.5.
            go.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, guidePosY, -1.5f);
            MoveMgr.Move(selfRoleInfo.parent.transform, new List<Vector3> { new Vector3(posX, selfRoleInfo.parent.transform.localPosition.y, selfRoleInfo.parent.transform.localPosition.z) }, selfRoleInfo.sp,
            delegate
            {
                GameObject.Destroy(go);
                // cb is optional and runs only if isRespondEvent is still true when the move
                // completes.
                if (isRespondEvent && cb != null)
                    cb();
            }, 7, true);
        }
        else
        {
            MoveMgr.Move(selfRoleInfo.parent.transform, new List<Vector3> { new Vector3(posX, selfRoleInfo.parent.transform.localPosition.y, selfRoleInfo.parent.transform.localPosition.z) },
            selfRoleInfo.sp, delegate
            {
                if (isRespondEvent && cb != null)
                    cb();
            }, 7, true);
        }
    }

    /// <summary>
    /// Runs every frame: click handling first, then the question countdown.
    /// </summary>
    private void Update()
    {
        HitFloor();
        showDayAnswer();
    }

    protected virtual void HitFloor()
    {
        // A left click passes three checks. A hit by the UI camera's ray means a UI control took
        // it. A main-camera hit on anything outside layer 5 (Unity's UI layer by default) means a
        // scene object took it. Otherwise the click's world y must fall inside the floor band, and
        // movement must not be disabled.
        if (Input.GetMouseButtonDown(0))
        {
            UnityEngine.Camera camera = UIRoot.list[0].GetComponentInChildren<Camera>();
            var ray = camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo = new RaycastHit();
            if (Physics.Raycast(ray, out hitInfo))
                return; //说明射线碰撞到其他的UI控件，要屏蔽掉该UI点击事件
            var ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hitInfo2 = new RaycastHit();
            if (Physics.Raycast(ray2, out hitInfo2))
            {
                if (hitInfo2.transform != null && hitInfo2.transform.gameObject.layer != 5)
                    return;
            }
            Vector3 v = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (v.y > -22.25f && v.y < -20.25f && !disableMove)
            {
                MoveMgr.ShowFindWayAni(false, () => { });
                // The walk target is the clicked world x, with the guide shown and no callback.
                RoleMove(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, null,true);
            }
        }
    }

    public void HitFloorDisable(bool disable)
    {
        // Only blocks floor clicks in HitFloor; direct RoleMove calls are not affected.
        disableMove = disable;
    }

    //这里显示每天答题功能
    protected virtual void showDayAnswer()
    {
        if (question == null) return;
        comStart.question = true;
        // Hides the timer unless the question has begun and is not yet over, so the block after
        // this one only handles that remaining case.
        if (comStart.begin == false || comStart.over && comStart.begin == true)
        {
            if (question.activeSelf == true)
                question.SetActive(false);
            return;
        }
        if (comStart.begin & comStart.over == false)
        {
            if (question.activeSelf == false)
                question.SetActive(true);
            // Nothing counts down until questionEnd is true; it is set back to false when the
            // countdown reaches zero.
            if (comStart.questionEnd == false)
                return;
            // The mask loses deltaTime / questionSpace each frame, so a full mask empties in
            // questionSpace seconds; with questionSpace 10 at 60 frames per second it drops about
            // 0.00167 per frame.
            question.transform.Find("Mask").GetComponent<UITexture>().fillAmount -= Time.deltaTime * ( 1 / GameData.Instance._ldb.getConfigInfo().questionSpace);
            question.transform.Find("Time").GetComponent<UITexture>().alpha = 1;
            question.transform.Find("Lab").GetComponent<UILabel>().text = comStart.resend_time.ToString();
            // Each time totalTime reaches 1, it is reset and resend_time drops by one; this method
            // only resets totalTime.
            if (comStart.totalTime >= 1)
            {
                comStart.totalTime = 0;
                comStart.resend_time -= 1;
                question.transform.Find("Lab").GetComponent<UILabel>().text = comStart.resend_time.ToString();
                // At zero, the mask, label and timer icon are cleared and the countdown stops
                // until questionEnd is set again.
                if (comStart.resend_time == 0)
                {
                    comStart.questionEnd = false;
                    question.transform.Find("Mask").GetComponent<UITexture>().fillAmount = 0;
                    question.transform.Find("Lab").GetComponent<UILabel>().text = "";
                    question.transform.Find("Time").GetComponent<UITexture>().alpha = 0;
                    return;
                }
            }
        }
    }
}
