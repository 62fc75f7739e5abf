/*
 * Shared vocabulary for fight playback. It defines the kinds of animation parts, the byte command
 * codes and event keys of a fight step, and the two sides plus a neutral camp. It also declares
 * the callback delegates through which fight code asks other code to build animation arrays for
 * stage positions, and to apply hurt, HP, SP, death and position swaps.
 */
namespace FightModule
{
    public enum AnimPartType
    {
        Move = 0,
        Attack,
        Hurt,
        CritHit,
        Hp,
        Sp,
        Dead,
        CritDead,
        Buff,
        Miss,
        Transpos,
    }

    /// <summary>
    /// Each command code is set explicitly as a byte, so a value stays fixed even if members are
    /// reordered.
    /// </summary>
    public enum CmdType : byte
    {
        Skill = 0,
        Item = 1,
        BuffAdd = 2,
        BuffDel = 3,
        Hurt = 4,
        CritHit = 5,
        HP = 6,
        SP = 7,
        Dead = 9,
        CritDead = 10,
        Miss = 11,
        Transpos = 12,
    }

    /// <summary>
    /// Event keys are also explicit byte values rather than consecutive ordinals.
    /// </summary>
    public enum EventKey : byte
    {
        None = 0,
        Begin = 1,
        MoveF = 2,
        Attack = 3,
        Hurt = 5,
        MoveB = 7,
        End = 9,
    }

    public enum FightObjCamp
    {
        Red = 0,
        Blue,
        Neutral,
    }

    public delegate int ICalcHurt(AnimPartInterface api, uint sklId, int hp, int lost, int atkNum, int atkCount);
    public delegate void IChangeHp(AnimPartInterface api, StagePos pos, int hp);
    public delegate void IChangeSp(AnimPartInterface api, StagePos pos, int hp);
    public delegate void IDead(AnimPartInterface api, StagePos pos);
    public delegate FIGHT_OBJECT IGetGoFightObj(StagePos pos);
    /// <summary>
    /// Each IMakeAnimArray_* delegate returns an AnimArray for a stage position; the Miss and
    /// Transpos variants take a second position as well.
    /// </summary>
    public delegate AnimArray IMakeAnimArray_Buff(AnimPartInterface api, uint buffId, StagePos pos);
    public delegate AnimArray IMakeAnimArray_CritDead(AnimPartInterface api, StagePos pos);
    public delegate AnimArray IMakeAnimArray_CritHit(AnimPartInterface api, StagePos pos);
    public delegate AnimArray IMakeAnimArray_Dead(AnimPartInterface api, StagePos pos);
    public delegate AnimArray IMakeAnimArray_Hp(AnimPartInterface api, StagePos pos);
    public delegate AnimArray IMakeAnimArray_Hurt(AnimPartInterface api, StagePos pos);
    public delegate AnimArray IMakeAnimArray_Miss(AnimPartInterface api, StagePos pos, StagePos target);
    public delegate AnimArray IMakeAnimArray_SKill(AnimPartInterface api, uint sklId, StagePos pos);
    public delegate AnimArray IMakeAnimArray_Sp(AnimPartInterface api, StagePos pos);
    public delegate AnimArray IMakeAnimArray_Transpos(AnimPartInterface api, StagePos pos1, StagePos pos2);
    public delegate void ITranspos(AnimPartInterface api, StagePos pos1, StagePos pos2);
    public delegate void OnEndEvent();
    public delegate void OnHurtEvent(int cur, int count);
}
