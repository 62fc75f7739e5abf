/*
 * Drives the download screen: Awake finds the slider, labels and textures, Start assigns their
 * images from Resources, the setters store text and a target value, and Update moves the slider
 * toward that target each frame.
 */
using UnityEngine;

public class UI_Downing : MonoBehaviour
{
    private UISlider slider;
    private UILabel content;
    private UILabel progress;
    private UITexture bg;

    private UITexture foreground;
    private UITexture background;

    private float value;

    private const float STEP = 0.05f;

    private void Awake()
    {
        slider = transform.Find("slider").GetComponent<UISlider>();
        content = transform.Find("content").GetComponent<UILabel>();

        progress = transform.Find("slider/progress").GetComponent<UILabel>();
        bg = transform.Find("bg").GetComponent<UITexture>();
        foreground = transform.Find("slider/foreground").GetComponent<UITexture>();
        background = transform.Find("slider/background").GetComponent<UITexture>();

    }

    void Start()
    {
        ThumbEffect();
    }

    private void ThumbEffect()
    {
        foreground.mainTexture = Resources.Load<Texture>("Default/dl_jdt");
        background.mainTexture = Resources.Load<Texture>("Default/dl_jdtd");
        bg.mainTexture = Resources.Load<Texture>("Default/bg");
    }

    public void Show()
    {

    }

    /// <summary>
    /// Destroys the object, which is why DonwingMgr drops its reference after calling it.
    /// </summary>
    public void Hide()
    {
        Destroy(gameObject);
    }

    public void SetContent(string _content)
    {
        content.text = _content;
    }

    public void SetTotalProgress(string _progress)
    {
        progress.text = _progress;
    }

    public void SetCurProgress(float value)
    {
        this.value = value;
    }

    /// <summary>
    /// The first branch makes the slider jump up to value, so the step only applies after a reset:
    /// with slider 0.6 and value 0.2 it drops to 0, then to 0.05, and reaches 0.2 on the next
    /// frame.
    /// </summary>
    void Update()
    {
        if (slider.value <= value)
        {
            slider.value = value;
        }
        else
        {
            slider.value = 0;
        }

        if (slider.value + STEP > value)
        {
            slider.value = value;
        }
        else
        {
            slider.value = slider.value + STEP;
        }
    }
}
