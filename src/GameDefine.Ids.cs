/// <summary>
/// Equipment slots by part; EQUIP_BR is the head-ornament slot 8, whose item is the fashion part a
/// role model is built with (the same slot as structDefine.ITEM_SLOT.TOU).
/// </summary>
public enum emEquip : ushort
{
    EQUIP_BR = 8
}

/// <summary>
/// Job of an item: ttNULL is an item any job may use, JOB_NONE in the item table.
/// </summary>
public static class ROLE_TYPE
{
    public const dataDefine.JOB ttNULL = dataDefine.JOB.JOB_NONE;
}

/// <summary>
/// Ids of the prelude demo. OBJECT: the byte each fighter id maps to in the prelude table's
/// fightObjId, used as the key of the prelude's spine objects (from 1, so 0 is no object);
/// XIAONVAIR0 to 3 are the player's character for JOB_JJ, JOB_FY, JOB_SR and JOB_YH. MB: the
/// caption sprites ShowMb shows, named by number.
/// </summary>
public class id_DataManger
{
    public enum OBJECT : byte
    {
        ZUOTIANCUI = 1,
        LIUJINGYUXUE = 2,
        SHOU = 3,
        SUILIAN = 4,
        DUZHANSHENGZHONG = 5,
        SHAMO = 6,
        XIAONVAIR0 = 7,
        XIAONVAIR1 = 8,
        XIAONVAIR2 = 9,
        XIAONVAIR3 = 10
    }

    public enum MB
    {
        ZTC_DHJ = 1,
        LJYX_JTC1 = 2,
        ZTC_ZD2 = 3,
        LJYX_JTC2 = 4,
        ZTC_ZD3 = 5,
        SHOU_JD1 = 6,
        SHOU_JD2 = 7,
        SHOU_JD3 = 8,
        ZTC_DHJ2 = 9
    }
}
