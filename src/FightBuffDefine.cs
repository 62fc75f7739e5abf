public class FightBuffDefine
{
	// 吸收伤害BUFF
	public const uint BUFF_ABSORB_PHY_HURT	= 10001;		// 物理吸收
	/// <summary>
	/// Grouped ids: 10001-10003 absorb damage, 10004-10006 reduce it. Each value must stay unique,
	/// since a buff is matched by id alone.
	/// </summary>
	public const uint BUFF_ABSORB_MAG_HURT	= 10002;		// 魔法吸收
	public const uint BUFF_ABSORB_HURT		= 10003;		// 物法吸收

	// 减少伤害BUFF
	public const uint BUFF_RESIST_PHY_HURT	= 10004;		// 物理伤害减少
	public const uint BUFF_RESIST_MAG_HURT	= 10005;		// 魔法伤害减少
	public const uint BUFF_RESIST_HURT		= 10006;		// 物法伤害减少

	// 属性减少 BUFF
	public const uint BUFF_PHYDEF_PERCENT_SUB	= 10011;	// 物理防御百分比减少    2008
	/// <summary>
	/// The trailing numbers in these comments are not used by any code here, so changing them has
	/// no effect on lookups.
	/// </summary>
	public const uint BUFF_MAGDEF_PERCENT_SUB	= 10012;	// 魔法防御百分比减少    2009

	// 属性增加BUFF
	public const uint BUFFER_PHYATTACK_ADD		= 10013;	// 增加物攻    2104
	public const uint BUFFER_MAGATTACK_ADD      = 10014;	// 增加魔攻    2106
	/// <summary>
	/// Despite its name and group, this id is commented as a percent cut to physical attack, not an
	/// increase.
	/// </summary>
	public const uint BUFFER_PHY_MAG_PERCENT_SUB	= 10015;	// 物攻百分比减少     10002001
	public const uint BUFFER_PHYDEF_PERCENT_ADD     = 10016;	// 物防百分比增加     10006001
	public const uint BUFFER_MAGDEF_PERCENT_ADD     = 10017;	// 魔防百分比增加     10006002
	public const uint BUFFER_PHYDEF_ADD             = 10018;	// 物防增加   
	public const uint BUFFER_MAGDEF_ADD             = 10019;	// 魔防增加   
	public const uint BUFFER_PHY_MAG_ADD            = 10020;	// 物魔攻击增加 

	/// <summary>
	/// Ids 10051-10056 form a separate attack-modifier block, so new attack buffs should not reuse
	/// the 10013-10020 range without checking both.
	/// </summary>
	public const uint BUFFER_PHYATTACK_PERCENT_SUB	= 10051;	// 物理攻击力百分比减少
	public const uint BUFFER_MAGATTACK_PERCENT_SUB	= 10052;	// 魔法攻击力百分比减少
	public const uint BUFFER_PHYATTACK_PERCENT_ADD	= 10053;	// 物理攻击力百分比增加
	public const uint BUFFER_MAGATTACK_PERCENT_ADD	= 10054;	// 魔法攻击力百分比增加
	public const uint BUFFER_PHYATTACK_SUB			= 10055;	// 物理攻击力减少
	public const uint BUFFER_MAGATTACK_SUB			= 10056;	// 魔法攻击力减少

	// 命中闪避百分比BUFF
	public const uint BUFF_MINGZHONG_ADD	= 10101;		// 命中加成
	public const uint BUFF_SPEED_ADD		= 10102;		// 速度加成
	public const uint BUFF_SHANBI_ADD		= 10103;		// 闪避加成
	public const uint BUFF_BAOJILV_ADD		= 10104;		// 暴率加成
	public const uint BUFF_BAOJIHURT_ADD	= 10105;		// 暴伤加成
	public const uint BUFFER_BAOJILV_SUB	= 10106;		// 暴击率减少

	public const uint BUFFER_MINGZHONG_PERCENT_SUB	= 10111;	// 命中百分比减少
	public const uint BUFFER_SPEED_PERCENT_SUB		= 10112;	// 速度百分比减少

	public const uint BUFFER_MINGZHONG_PERCENT_ADD	= 10116;	// 命中百分比加成
	public const uint BUFFER_SPEED_PERCENT_ADD		= 10117;	// 速度百分比加成
	public const uint BUFFER_SHANBI_PERCENT_ADD		= 10118;	// 闪避百分比加成

	// 所受伤害百分比影响BUFF
	public const uint BUFFER_HURT_PERCENT_ADD	= 10121;	// 伤害百分比增加

	// 直接伤害修改BUFF
	public const uint BUFFER_HURT_ADD		= 10122;		// 伤害增幅

	// 状态BUFFER
	public const uint BUFFER_YUNXUAN		= 10151;		// 晕眩
	/// <summary>
	/// Ids 10151-10161 are status ailments and rage or HP changes; new ailments belong in this
	/// range to keep the grouping.
	/// </summary>
	public const uint BUFFER_LIUXUE			= 10152;		// 流血

	public const uint BUFFER_SUBPOWER		= 10153;		// 愤怒减少
	public const uint BUFFER_ADDPOWER		= 10154;		// 愤怒增加
	public const uint BUFFER_SUCKRPOWER		= 10155;		// 吸取愤怒

	public const uint BUFFER_HP_ADD			= 10156;		// HP加成
	/// <summary>
	/// Commented as an HP bonus tied to sleep, unlike the plain HP bonus 10156.
	/// </summary>
	public const uint BUFFER_HP_ADD_SLEEP	= 10157;		// HP加成,休眠   真气值HP
	public const uint BUFFER_FUHUO			= 10158;		// 复活

	public const uint BUFFER_RANSHAO		= 10159;		// 燃烧
	public const uint BUFFER_ZHONGDU		= 10160;		// 中毒
	public const uint BUFFER_XIXUE			= 10161;		// 吸血

	// 技能释放对象类BUFF
	public const uint BUFFER_SKILL_NO_POWER				= 10201;	// 技能不加怒气
	public const uint BUFFER_SKILL_HALF_POWER			= 10202;	// 技能加怒气减半
	public const uint BUFFER_SKILL_POS_RAND_CHANGE		= 10203;	// 释放技能随机位置

	// 行为修改BUFF
	public const uint BUFFER_SELF_HURT					= 11001;	// 痛、受到伤害增加
	public const uint BUFFER_SELF_FANJI_ADDPOWER		= 11002;	// 怒气值

	/// <summary>
	/// From here the trailing comments record per-skill formula notes, such as which logic branch
	/// applies under which condition.
	/// </summary>
	public const uint BUFFER_ALLLINE_TOHURT				= 11003;	// double logic4
	public const uint BUFFER_SKILL_JUJI					= 12002;	//技能 聚极  bo += bo/vlaue
	public const uint BUFFER_SKILL_HENGHUO				= 12008;	//技能 横祸  cure logic6
	public const uint BUFFER_SKILL_ERMEN				= 12011;	//技能 二门  atributeValue += logic2
	public const uint BUFFER_SKILL_XISHENG				= 12013;	//技能 袭声  buffer = nulll;
	public const uint BUFFER_SKILL_JINLAN				= 12015;	//技能 锦澜vlaue< 0.8 logic6
	public const uint BUFFER_SKILL_ZIBAO				= 12016;	//技能 自爆   bo += value;  logic5  cure += logic3
	public const uint BUFFER_SKILL_JUEWU				= 12019;	//技能 绝物  cure = logic1
	public const uint BUFFER_SKILL_JIFA					= 12025;	//技能 激发
	/// <summary>
	/// The note gives thresholds on a count: below 5, below 10, and above 10 each pick a different
	/// branch.
	/// </summary>
	public const uint BUFFER_SKILL_YANZHU				= 12026;	//技能 偃竹   count <5  logic2 <10  logic3 >10  lofic4
	public const uint BUFFER_SKILL_JINGANG				= 12028;	//技能 金纲   logic5
	public const uint BUFFER_SKILL_FENYUN				= 12030;	//技能 分云   logic6
	public const uint BUFFER_SKILL_CUNBU				= 12031;	//技能 寸步   logic6
	/// <summary>
	/// The note picks a branch by HP ratio, with 0.3 as the cutoff.
	/// </summary>
	public const uint BUFFER_SKILL_RUNZE				= 12034;	//技能 润泽   HPPer  < 0.3  logic2  else logic3
	public const uint BUFFER_PET_ALWAYS_GUZHENG			= 12036;    //手杀谷岱布陣中治療5人

	/// <summary>
	/// Boss ids run 13001-13015 and then jump to 13019; 13016-13018 are not defined here.
	/// </summary>
	public const uint BUFFER_BOSS_ALWAYS_1				= 13001;
	public const uint BUFFER_BOSS_ALWAYS_2				= 13002;
	public const uint BUFFER_BOSS_ALWAYS_3				= 13003;
	public const uint BUFFER_BOSS_ALWAYS_4				= 13004;
	public const uint BUFFER_BOSS_ALWAYS_5				= 13005;
	public const uint BUFFER_BOSS_ALWAYS_6				= 13006;
	public const uint BUFFER_BOSS_ALWAYS_7				= 13007;
	public const uint BUFFER_BOSS_ALWAYS_8				= 13008;
	public const uint BUFFER_BOSS_ALWAYS_9				= 13009;
	public const uint BUFFER_BOSS_ALWAYS_10				= 13010;
	public const uint BUFFER_BOSS_ALWAYS_11				= 13011;
	public const uint BUFFER_BOSS_ALWAYS_12				= 13012;
	public const uint BUFFER_BOSS_ALWAYS_13				= 13013;
	public const uint BUFFER_BOSS_ALWAYS_14				= 13014;
	public const uint BUFFER_BOSS_ALWAYS_15				= 13015;
	public const uint BUFFER_BOSS_ALWAYS_19				= 13019;

	// 阵型关系BUFF
	public const uint BUFFER_POS_FIRE		= 13501;		// 阵型关系之反火

	// 播放特效Buff id
	public const uint BUFFER_EFFECT_HUDUN1_					   = 15001;	//就护盾
	public const uint BUFFER_EFFECT_HUDUN_PHY_HURT_			   = 15002;	//物理减少
	public const uint BUFFER_EFFECT_HUDUN_MAG_HURT_			   = 15003;	//法术减少
	public const uint BUFFER_EFFECT_HUDUN_ALL_HURT_			   = 15004;	//所有减少
	public const uint BUFFER_EFFECT_ANTI_PHY_HURT_			   = 15005;	//物理反弹
	public const uint BUFFER_EFFECT_ANTI_MAG_HURT_			   = 15006;	//法术反弹
	public const uint BUFFER_EFFECT_ANTI_ALL_HURT_			   = 15007;	//所有反弹
}
