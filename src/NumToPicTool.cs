/*
 * Shows an integer as a row of digit sprites from the shared UI atlas, one sprite per character
 * and 20 units apart. The atlas loads asynchronously in Awake. A SetNum call made before the load
 * only records the number, and the load callback then draws it.
 */
using System.Collections.Generic;
using UnityEngine;

public class NumToPicTool : MonoBehaviour {

    Transform parent;
    UIAtlas _atlas;
    int _num;
    List<UISprite> splist = new List<UISprite>();

    void Awake()
    {
        parent = transform;
        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas atlas, object p) => {
            _atlas = atlas;
            Convert(_num);
        });

    }

    /// <summary>
    /// 将显示的目标数字
    /// </summary>
    /// <param name="num">Number.</param>
    public void SetNum(int num)
    {
        _num = num;
        Convert(num);
    }

    /// <summary>
    /// Always removes the old sprites first. Nothing is drawn until the atlas has loaded, or while
    /// this object has no grandparent, because that grandparent's UIWidget depth puts the digits
    /// one level above it.
    /// </summary>
    void Convert(int num)
    {
        Clear();
        if(_atlas == null)
            return;

        string str=num.ToString();
        int length=str.Length;
        if (parent != null && parent.parent != null)
        {
            for (int i = 0; i < length;i++) {
                // ToString of a negative number includes '-', so that character gets a sprite
                // named jjc_- as well.
                string s = str.Substring(i, 1);
                UISprite sprite = new GameObject(s).AddComponent<UISprite>();
                sprite.atlas = _atlas;
                sprite.transform.parent = parent;
                sprite.gameObject.layer = 5;
                sprite.depth = parent.parent.GetComponent<UIWidget>().depth + 1;
                sprite.spriteName = "jjc_" + s;
                sprite.transform.localScale = Vector3.one;
                sprite.MakePixelPerfect();
                sprite.transform.localPosition = new Vector3(20 * i, 0, 0);
                splist.Add(sprite);
            }
        }
    }

    void Clear()
    {
        for (int i = 0; i < splist.Count; i++)
        {
            Destroy(splist[i].gameObject);
        }
        splist.Clear();
    }
}
