/*
 * Shows one skill slot on a pet's skill panel. InitData reads the slot's skill id as signed: 0
 * means empty and negative ids mean a locked slot. That id, whether the slot is active and its
 * index decide which widgets are visible: skill icon, add button, active-skill lock, diamond cost
 * or star requirement. HideDiamond later hides only the diamond-unlock group.
 */
using Common;

public class PetSkillItem : UnityEngine.MonoBehaviour
{
    public UITexture skillIcon;
    public UnityEngine.GameObject AddSkill;  //增加主动技能
    public UnityEngine.GameObject activeSkillLockObj;  // 主动技能没有解锁的时候显示
    public UILabel diamondLabel;  //花钻
    public UnityEngine.GameObject canUnlock; //已钻解锁
    public UILabel starLvUnlock;  // x级解锁
    public ushort _skillId;
	public byte _skillIndex;
    /// <summary>
    /// Branches are checked in order and the first match wins. An active slot with an id below -1
    /// matches none of them and leaves the widgets as they were.
    /// </summary>
    public void InitData(ushort skillId, bool activeSKill, byte skillIndex)
    {
        _skillId = skillId;
        // The cast turns large unsigned values negative, for example 65535 becomes -1, which is
        // how locked slots are told apart.
        short sId = (short)skillId;
		_skillIndex = skillIndex;
        if (activeSKill&&sId ==0)
        {
            skillIcon.gameObject.SetActive(false);
            AddSkill.gameObject.SetActive(false);

            // Empty active slot: the lock group is shown with its addPic child.
            activeSkillLockObj.gameObject.SetActive(true);
            activeSkillLockObj.transform.Find("addPic").gameObject.SetActive(true);
            canUnlock.gameObject.SetActive(false);
            starLvUnlock.gameObject.SetActive(false);
        }
        else if (activeSKill && sId == -1) //主动技能解锁花钻
        {
            // Active slot with id -1: the lock group is shown without addPic, plus a diamond cost
            // always fetched for index 0.
            skillIcon.gameObject.SetActive(false);
            AddSkill.gameObject.SetActive(false);

            activeSkillLockObj.gameObject.SetActive(true);
            activeSkillLockObj.transform.Find("addPic").gameObject.SetActive(false);
            diamondLabel.text = Singleton<GameData>.Instance.getPetSkillUnLockSlotNeedDiamond(0).ToString();
            canUnlock.gameObject.SetActive(true);
            starLvUnlock.gameObject.SetActive(false);
        }
        else if (sId == 0)
        {
            // Only passive slots reach here with id 0, because active ones took the first branch.
            // The add button is shown.
            skillIcon.gameObject.SetActive(false);
            AddSkill.gameObject.SetActive(true);
            activeSkillLockObj.gameObject.SetActive(false);
            canUnlock.gameObject.SetActive(false);
            starLvUnlock.gameObject.SetActive(false);
            
        }
        else if (sId > 0)
        {
            skillIcon.gameObject.SetActive(true);
            AddSkill.gameObject.SetActive(false);
            activeSkillLockObj.gameObject.SetActive(false);
            canUnlock.gameObject.SetActive(false);
            starLvUnlock.gameObject.SetActive(false);
            // A positive id is used directly as the icon path, and the texture fills in
            // asynchronously.
            Singleton<resLoad>.Instance.loadResAsync<UnityEngine.Texture>("Icon/skill/" + sId, null, (UnityEngine.Texture t, object p) =>
            {
                skillIcon.mainTexture = t;
            });
        }
        else if (!activeSKill && sId < 0 && skillIndex >= 6)  // 被动技能星级解锁
        {
            skillIcon.gameObject.SetActive(false);
            AddSkill.gameObject.SetActive(false);
            activeSkillLockObj.gameObject.SetActive(false);
            canUnlock.gameObject.SetActive(false);
            starLvUnlock.gameObject.SetActive(true);
            // Locked passive slots from index 6 need stars, counted as index minus 5: index 6
            // shows 1, index 8 shows 3.
            starLvUnlock.text = (skillIndex - 5) + "星解锁";
        }
        else if (!activeSKill && sId < 0 && skillIndex < 6)//被动技能钻石解锁
        {
            skillIcon.gameObject.SetActive(false);
            AddSkill.gameObject.SetActive(false);
            activeSkillLockObj.gameObject.SetActive(false);
            canUnlock.gameObject.SetActive(true);
            starLvUnlock.gameObject.SetActive(false);
            // Locked passive slots below index 6 show the diamond cost looked up for that index.
            diamondLabel.text = Singleton<GameData>.Instance.getPetSkillUnLockSlotNeedDiamond(skillIndex).ToString();
        }
    }
    public void HideDiamond()
    {
        // Hides the diamond-unlock group alone; the lock object and label text are left unchanged.
        canUnlock.gameObject.SetActive(false);
    }
}
