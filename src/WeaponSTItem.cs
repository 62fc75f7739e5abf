/*
 * Displays one equipment slot: Awake wires clicks and loads a default frame, then InitData
 * asynchronously loads the item's icon and color frame, writes its quality bonus and rebuilds a
 * row of star sprites cloned from starPic to show the intensify level. Clicks pass the current
 * info to Click when a handler is set.
 */
using UnityEngine;
using System.Collections.Generic;
using dataDefine;
using structDefine;

public class WeaponSTItem : MonoBehaviour {
    public UITexture itemDI;
    public UITexture pic;
    public System.Action<equipInfo> Click;
    public UISprite starPic;
    public UILabel qualityLabel;
    public equipInfo info;
    List<UISprite> starList = new List<UISprite>();

    void Awake() {
        UIEventListener.Get(gameObject).SetHande(ClickHandler);
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/itemkuang1", null, delegate (Texture t, object p) {
            itemDI.mainTexture = t;
        });
    }
    private void ClickHandler(GameObject go, object[] _params) {
        if (Click != null) Click(info);
    }
    public void InitData(equipInfo _info) {
        info = _info;
        // info is assigned before this check, so after a null item a click passes null, and the
        // previous icon, label and stars are left as they were.
        if (_info == null) return;
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/item/" + info.itemCount.typeId, null,  (Texture t, object p) =>   {
            pic.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>(
            "Icon/item/"+Common.Singleton<GameData>.Instance.getFrameName(info.getItemColor()), null, delegate (Texture t, object go)
        {itemDI.mainTexture = t; }
        );

        // A quality of 3 shows "+3"; zero or below shows an empty label.
        qualityLabel.text = info.qualityLv > 0 ? "+" + info.qualityLv : string.Empty;
        StrongLv();
    }

    void StrongLv() {
        int lv = info.getIntensify();
        // Clones from an earlier call are destroyed first, so repeated InitData calls don't stack
        // stars.
        ClearStar();
        if (lv <= 0) return;
        //星星数
        int num = lv / 5 ;
        //没满一星星的数量
        int arr = lv % 5;

        //先排列满星星
        for (int i = 0; i < num; i++) {
            UISprite sp = GameObject.Instantiate<UISprite>(starPic);
            // Full stars get this sprite, while the partial stars below keep starPic's own sprite.
            sp.spriteName = "wqqh_02_xx";
            sp.transform.parent = starPic.transform.parent;
            sp.gameObject.SetActive(true);
            sp.transform.localScale = Vector3.one * 0.5f;
            sp.transform.localPosition = new Vector3(i * 13, 25, 0);
            starList.Add(sp);
        }

        //再排列未满的
        for (int i = 0; i < arr; i++) {
            UISprite sp = GameObject.Instantiate<UISprite>(starPic);
            sp.transform.parent = starPic.transform.parent;
            sp.gameObject.SetActive(true);
            sp.transform.localScale = Vector3.one * 0.5f;
            // Using starList.Count places partial stars right after the full ones, 13 units apart.
            sp.transform.localPosition = new Vector3(starList.Count*13, 25, 0);
            starList.Add(sp);
        }

        //移动到合适位置
        int temNum = (starList.Count - 1);
        for (short i = 0; i < starList.Count; i++) {
            starList[i].transform.localPosition -= new Vector3(temNum*6,0,0);
        }
    }

    void ClearStar() {
        for (int i = 0; i < starList.Count; i++) {
            Destroy(starList[i].gameObject);
        }
        starList.Clear();
    }

}
