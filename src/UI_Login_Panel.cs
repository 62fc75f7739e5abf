/*
 * Login screen panel that shows the account and area names and routes its three button handlers to
 * actions supplied by the caller. initData unpacks a LOGIN_DATA value into the callback fields and
 * labels. The start button picks quick login or start game depending on whether that data had a
 * user name.
 */
using UnityEngine;
using System;

public class UI_Login_Panel : _baseUi
{
    /// <summary>
    /// Passed boxed through initData; any other type makes the cast there throw.
    /// </summary>
    public struct LOGIN_DATA
    {
        public string useName;
        public string areaName;
        public State state;

        public Action registerloginClick;
        public Action areaClick;
        public Action startGameClick;
        public Action qucikLogin;
    }

    private Transform accountRegistBtn;
    private UILabel accountLabel;
    private UILabel areaLabel;
    private UIPanel panel;

    private Action _RegistLoginClick;
    private Action _areaClick;
    private Action _startGameClick;
    private Action _qucikLogin;

    /// <summary>
    /// Kept so StartGameButton can test the user name given to initData; SetAcountName changes only
    /// the label, not this copy.
    /// </summary>
    private LOGIN_DATA _ld;

    public enum State
    {
        smooth,         //'流畅',
        crowded,        //拥挤,
        full,           //火爆
        stop,           //'维护',
    }

    void Awake()
    {
        accountRegistBtn = transform.Find("Login/AccountBtn");
        accountLabel = accountRegistBtn.Find("AccountLabel").GetComponent<UILabel>();
        areaLabel = transform.Find("Login/Area/AreaLabel").GetComponent<UILabel>();
        panel = gameObject.GetComponent<UIPanel>();
        UIEventListener.Get(accountRegistBtn).SetHande(RegisterBtnClick);

        UIEventListener.Get(transform.Find("Login/Area")).SetHande(ShowAreas);
        UIEventListener.Get(transform.Find("Login/StartGameButton")).SetHande(StartGameButton);

        setFont(transform);
    } 

    public override void initData(object data)
    {
        _ld = (LOGIN_DATA)data;
        _RegistLoginClick = _ld.registerloginClick;
        _areaClick = _ld.areaClick;
        _startGameClick = _ld.startGameClick;
        _qucikLogin = _ld.qucikLogin;

        SetAcountName(_ld.useName);
        SetAreaName(_ld.areaName);
    }

    public void SetAcountName(string acountName)
    {
        // An empty or null name shows a fixed prompt instead of a blank label.
        if (string.IsNullOrEmpty(acountName))
        {
            accountLabel.text = "点击注册登录";
        }
        else
        {
            accountLabel.text = acountName;
        }
    }

    public void SetAreaName(string areaName)
    {
        areaLabel.text = areaName;
    }

    /// <summary>
    /// Has nothing to load, so it reports completion at once with itself.
    /// </summary>
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        cb_finished(this);
    }

    public override void onShow()
    {
    }

    public override void onHide()
    {
    }

    /// <summary>
    /// Places the panel one depth above the given order: sortOrder 10 gives depth 11 and sorting
    /// order 10.
    /// </summary>
    public override void setSortOrder(int sortOrder)
    {
        panel.depth = sortOrder + 1;
        panel.sortingOrder = sortOrder;
    }

    void ShowAreas(GameObject go, params object[] _params)
    {
        if (_areaClick != null)
        {
            _areaClick();
        }
    }

    void StartGameButton(GameObject go, params object[] _params)
    {
        // With no user name the quick login action runs, otherwise start game; a missing action
        // makes the click do nothing.
        if (string.IsNullOrEmpty(_ld.useName))
        {
            if (_qucikLogin != null)
            {
                _qucikLogin();
            }
        }
        else
        {
            if (_startGameClick != null)
            {
                _startGameClick();
            }
        }
    }

    void RegisterBtnClick(GameObject go, params object[] _params)
    {
        if (_RegistLoginClick != null)
        {
            _RegistLoginClick();
        }
    }
}
