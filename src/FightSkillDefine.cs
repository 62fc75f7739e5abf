/// <summary>
/// Unsigned skill id constants, grouped into numeric blocks by their comments. The blocks are: 0 as
/// SKLID_INVALID; 1; 1001-1003; four blocks of eight starting at 1101, 1201, 1301 and 1401; pet
/// skills from 11501 to 11527; and boss skills from 20161 to 30052. SKLID_ZJ is 6666, which its
/// comment marks as a knock-up command id. Within each block the last digit counts up from 1. All
/// members are consts, so their values are compiled into the code that uses them, and the class
/// holds no state.
/// </summary>
public class FightSkillDefine
{
	public const uint SKLID_INVALID = 0;

	public const uint SKLID_POJIN = 1;

	//宠物技能
	public const uint SKLID_Pet1 = 1001;
	public const uint SKLID_Pet2 = 1002;
	public const uint SKLID_Pet3 = 1003;

    //机甲技能
	public const uint SKLID_JJ_1 = 1101;
	public const uint SKLID_JJ_2 = 1102;
	public const uint SKLID_JJ_3 = 1103;
    public const uint SKLID_JJ_4 = 1104;
	public const uint SKLID_JJ_5 = 1105;
	public const uint SKLID_JJ_6 = 1106;
    public const uint SKLID_JJ_7 = 1107;
	public const uint SKLID_JJ_8 = 1108;

	//风行
	public const uint SKLID_FY_1 = 1201;
	public const uint SKLID_FY_2 = 1202;
	public const uint SKLID_FY_3 = 1203;
	public const uint SKLID_FY_4 = 1204;
	public const uint SKLID_FY_5 = 1205;
	public const uint SKLID_FY_6 = 1206;
	public const uint SKLID_FY_7 = 1207;
	public const uint SKLID_FY_8 = 1208;
	//靳霜
	public const uint SKLID_SR_1 = 1301;
	public const uint SKLID_SR_2 = 1302;
	public const uint SKLID_SR_3 = 1303;
	public const uint SKLID_SR_4 = 1304;
	public const uint SKLID_SR_5 = 1305;
	public const uint SKLID_SR_6 = 1306;
	public const uint SKLID_SR_7 = 1307;
	public const uint SKLID_SR_8 = 1308;
	//寰烟
	public const uint SKLID_YH_1 = 1401;
	public const uint SKLID_YH_2 = 1402;
	public const uint SKLID_YH_3 = 1403;
	public const uint SKLID_YH_4 = 1404;
	public const uint SKLID_YH_5 = 1405;
	public const uint SKLID_YH_6 = 1406;
	public const uint SKLID_YH_7 = 1407;
	public const uint SKLID_YH_8 = 1408;

    #region 宠物技能
    //宠物技能：小猫
    public const uint SKLID_PET_XMPF = 11501;
    public const uint SKLID_PET_XMZJ = 11502;
    public const uint SKLID_PET_XMCR = 11503;
    public const uint SKLID_PET_XMJZ = 11504;
    public const uint SKLID_PET_XMCS = 11505;

    //宠物技能：组合
    public const uint SKLID_PET_ZHLH = 11511;
    public const uint SKLID_PET_ZHSQ = 11512;
    public const uint SKLID_PET_ZHBQ = 11513;
    public const uint SKLID_PET_ZHHD = 11514;
    public const uint SKLID_PET_ZHFL = 11515;
    public const uint SKLID_PET_ZHBF = 11516;
    public const uint SKLID_PET_ZHYC = 11517;
    public const uint SKLID_PET_ZHYL = 11518;

    public const uint SKLID_PET_WZQY = 11521;
    public const uint SKLID_PET_WZZR = 11522;
    public const uint SKLID_PET_WZFY = 11523;
    public const uint SKLID_PET_WZSH = 11524;
    public const uint SKLID_PET_WZHR = 11525;
    public const uint SKLID_PET_WZTL = 11526;
    public const uint SKLID_PET_WZMJ = 11527;
    #endregion

    #region 壹零 Boss skill
    //壹零技能：碎片
	public const uint SKLID_BOSS_YLSKILL1 = 20161;
	//壹零技能：独断
	public const uint SKLID_BOSS_YLSKILL2 = 20162;

