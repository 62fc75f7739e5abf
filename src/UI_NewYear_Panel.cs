/*
 * A full-screen event panel: Awake raises it to sorting order and depth 1000, and Start loads the
 * mask, background, four role textures and the close-button atlas asynchronously, then wires two
 * click handlers. The close button only deactivates the panel, and a background click either shows
 * a message box or sends the player toward a fixed target and closes.
 */
using UnityEngine;
using Common;
using dataDefine;
using structDefine;
/// <summary>
/// 新春面板
/// </summary>
public class UI_NewYear_Panel : MonoBehaviour
{
    public UIPanel mainPanel;
    public UITexture bg;
    public UITexture shadow;
    public UISprite btn_close;
    public UITexture role1;
    public UITexture role2;
    public UITexture role3;
    public UITexture role4;

	void Awake () 
    {
       
        // 1000 sits below the 1200 that UI_MsgBox uses, so a message box opened from here draws on
        // top.
        mainPanel.sortingOrder = 1000;
        mainPanel.depth = 1000;
	}
	
	void Start () 
	{
        resLoad.Instance.loadResAsync<Texture>("BigBg/shared/zhezhao", null, (Texture x, object p) =>
        {
            shadow.mainTexture = x;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/newYear/xinyi", null, (Texture x, object p) =>
        {
            bg.mainTexture = x;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/newYear/xy_1", null, (Texture x, object p) =>
        {
            role1.mainTexture = x;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/newYear/xy_2", null, (Texture x, object p) =>
        {
            role2.mainTexture = x;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/newYear/xy_3", null, (Texture x, object p) =>
        {
            role3.mainTexture = x;
        });

        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/newYear/xy_4", null, (Texture x, object p) =>
        {
            role4.mainTexture = x;
        });

        
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas t, object p) =>
        {
            btn_close.atlas = t;
        });

        UIEventListener.Get(btn_close.transform).SetHande(closeClick);
        UIEventListener.Get(bg.transform).SetHande(BGClick);	
	}
    void closeClick(GameObject go,object[] objs)
    {
        gameObject.SetActive(false);
    }
    void BGClick(GameObject go, object[] objs)
    {
        // Example: a current main task id of 10100 shows the message, while 10101 or higher
        // continues to the auto-move.
        if (Common.Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId() < 10101)
        {
            Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("您现在还不能去黎武城");
            return;
        }
        ObjPosInfo obj = new ObjPosInfo();
        obj.mapId = new MAPID()
        {
            chapter = 102
        };
        obj.id = 20512;
        // The target is object 20512 on the map of chapter 102.
        MoveMgr.AutoMove(obj);

        // closeClick ignores its arguments, so nulls are passed.
        this.closeClick(null, null);
    }
}
