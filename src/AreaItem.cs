/*
 * Shows one selectable area entry: Init stores the area info, finds the Label and State children,
 * writes the name and font, and maps the status code to a state sprite.
 */
using UnityEngine;
using Common;

public class AreaItem : MonoBehaviour
{

    int state;
    UILabel areaName;
    UISprite stateName;

    public UI_SelArea_Panel.AreaInfo.areaInfo info;

    public void Init(UI_SelArea_Panel.AreaInfo.areaInfo areainfo)
    {
        info = areainfo;
        areaName = transform.Find("Label").GetComponent<UILabel>();
        stateName = transform.Find("State").GetComponent<UISprite>();

        areaName.text = info.name;
        SetState(info.status);


        areaName.trueTypeFont = Singleton<GameData>.Instance._font2;
    }

    void SetState(int state)
    {
        // Status values other than 1 to 4 leave the sprite as it was; for example, 0 keeps
        // whatever the prefab set.
        switch (state)
        {
            case 1: //'新服',
                stateName.spriteName = "dl_xf";
                break;

            case 2: //'流畅',
                stateName.spriteName = "dl_lc";
                break;

            case 3:
                stateName.spriteName = "dl_bm";
                break;

            case 4:
                stateName.spriteName = "dl_wh";
                break;

            default:
                break;
        }
    }
}
