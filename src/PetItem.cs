/*
 * Shows one pet slot in a pet list. InitData binds a petInfo, shows the slot content, loads the
 * frame and head textures, and writes a level derived from the pet's exp. It rebuilds the star
 * sprites once the shared atlas has loaded. It then switches on deployment markers based on the
 * current role's team data. Unlock and setVIPLock drive the lock overlay. Clear hides the content
 * and markers so the slot can be reused.
 */
using System;
using System.Collections.Generic;
using Common;

public class PetItem : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject content;
    public UITexture headDi;
    public UITexture petIcon;
    public UISprite star;
    public UILabel lvLabel;
    public UILabel lvOpenLabel;
    public UnityEngine.GameObject lockPic;
    public UISprite chuzhanPic;
    public UISprite zuduiPic;
    public structDefine.petInfo info;
    public bool unlock = false;		//有没有解锁
    /// <summary>
    /// Holds runtime clones of the star template. They are destroyed and the list emptied by
    /// ClearStar.
    /// </summary>
    List<UISprite> starList = new List<UISprite>();

    public void InitData(structDefine.petInfo _info)
    {
        info = _info;
        content.SetActive(true);
        Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/item/cwk", null, (UnityEngine.Texture t, object p) =>
        {
            headDi.mainTexture = t;
        });
        Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/head/fight_" + info.typeId, null, (UnityEngine.Texture t, object p) =>
        {
            petIcon.mainTexture = t;
        });
        lvLabel.text = Singleton<GameData>.Instance.getPetLv(info.exp).ToString();
        // Old clones are removed before the atlas request, so a repeated InitData does not stack
        // stars from the previous pet.
        ClearStar();
        Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared", null, (UIAtlas atlas, object p) =>
        {
            // The template gets the atlas before it is cloned, so every clone inherits it.
            star.atlas = atlas;
            StarLv();
        });
        //出战
        RoleInfo roleInfo = Singleton<GameData>.Instance._roleInfo;
        if (roleInfo != null)
        {
            // The ContainsKey check guards the indexer. When this pet is the one stored under the
            // player's own id, both the team and deployed markers turn on.
            if (roleInfo.teamInfo.dPet.ContainsKey(roleInfo.playerid) && roleInfo.teamInfo.dPet[roleInfo.playerid].id == _info.id)
            {
                zuduiPic.gameObject.SetActive(true);
                chuzhanPic.gameObject.SetActive(true);
            }
            // A matching objId anywhere in this list turns on the deployed marker alone. Markers
            // are only switched on here; Clear is what switches them off.
            for (int i = 0; i < roleInfo.singleTeamInfo.lsPlayerInfo.Count; i++)
            {
                if (roleInfo.singleTeamInfo.lsPlayerInfo[i].objId == _info.id)
                {
                    chuzhanPic.gameObject.SetActive(true);
                }
            }
        }
    }

    public void Unlock(bool _unlock)
    {
        // The overlay is shown while the slot is locked.
        lockPic.SetActive(!_unlock);
        unlock = _unlock;
    }

    /// <summary>
    /// 星级
    /// </summary>
    void StarLv()
    {
        int _star = info.star;
        // A star value of zero or below draws nothing.
        if (_star <= 0)
        {
            return;
        }
        int count = _star;
        // Draws at most 5 stars, even when the pet has more.
        if (_star > 5)
        {
            count = 5;
        }
        for (int i = 0; i < count; i++)
        {
            // Each clone shares the template's parent and sits 13 units right of the previous one.
            UISprite obj = (UISprite)UnityEngine.Object.Instantiate(star);
            obj.gameObject.SetActive(true);
            obj.transform.parent = star.transform.parent;
            obj.transform.localScale = UnityEngine.Vector3.one;
            obj.transform.localPosition = new UnityEngine.Vector3(i * 13, 0, 0);
            starList.Add(obj);
        }
        // Shifting every star left by (count-1)*6 roughly centres the row: 3 stars at 0, 13 and 26
        // become -12, 1 and 14.
        float halfCount = count - 1;
        for (short i = 0; i < starList.Count; i++)
        {
            starList[i].transform.localPosition -= new UnityEngine.Vector3(halfCount * 6, 0, 0);
            starList[i].gameObject.SetActive(true);
        }
    }

    public void setVIPLock(int lockLv)
    {
        // Expects a child named "Label" under lockPic. The text is "VIP" plus the level, followed
        // by a fixed suffix.
        lockPic.transform.Find("Label").GetComponent<UILabel>().text = "VIP" + lockLv + " 解锁";
    }

    void ClearStar()
    {
        for (int i = 0; i < starList.Count; i++)
        {
            UnityEngine.Object.Destroy(starList[i].gameObject);
        }
        starList.Clear();
    }

    public void Clear()
    {
        content.SetActive(false);
        chuzhanPic.gameObject.SetActive(false);
        zuduiPic.gameObject.SetActive(false);
    }
}
