namespace FightModule
{
    /// <summary>
    /// Buff ids. BuffPlayer loads "Prefab/fight/buff/buff_" plus the id, so each id needs a prefab
    /// of that name; 10151 loads buff_10151.
    /// </summary>
    public class FightBuffDefine
    {
        #region buff
        /// <summary>
        /// These values are the keys of BuffPlayer.buffDict, so two buffs sharing an id would share
        /// one cached template.
        /// </summary>
        public const uint BID_ABSORB_PHY = 10001;       //吸血
        public const uint BID_ABSORB_MAG = 10002;       //吸收
        public const uint BID_ABSORB_HURT = 10003;      //易伤
        public const uint BID_RESIST_PHY = 10004;       //减
        public const uint BID_RESIST_MAG = 10005;       //增
        public const uint BID_RESIST_HURT = 10006;      //增伤
        public const uint BID_SPEED_SUB = 10112;        //减速
        public const uint BID_SPEED_ADD = 10117;        //速度提升
        /// <summary>
        /// 眩晕
        /// </summary>
        public const uint BID_COMMON_XY = 10151;
        /// <summary>
        /// 流血
        /// </summary>
        public const uint BID_COMMON_LX = 10152;
        /// <summary>
        /// 缓速
        /// </summary>
        public const uint BID_HP_ADD = 10157;
        public const uint BID_COMMON_RS = 10159;
        /// <summary>
        /// 虚弱
        /// </summary>
        public const uint BID_COMMON_JG = 12028;
        /// <summary>
        /// 【共振】
        /// </summary>
        public const uint BID_COMMON_GZ = 12036;
        /// <summary>
        /// 龙虎炽辉
        /// </summary>
        public const uint BID_COMMON_LJ = 13002;
        public const uint BID_COMMON_LJ2 = 13003;
        /// <summary>
        /// 沉睡
        /// </summary>
        public const uint BID_COMMON_DHD = 13004;
        /// <summary>
        /// 减少速度
        /// </summary>
        public const uint BID_COMMON_TWD = 13009;
        public const uint BID_COMMON_CR = 13015;
        public const uint BID_COMMON_ZD = 10160;
        public const uint BID_COMMON_KH = 13501;
        public const uint BID_COMMON_JJ = 12002;
        /// <summary>
        /// 集气BUFF
        /// </summary>
        public const uint BID_NLJB = 10202;
        /// <summary>
        /// 【弱化】
        /// </summary>
        public const uint BID_SRFJ = 11002;
        public const uint BID_CS = 13010;
        /// <summary>
        /// 【麻痹】
        /// </summary>
        public const uint BID_MH = 13011;
        /// <summary>
        /// 【嗜睡】
        /// </summary>
        public const uint BID_QH = 13014;
        /// <summary>
        /// 恐慌
        /// </summary>
        public const uint BID_CS2 = 13019;
        /// <summary>
        /// 【雪舞】
        /// </summary>
        public const uint BID_QSY = 11003;
        #endregion
    }
    /// <summary>
    /// FBD adds nothing. FBD.BID_X names the same constant as FightBuffDefine.BID_X.
    /// </summary>
    public class FBD : FightBuffDefine { }
}
