/*
 * Shows a small floating info card for one pet. initData fills in the star row, name, character
 * sprite, level, growth and skill icons from a PetStuct and moves the card to showPos. initRes
 * sets the font and starts the background and atlas loads, then reports ready without waiting for
 * them. onHide clears every skill texture so the next pet starts with empty icon slots.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using structDefine;
public class UI_SmallPetInfo_Panel : _baseUi
{
    public struct PetStuct
    {
        public petInfo pet;
        public Vector3 showPos;
    }
    private PetStuct ps;

    public override void initData(object data)
    {
        ps = (PetStuct)data;
        Transform pet_Level = transform.Find("Level");
        // All stars are hidden first, so SetUI_Level turns on only those that this pet needs.
        DisplayLevel(pet_Level);
        transform.Find("Name").GetComponent<UILabel>().text = Common.Singleton<GameData>.Instance._ldb.getJobName(ps.pet.typeId);
        string characterSpName = string.Empty;
        // Any other character value leaves the sprite name empty.
        switch (ps.pet.character)
        {
            case dataDefine.PETCHARACTER.CHARACTER_CLEVER:
                characterSpName = "character2";
                break;
            case dataDefine.PETCHARACTER.CHARACTER_FEROCIOUS:
                characterSpName = "character1";
                break;
            case dataDefine.PETCHARACTER.CHARACTER_STRONG:
                characterSpName = "character3";
                break;
        }
        transform.Find("Character").GetComponent<UISprite>().spriteName = characterSpName;
        transform.Find("Lv").GetComponent<UILabel>().text = "Lv:" + Common.Singleton<GameData>.Instance.getPetLv(ps.pet.exp);
        transform.Find("Grop").GetComponent<UILabel>().text = "成长：" + ps.pet.grow.ToString("f2");

        Transform Skills = transform.Find("SkillList");

        // Passive skills fill Skill1 onward in dictionary order; i is passed as the load parameter
        // so each callback receives its own slot number, not the shared counter's later value.
        int i = 1;
        foreach (ushort skill_id in ps.pet.dicSkill.Values)
        {
            short SkillId = (short)skill_id;
            // Ids that turn negative under the cast to short (above 32767) are skipped, but i
            // still advances, so that slot stays empty.
            if (SkillId >= 0)
            {
                resLoad.Instance.loadResAsync<Texture>("Icon/skill/" + SkillId, i, (Texture t, object go) =>
                {
                    Skills.Find("Skill" + (int)go).GetComponent<UITexture>().mainTexture = t;
                });
            }
            i++;
        }

        // Skill0 is kept for the active skill, and an id of 0 means it has none.
        if(ps.pet.activeSkill != 0)
        {
            resLoad.Instance.loadResAsync<Texture>("Icon/skill/" + ps.pet.activeSkill, null, (Texture t, object go) =>
            {
                Skills.Find("Skill0").GetComponent<UITexture>().mainTexture = t;
            });
        }
        StartCoroutine(SetUI_Level(pet_Level, ps.pet.star));
        transform.localPosition = ps.showPos;
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        setFont(transform);
        resLoad.Instance.loadResAsync<Texture>("BigBg/ui/smallPetInfo/bz_cwxx", null, (Texture t, object go) =>
        {
            transform.Find("BG").GetComponent<UITexture>().mainTexture = t;
        });
        resLoad.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",null,(UIAtlas a, object go)=>
            {
                transform.Find("Character").GetComponent<UISprite>().atlas = a;
                for (int i = 0; i < transform.Find("Level").childCount; i++)
                {
                    transform.Find("Level").GetChild(i).GetComponent<UISprite>().atlas = a;
                }
            });
        // Called right away, so the card can be shown before its background and atlas finish
        // loading.
        cb_finished(this);
    }

    public override void onHide()
    {
        Transform Skills = transform.Find("SkillList");
        for (int i = 0; i < Skills.childCount; i++)
        {
            Skills.GetChild(i).GetComponent<UITexture>().mainTexture = null;
        }
    }

    public override void onShow () {}
    public override void setSortOrder(int sortOrder)
    {
        transform.GetComponent<UIPanel>().sortingOrder = sortOrder;
        transform.GetComponent<UIPanel>().depth = sortOrder;
    }

    /// <summary>
    /// Every 5 points of _level is one full star and the rest are half stars. For 12 there are 2
    /// full stars, then 2 half stars. The half stars follow the full stars in the next children.
    /// </summary>
    IEnumerator SetUI_Level(Transform Level, short _level)
    {
        int levelNum = _level / 5; //_level / 5,返回一共多少等级 _level % 5返回当前等级
        for (int i = 0; i < levelNum; i++)
        {
            // At most five stars exist; with _level 30 levelNum is 6 but only children 0 to 4 are
            // set, and partNum is 0.
            if (i < 5)//ui 上最多显示5级
            {
                Level.GetChild(i).GetComponent<UISprite>().spriteName = "tck_1";// 实心五角星
                Level.GetChild(i).gameObject.SetActive(true);
            }
        }
        int totalNum = levelNum;//当前显示的等级个数
        int partNum = _level - levelNum * 5;//当前等级
        for (int i = 0; i < partNum; i++)
        {
            // Half stars go after the full ones only while fewer than five slots are used.
            if (totalNum < 5)
            {
                Level.GetChild(totalNum).GetComponent<UISprite>().spriteName = "tck_2";// 半圆五角星
                Level.GetChild(totalNum).gameObject.SetActive(true);
            }
            totalNum = totalNum + 1;
        }
        Level.gameObject.SetActive(true);
        // Resumes on the next frame, then lays out the grid with the children just activated.
        yield return null;
        Level.GetComponent<UIGrid>().Reposition();
        Level.GetComponent<UIGrid>().repositionNow = true;
    }

    void DisplayLevel(Transform Level)
    {
        for (int i = 0; i < Level.childCount; i++)
        {
            Level.GetChild(i).gameObject.SetActive(false);
        }
    }
}
