/*
 * Reports whether a unit type id is one of six fixed ids; every other id returns false.
 */
using UnityEngine;

namespace FightModule
{
    public class FIGHT_MODEL
    {
        public static bool DoubleResult(ushort typeId)
        {
            bool isDouble = false;
            if (typeId == 20101 || typeId == 20116 || typeId == 20113 || typeId == 20122 || typeId == 20128 || typeId == 20025)
            {
                isDouble = true;
            }
            return isDouble;
        }
    }
}
