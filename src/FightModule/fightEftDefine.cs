namespace FightModule
{
    /// <summary>
    /// Skill effect ids. EffectPlayer loads "Prefab/fight/skill/skleff_" plus the id, so each id
    /// needs a prefab of that name; 1202 loads skleff_1202.
    /// </summary>
    public class FightEffectDefine
    {
        /// <summary>
        /// 无效
        /// </summary>
        public const uint EID_Invalid = 0;
        #region 技能特效
        /// <summary>
        /// Class skill ids end in the skill number: EID_JJ_SKL7 is 1107 and EID_FY_SKL3 is 1203.
        /// </summary>
        public const uint EID_JJ_SKL7 = 1107;       //战士->痛击
        public const uint EID_JJ_SKL8 = 1108;       //战士->精神涣散

        /// <summary>
        /// InitFYEft preloads all of these except EID_FY_SKL6, which loads on its first Load call.
        /// </summary>
        public const uint EID_FY_SKL1 = 1201;       //法师->魔导光波
        public const uint EID_FY_SKL2 = 1202;       //法师->火球
        public const uint EID_FY_SKL3 = 1203;       //法师->寒冰箭
        public const uint EID_FY_SKL4 = 1204;       //法师->毒雾
        public const uint EID_FY_SKL5 = 1205;       //法师->信仰提升
        public const uint EID_FY_SKL6 = 1206;       //法师->丰饶之海-减速
        public const uint EID_FY_SKL7 = 1207;       //法师->魔激
        public const uint EID_FY_SKL8 = 1208;       //法师->陨石冲击

        public const uint EID_SR_SKL3 = 1303;       //召唤师->妖術術式
        public const uint EID_SR_SKL4 = 1304;       //召唤师->火术术式
        public const uint EID_SR_SKL7 = 1307;       //召唤师->仙族秘咒
        public const uint EID_SR_SKL8 = 1308;       //召唤师->神羽凌派-减攻

        public const uint EID_YH_SKL1 = 1401;       //阴阳->顺水推舟
        public const uint EID_YH_SKL3 = 1403;       //阴阳->野兽突袭-伤害
        public const uint EID_YH_SKL4 = 1404;       //阴阳->黄泉突袭-伤害
        public const uint EID_YH_SKL5 = 1405;       //阴阳->鬼火
        public const uint EID_YH_SKL8 = 1408;       //阴阳->讨魔之星-伤害

        /// <summary>
        /// No Init method preloads EID_ZJ_COMMON, so it loads on its first Load call.
        /// </summary>
        public const uint EID_ZJ_COMMON = 1000;     //掌教通用技能

        /// <summary>
        /// 物攻宠物
        /// </summary>
        public const uint EID_PetMagAtk = 20101;
        /// <summary>
        /// 【炽辉龙虎】
        /// </summary>
        public const uint EID_ZHLH = 11511;
        /// <summary>
        /// 【烟花】
        /// </summary>
        public const uint EID_ZHSQ = 11512;
        /// <summary>
        /// 【霸气】
        /// </summary>
        public const uint EID_ZHBQ = 11513;
        /// <summary>
        /// 【回活】
        /// </summary>
        public const uint EID_ZHHD = 11514;
        /// <summary>
        /// 【高速】
        /// </summary>
        public const uint EID_ZHFL = 11515;
        /// <summary>
        /// 【饱腹】
        /// </summary>
        public const uint EID_ZHBF = 11516;
        /// <summary>
        /// 【变异药草】
        /// </summary>
        public const uint EID_ZHYC = 11517;
        /// <summary>
        /// 【幽灵剑】
        /// </summary>
        public const uint EID_ZHYL = 11518;
        /// <summary>
        /// 【恶魔】
        /// </summary>
        public const uint EID_ZHEM = 11552;
        /// <summary>
        /// 【雪舞】
        /// </summary>
        public const uint EID_ZHXS = 11558;
        /// <summary>
        /// 【金乌】
        /// </summary>
        public const uint EID_ZHJL = 11560;
        /// <summary>
        /// 【嗜酒】
        /// </summary>
        public const uint EID_WZZR = 11522;
        /// <summary>
        /// 【帆雨】
        /// </summary>
        public const uint EID_WZFY = 11523;
        /// <summary>
        /// 【涩涩】
        /// </summary>
        public const uint EID_WZSH = 11524;
        /// <summary>
        /// 【寒冰】
        /// </summary>
        public const uint EID_WZHR = 11525;
        /// <summary>
        /// 【毒毒】
        /// </summary>
        public const uint EID_WZTL = 11526;
        /// <summary>
        /// 【蜂鸣】
        /// </summary>
        public const uint EID_XMPF = 11501;
        /// <summary>
        /// 【狂鹰】
        /// </summary>
        public const uint EID_XMZJ = 11502;
        /// <summary>
        /// 【魔女】
        /// </summary>
        public const uint EID_XMJZ = 11504;
        /// <summary>
        /// 【三色兽】
        /// </summary>
        public const uint EID_XMCS = 11505;

        /// <summary>
        /// 通用
        /// </summary>
        public const uint EID_COMMON_GS = 11506;
        /// <summary>
        /// 【强壮】
        /// </summary>
        public const uint EID_TYYZ = 11591;
        /// <summary>
        /// 【全职守护】
        /// </summary>
        public const uint EID_TYFY = 11595;
        /// <summary>
        /// 【看向你】
        /// </summary>
        public const uint EID_TYCB = 11596;
        /// <summary>
        /// 【活力】
        /// </summary>
        public const uint EID_TYRZ = 11599;
        /// <summary>
        /// 【葫芦冤】
        /// </summary>
        public const uint EID_TYHB = 11602;

        /// <summary>
        /// 【蹦蹦】
        /// </summary>
        public const uint EID_WZZB = 11571;
        /// <summary>
        /// 【金蚊】
        /// </summary>
        public const uint EID_WZJW = 11574;
        /// <summary>
        /// 【夺命金蜂】
        /// </summary>
        public const uint EID_WZJF = 11580;

        /// <summary>
        /// 【喜洋洋斯拉夫】
        /// </summary>
        public const uint EID_XMSL = 11538;
        /// <summary>
        /// 【花火】
        /// </summary>
        public const uint EID_XMHH = 11535;
        
        /// <summary>
        /// 雪狼掌教技能
        /// </summary>
        public const uint EID_YL_SKL2 = 20162;                              
        /// <summary>
        /// 古墓掌教技能
        /// </summary>
        public const uint EID_GM_SKL1 = 20171;
        /// <summary>
        /// Boss ids also end in the skill number, so GM skill 3 is 20173. InitBOSSEft preloads
        /// these.
        /// </summary>
        public const uint EID_GM_SKL3 = 20173;
        public const uint EID_GM_SKL4 = 20174;
        /// <summary>
        /// 碎花菱掌教技能
        /// </summary>
        public const uint EID_PHL_SKL2 = 20262;
        /// <summary>
        /// 炼金术士掌教技能
        /// </summary>
        public const uint EID_LSM_SKL1 = 30011;
        /// <summary>
        /// InitBOSSEft preloads only EID_LSM_SKL1. EID_LSM_SKL2 loads on its first Load call.
        /// </summary>
        public const uint EID_LSM_SKL2 = 30012;

        public const uint EID_DJ_SKL1 = 20271;
        public const uint EID_DJ_SKL3 = 20273;

        /// <summary>
        /// InitBOSSEft preloads skills 1 and 2 here. EID_SD_SKL4 loads on its first Load call.
        /// </summary>
        public const uint EID_SD_SKL1 = 30051;
        public const uint EID_SD_SKL2 = 30052;
        public const uint EID_SD_SKL4 = 30054;

        /// <summary>
        /// 炼金术士掌教技能[分离，麻痹，引爆]
        /// </summary>
        public const uint EID_BJ_SKL1 = 20371;
        public const uint EID_BJ_SKL2 = 20372;
        public const uint EID_BJ_SKL4 = 20374;
        public const uint EID_BJ_SKL5 = 20375;
        /// <summary>
        /// [墨魔文城]
        /// </summary>
        public const uint EID_MMWC_SKL1 = 20661;
        public const uint EID_MMWC_SKL3 = 20663;
        /// <summary>
        /// [上古神魄]
        /// </summary>
        public const uint EID_SH_SKL1 = 20671;

        /// <summary>
        /// [凤凰虚影]
        /// </summary>
        public const uint EID_DZSF_SKL2 = 30042;
        #endregion
    }
    /// <summary>
    /// FED adds nothing. FED.EID_X names the same constant as FightEffectDefine.EID_X and only
    /// shortens call sites.
    /// </summary>
    public class FED : FightEffectDefine { }
}
