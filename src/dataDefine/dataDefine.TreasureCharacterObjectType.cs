namespace dataDefine
{
    /// <summary>
    /// What digging with a treasure map turned up, the byte after the success flag of reply
    /// 0x35/0x39 (0 when the dig failed). TYPE1 to TYPE6 are finds shown with dig animations "2" to
    /// "7" (value plus one); TYPE7 wakes the gate boss, TYPE8 starts a fight, TYPE9 stuns the player,
    /// TYPE10 is a money bag.
    /// </summary>
    public enum E_TREASURE_EFFECT : byte
    {
        TYPE1 = 1,
        TYPE2 = 2,
        TYPE3 = 3,
        TYPE4 = 4,
        TYPE5 = 5,
        TYPE6 = 6,
        TYPE7 = 7,
        TYPE8 = 8,
        TYPE9 = 9,
        TYPE10 = 10
    }

    /// <summary>
    /// Pet character sprites, named by the member name; the values follow PETCHARACTER (1 ferocious,
    /// 2 clever, 3 strong), so MemberItem picks one by character value minus one.
    /// </summary>
    public enum CHARACTER : byte
    {
        character1 = 1,
        character2 = 2,
        character3 = 3
    }

    /// <summary>
    /// Fighter type ids with special handling. QIN_PING_DAO (20035) carries the Buff_QPD effect,
    /// which dead_anim closes when fighter 20035 dies.
    /// </summary>
    public enum OBJECT_TYPE_ID : ushort
    {
        QIN_PING_DAO = 20035
    }
}
