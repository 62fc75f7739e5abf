/*
 * Registration panel: Awake caches the three inputs and the back button, starts asynchronous loads
 * for the button atlas and background textures, and binds the register and back handlers. initData
 * stores the register and close callbacks from a RegisterInfo. On a register click, the trimmed
 * inputs go through a chain of checks, and only input that passes all of them reaches the register
 * callback with the account and password.
 */
using UnityEngine;
using System;

public class UI_Register_Panel : _baseUi
{
    UIInput accountInput;
    UIInput passwordInput;
    UIInput firmPasswordInput;
    /// <summary>
    /// 资源路径
    /// </summary>
    string path = "BigBg/ui/shared/";
     
    UIPanel panel;
    Action<string, string> RegistFunc;
    Action CloseFunc;
    /// <summary>
    /// Payload for initData; either callback may be null, and the click handlers check before
    /// calling.
    /// </summary>
    public struct RegisterInfo
    {
        public Action<string, string> _RegistFunc;
        public Action _CloseFunc;
    }
    void Awake()
    {
        panel = transform.GetComponent<UIPanel>();
        accountInput = transform.Find("Form/AccountInput").GetComponent<UIInput>();
        passwordInput = transform.Find("Form/PasswordInput").GetComponent<UIInput>();
        firmPasswordInput = transform.Find("Form/FirmPasswordInput").GetComponent<UIInput>();
        GameObject backBtn=transform.Find("BackButton").gameObject;
        UISprite sp = backBtn.GetComponent<UISprite>();
        // Asynchronous: the back button's sprite gets the shared atlas only once the loader calls
        // back.
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas _atlas, object p) =>
        {
            sp.atlas = _atlas;
        });
       
        UITexture TitleBG = transform.Find("TitleBG").GetComponent<UITexture>();
        UITexture TitleLabelBg = transform.Find("TitleBG/TitleLabelBg").GetComponent<UITexture>();
        UITexture Bg = transform.Find("Bg").GetComponent<UITexture>();
        UITexture Bg1 = transform.Find("Bg1").GetComponent<UITexture>();
        UITexture BottomBg = transform.Find("BottomBg").GetComponent<UITexture>();

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>(path + "kuangs2", null, (Texture t, object p) =>
        {
            TitleBG.mainTexture = t;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>(path + "titles", null, (Texture t, object p) =>
        {
            TitleLabelBg.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/login/dl_dk", null, (Texture t, object p) =>
        {
            Bg.mainTexture = t;
        });
        // Unlike the other panels, Bg1 gets a texture specific to this screen.
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/login/dl_zc", null, (Texture t, object p) =>
        {
            Bg1.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>(path + "kuangx2", null, (Texture t, object p) =>
        {
            BottomBg.mainTexture = t;
        });
        setFont(transform);
        UIEventListener.Get(transform.Find("Form/RegisterButton")).SetHande(Register);
        UIEventListener.Get(backBtn).SetHande(Back);
    }
    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        cb_finished(this);
    }

    public override void initData(object data)
    {   
        // Unboxing cast: null or a non-RegisterInfo argument throws.
        RegisterInfo _data = (RegisterInfo)data;
              
        RegistFunc = _data._RegistFunc;
        CloseFunc=_data._CloseFunc;    
    }
    public override void onHide()
    {
        
    }

    public override void onShow()
    {
        
    }
    /// <summary>
    /// Inclusive bounds read by Register for both account and password: x is the minimum and y the
    /// maximum, so 4 and 16 characters pass while 3 or 17 fail.
    /// </summary>
    Vector2 length = new Vector2(4, 16);      //账号和密码的最小、最大长度
    public override void setSortOrder(int sortOrder)
    {
        // Depth is one more than the sorting order, e.g. 3 gives depth 4.
        panel.depth = sortOrder + 1;
        panel.sortingOrder = sortOrder;
    }
    private void Back(GameObject go, object[] _params)
    {
        if(CloseFunc!=null)
        {
            CloseFunc();
        }
    }
    /// <summary>
    /// Checks run in a fixed order, and the first failure shows a message box and returns: empty
    /// fields, mismatched confirmation, account length, then password length.
    /// </summary>
    private void Register(GameObject go, object[] _params)
    {
        // Values are trimmed before every check, so spaces at either end neither count toward
        // length nor reach RegistFunc.
        string acount = accountInput.value.Trim();
        string passWord = passwordInput.value.Trim();
        string firmPwd = firmPasswordInput.value.Trim();
        if (string.IsNullOrEmpty(acount) || string.IsNullOrEmpty(passWord) || string.IsNullOrEmpty(firmPwd))
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("帐号或者密码不能空"); 
            return;
        }
        if (passWord != firmPwd) 
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("输入的两次密码不一致"); 
            return; 
        }
        // The int length is compared against float bounds; for example, a 20-character account
        // fails here before the password length is checked.
        if (acount.Length < length.x || acount.Length > length.y) 
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("账号长度错误");
            return; 
        }
        if (passWord.Length < length.x || passWord.Length > length.y)
        {               
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("密码长度错误");
            return; 
        }
        if(RegistFunc!=null)
        {
            RegistFunc(acount,passWord);
        }
    }
}
