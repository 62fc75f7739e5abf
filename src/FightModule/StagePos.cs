/*
 * Identifies a slot on the fight stage by camp and number, and maps it to and from the server's
 * one-byte slot code and to scene coordinates. Codes 1-3 and 11-13 are Red and 4-6 and 14-16 are
 * Blue. For Blue, 3 is subtracted, so both camps share 1-3 for units and 11-13 for pets, and
 * getSvrPos adds the 3 back. Equality, hashing and ToString use only camp and pos, so separately
 * built instances for the same slot compare equal and hash alike.
 */
using System;
using UnityEngine;

namespace FightModule
{
    public class StagePos
    {
        /// <summary>
        /// These are mutable public statics shared by every instance, so assigning one moves that
        /// spot for all StagePos lookups. Each Blue vector mirrors its Red counterpart in x.
        /// </summary>
        public static Vector3 v3_pos3_red = new Vector3(-4.86f, -0.86f, -0.86f);
        public static Vector3 v3_pos2_red = new Vector3(-3.23f, -2.19f, -2.19f);
        public static Vector3 v3_pos1_red = new Vector3(-2.6f, 0.2f, 0.2f);

        public static Vector3 v3_pos3_blue = new Vector3(4.86f, -0.86f, -0.86f);
        public static Vector3 v3_pos2_blue = new Vector3(3.23f, -2.19f, -2.19f);
        public static Vector3 v3_pos1_blue = new Vector3(2.6f, 0.2f, 0.2f);

        /// <summary>
        /// 红方宠物位置
        /// </summary>
        public static Vector3 v3_petPos1_red = new Vector3(-3.4f, 0.48f, 0.48f);
        public static Vector3 v3_petPos2_red = new Vector3(-4.03f, -1.91f, -1.91f);
        public static Vector3 v3_petPos3_red = new Vector3(-5.66f, -0.58f, -0.58f);

        /// <summary>
        /// 蓝方宠物位置
        /// </summary>
        public static Vector3 v3_petPos1_blue = new Vector3(3.4f, 0.48f, 0.48f);
        public static Vector3 v3_petPos2_blue = new Vector3(4.03f, -1.91f, -1.91f);
        public static Vector3 v3_petPos3_blue = new Vector3(5.66f, -0.58f, -0.58f);

        /// <summary>
        /// 蓝方全体特效中心位置
        /// </summary>
        public static Vector3 v3_posAOE_blue = new Vector3(3.54f, -0.26f, -1f);
        /// <summary>
        /// 红方全体特效中心位置
        /// </summary>
        public static Vector3 v3_posAOE_red = new Vector3(-3.54f, -0.26f, -1f);

        public static Vector3 v3_posFront_blue = new Vector3(0.49f, -1f, -1f);
        public static Vector3 v3_posFront_red = new Vector3(-0.49f, -1f, -1f);

        /// <summary>
        /// 阵营
        /// </summary>
        public FightObjCamp camp;
        /// <summary>
        /// 位置（1-3）
        /// </summary>
        public int pos;

        /// <summary>
        /// The default slot is Neutral 0, which ToVector3 maps to Vector3.zero.
        /// </summary>
        public StagePos()
        {
            camp = FightObjCamp.Neutral;
            this.pos = 0;
        }
        /// <summary>
        /// Stores the given values with no range check; createCmd uses this with values such as
        /// Blue 12.
        /// </summary>
        public StagePos(FightObjCamp c, int p)
        {
            camp = c;
            this.pos = p;
        }
        /// <summary>
        /// Codes outside 1-6 and 11-16 leave camp and pos at their field defaults.
        /// </summary>
        public StagePos(byte svr_pos)
        {
            setPos(svr_pos);
        }
        /// <summary>
        /// Swap flips the camp after decoding. For example, code 2 with swap gives Blue 2. Any camp
        /// that is not Blue, including an undecoded default, becomes Blue.
        /// </summary>
        public StagePos(byte svr_pos, bool swap)
        {
            setPos(svr_pos);
            if (swap)
            {
                camp = camp == FightObjCamp.Blue ? FightObjCamp.Red : FightObjCamp.Blue;
            }
        }
        /// <summary>
        /// Inverse of setPos: Red returns pos unchanged, and every other camp returns pos + 3. For
        /// example, Blue 2 gives 5 and Blue 12 gives 15.
        /// </summary>
        public byte getSvrPos()
        {
            if (FightObjCamp.Red == camp)
            {
                return (byte)this.pos;
            }
            else
            {
                return (byte)(this.pos + 3);
            }
        }
        /// <summary>
        /// The split at 10 only chooses which pair of ranges to test. Codes 0, 7-10 and 17 and
        /// above match no branch and change nothing, so an existing instance keeps its old slot.
        /// </summary>
        public void setPos(byte svr_pos)
        {
            if (svr_pos > 10)
            {
                if (svr_pos >= 14 && svr_pos <= 16)
                {
                    camp = FightObjCamp.Blue;
                    this.pos = svr_pos - 3;
                }
                else if (svr_pos >= 11 && svr_pos <= 13)
                {
                    camp = FightObjCamp.Red;
                    this.pos = svr_pos;
                }
            }
            else
            {
                if (svr_pos >= 4 && svr_pos <= 6)
                {
                    camp = FightObjCamp.Blue;
                    this.pos = svr_pos - 3;
                }
                else if (svr_pos >= 1 && svr_pos <= 3)
                {
                    camp = FightObjCamp.Red;
                    this.pos = svr_pos;
                }
            }
        }
        /// <summary>
        /// Covers unit slots only. Any pos other than 1 or 2 falls to slot 3, and every non-Red
        /// camp, Neutral included, uses the Blue table.
        /// </summary>
        public Vector3 getVector()
        {
            if (camp == FightObjCamp.Red)
            {
                if (this.pos == 1) return v3_pos1_red;
                if (this.pos == 2) return v3_pos2_red;
                return v3_pos3_red;
            }
            else
            {
                if (this.pos == 1) return v3_pos1_blue;
                if (this.pos == 2) return v3_pos2_blue;
                return v3_pos3_blue;
            }
        }
        /// <summary>
        /// For example, Blue 2 gives "[蓝2]"; a camp outside the three named ones gives "[否…]".
        /// </summary>
        public override string ToString()
        {
            string s = "";
            switch (camp)
            {
                case FightObjCamp.Red: s = "红"; break;
                case FightObjCamp.Blue: s = "蓝"; break;
                case FightObjCamp.Neutral: s = "中"; break;
                default: s = "否"; break;
            }
            s = "[" + s + this.pos.ToString() + "]";
            return s;
        }

