/*
 * Implements the coin purchase popup. The player picks how many groups to buy with a slider, plus
 * or minus taps, or held buttons that repeat faster over time. All count changes go through
 * slider.value, and its onChange delegate (added in initData) turns the value into curCount. That
 * delegate also clamps curCount to the order's remaining groups and refreshes the cost and gain
 * labels and the enough flag. okClick sends the ratio and count through buyCoins and hides the
 * popup. OnDisable clears the delegate and resets the slider.
 */
using Common;
using System;
using UnityEngine;
public class buyPanel : MonoBehaviour
{
    public UIPanel mainPanel;

    public UISprite icon;
    public UILabel name;
    public UILabel count;
    public UILabel ratio;
    public UISlider slider;
    public UILabel selectCount;
    public UISprite countSubtract;
    public UISprite countPlus;
    public UISprite countSliderBg;
    public UISprite countSliderFBg;
    public UISprite countSliderThumb;

    public UISprite costIcon;
    public UISprite getIcon;
    public UILabel cost;
    public UILabel get;

    public Transform btn_ok;
    public Transform btn_close;

    public System.Action<int, ushort> buyCoins;

    structDefine.coinOrderInfo.coinOrderStruct info;

    /// <summary>
    /// Delay in seconds before the next repeat while a count button is held; reset to 0.4 on
    /// release.
    /// </summary>
    float cd = 0.4f;
    /// <summary>
    /// Denominator mapping slider values to counts; it is read from GameData when the component is
    /// created.
    /// </summary>
    ushort totalCount = GameData.Instance.getMaxCoinSellCount();
    ushort curCount = 1;
    bool b_countPlus;
    bool b_countSubtract;
    float time;

    /// <summary>
    /// Whether the diamond balance covers the current cost; set only by the onChange delegate and
    /// checked by okClick.
    /// </summary>
    bool enough;
    void Awake()
    {
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (atlas, _a) =>
        {
            icon.atlas = atlas;
            countSubtract.atlas = atlas;
            countPlus.atlas = atlas;
            countSliderBg.atlas = atlas;
            countSliderFBg.atlas = atlas;
            countSliderThumb.atlas = atlas;
            costIcon.atlas = atlas;
            getIcon.atlas = atlas;
            btn_ok.GetComponent<UISprite>().atlas = atlas;
            btn_close.GetComponent<UISprite>().atlas = atlas;
        });

        setLabelFont(this.transform, GameData.Instance._font2);

        UIEventListener.Get(countSubtract.transform).SetHande(countSubtractClick);
        UIEventListener.Get(countPlus.transform).SetHande(countPlusClick);
        UIEventListener.Get(countSubtract.transform).onPress = countSubtractPress;
        UIEventListener.Get(countPlus.transform).onPress = countPlusPress;

