/*
 * Holds per-unit fight results split into red and blue sides, each entry recording level, attack
 * and hurt totals.
 */
using UnityEngine;
using System.Collections.Generic;
public class FightStatistics
{
    public struct ObjData
    {
        public bool isTeamer;
        public ushort typeId;
        public string name;
        public short lv;
        public int attack;
        public int hurt;
    }
    public List<ObjData> lsRedData = new List<ObjData>();
    public List<ObjData> lsBlueData = new List<ObjData>();
}
