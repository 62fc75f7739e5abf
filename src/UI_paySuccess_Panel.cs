/*
 * Plays the payment-success animation. initRes instantiates two hidden copies of the pay spine
 * prefab. initData picks diamond or month-card content, plays a one-shot light burst and the main
 * animation, and mounts the content node on the animation's money bone. Closing becomes possible
 * only after the animation raises its event, and onHide returns the node and removes the click
 * handler so the panel can be shown again.
 */
using UnityEngine;
using Common;

public class UI_paySuccess_Panel : _baseUi {

    /// <summary>
    /// Values start at 25 and count up implicitly, so LEVEL_1 is 26 and YUEKA is 32.
    /// </summary>
    public enum payType
    {
        NONE = 25,
        LEVEL_1,
        LEVEL_2,
        LEVEL_3,
        LEVEL_4,
        LEVEL_5,
        LEVEL_6,
        YUEKA
    }

    public struct PAYSUCCESS_DATA
    {
        public payType payT;
        public int val;

        public System.Action close;
    }

    /// <summary>
    /// Replaced on each initData; closeClick reads its close action, which may be null.
    /// </summary>
    PAYSUCCESS_DATA data = new PAYSUCCESS_DATA();

    SpinePlugin sp_pay;
    SpinePlugin sp_payLight;

    public UIPanel mainPanel;
    public UIPanel typePanel;

    public Transform spinePos;

    public Transform type;

    UITexture yueka;

	void Start () {
	
	}

    public override void initData(object _data)
    {
        data = (PAYSUCCESS_DATA)_data;
        // NONE and every level fall through to default and show the diamond icon with val; only
        // YUEKA shows the card icon and hides the amount.
        switch (data.payT)
        {
            case payType.LEVEL_1:
            case payType.LEVEL_2:
            case payType.LEVEL_3:
            case payType.LEVEL_4:
            case payType.LEVEL_5:
            case payType.LEVEL_6:
            default:
                type.Find("icon").GetComponent<UISprite>().spriteName = "cz_26_yb";
                type.Find("val").GetComponent<UILabel>().text = data.val.ToString();
                type.Find("lab").gameObject.SetActive(true);
                type.Find("val").gameObject.SetActive(true);
                break;
            case payType.YUEKA:
                type.Find("icon").GetComponent<UISprite>().spriteName = "cz_39_yk";
                type.Find("lab").gameObject.SetActive(false);
                type.Find("val").gameObject.SetActive(false);
                break;
        }
        sp_payLight.gameObject.SetActive(true);
        // Plays once, and when anim_1 reports back the callback hides the light again.
        sp_payLight.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, name =>
        {
            if (name == "anim_1")
            {
                sp_payLight.gameObject.SetActive(false);
            }
        }, "anim_1"));
        sp_pay.gameObject.SetActive(true);
        // Parenting to the money bone makes the content follow the animation; the 0.01 scale
        // cancels the 100x scale the spine gets in initRes.
        type.SetParent(sp_pay.getBone("money").transform);
        type.localPosition = Vector3.zero;
        type.localScale = Vector3.one*0.01f;
        type.gameObject.SetActive(true);

        // The close handler is attached only when the animation fires its event, so taps made
        // earlier do nothing.
        sp_pay.onAttackEvent = () =>
        {
            UIEventListener.Get(transform).SetHande(closeClick);
        };

        sp_pay.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, name =>
        {
        }, "anim_2", "anim_3"));
    }

    public override void initRes(System.Action<UnityEngine.Object> cb_finished)
    {
        resLoad.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/pay", null, (sp, p) =>
        {
            // Both instances start inactive and initData uses them, so initRes must complete
            // before initData runs.
            sp_pay = Instantiate<SpinePlugin>(sp);
            sp_pay.transform.SetParent(spinePos);
            sp_pay.transform.localPosition = Vector3.zero;
            sp_pay.transform.localScale = Vector3.one * 100;
            sp_pay.gameObject.SetActive(false);

            sp_payLight = Instantiate<SpinePlugin>(sp);
            sp_payLight.transform.SetParent(spinePos);
            sp_payLight.transform.localPosition = Vector3.zero;
            sp_payLight.transform.localScale = Vector3.one * 100;
            sp_payLight.gameObject.SetActive(false);

            cb_finished(this);
        });
    }

    void closeClick(GameObject go, object[] objs)
    {
        if (data.close != null)
        {
            data.close();
        }
    }

    public override void onHide()
    {
        // Takes type back off the bone and drops the handler, so the next initData starts from the
        // same state.
        type.SetParent(transform);
        type.gameObject.SetActive(false);

        UIEventListener.Get(transform).SetHande(null);

        sp_pay.gameObject.SetActive(false);
    }

    public override void onShow()
    {
        
    }

    public override void setSortOrder(int sortOrder)
    {
        mainPanel.sortingOrder = sortOrder;
        mainPanel.depth = sortOrder + 1;

        typePanel.sortingOrder = sortOrder + 2;
        typePanel.depth = sortOrder + 3;

        // The spines exist only after initRes completes; both are created together, so checking
        // sp_pay covers both. Pay draws at +1 and the light at +2 above the main panel.
        if (sp_pay != null)
        {
            sp_pay.GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 1);
            sp_payLight.GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 2);
        }
    }
}
