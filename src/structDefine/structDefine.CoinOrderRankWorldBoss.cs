/*
 * Plain data holders for coin order listings, ranking rows and a player's world boss state, read
 * and written as public fields.
 */
using System.Collections.Generic;

namespace structDefine
{
    public class coinOrderInfo
    {
        public ushort soldCount;
        /// <summary>
        /// Starts empty; entries are keyed by int, each holding a count and a ratio.
        /// </summary>
        public Dictionary<int, coinOrderStruct> dCoinOrders = new Dictionary<int, coinOrderStruct>();

        public class coinOrderStruct
        {
            public ushort count;
            public int ratio;
        }
    }

    public class rankStruct
    {
        public short rank;
        public string playName;
        public int hram;
        public rankStruct(short _rank, string _playName, int _hram)
        {
            rank = _rank;
            playName = _playName;
            hram = _hram;
        }
    }

    public class worldBossInfo
    {
        public ushort rank;
        public int attackVal;
        public byte fightCount;
        public bool isReceived;
        public bool isBox1;
        public bool isBox2;
        public bool isBox3;
        public ushort bossId;
        public int bossLoseHp;
        public int level1NeedHp;
        public int level2NeedHp;
        public int level3NeedHp;
        public int bossHp;
    }
}
