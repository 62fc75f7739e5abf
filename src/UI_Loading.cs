/*
 * Runs three loading overlays on one persistent object: a progress screen with a slider, a black
 * fade screen with rotating images and a delayed spinner, and a rain effect panel. Awake caches
 * the panels, starts texture loads and hides everything. Show activates the requested panel and
 * Hide reverses it, each reporting through its callback, while Update eases the slider toward the
 * value from SetProgress.
 */
using System;
using System.Collections;
using UnityEngine;

public class UI_Loading : MonoBehaviour
{
    private UIPanel panel_loading;
    private UISlider slider;
    private UILabel progress;
    private UITexture bg;

    private UITexture foreground;
    private UITexture background;

    private UITexture bg_mask;

    private UIPanel panel_black;

    private UIPanel Panel_effRain;

    private float value;

    private SpinePlugin spLoadingAnim;

    private const string PATH = "BigBg/preload/";
    private const float STEP = 0.01f;
    private const int MAXTEXTURENUM = 12;
    private const float BLACKTIME = 1f;

    /// <summary>
    /// Index of the last black-panel image, cycling through 1 to 4 in setPanelBlackBg.
    /// </summary>
    private int rd;

    static Action<String> dcw;

    private void Awake()
    {
        panel_loading = transform.Find("panel_loading").GetComponent<UIPanel>();
        slider = panel_loading.transform.Find("slider").GetComponent<UISlider>();

        progress = panel_loading.transform.Find("slider/progress").GetComponent<UILabel>();
        bg = panel_loading.transform.Find("bg").GetComponent<UITexture>();
        foreground = panel_loading.transform.Find("slider/foreground").GetComponent<UITexture>();
        background = panel_loading.transform.Find("slider/background").GetComponent<UITexture>();
        panel_black = transform.Find("panel_black").GetComponent<UIPanel>();
        bg_mask = panel_black.transform.Find("bg_mask").GetComponent<UITexture>();

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Bigbg/ui/shared/ditu_s", null, (t, p) => 
        {
            panel_loading.transform.Find("bg_top").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Bigbg/ui/shared/ditu_x", null, (t, p) =>
        {
            panel_loading.transform.Find("bg_bottom").GetComponent<UITexture>().mainTexture = t;
        });

        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Bigbg/shared/zhezhao", null, (t, p) =>
        {
            panel_loading.transform.Find("bg_mask").GetComponent<UITexture>().mainTexture = t;
            Panel_effRain.transform.Find("bg_mask").GetComponent<UITexture>().mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Bigbg/shared/zhezhao", null, (t, p) =>
        {
            panel_black.transform.Find("bg_black").GetComponent<UITexture>().mainTexture = t;
        });
        // Picks the first black-panel image; rd is reset to 0 below, so the first BLACK Show loads
        // image 1 again.
        setPanelBlackBg();

        Panel_effRain = transform.Find("Panel_effRain").GetComponent<UIPanel>();
        SpinePlugin splugin_rain = Panel_effRain.transform.Find("fightStart").GetComponent<SpinePlugin>();
        // Draws the rain animation one order above its panel and on the panel's layer.
        splugin_rain.SetSortOrder(Panel_effRain.sortingOrder + 1);
        splugin_rain.gameObject.layer = Panel_effRain.gameObject.layer;

        spLoadingAnim = panel_black.transform.Find("loading").GetComponent<SpinePlugin>();
        spLoadingAnim.SetSortOrder(panel_black.sortingOrder + 1);
        spLoadingAnim.gameObject.layer = spLoadingAnim.transform.parent.gameObject.layer;
        spLoadingAnim.gameObject.SetActive(false);

        // Starts with every panel and the object itself inactive, so nothing shows until Show.
        HideAllPanel();
        rd = 0;

        // Gives the root and all three panels the same depth and sorting order of 1100.
        transform.GetComponent<UIPanel>().depth = 1100;
        transform.GetComponent<UIPanel>().sortingOrder = 1100;
        panel_loading.depth = 1100;
        panel_loading.sortingOrder = 1100;
        panel_black.depth = 1100;
        panel_black.sortingOrder = 1100;
        Panel_effRain.depth = 1100;
		Panel_effRain.sortingOrder = 1100;
    }