        /// <summary>
        /// 重载==方法
        /// </summary>
        public static bool operator ==(StagePos l, StagePos r)
        {
            // The static object.Equals with null tests references without calling this operator,
            // so no recursion occurs. Two nulls are equal, and exactly one null is unequal.
            if (object.Equals(l, null) && object.Equals(r, null))
                return true;
            if (object.Equals(l, null) || object.Equals(r, null))
                return false;
            return l.camp == r.camp && l.pos == r.pos;
        }

        /// <summary>
        /// 重载!=方法
        /// </summary>
        public static bool operator !=(StagePos l, StagePos r)
        {
            return !(l == r);
        }

        /// <summary>
        /// 重载Equal
        /// </summary>
        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, then defers to == for the camp and pos
            // comparison.
            if (!object.ReferenceEquals(obj, null) && obj.GetType() == this.GetType())
            {
                return (StagePos)obj == this;
            }
            return false;
        }

        /// <summary>
        /// 重载获取HashCode方法
        /// </summary>
        public override int GetHashCode()
        {
           
            // Red adds 1000, Blue 2000 and Neutral 3000; any other camp adds 0. For example, Blue
            // 2 gives 2002 and Red 11 gives 1011. Equal slots always get equal hashes because both
            // use only camp and pos.
            int t = 0;
            switch (camp)
            {
                case FightObjCamp.Red:      t = 1000; break;
                case FightObjCamp.Blue:     t = 2000; break;
                case FightObjCamp.Neutral:  t = 3000; break;
            }

            return t + pos;
        }

        /// <summary>
        /// Unlike getVector, this also handles -1 (the camp's area-effect centre) and 11-13 (pet
        /// spots). Neutral, or any other pos, returns Vector3.zero.
        /// </summary>
        public Vector3 ToVector3()
        {
            switch (camp)
            {
                case FightObjCamp.Red:
                    switch (this.pos)
                    {
                        case -1:    return v3_posAOE_red;
                        case 1:     return v3_pos1_red;
                        case 2:     return v3_pos2_red;
                        case 3:     return v3_pos3_red;
                        case 11:    return v3_petPos1_red;
                        case 12:    return v3_petPos2_red;
                        case 13:    return v3_petPos3_red;
                    }
                    break;

                case FightObjCamp.Blue:
                    switch (this.pos)
                    {
                        case -1:    return v3_posAOE_blue;
                        case 1:     return v3_pos1_blue;
                        case 2:     return v3_pos2_blue;
                        case 3:     return v3_pos3_blue;
                        case 11:    return v3_petPos1_blue;
                        case 12:    return v3_petPos2_blue;
                        case 13:    return v3_petPos3_blue;                       
                    }
                    break;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Takes a unit slot 1-3 and returns the pet spot beside it. For example, Red 2 gives the
        /// same point that ToVector3 gives for Red 12. Other values give Vector3.zero.
        /// </summary>
        public Vector3 PetToVector3()
        {
            Vector3 v = Vector3.zero;
            switch(camp)
            {
                case FightObjCamp.Red:
                    switch(this.pos)
                    {
                        case 1: return v3_petPos1_red;
                        case 2: return v3_petPos2_red;
                        case 3: return v3_petPos3_red;
                    }
                    break;
                case FightObjCamp.Blue:
                    switch (this.pos)
                    {
                        case 1: return v3_petPos1_blue;
                        case 2: return v3_petPos2_blue;
                        case 3: return v3_petPos3_blue;
                    }
                    break;
            }


            return v;
        }

    }
}
