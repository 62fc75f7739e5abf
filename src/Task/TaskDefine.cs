/*
 * Codes for the task system: which action a task condition counts, what state a task is in, and
 * which category it belongs to. Both byte-based enums start at 1, so their default value of 0
 * names no member.
 */
namespace Task
{
    /// <summary>
    /// Values run from 1 to 44 without gaps, so a new condition takes 45 and must stay at or below
    /// 255.
    /// </summary>
    public enum E_ConditionType : byte
    {
        LevelUp = 1,
        SkillUp = 2,
        LearnNewSkill = 3,
        Treasure = 4,
        UseItem = 5,
        PutOnWeapon = 6,
        PetBattle = 7,
        Xifu = 8,
        RefreshPet = 9,
        UpStarPet = 10,
        LearnPetSkill = 11,
        LearnTactical = 12,
        SaveTactical = 13,
        FightWithTactical = 14,
        ClickOnePlace = 15,
        ResolveEquip = 16,
        PetByFightCount = 17,
        FightCountByPet = 18,
        CurWeapon = 19,
        CollectEquip = 20,
        Dreamland = 21,
        RoleAttrAdd = 22,
        UseQihunStone = 23,
        Talk = 24,
        Collect = 25,
        Chapter = 26,
        WinOneChapter = 27,
        OwnPet = 28,
        GetNewPet = 29,
        Sweep = 30,
        Practice = 31,
        MonsterTower = 32,
        MakeWeapon = 33,
        ResetWeapon = 34,
        WinTeamChapter = 35,
        MakeOre = 36,
        Levelequip = 37,
        Explore = 38,
        InheritEquip = 39,
        IntensifyEquip = 40,
        SportFight = 41,
        MakeNecklace = 42,
        Trial = 43,
        ClickOneNPC = 44
    }

    /// <summary>
    /// This enum is int-based and starts at zero, so default(E_TaskState) is CANNOTACCEPT, and the
    /// values rise from 0 to 4 in declaration order.
    /// </summary>
    public enum E_TaskState
    {
        CANNOTACCEPT = 0,
        CANACCEPT = 1,
        DOING = 2,
        COMPLETE = 3,
        FINISHED = 4
    }

    public enum TaskType : byte
    {
        Main = 1,
        Branch = 2,
        Daily = 3,
        Week = 4
    }
}