    void Start()
    {
        ThumbEffect();
    }

    private void ThumbEffect()
    {
        // Parents the loaded thumb animation to the slider thumb and loops anim_1 one order above
        // the loading panel.
        Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/thumb", null, (t, p) =>
        {
            SpinePlugin thumbEffect = t;
            thumbEffect = GameObject.Instantiate(thumbEffect);
            thumbEffect.transform.SetParent(panel_loading.transform.Find("slider/thumb"));
            thumbEffect.transform.localPosition = Vector3.zero;
            thumbEffect.transform.localScale = new Vector3(100, 100, 1);
            thumbEffect.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (s) => { }, new string[] { "anim_1" }));
            thumbEffect.SetSortOrder(panel_loading.sortingOrder + 1);
            thumbEffect.gameObject.layer = thumbEffect.transform.parent.gameObject.layer;
        });

    }

    public void Show(ShowLoadingType type, EventDelegate.Callback cb)
    {
        if (gameObject.activeSelf == false)
        {
            gameObject.SetActive(true);
        }
        switch (type)
        {
            case ShowLoadingType.LOADING:
                panel_loading.gameObject.SetActive(true);
                // Resets the bar so Update climbs from 0 toward the next SetProgress value.
                slider.value = 0;
                // Seeds Unity's random generator with the elapsed time in whole seconds; the fixed
                // bg1 below does not draw from it, only SetBG with no name does.
                UnityEngine.Random.InitState((int)(UnityEngine.Time.time));
                SetBG("bg1");
                SetBarTexture();
                // Invoked without a null check, so LOADING callers must pass a callback.
                cb();
                break;
            case ShowLoadingType.BLACK:
                // Fades the panel from alpha 0 to 1 over BLACKTIME seconds, then runs the callback
                // and starts the spinner coroutine.
                setPanelBlackBg();
                panel_black.alpha = 0f;
                panel_black.gameObject.SetActive(true);
                EventDelegate ed = new EventDelegate(() =>
                {
                    if (cb != null)
                    {
                         cb();
                    }
                   
                    StartCoroutine("PlayOnLoadingAnim");
                });
                // oneShot removes the delegate after it fires, so a later fade on the same object
                // does not repeat this callback.
                ed.oneShot = true;
                TweenAlpha.Begin(panel_black.gameObject, BLACKTIME, 0f, 1f).SetOnFinished(ed);
                break;
            case ShowLoadingType.EFF_RAIN:
                Panel_effRain.gameObject.SetActive(true);
                SpinePlugin splugin_rain = Panel_effRain.transform.Find("fightStart").GetComponent<SpinePlugin>();
                // cb runs when the plugin's callback receives the name anim_1, with no null check,
                // so EFF_RAIN callers must pass one.
                splugin_rain.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (name) =>
                {
                    if (name == "anim_1")
                    {
                        cb();
                    }
                }, new string[] { "anim_1", "anim_2" }));
                break;
        }
    }

    public void Hide(ShowLoadingType type, EventDelegate.Callback cb)
    {
        switch (type)
        {
            case ShowLoadingType.LOADING:
                // Clearing the textures drops the background and bar images; Show LOADING assigns
                // new ones through SetBG and SetBarTexture.
                bg.mainTexture = null;
                foreground.mainTexture = null;
                background.mainTexture = null;
                panel_loading.gameObject.SetActive(false);
                break;
            case ShowLoadingType.BLACK:
                // Stops the spinner first, including a pending PlayOnLoadingAnim wait, so it
                // cannot appear after the fade out starts.
                StopLoadingAnim();
                bg_mask.mainTexture = null;
                panel_black.alpha = 1;
                EventDelegate ed = new EventDelegate(() =>
                {
                    panel_black.gameObject.SetActive(false);
                    if (cb != null)
                    {
                        cb();
                    }
                });
                ed.oneShot = true;
                // Fades from 1 to 0 over BLACKTIME and only then deactivates the panel and runs
                // the optional callback.
                TweenAlpha.Begin(panel_black.gameObject, BLACKTIME, 1f, 0f).SetOnFinished(ed);
                break;
            case ShowLoadingType.EFF_RAIN:
                SpinePlugin splugin_rain = Panel_effRain.transform.Find("fightStart").GetComponent<SpinePlugin>();
                // Plays anim_3 once; the panel is hidden and cb runs when the plugin reports that
                // name.
                splugin_rain.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (name) =>
                {
                    if (name == "anim_3")
                    {
                        Panel_effRain.gameObject.SetActive(false);
                        if (cb != null)
                        {
                            cb();
                        }
                    }
                }, new string[] { "anim_3" }));
                break;
        }
    }

    public void SetProgress(float value)
    {
        this.value = value;
    }

    public void SetBG(string bgName = null)
    {
        // With no name, picks one of bg0 to bg11 at random; with a name, unloads the current
        // texture before assigning the loaded one.
        if (string.IsNullOrEmpty(bgName))
        {
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>(PATH + GetRandomTexture(), null, (t, p) => 
            {
                bg.mainTexture = t;
            });
        }
        else
        {
            Common.Singleton<resLoad>.Instance.loadResAsync<Texture>(PATH + bgName, null, (t, p) =>
            {
                Resources.UnloadAsset(bg.mainTexture);
                bg.mainTexture = t;
            });
        }
    }

    private void SetBarTexture()
    {
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Bigbg/preload/dl_jdt", null, (t, p) => 
        {
            foreground.mainTexture = t;
        });
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Bigbg/preload/dl_jdtd", null, (t, p) =>
        {
            background.mainTexture = t;
        });
    }

    void Update()
    {
        // Only moves upward, at most STEP per frame: with slider 0.495 and value 0.5 the step
        // would overshoot, so it is clamped to 0.5 and the label reads 50%.
        if (slider.value < value)
        {
            if ((slider.value + STEP) > value)
            {
                slider.value = value;
            }
            else
            {
                slider.value = slider.value + STEP;
            }
            int number = (int)(slider.value * 100);
            progress.text = number + "%";
        }
    }

    private string GetRandomTexture()
    {
        int rdNum = UnityEngine.Random.Range(0, MAXTEXTURENUM);
        return "bg" + rdNum;
    }

    IEnumerator PlayOnLoadingAnim()
    {
        // Waits one second after the fade in before showing and looping the spinner.
        yield return new WaitForSeconds(1f);
        spLoadingAnim.gameObject.SetActive(true);
        spLoadingAnim.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, new string[] { "anim_1" }));
    }

    public void HideAllPanel()
    {
        panel_loading.gameObject.SetActive(false);
        panel_black.gameObject.SetActive(false);
        Panel_effRain.gameObject.SetActive(false);
        // Also deactivates the root, so the next Show must reactivate it, which it does.
        gameObject.SetActive(false);
    }

    private void StopLoadingAnim()
    {
        if (spLoadingAnim.gameObject.activeSelf)
        {
            spLoadingAnim.stop();
            spLoadingAnim.gameObject.SetActive(false);
        }
        // Started by name, so it can be stopped by the same name even while still waiting.
        StopCoroutine("PlayOnLoadingAnim");
    }

    private void setPanelBlackBg()
    {
        // Cycles rd through 1, 2, 3, 4, 1: at 4 it resets to 0 before the increment, so
        // loadingImg_1 follows loadingImg_4.
        if (rd >= 4) { rd = 0; }
        rd++;
        Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("Bigbg/uiLoading/loadingImg_"+rd, null, (t, p) =>
        {
            bg_mask.mainTexture = t;
        });
    }
}
