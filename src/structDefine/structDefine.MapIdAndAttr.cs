/*
 * Value types for a map id that can be read as one uint or as four bytes, and for role attribute
 * sets held as doubles.
 */
using System.Runtime.InteropServices;

namespace structDefine
{
    /// <summary>
    /// All four bytes overlay mapId at offsets 0-3, so writing either view changes the other. Byte
    /// order decides which byte goes where; for example, on a little-endian platform, mapId
    /// 0x04030201 reads as isWorld 1, flag 2, chapter 3, gate 4.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct MAPID
    {
        [FieldOffset(0)]
        internal byte isWorld;
        [FieldOffset(1)]
        internal byte flag;
        [FieldOffset(2)]
        internal byte chapter;
        [FieldOffset(3)]
        internal byte gate;
        [FieldOffset(0)]
        internal uint mapId;
    }

    public struct role2AttrBaseValue
    {
        public double phy;
        public double phydefence;
        public double magic;
        public double magicDefence;
        public double speed;
        public double critHarm;
        public double crit;
        public double exact;
        public double dodge;
        public double hpMax;
    }

    /// <summary>
    /// Has the same ten fields, in the same order, as role2AttrBaseValue.
    /// </summary>
    public struct role2AttrGrow
    {
        public double phy;
        public double phydefence;
        public double magic;
        public double magicDefence;
        public double speed;
        public double critHarm;
        public double crit;
        public double exact;
        public double dodge;
        public double hpMax;
    }

    /// <summary>
    /// Its six fields match ATTR_TYPE members Vit through Lucky (1-6) by name.
    /// </summary>
    public struct tagOneAttr
    {
        public double vit;
        public double mag;
        public double str;
        public double agi;
        public double feat;
        public double lucky;
    }

    public struct tagTwoAttr
    {
        public double hp;
        public double wugong;
        public double wufang;
        public double fagong;
        public double fafang;
        public double shanbi;
        public double mingzhong;
        public double sudu;
        public double baoshang;
        public double baolv;
    }
}