        UIEventListener.Get(btn_ok).SetHande(okClick);
        UIEventListener.Get(btn_close).SetHande(closeClick);
    }

    void Update()
    {
        if (b_countPlus)
        {
            time += Time.deltaTime;
            if (time >= cd)
            {
                time = 0;
                // Each repeat shortens the delay by 0.05 until it reaches zero; after that, a step
                // fires every frame while held.
                cd = cd > 0.05f ? cd - 0.05f : 0;
                if (curCount + 1 > info.count)
                {
                    DDOLSingleton<UI_MsgBox>.Instance.NewBox("不能超过剩余组数");
                    b_countPlus = false;
                    return;
                }
                // Writing slider.value is the only step here; the onChange delegate derives
                // curCount from it.
                slider.value = (float)(curCount + 1) / (float)totalCount;
            }
        }
        if (b_countSubtract)
        {
            time += Time.deltaTime;
            if (time >= cd)
            {
                time = 0;
                cd = cd > 0.05f ? cd - 0.05f : 0;
                // A count of 1 is the floor; holding at 1 keeps the flag set but changes nothing.
                if (curCount - 1 == 0)
                    return;

                slider.value = (float)(curCount - 1) / (float)totalCount;

            }
        }
    }

    public void initData(structDefine.coinOrderInfo.coinOrderStruct _info)
    {

        info = _info;

        // totalCount + 1 steps let the slider land on each value k / totalCount for k from 0 to
        // totalCount.
        slider.numberOfSteps = totalCount + 1;

        ratio.text = info.ratio.ToString();
        count.text = info.count.ToString();

        // A delegate is added on every initData. OnDisable clears the list so reopening does not
        // stack copies.
        slider.onChange.Add(new EventDelegate(delegate
        {
            // A value of zero is treated as one group, and the slider is then snapped to 1 /
            // totalCount.
            if (slider.value == 0)
                curCount = 1;
            else
            {
                float d = slider.value * totalCount;
                // For example, with totalCount 10 and value 0.34, d is 3.4 and curCount is 3. If
                // info.count is 2, the cap then sets curCount to 2.
                curCount = (ushort)Math.Round(d, 0, MidpointRounding.AwayFromZero);
                if (curCount > info.count)
                {
                    DDOLSingleton<UI_MsgBox>.Instance.NewBox("不能超过剩余组数");
                    curCount = info.count;
                }
            }
            // Snaps the slider back onto the clamped count.
            slider.value = (float)curCount / (float)totalCount;

            selectCount.text = curCount + "/" + totalCount;

            // Cost is getEarningsOfCoins() times the count; the text turns red when it exceeds the
            // diamond balance.
            enough = GameData.Instance.getEarningsOfCoins() * curCount <= GameData.Instance._roleInfo.diamond;
            string _color = enough ? "[FFFC00]" : "[FF0000]";
            cost.text = _color + (GameData.Instance.getEarningsOfCoins() * curCount).ToString() + "[-]";

            get.text = (info.ratio * curCount).ToString();
        }));

        // This assignment comes after the delegate is added so that the change runs it and fills
        // in the labels and enough.
        slider.value = (float)curCount / (float)totalCount;
    }


    void countSubtractClick(GameObject go, params object[] _params)
    {
        if (curCount - 1 == 0)
            return;

        slider.value = (float)(curCount - 1) / (float)totalCount;

    }
    void countPlusClick(GameObject go, params object[] _params)
    {
        if (curCount + 1 > info.count)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("不能超过剩余组数");
            return;
        }
        slider.value = (float)(curCount + 1) / (float)totalCount;

    }

    void countSubtractPress(GameObject go, bool state)
    {
        if (state)
        {
            b_countSubtract = true;
        }
        else
        {
            b_countSubtract = false;

            // Releasing resets the delay and timer, so the next hold starts slow again.
            cd = 0.4f;
            time = 0;
        }
    }
    void countPlusPress(GameObject go, bool state)
    {
        if (state)
        {
            b_countPlus = true;
        }
        else
        {
            b_countPlus = false;

            cd = 0.4f;
            time = 0;
        }
    }

    void okClick(GameObject go, params object[] obj)
    {
        // A shortfall leaves the popup open and sends nothing.
        if (!enough)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("元宝不足");
            return;
        }

        if (buyCoins != null)
            buyCoins(info.ratio, curCount);

        closeClick(null, null);
    }
    void closeClick(GameObject go, params object[] obj)
    {
        this.transform.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // Resetting to zero makes the next initData assignment a real change, so the new delegate
        // runs.
        slider.onChange.Clear();
        slider.value = 0;
    }
    /// <summary>
    /// Walks the whole child hierarchy depth-first and sets the font on every UILabel it finds.
    /// </summary>
    void setLabelFont(Transform t, Font font)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            UILabel tf = t.GetChild(i).GetComponent<UILabel>();
            if (tf != null)
                tf.trueTypeFont = font;
            setLabelFont(t.GetChild(i), font);
        }
    }
}
