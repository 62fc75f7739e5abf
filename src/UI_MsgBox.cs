/*
 * Shows one shared message panel in three modes: a text-only box that fades out after defaultTime
 * seconds, a one-button box and a two-button box. Every NewBox overload calls CreateBox with a
 * lambda that runs SetType for its mode. CreateBox loads and instantiates the prefab on first use
 * and wires the two-button handlers once, or else reactivates the existing panel and cancels any
 * running fade. Two UI_MsgBox objects share the panel: the singleton, which runs the Invoke and
 * fade timers, and the component added to the panel, which holds the two-button callbacks and is
 * passed to each MsgBoxAction. A newer box overwrites the text and mode of the one already shown.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

/// <summary>
/// 非单例类型的弹框存在多种方式
///  1. 不同弹框同时存在，则截断当前弹框，等待最后一个弹框执行后继弹框的功能
///  2. 不同弹框同时存在，依次以队列的方式进行同时存在
///  3. 不同弹框同时存在，保证最后弹框的显示的覆盖
///  此处内容进行的设计选择的第三种功能
///  日后有需求需要修改时可以进行修改
/// </summary>
public class UI_MsgBox : DDOLSingleton<UI_MsgBox>
{
    /// <summary>
    /// Callbacks receive the component on the panel, so a handler can call dlg.Close() to hide the
    /// box.
    /// </summary>
    public delegate void MsgBoxAction(UI_MsgBox dlg);
    /// <summary>
    /// msgBoxPanel
    /// </summary>
    private GameObject go;
    /// <summary>
    /// 第一个按钮调用的函数
    /// </summary>
    MsgBoxAction confirmCb1;
    /// <summary>
    /// 第二个按钮调用的函数
    /// </summary>
    MsgBoxAction cancelCb2;

    /// <summary>
    /// Seconds before a text-only box starts its 0.2 s fade, so it is gone about 1.2 s after it
    /// appears.
    /// </summary>
    float defaultTime = 1f;

    

    #region New弹出框
    /// <summary>
    /// 简单弹出框
    /// </summary>
    /// <param name="content"></param>
    public void NewBox(string content)
    {
        CreateBox(content, (box) =>
        {
            SetType(box, BoxType.None, null, null);
        });

    }
    public void NewBox(dataDefine.ERROR e)
    {
        // The error code is turned into display text before taking the same text-only path as
        // NewBox(string).
        string content = GameData.Instance._ldb.getErrorString(e);
        CreateBox(content, (box) =>
        {
            SetType(box, BoxType.None, null, null);
        });

    }
    /// <summary>
    /// 简单弹出框
    /// </summary>
    /// <param name="content"></param>
    /// <param name="Time"></param>
    public void NewBox(string content, float Time)
    {
        CreateBox(content, (box) =>
        {
            SetType(box, BoxType.None, null, null);
        });
    }

    /// <summary>
    /// 一个按钮的弹出框
    /// </summary>
    /// <param name="content"></param>
    /// <param name="cb1"></param>
    public void NewBox(string content, MsgBoxAction cb1)
    {
        CreateBox(content, (box) =>
        {
            // cb1 is bound to the top-level ConfirmButton, not the one under TwoButton.
            SetType(box, BoxType.One, cb1, null);
        });
    }
    /// <summary>
    /// 两种按钮的弹啊框
    /// </summary>
    /// <param name="content"></param>
    /// <param name="cb1"></param>
    /// <param name="cb2"></param>
    public void NewBox(string content, MsgBoxAction cb1, MsgBoxAction cb2)
    {
        CreateBox(content, (x) =>
        {
            SetType(x, BoxType.Two, cb1, cb2);
        });
    }
    public void NewBox(dataDefine.ERROR e, MsgBoxAction cb1, MsgBoxAction cb2)
    {
        string content = GameData.Instance._ldb.getErrorString(e);
        CreateBox(content, (x) =>
        {
            SetType(x, BoxType.Two, cb1, cb2);
        });
    }
    #endregion



    #region 关闭框
    public void Close()
    {
        // Stops pending Invoke calls on this object before hiding; the panel must already exist.
        CancelInvoke();
        go.gameObject.SetActive(false);
    }
    #endregion

    
    #region 创建框
    private void CreateBox(string content, Action<UI_MsgBox> cb)
    {
        // Cancels a SetAla scheduled by an earlier text-only box so it cannot fade the box now
        // being shown.
        CancelInvoke();
        if (go == null)//当弹框对象为空的时计算
        {
            // The load is asynchronous, so go stays null until the callback runs and a second
            // request made meanwhile starts its own load.
            Common.Singleton<resLoad>.Instance.loadRes("Prefab/ui/MsgBox/UI_MsgBox", (UnityEngine.Object obj) =>
            {
                // Another request may have built the panel while this load was pending; reuse it.
                if (go != null)
                {
                    // Because go is now set, this call takes the else branch.
                    CreateBox(content, cb);
                    return;
                }
                go = Instantiate(obj) as GameObject;
                // This component is a second instance, separate from the singleton, and the button
                // handlers below read callbacks from it.
                UI_MsgBox box = go.AddComponent<UI_MsgBox>();
                UIPanel upanel = go.GetComponent<UIPanel>();
                upanel.depth = 1200;
                upanel.sortingOrder = 1200;
                // Gives the component its own reference so its Show* and SetMsg methods can find
                // the child objects.
                box.go = go;
                go.transform.localPosition = new Vector3(0, 10, 0);
                go.transform.localScale = Vector3.one / 360;

                // Background textures are assigned whenever they arrive, possibly after the box is
                // already visible.
                resLoad.Instance.loadResAsync<Texture>("BigBg/ui/popTick/tck_k3", null, (Texture _t, object g) =>
                {
                    go.transform.Find("bg2").GetComponent<UITexture>().mainTexture = _t;
                });

                resLoad.Instance.loadResAsync<Texture>("BigBg/ui/popTick/tck_k2", null, (Texture _t, object g) =>
                {
                    go.transform.Find("bg").GetComponent<UITexture>().mainTexture = _t;
                });

                box.SetMsg(content);

                // Runs before the handlers are attached, which still works because the handlers
                // look up confirmCb1 and cancelCb2 only when clicked.
                cb(box);

                //初始化确的按钮回调
                UIEventListener.Get(go.transform.Find("TwoButton").transform.Find("ConfirmButton")).SetHande((x, y) =>
                {
                    // These handlers are attached only once, at creation, and pick up whatever
                    // callbacks ShowTwoButton stored most recently.
                    if (box.confirmCb1 != null)
                    {
                        box.confirmCb1(box);
                    }
                    PlayEffect.Play(EFFECT_TYPE.UI_BTN);
                });
                UIEventListener.Get(go.transform.Find("TwoButton").transform.Find("CancelButton")).SetHande((x, y) =>
                {
                    if (box.cancelCb2 != null)
                    {
                        box.cancelCb2(box);
                    }
                    PlayEffect.Play(EFFECT_TYPE.UI_BTN);
                });
                BtnGuideRegisterMgr.Instance.Register(go.transform.Find("TwoButton").transform.Find("ConfirmButton").gameObject, "10006,2|10007,4|10024,7|10113,4");

                // Keeps the panel across scene loads so go stays valid for later boxes.
                DontDestroyOnLoad(go);
            });
        }
        else//当弹框对象存在时
        {
            UI_MsgBox box = go.GetComponent<UI_MsgBox>();
            if (go.GetComponent<TweenAlpha>() != null)
            {
                // Replacing the onFinished list drops the pending HideGo from a running fade;
                // PlayReverse then moves alpha back toward visible.
                go.GetComponent<TweenAlpha>().onFinished = new List<EventDelegate>();
                go.GetComponent<TweenAlpha>().PlayReverse();
            }
            box.SetMsg(content);
            // Forces full opacity at once instead of waiting for the reversed tween.
            box.GetComponent<UIPanel>().alpha = 1.0f;
            box.gameObject.SetActive(true);
            cb(box);
        }
    }
    #endregion

    #region 设置文字
    private void SetMsg(string msgString)
    {
        // Uses this object's go, so it works both on the singleton and on the panel's component.
        UILabel msg = go.transform.Find("Msg").GetComponent<UILabel>();
        msg.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
        msg.text = msgString;
    }
    #endregion

    /// <summary>
    /// Restyles the label and chooses the buttons and background for the mode; the None case leaves
    /// alignment, pivot, width and effectStyle as a previous One or Two box set them.
    /// </summary>
    private void SetType(UI_MsgBox box, BoxType m, MsgBoxAction cb1, MsgBoxAction cb2)
    {
        UILabel msg = box.transform.Find("Msg").GetComponent<UILabel>();
        switch (m)
        {
            case BoxType.None:
                msg.overflowMethod = UILabel.Overflow.ResizeFreely;
                msg.fontSize = 24;
                // A pale yellow, for example 249/255 ≈ 0.98 red with full green.
                msg.color = new Color(249.0f / 255, 1.0f, 152.0f / 255);
                msg.effectColor = new Color(74.0f / 255, 72.0f / 255, 72.0f / 255);
                box.ShowBG2();
                box.transform.Find("ConfirmButton").gameObject.SetActive(false);
                box.transform.Find("TwoButton").gameObject.SetActive(false);
                // With the collider off the text-only box does not take clicks.
                box.transform.GetComponent<BoxCollider>().enabled = false;
                // Invoke runs on the singleton, so the CancelInvoke at the start of CreateBox can
                // cancel it.
                Invoke("SetAla", defaultTime);
                break;
            case BoxType.One:
                msg.fontSize = 24;
                msg.color = new Color(174.0f / 255, 106.0f / 255, 89.0f / 255);
                msg.effectStyle = UILabel.Effect.None;
                msg.alignment = NGUIText.Alignment.Center;
                msg.overflowMethod = UILabel.Overflow.ResizeHeight;
                msg.transform.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Center;
                box.ShowConfirmButton(cb1);
                box.ShowBG();
                box.transform.GetComponent<BoxCollider>().enabled = true;
                // The fixed width combined with ResizeHeight makes long text wrap onto more lines
                // instead of widening the box.
                msg.transform.GetComponent<UIWidget>().width = 432;
                msg.transform.localPosition = new Vector3(0, 18, 0);
                break;
            case BoxType.Two:
                msg.fontSize = 24;
                msg.color = new Color(174.0f / 255, 106.0f / 255, 89.0f / 255);
                msg.effectStyle = UILabel.Effect.None;
                msg.alignment = NGUIText.Alignment.Center;
                msg.overflowMethod = UILabel.Overflow.ResizeHeight;
                msg.transform.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Center;
                box.ShowTwoButton(cb1, cb2);
                box.ShowBG();
                box.transform.GetComponent<BoxCollider>().enabled = true;
                msg.transform.GetComponent<UIWidget>().width = 432;
                msg.transform.localPosition = new Vector3(0, 18, 0);
                break;
        }
    }

    #region 各种类型的展示
    /// <summary>
    /// 系统模式的展示
    /// </summary>
    public void SetAla()
    {
        // Reached by name through Invoke, so the method name must stay "SetAla".
        if (go != null)
        { 
            TweenA(go);
        }
    }
    /// <summary>
    /// 一个按钮的展示
    /// </summary>
    public void ShowConfirmButton(MsgBoxAction cb1)
    {
        UISprite _sp = go.transform.Find("ConfirmButton").GetComponent<UISprite>();
        // The button is shown at once, and its atlas and sprite are applied only when the shared
        // atlas has loaded.
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas a, object _go) =>
        {
            _sp.atlas = a;
            _sp.spriteName = "button1";
        });
        _sp.gameObject.SetActive(true);
        
        go.transform.Find("TwoButton").gameObject.SetActive(false);
        // With a null cb1 no new handler is attached here.
        if (cb1 != null)
        {
            UIEventListener.Get(go.transform.Find("ConfirmButton")).SetHande((x, y) =>
            {
                cb1(this);
            });
        }
    }
    /// <summary>
    /// 二个按钮的展示
    /// </summary>
    public void ShowTwoButton(MsgBoxAction cb1, MsgBoxAction cb2)
    {
        go.transform.Find("ConfirmButton").gameObject.SetActive(false);
        GameObject twoBtnObj = go.transform.Find("TwoButton").gameObject;
        twoBtnObj.SetActive(true);
        UISprite _sp1 = twoBtnObj.transform.Find("ConfirmButton").GetComponent<UISprite>();
        UISprite _sp2 = twoBtnObj.transform.Find("CancelButton").GetComponent<UISprite>();

        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas a, object _go) =>
        {
            _sp1.atlas = a;
            _sp2.atlas = a;
            _sp1.spriteName = "button1";
            _sp2.spriteName = "button2";
        });

        // Callbacks are stored only when both are given; otherwise the component keeps what it
        // held before.
        if (cb1 != null && cb2 != null)
        {
            // Stores on the panel's component, because that is the instance whose fields the click
            // handlers read.
            UI_MsgBox box = go.GetComponent<UI_MsgBox>();
            box.confirmCb1 = cb1;
            box.cancelCb2 = cb2;
        }
    }
    public void ShowBG2()
    {
        // bg2 is the text-only background; bg is used by the button modes.
        go.transform.Find("bg").gameObject.SetActive(false);
        go.transform.Find("bg2").gameObject.SetActive(true);
    }
    public void ShowBG()
    {
        go.transform.Find("bg").gameObject.SetActive(true);
        go.transform.Find("bg2").gameObject.SetActive(false);
    }
    #endregion

    private void TweenA(GameObject go)
    {
        TweenAlpha tween = null;
        // EventDelegate finds HideGo by its method name on this object, so renaming HideGo would
        // stop the fade from hiding the panel.
        EventDelegate eD = new EventDelegate(this, "HideGo");
        if (go != null)
        {
            // Fades the panel's alpha to 0 over 0.2 seconds.
            tween = TweenAlpha.Begin(go, 0.2f, 0f);
            tween.onFinished.Add(eD);
        }
    }
    private void HideGo()
    {
        go.SetActive(false);
        CancelInvoke();
        // Removing the tween lets the next CreateBox find no TweenAlpha and lets the next fade
        // start from a new one.
        Destroy(go.GetComponent<TweenAlpha>());
    }
}
