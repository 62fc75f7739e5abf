/*
 * Holds a unit's ids, its stage slot, its scene transform and animation component, and an optional
 * pet of the same shape.
 */
using UnityEngine;

namespace FightModule
{
    public class FIGHT_OBJECT
    {
        public uint id;
        public ushort typeId;
        public StagePos pos;
        public Transform tf_p;
        public SpinePlugin sp;
        /// <summary>
        /// 宠物
        /// </summary>
        public FIGHT_OBJECT pet;
    }
}
