/*
 * Login panel for a NGUI-style UI: Awake caches the child widgets, starts asynchronous loads for
 * the close button's atlas and the background textures, and registers the three button handlers.
 * initData then unpacks a RegisterLoginInfo into stored callbacks and may prefill the inputs, so
 * it relies on the input fields that Awake has already looked up. Each button click only forwards
 * to its stored callback, with null callbacks ignored. Login first rejects blank fields with a
 * message box.
 */
using UnityEngine;
using System;

public class UI_RegisterLogin_Panel : _baseUi
{
    private string useName;
    private string passWord;
    Action<string,string> LoginFunc;
    Action RegistFunc;
    Action CloseFunc;

    /// <summary>
    /// 注册按钮
    /// </summary>
    GameObject registBtn;
    /// <summary>
    /// 登陆
    /// </summary>
    GameObject loginBtn;
    /// <summary>
    /// 关闭
    /// </summary>
    GameObject closeBtn;
    /// <summary>
    /// 账号输入
    /// </summary>
    UIInput acountInput;
    /// <summary>
    /// 密码输入
    /// </summary>
    UIInput passWordInput;
    UIPanel panel;
    /// <summary>
    /// 资源路径
    /// </summary>
    string path = "BigBg/ui/shared/";
    /// <summary>
    /// Kept after initData so the boxed argument's contents stay available to the panel.
    /// </summary>
    RegisterLoginInfo _data;
    /// <summary>
    /// The payload initData expects: optional credentials for prefilling, plus the three callbacks
    /// the buttons forward to.
    /// </summary>
    public struct RegisterLoginInfo
    {
       public string userName;
       public string passWord;
       public Action closeFunc;
       public Action registerFunc;
       public Action<string ,string> loginFunc;
    }
    void Awake()
    {
        panel=transform.GetComponent<UIPanel>();
        registBtn = transform.Find("Form/RegisterButton").gameObject;
        loginBtn = transform.Find("Form/LoginButton").gameObject;
        closeBtn = transform.Find("BackButton").gameObject;

        UISprite sp = closeBtn.GetComponent<UISprite>();
        // The load finishes later, so the sprite keeps whatever atlas it had until the callback
        // assigns the shared one; the lambda captures the local sprite reference.
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas _atlas,object p) =>
        {
            sp.atlas = _atlas;
        });
       acountInput = transform.Find("Form/AccountInput").GetComponent<UIInput>();
       passWordInput = transform.Find("Form/PasswordInput").GetComponent<UIInput>();

       UITexture TitleBG= transform.Find("TitleBG").GetComponent<UITexture>();
       UITexture TitleLabelBg = transform.Find("TitleBG/TitleLabelBg").GetComponent<UITexture>();
       UITexture Bg = transform.Find("Bg").GetComponent<UITexture>();
       UITexture Bg1 = transform.Find("Bg1").GetComponent<UITexture>();
       UITexture BottomBg = transform.Find("BottomBg").GetComponent<UITexture>();

       // All five texture loads are independent and may complete in any order; each callback only
       // sets its own captured texture.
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
       Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/login/dl_dl", null, (Texture t, object p) =>
       {
           Bg1.mainTexture = t;
       });
       Common.Singleton<resLoad>.Instance.loadResAsync<Texture>(path + "kuangx2", null, (Texture t, object p) =>
       {
           BottomBg.mainTexture = t;
       });

       // Handlers are bound once here, but they read the callback fields at click time, so
       // callbacks set later by initData still take effect.
       UIEventListener.Get(registBtn).SetHande(RegistClick);
       UIEventListener.Get(loginBtn).SetHande(LoginClick);
       UIEventListener.Get(closeBtn).SetHande(CloseClick);
       setFont(transform);
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        // No resources are loaded here; the panel reports itself ready at once.
        cb_finished(this);
    }
    public override void initData(object data)
    {
         // Unboxing cast: a null argument or a value of another type throws, so callers must pass
         // a RegisterLoginInfo.
         _data = (RegisterLoginInfo)data;
         RegistFunc = _data.registerFunc;
         LoginFunc = _data.loginFunc;
         CloseFunc = _data.closeFunc;  
         useName=_data.userName;
         passWord=_data.passWord;
         // The password is prefilled only together with a non-empty user name; with a null or
         // empty name both inputs keep their current text.
         if (!string.IsNullOrEmpty(useName))
         {
             acountInput.value = useName;
             passWordInput.value = passWord;
         }
    }

    void RegistClick(GameObject go,object[] _params)
    {
        if(RegistFunc!=null)
        {
            RegistFunc();
        }
    }
    void LoginClick(GameObject go,object[] _params)
    {
        // Trim is used only for the blank check; a name like " abc " passes and is handed to
        // LoginFunc untrimmed.
        if (acountInput.value.Trim() == string.Empty || passWordInput.value.Trim() == string.Empty)
        { 
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("账号密码不能为空"); return; 
        }
        if(LoginFunc!=null)
        {
            LoginFunc(acountInput.value, passWordInput.value);
        }      
    }
    void CloseClick(GameObject go, object[] _params)
    {     
        if(CloseFunc!=null)
        {
            CloseFunc();
        }
    }

    public override void onHide()
    {
        
    }

    public override void onShow()
    {
        
    }

    public override void setSortOrder(int sortOrder)
    {
        // The depth stays one above the sorting order, e.g. sortOrder 5 gives depth 6 and
        // sortingOrder 5.
        panel.depth = sortOrder + 1;
        panel.sortingOrder = sortOrder;
    }
}
