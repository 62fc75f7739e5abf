/*
 * Shows a system message with a fixed avatar and the given font, and recolours the content through
 * COM.SliderStr; nameLabel gets only the font.
 */
using UnityEngine;
using Common;
public class SystemChatItem : MonoBehaviour {
    private UITexture head;
    private UILabel nameLabel;
    private UILabel chatLabel;


    void Awake()
    {
        head = transform.Find("Head").GetComponent<UITexture>();
        nameLabel = transform.Find("Name").GetComponent<UILabel>();
        chatLabel = transform.Find("ChatLabel").GetComponent<UILabel>();
    }

    public void Init(ChatInfo ci, Font _font)
    {
        nameLabel.trueTypeFont = _font;
        chatLabel.trueTypeFont = _font;
        // The avatar texture arrives asynchronously and is assigned when loading completes.
        Singleton<resLoad>.Instance.loadResAsync<Texture>("Icon/head/wctx", null, (t, obj) =>
            {
                head.mainTexture = t;
            });
        chatLabel.text = COM.SliderStr(ci.content, "815839");
    }
}
