/*
 * Notice popup that loads its frame textures and close button atlas in Awake, takes the notice
 * text and close action through initData, and sizes the content label's collider to the text.
 * Closing only calls the supplied action; the panel does not hide itself.
 */
using UnityEngine;

public class UI_Notice_Panel : _baseUi
{

    private UILabel contentLab;
    private System.Action _CloseFuc;
    private UIPanel mainPanel;
    private UIPanel childPanel;
    private NoticeInfo info;
    /// <summary>
    /// Folder shared by the three frame textures loaded in Awake.
    /// </summary>
    private string path = "BigBg/ui/shared/";

    public struct NoticeInfo
    {
        public string notice;
        public System.Action noticeClose;
    }

    public override void initRes(System.Action<UnityEngine.Object> cb_finished)
    {
        cb_finished(this);
    }

    public override void onHide()
    {
        
    }

    public override void onShow()
    {

    }

    /// <summary>
    /// Keeps the content panel one depth above the main panel: sortOrder 10 gives depths 11 and 12,
    /// both with sorting order 10.
    /// </summary>
    public override void setSortOrder(int sortOrder)
    {
        mainPanel.depth = sortOrder + 1;
        mainPanel.sortingOrder = sortOrder;

        childPanel.depth = mainPanel.depth + 1;
        childPanel.sortingOrder = sortOrder;
    }

    void Awake()
    {
        mainPanel = transform.GetComponent<UIPanel>();
        childPanel = transform.Find("ContentBG/ContentPanel").GetComponent<UIPanel>();
        contentLab = transform.Find("ContentBG/ContentPanel/Content").GetComponent<UILabel>();
        // Blank until initData supplies the notice.
        contentLab.text = string.Empty;

        GameObject close = transform.Find("CloseButton").gameObject;
        UISprite sp = close.GetComponent<UISprite>();

        // The close button's sprite gets its atlas only when this load completes.
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (_atlas, p) => 
        {
            sp.atlas = _atlas;
        });
        UIEventListener.Get(close).SetHande(CloseNotice);

        UITexture TitleBG = transform.Find("TitleBG").GetComponent<UITexture>();
        UITexture TitleLabelBg = transform.Find("TitleBG/TitleLabelBg").GetComponent<UITexture>();
        UITexture BottomBg = transform.Find("BottomBg").GetComponent<UITexture>();
        UITexture ContentBG = transform.Find("ContentBG").GetComponent<UITexture>();
        UITexture BG = transform.Find("BG").GetComponent<UITexture>();

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>(path + "kuangs2", null, (t, p) =>
        {
            TitleBG.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>(path + "titles", null, (t, p) =>
        {
            TitleLabelBg.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>(path+"kuangx2", null, (t, p) =>
        {
            BottomBg.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/login/dl_gg", null, (t, p) =>
        {
            ContentBG.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/ui/login/dl_dk", null, (t, p) =>
        {
            BG.mainTexture = t;
        });

        contentLab.trueTypeFont = Common.Singleton<GameData>.Instance._font2;
    }


    public override void initData(object data)
    {
        // Throws if data is not a NoticeInfo; Awake must already have run, since SetAutoCollider
        // uses contentLab and childPanel.
        info = (NoticeInfo)data;
        _CloseFuc = info.noticeClose;
        SetAutoCollider();
    }


    void CloseNotice(GameObject go, params object[] _params)
    {
        // A null action makes the close button do nothing.
        if (_CloseFuc != null)
        {
            _CloseFuc();
        }
    }

    private void SetAutoCollider()
    {
        contentLab.text = info.notice;
        // Sizes the collider to the panel's view width and the label's height, and centres it at
        // (width/2, -height/2): a 600 wide view and a 200 high label give size (600, 200) and
        // centre (300, -100), so the box spans rightward and downward from the label's origin.
        contentLab.GetComponent<BoxCollider>().size = new Vector3(childPanel.GetViewSize().x, contentLab.localSize.y);
        contentLab.GetComponent<BoxCollider>().center = new Vector3(contentLab.GetComponent<BoxCollider>().size.x / 2 , contentLab.localSize.y/2 - contentLab.localSize.y, 0);
    }
}