    //壹零2技能：一零二号机
	public const uint SKLID_BOSS_GMSKILL1 = 20171;
	//壹零2技能：一零二号机（虚空）
	public const uint SKLID_BOSS_GMSKILL2 = 20172;
	//壹零2技能：一零二号机（雷光)
	public const uint SKLID_BOSS_GMSKILL3 = 20173;
	//壹零2技能：一零二号机（影）
	public const uint SKLID_BOSS_GMSKILL4 = 20174;

    //枯骨技能：普骇龙
    public const uint SKLID_BOSS_PHLSKILL1 = 20261;
    public const uint SKLID_BOSS_PHLSKILL2 = 20262;

    //枯骨技能：独断
    public const uint SKLID_BOSS_DJSKILL1 = 20271;
    public const uint SKLID_BOSS_DJSKILL2 = 20272;
    public const uint SKLID_BOSS_DJSKILL3 = 20273;

    //暴虐者技能：雾球
    public const uint SKLID_BOSS_RBSKILL1 = 20361;
    public const uint SKLID_BOSS_RBSKILL2 = 20362;
    public const uint SKLID_BOSS_RBSKILL3 = 20363;

    //暴虐者技能：被禁
    public const uint SKLID_BOSS_BJSKILL1 = 20371;
    public const uint SKLID_BOSS_BJSKILL2 = 20372;
    public const uint SKLID_BOSS_BJSKILL3 = 20373;
    public const uint SKLID_BOSS_BJSKILL4 = 20374;
    public const uint SKLID_BOSS_BJSKILL5 = 20375;

    //五行灵技能：五行射击
    public const uint SKLID_BOSS_WXLSKILL1 = 20461;
    public const uint SKLID_BOSS_WXLSKILL2 = 20462;
    public const uint SKLID_BOSS_WXLSKILL3 = 20463;

    //天翁技能：独断
    public const uint SKLID_BOSS_TWSKILL1 = 20471;
    public const uint SKLID_BOSS_TWSKILL2 = 20472;
    public const uint SKLID_BOSS_TWSKILL3 = 20473;
    public const uint SKLID_BOSS_TWSKILL4 = 20474;

    //幽魂技能：孤魂
    public const uint SKLID_BOSS_YJSKILL1 = 20561;
    public const uint SKLID_BOSS_YJSKILL2 = 20562;
    public const uint SKLID_BOSS_YJSKILL3 = 20563;
    public const uint SKLID_BOSS_YJSKILL4 = 20564;

    //污污技能：淤泥琐节
    public const uint SKLID_BOSS_WWSKILL1 = 20571;
    public const uint SKLID_BOSS_WWSKILL2 = 20572;
    public const uint SKLID_BOSS_WWSKILL3 = 20573;

    //犯错技能：墨迹
    public const uint SKLID_BOSS_MMWCSKILL1 = 20661;
    public const uint SKLID_BOSS_MMWCSKILL2 = 20662;
    public const uint SKLID_BOSS_MMWCSKILL3 = 20663;

    //黑鱼Boss技能：噬汉
    public const uint SKLID_BOSS_SHSKILL1 = 20671;
    public const uint SKLID_BOSS_SHSKILL2 = 20672;

    //螺丝魔技能：拔螺丝
    public const uint SKLID_BOSS_LSMSKILL1 = 30011;
    public const uint SKLID_BOSS_LSMSKILL2 = 30012;
    public const uint SKLID_BOSS_LSMSKILL3 = 30013;

    //沈娜技能：捻蝇
    public const uint SKLID_BOSS_SNSKILL1 = 30021;
    public const uint SKLID_BOSS_SNSKILL2 = 30022;
    public const uint SKLID_BOSS_SNSKILL3 = 30023;

    //辉辉鹅技能：傲慢、审判
    public const uint SKLID_BOSS_HHESKILL1 = 30031;
    public const uint SKLID_BOSS_HHESKILL2 = 30032;

    //胆子什锦技能：飓风、扇动
    public const uint SKLID_BOSS_DZSFSKILL1 = 30041;
    public const uint SKLID_BOSS_DZSFSKILL2 = 30042;

    //书灯技能：捷拔
    public const uint SKLID_BOSS_SDSKILL1 = 30051;
    public const uint SKLID_BOSS_SDSKILL2 = 30052;
    #endregion

    //击飞指令Id
    public const uint SKLID_ZJ = 6666;
}
