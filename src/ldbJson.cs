/*
 * Loads many JSON configuration tables from resources under "LDB/" and answers lookups on them.
 * initLdb calls each parse method in a fixed order. Each parse method hands a path and a callback
 * to resLoad.Instance.LoadJsonFile; the callback writes the received LitJson data back to JSON
 * text and maps it onto a typed table with JsonMapper, storing the result in a field. Every field
 * starts as a freshly constructed instance, so a getter called before its table arrives sees that
 * default rather than null. JSON object keys are text, so lookups turn numeric ids and enum values
 * into keys with ToString, and enum keys in the files must match member names.
 */
using dataDefine;
using ldbDefine;
using LitJson;
using Common;
using System.Collections.Generic;
using UnityEngine;
using structDefine;

/// <summary>
/// Each instance keeps its own set of tables, and that set is filled only after initLdb is called
/// on that instance.
/// </summary>
public class ldbJson
{
		/// <summary>
		/// Replaced as a whole by parseConfigInfo and returned unchanged by getConfigInfo.
		/// </summary>
		CONFIG_INFO _configInfo = new CONFIG_INFO ();

		/// <summary>
		/// Supplies the maps that getAttrName and getAttrDes read: dAttrToString is keyed by
		/// attribute number text, and dAttrDes is keyed by attribute number text and then by job
		/// number text.
		/// </summary>
		EQUIP_ATTR_DES _eaDes = new EQUIP_ATTR_DES ();
		/// <summary>
		/// Keyed by equipment type id text. getEquipAttrRange indexes it without checking the key
		/// first.
		/// </summary>
		Dictionary<string, EQUIP_ATTR_RANGE> dEquipAttrRange = new Dictionary<string, EQUIP_ATTR_RANGE> ();

		/// <summary>
		/// Keyed by item type id text. getItemDes returns null when an id is absent.
		/// </summary>
		Dictionary<string, ITEM_DES> _itemDes = new Dictionary<string, ITEM_DES> ();

		/// <summary>
		/// Unlike most tables, this one is keyed by the ushort id read from each entry, so lookups
		/// use the number itself. It is filled with Add and never replaced.
		/// </summary>
		Dictionary<ushort, SKILL_DES> _dSkillDes = new Dictionary<ushort, SKILL_DES> ();
		/// <summary>
		/// Holds one skill id list for each of the four jobs read in parseJobSkills. It is filled
		/// with Add, and any other JOB value has no entry.
		/// </summary>
		Dictionary<JOB, List<ushort>> _dJobSkills = new Dictionary<JOB, List<ushort>> ();

		Dictionary<string, PETSKILL_DES> dPetSkillDes = new Dictionary<string, PETSKILL_DES> ();

		/// <summary>
		/// Stored as the same nested list the file contains and returned whole by
		/// getAllChatExpression.
		/// </summary>
		List<List<ushort>> _lsChatExpression = new List<List<ushort>> ();
	/// <summary>
	/// These experience lists are only loaded and returned. What each index means is decided by the
	/// code that reads them.
	/// </summary>
	List<int> _lsVipExp = new List<int> ();
	List<int> _lsPetExp = new List<int> ();
	List<int> _lsTacticalExp = new List<int>();

		/// <summary>
		/// Keyed by type id text. getJobName, getJobInfo and getNpcSay all read it.
		/// </summary>
		Dictionary<string, NPC_INFO> _dJobNames = new Dictionary<string, NPC_INFO> ();

		/// <summary>
		/// Each value is read by getMonsterMagEffect as four bytes in the order red, green, blue,
		/// alpha, each from 0 to 255.
		/// </summary>
		Dictionary<string, byte[]> _dMonsterEffect = new Dictionary<string, byte[]> ();

		Dictionary<string, CHAPTER_DES> _dChapterDes = new Dictionary<string, CHAPTER_DES> ();

		Dictionary<string, NPC_SAY> dNpcSay = new Dictionary<string, NPC_SAY> ();

	/// <summary>
	/// Wraps dChapterInfo, which maps chapter number text to a map of gate entries.
	/// getChapterConfigInfo returns that inner map.
	/// </summary>
	CHAPACTER_INFO chapterInfo = new CHAPACTER_INFO ();

	Dictionary<string, PET_INFO> petInfo = new Dictionary<string, PET_INFO>();

	Dictionary<string, string> shilianBossDes = new Dictionary<string, string>();

	Dictionary<string, TASK_DES> dDailyTaskDes = new Dictionary<string, TASK_DES>();

	Dictionary<string, List<GUIDE>> guideDic = new Dictionary<string,List<GUIDE>>();

	//附魔书->具体装备
	Dictionary<string, equipMakeConfig> equipMakeBookToEquipDic = new Dictionary<string, equipMakeConfig>();

	//装备熔炼
	meltingConfig mtConfig = new meltingConfig();

	//武器强化
	//武器需要技能石的key
	WEAPON_STRENGTHEN_CONFIG wsConfig = new WEAPON_STRENGTHEN_CONFIG();
	
	//钻石换金币
	Dictionary<string, int> dDiamondChangeCoins = new Dictionary<string, int>();

	//武器学习少侠
	weaponLearnConfig lsWeaponLearn = new weaponLearnConfig();

	//金币购买钻石
	diamondBuyConfig dDiamondBuy = new diamondBuyConfig();

	//孵化宠物转换表
	Dictionary<string,ushort> dEggToPet = new Dictionary<string, ushort>();

	//宠物亲密度 培养 属性加成表
	petAttrConfig paConfig = new petAttrConfig();

	//任务
	Dictionary<string, TaskStruct> dicTask = new Dictionary<string, TaskStruct> ();

	/// <summary>
	/// Keyed by task id text. getTaskNpcSay sends every id above 20000 to the single "20000" entry.
	/// </summary>
	Dictionary<string, TASKNPC_SAY> dicTaskNpcSay = new Dictionary<string, TASKNPC_SAY>();

	//阵法
	Dictionary<string, tacticalConfig> dTacticalConfig = new Dictionary<string, tacticalConfig>();

	//错误码
	Dictionary<string, string> dicErrorStringConfig = new Dictionary<string, string>();

	//地图配置
	Dictionary<string, cityConfig> dCityConfig = new Dictionary<string, cityConfig>();

	//武器学习效果
	Dictionary<string, List<weaponLearnEffectConfig>> dWeaponLearnEffect = new Dictionary<string, List<weaponLearnEffectConfig>>();

	List<string> petUpstarTipsList = new List<string>();

	//怪物塔
	monsterTowerConfig mTowerConfig = new monsterTowerConfig();

	//试炼副本
	Dictionary<string, trialConfig> dtrialConfigDic = new Dictionary<string, trialConfig>();

	/// <summary>
	/// The four shop tables share one shape, a key mapped to a list of shopItemConfig. Each table
	/// has its own loader, and each is exposed as a property that returns the live dictionary.
	/// </summary>
	Dictionary<string, List<shopItemConfig>> shopItemDic = new Dictionary<string, List <shopItemConfig >> ();

	Dictionary<string, List<shopItemConfig>> GroceriesItemDic = new Dictionary<string, List<shopItemConfig>>();

	Dictionary<string, List<shopItemConfig>> PKShopItemDic = new Dictionary<string, List<shopItemConfig>>();

	Dictionary<string, List<shopItemConfig>> richManShopItemDic = new Dictionary<string, List<shopItemConfig>>();

	/// <summary>
	/// Keyed by text and returned whole by getVipPrivilege.
	/// </summary>
	Dictionary<string, vipPrivilege> VipPrivilegeDic = new Dictionary<string, vipPrivilege> ();

	monthCard mc = new monthCard();

	Dictionary<string, preludeAnims> preludeDic = new Dictionary<string, preludeAnims> ();

	Dictionary<string, preludeNPCTalk> preludeTalkDic = new Dictionary<string, preludeNPCTalk>();
	
	//路径配置表
	Dictionary<string, string> dicEffectPath = new Dictionary<string, string>();

	List<string> fightChatDesList = new List<string> ();
	
	List<string> ignoreList = new List<string> ();
	
	//暴击比例 key->type type->money:amount
	Dictionary<string, string> quality = new Dictionary<string, string> ();

	//工具属性
	Dictionary<string, role2AttrGrow> role2AttrGrowDic = new Dictionary<string, role2AttrGrow> ();
	/// <summary>
	/// This is a single object, while role2AttrGrowDic beside it is a map of entries.
	/// </summary>
	role2AttrBaseValue role2AttrBase = new role2AttrBaseValue ();

	//章节进度
	Dictionary<string, List<ChapterProgress>> chapterProgress = new Dictionary<string, List<ChapterProgress>>();

	//怪物资源地址
	Dictionary<string, List<string>> monsterBundlerPathDic = new Dictionary<string, List<string>> ();

	//押镖资源配置
	Dictionary<string, ChargeDartAward> chargeDartAwardDic = new Dictionary<string, ChargeDartAward>();

	//试练题目
	List<DayQuestion.questionStruct> questionList = new List<DayQuestion.questionStruct>();

	//大富翁地图数据
	Dictionary<string, RichManMapInfo> richManMapInfo = new Dictionary<string, RichManMapInfo>();
	
	//活动数据
	List<ActivityInfo> activityList = new List<ActivityInfo>();

	//降级经验
	List<int> _lsRoleExp = new List<int> ();

	//主角技能升级
	Dictionary<string, List<roleSkillStruct>> _dicRoleSkill = new Dictionary<string, List<roleSkillStruct>>();

	//宠物资质生成
	Dictionary<string,petAptitude> _dicMaxPetAptitude = new Dictionary<string, petAptitude>();
	/// <summary>
	/// Returned whole by getPetAptitudeByNature. Neither aptitude table is read by getPetAttr,
	/// which takes its aptitude values as a parameter.
	/// </summary>
	Dictionary<string, petAptitudeByNature> _dicPetAptitudeByNature = new Dictionary<string, petAptitudeByNature>();

	//大富翁气泡颜色
	Dictionary<string, string> _color = new Dictionary<string, string>();

	//武斗会奖励列表
	List<fightSports> _lsFightSportsRewards = new List<fightSports>();
	/// <summary>
	/// Maps a key to a list of item/count rewards and is returned whole by getFightBossRewards.
	/// </summary>
	Dictionary<string, List<itemCount>> _bossRewards = new Dictionary<string, List<itemCount>>();
	List<fightBossReward> _rankBossRewards = new List<fightBossReward>();
	/// <summary>
	/// Does no work. Every table keeps its default value until initLdb starts the loads.
	/// </summary>
	public ldbJson ()
	{
	}




	/// <summary>
	/// Each call only hands a path and a callback to resLoad. When the data actually lands in the
	/// fields depends on how LoadJsonFile invokes its callback, which this class does not control.
	/// On a second call, most tables are simply replaced. The skill table and the job skill table
	/// are filled with Add instead, so their existing keys would make Dictionary.Add throw
	/// ArgumentException.
	/// </summary>
	public void initLdb ()
	{
				parseErrorString ();
				parseConfigInfo ();
				parseCityConfig ();
				parseEquipAttrDes ();
				parseEquipAttrRange ();
				parseItemDes ();
				parseSkillDescription ();
				parsePetSkillDes ();
				parseJobSkills ();
				parseChatExpression ();
				parseVipExp ();
				parsePetExp ();
		parseTacticalExp ();
				parseJobNames ();
				parseMonsterMagEffect ();
				parseChapterDes ();
				parseNpcSay ();
		parseChapterConfigInfo ();
		parsePetInfo ();
		parseShilianBossDes ();
		parseDailyTaskDes ();
		parseGuide ();
		parseEuipMakeBookToEquip ();
		parseMeltingConfig ();
		parseWeaponStrengthenItem ();
		parseDiamondChangeCoins ();
		parseWeaponLearnConfig ();
		parseTaskConfig ();
		parseTaskNpcSay ();
		parseTacticalConfig ();
		parseDiamondBuyConfig ();
		parseEggToPet ();
		parsePetAttrConfig ();
		parseWeaponLearnEffect ();
		parsePetUpStarTips ();
		parseMonsterTower ();
		parseTrial ();
		parshop ();
		parGroceries ();
		parPKShop ();
		parRichManShop ();
		parVipPrivilege ();
		parMonthCard ();
		parPreludeConfig ();
		parPreludeTalkConfig ();
		parseEffectPathConfig ();
		parFightChatDesConfig ();
		parIgnore ();
		parQualityAddAttr ();
		parRole2AttrBase ();
		parRole2AttrGrow ();
		parChapterProgress ();
		parMonsterBundlerPath ();
		parseChargeDartConfig ();
		parseQuestionConfig ();
		parseRichManConfig ();
		parseActivityConfig ();
		parseRoleExp ();
		parseRoleSkill ();
		parsePetAptitude ();
		parsePetAptitudeByNature ();
		parseRichManBubbleColor ();
		parseFightSportsRewards ();
		parseFightBossRewards ();
		parseRankBossRewards ();
	}

	void parseErrorString ()
	{
		resLoad.Instance.LoadJsonFile ("LDB/errorString", json => {
			// The field is assigned only after JsonMapper.ToObject returns. If the file does not
			// fit the target type, the previous table stays in place. Keys are ERROR member names,
			// as read by getErrorString.
			dicErrorStringConfig = JsonMapper.ToObject<Dictionary<string, string>> (json.ToJson ());
		});
	}


	void parseConfigInfo ()
	{
				resLoad.Instance.LoadJsonFile ("LDB/configInfo", json => {
			
						// The whole file maps onto one CONFIG_INFO object rather than a keyed
						// table.
						_configInfo = JsonMapper.ToObject<CONFIG_INFO> (json.ToJson ());
				});  
	}

	void parseCityConfig ()
	{
		resLoad.Instance.LoadJsonFile ("LDB/cityConfig", json => {
			
			dCityConfig = JsonMapper.ToObject<Dictionary<string, cityConfig>> (json.ToJson ());
		});  
	}

	void parseEquipAttrDes ()
	{
				resLoad.Instance.LoadJsonFile ("LDB/EquipAttrDes", json => {
			
						_eaDes = JsonMapper.ToObject<EQUIP_ATTR_DES> (json.ToJson ());
																																					
				});
	}

	void parseEquipAttrRange ()
	{
				resLoad.Instance.LoadJsonFile ("LDB/EquipAttrRange", json => {
			
						dEquipAttrRange = JsonMapper.ToObject<Dictionary<string, EQUIP_ATTR_RANGE>> (json.ToJson ());
																								
				});
	}

	void parseItemDes ()
	{
				resLoad.Instance.LoadJsonFile ("LDB/itemDes", json => {
			
						_itemDes = JsonMapper.ToObject<Dictionary<string, ITEM_DES>> (json.ToJson ());
				});
	}

	void parseSkillDescription ()
	{
		// The file is a JSON array. Each element is mapped on its own and stored under its id.
		resLoad.Instance.LoadJsonFile ("LDB/SkillDescription", json => {
			for (int i =0; i<json.Count; i++)
			{
				SKILL_DES sd = JsonMapper.ToObject<SKILL_DES> (json[i].ToJson ());
				// A repeated id makes Add throw ArgumentException. The loop stops there, and the
				// entries added before it are kept.
				_dSkillDes.Add (sd.id, sd);
			}
		});

	}

	void parsePetSkillDes ()
	{
		resLoad.Instance.LoadJsonFile ("LDB/petSkillDes", json => {
			
			// Keys here are text, unlike _dSkillDes, so getPetSkillDes converts the id with
			// ToString.
			dPetSkillDes = JsonMapper.ToObject<Dictionary<string , PETSKILL_DES>> (json.ToJson ());
		});
	}

	void parseJobSkills ()
	{
				resLoad.Instance.LoadJsonFile ("LDB/JobSkills", json => {
			// The file must be an object holding one id array under each of the four names JOB_JJ,
			// JOB_FY, JOB_SR and JOB_YH, taken from JOB.ToString. No other job is read.
			_dJobSkills.Add(JOB.JOB_JJ,JsonMapper.ToObject<List<ushort>>(json[JOB.JOB_JJ.ToString()].ToJson()));
			_dJobSkills.Add(JOB.JOB_FY,JsonMapper.ToObject<List<ushort>>(json[JOB.JOB_FY.ToString()].ToJson()));
			_dJobSkills.Add(JOB.JOB_SR,JsonMapper.ToObject<List<ushort>>(json[JOB.JOB_SR.ToString()].ToJson()));
			_dJobSkills.Add(JOB.JOB_YH,JsonMapper.ToObject<List<ushort>>(json[JOB.JOB_YH.ToString()].ToJson()));
		});
	}

	void parseChatExpression ()
	{
				resLoad.Instance.LoadJsonFile ("LDB/chatExpression", json => {
						
						_lsChatExpression = JsonMapper.ToObject<List<List<ushort>>> (json.ToJson ());
				});
	}

	void parseVipExp ()
	{
				resLoad.Instance.LoadJsonFile ("LDB/vipExp", json => {
						
						_lsVipExp = JsonMapper.ToObject<List<int>> (json.ToJson ());
				});
	}

	void parsePetExp ()
	{
				resLoad.Instance.LoadJsonFile ("LDB/petExp", json => {
						
						_lsPetExp = JsonMapper.ToObject<List<int>> (json.ToJson ());
				});
	}

	void parseTacticalExp()
	{
		resLoad.Instance.LoadJsonFile ("LDB/tacticalExp", json => {
			
			_lsTacticalExp = JsonMapper.ToObject<List<int>> (json.ToJson ());
		});
	}

	void parseJobNames ()
	{
				resLoad.Instance.LoadJsonFile ("LDB/jobNames", json => {
						
						_dJobNames = JsonMapper.ToObject<Dictionary<string, NPC_INFO> > (json.ToJson ());
				});
	}

	void parseMonsterMagEffect ()
	{
				resLoad.Instance.LoadJsonFile ("LDB/monsterMagEffect", json => {
						
						// Each value must be a JSON number array that the mapper can turn into
						// byte[]. getMonsterMagEffect then reads its first four bytes.
						_dMonsterEffect = JsonMapper.ToObject<Dictionary<string, byte[]>> (json.ToJson ());
				});
	}

		void parseChapterDes ()
		{
				resLoad.Instance.LoadJsonFile ("LDB/chapterDes", json => {
						
						_dChapterDes = JsonMapper.ToObject<Dictionary<string, CHAPTER_DES>> (json.ToJson ());
						
				});
		}

		void parseNpcSay ()
		{
				resLoad.Instance.LoadJsonFile ("LDB/npcSay", json => {
						
						dNpcSay = JsonMapper.ToObject<Dictionary<string, NPC_SAY>> (json.ToJson ());

				});
		}

	void parseChapterConfigInfo ()
	{
		resLoad.Instance.LoadJsonFile ("LDB/chapterConfigInfo", json => {
			
			// One object holds every chapter. Lookups go through its dChapterInfo map.
			chapterInfo = JsonMapper.ToObject<CHAPACTER_INFO> (json.ToJson ());
			
		});
	}

	void parsePetInfo()
	{
		resLoad.Instance.LoadJsonFile ("LDB/petConfigInfo", json => {
			
			petInfo = JsonMapper.ToObject<Dictionary<string ,PET_INFO>>(json.ToJson());
			
		});
	}

	void parseShilianBossDes()
	{
		resLoad.Instance.LoadJsonFile ("LDB/shilianBossDes", json => {
			
			shilianBossDes = JsonMapper.ToObject<Dictionary<string , string>>(json.ToJson());
			
		});
	}

	void parseDailyTaskDes()
	{
		resLoad.Instance.LoadJsonFile ("LDB/dailyTaskDes", json => {
			
			dDailyTaskDes = JsonMapper.ToObject<Dictionary<string , TASK_DES>>(json.ToJson());
			
		});
	}

	void parseGuide()
	{
		resLoad.Instance.LoadJsonFile ("LDB/guide", json => {
			
			guideDic = JsonMapper.ToObject<Dictionary<string, List<GUIDE>>>(json.ToJson());
			
		});
	}

	void parseEuipMakeBookToEquip()
	{
		resLoad.Instance.LoadJsonFile ("LDB/equipMakeBook", json => {
			
			equipMakeBookToEquipDic = JsonMapper.ToObject<Dictionary<string, equipMakeConfig>>(json.ToJson());
			
		});
	}

	void parseMeltingConfig()
	{
		resLoad.Instance.LoadJsonFile ("LDB/meltingConfig", json => {
			
			mtConfig = JsonMapper.ToObject<meltingConfig>(json.ToJson());
			
		});
	}

	void parseWeaponStrengthenItem()
	{
		resLoad.Instance.LoadJsonFile ("LDB/weaponStrengthenConfig", json => {
			
			wsConfig = JsonMapper.ToObject<WEAPON_STRENGTHEN_CONFIG>(json.ToJson());
			
		});
	}

	void parseDiamondChangeCoins()
	{
		resLoad.Instance.LoadJsonFile ("LDB/diamondChangeCoins", json => {
			
			dDiamondChangeCoins = JsonMapper.ToObject<Dictionary<string , int>>(json.ToJson());
			
		});
	}

	void parseWeaponLearnConfig()
	{
		resLoad.Instance.LoadJsonFile ("LDB/weaponLearnConfig", json => {
			
			lsWeaponLearn = JsonMapper.ToObject<weaponLearnConfig >(json.ToJson());
			
		});
	}

	void parseTaskConfig()
	{
		resLoad.Instance.LoadJsonFile ("LDB/taskConfig", json => {
			
			// Task ids are stored as text. getTaskStructByTaskId converts its uint argument to
			// match.
			dicTask = JsonMapper.ToObject<Dictionary<string , TaskStruct>>(json.ToJson());
		});
	}

	void parseTaskNpcSay()
	{
		resLoad.Instance.LoadJsonFile ("LDB/taskNpcSay", json => {
			
			dicTaskNpcSay = JsonMapper.ToObject<Dictionary<string , TASKNPC_SAY>>(json.ToJson());
		});
	}

	void parseTacticalConfig()
	{
		resLoad.Instance.LoadJsonFile ("LDB/tacticalConfig", json => {
			
			dTacticalConfig = JsonMapper.ToObject<Dictionary<string , tacticalConfig>>(json.ToJson());
			
		});
	}

	void parseDiamondBuyConfig()
	{
		resLoad.Instance.LoadJsonFile ("LDB/buyDiamondConfig", json => {
			
			dDiamondBuy = JsonMapper.ToObject<diamondBuyConfig>(json.ToJson());
			
		});
	}

	void parseEggToPet()
	{
		resLoad.Instance.LoadJsonFile ("LDB/eggToPet", json => {
			
			dEggToPet = JsonMapper.ToObject<Dictionary<string, ushort>>(json.ToJson());
			
		});
	}

	void parsePetAttrConfig()
	{
		resLoad.Instance.LoadJsonFile ("LDB/petAttrConfig", json => {
			
			paConfig = JsonMapper.ToObject<petAttrConfig >(json.ToJson());
			
		});
	}

	void parseWeaponLearnEffect()
	{
		resLoad.Instance.LoadJsonFile ("LDB/weaponLearnEffect", json => {
			
			dWeaponLearnEffect = JsonMapper.ToObject<Dictionary<string, List<weaponLearnEffectConfig>>>(json.ToJson());
			
		});
	}

	void parsePetUpStarTips()
	{
		resLoad.Instance.LoadJsonFile ("LDB/PetUpStarTips", json => {
			
			petUpstarTipsList = JsonMapper.ToObject<List<string>>(json.ToJson());
			
		});
	}

	void parseMonsterTower()
	{
		resLoad.Instance.LoadJsonFile ("LDB/monsterTowerConfig", json => {
			
			mTowerConfig = JsonMapper.ToObject<monsterTowerConfig >(json.ToJson());
			
		});
	}

	void parseTrial()
	{
		resLoad.Instance.LoadJsonFile ("LDB/trialConfig", json => {
			
			dtrialConfigDic = JsonMapper.ToObject<Dictionary <string, trialConfig >>(json.ToJson());
			
		});
	}

	void parshop()
	{
		resLoad.Instance.LoadJsonFile ("LDB/shopItemConfig", json => {
			
			// Replaces the whole shop table in one assignment. The other three shop loaders below
			// do the same for their own fields.
			shopItemDic = JsonMapper.ToObject<Dictionary<string, List <shopItemConfig >>>(json.ToJson());
			
		});
	}

	void parGroceries()
	{
		resLoad.Instance.LoadJsonFile ("LDB/GroceriesConfig", json => {
			
			GroceriesItemDic = JsonMapper.ToObject<Dictionary<string, List<shopItemConfig>>>(json.ToJson());
			
		});
	}

	void parPKShop()
	{
		resLoad.Instance.LoadJsonFile ("LDB/PKShopConfig", json => {
			
			PKShopItemDic = JsonMapper.ToObject<Dictionary<string, List<shopItemConfig>>>(json.ToJson());
			
		});
	}

	void parRichManShop()
	{
		resLoad.Instance.LoadJsonFile ("LDB/RMShopConfig", json => {
			
			richManShopItemDic = JsonMapper.ToObject<Dictionary<string, List<shopItemConfig>>>(json.ToJson());
			
		});
	}


	void parVipPrivilege()
	{
		resLoad.Instance.LoadJsonFile ("LDB/VipPrivilege", json => {
			
			VipPrivilegeDic = JsonMapper.ToObject<Dictionary<string, vipPrivilege>>(json.ToJson());
			
		});
	}

	void parMonthCard()
	{
		resLoad.Instance.LoadJsonFile ("LDB/MonthCard", json => {
			
			mc = JsonMapper.ToObject<monthCard >(json.ToJson());
			
		});
	}

	void parPreludeConfig()
	{
		resLoad.Instance.LoadJsonFile ("LDB/PreludeConfig", json => {
			
			preludeDic = JsonMapper.ToObject<Dictionary<string,preludeAnims >>(json.ToJson());
			
		});
	}

	void parPreludeTalkConfig()
	{
		resLoad.Instance.LoadJsonFile ("LDB/PreludeTalkConfig", json => {
			
			preludeTalkDic = JsonMapper.ToObject<Dictionary<string,preludeNPCTalk>>(json.ToJson());
			
		});
	}

	void parseEffectPathConfig()
	{
		resLoad.Instance.LoadJsonFile ("LDB/EffectPathConfig", json => {
			
			dicEffectPath = JsonMapper.ToObject<Dictionary<string, string>>(json.ToJson());
			
		});
	}

	void parFightChatDesConfig()
	{
		resLoad.Instance.LoadJsonFile ("LDB/FightChatDes", json => {
			
			fightChatDesList = JsonMapper.ToObject<List<string>>(json.ToJson());
			
		});
	}

	void parIgnore()
	{
		resLoad.Instance.LoadJsonFile ("LDB/Ignore", json => {
			
			ignoreList = JsonMapper.ToObject<List<string>>(json.ToJson());
			
		});
	}

	void parQualityAddAttr ()
	{
		resLoad.Instance.LoadJsonFile ("LDB/qualityUpAddAttr", json => {
			
			// Values are kept as text here and are only parsed to double when getQualityAddAttr
			// reads them.
			quality = JsonMapper.ToObject<Dictionary<string,string>>(json.ToJson());
			
		});
	}

		void parRole2AttrBase ()
		{
				resLoad.Instance.LoadJsonFile ("LDB/role2AttrBase", json => {
			
						// Maps to a single base-value object. The grow table in parRole2AttrGrow
						// is a keyed map instead.
						role2AttrBase = JsonMapper.ToObject<role2AttrBaseValue> (json.ToJson ());
			
				});
		}

		void parRole2AttrGrow ()
		{
				resLoad.Instance.LoadJsonFile ("LDB/role2AttrGrow", json => {
			
						role2AttrGrowDic = JsonMapper.ToObject<Dictionary<string, role2AttrGrow>> (json.ToJson ());
			
				});
		}

	void parChapterProgress()
	{
		resLoad.Instance.LoadJsonFile ("LDB/ChapterProgressConfig", json => {
			
			chapterProgress = JsonMapper.ToObject<Dictionary<string, List<ChapterProgress>>>(json.ToJson());
			
		});
	}

	void parMonsterBundlerPath()
	{
		resLoad.Instance.LoadJsonFile ("LDB/monsterBunderPath", json => {
			
			monsterBundlerPathDic = JsonMapper.ToObject<Dictionary<string, List<string>>>(json.ToJson());
			
		});
	}

	void parseChargeDartConfig()
	{
		resLoad.Instance.LoadJsonFile ("LDB/chargeDartConfig", json => {
			
			chargeDartAwardDic = JsonMapper.ToObject<Dictionary<string, ChargeDartAward>>(json.ToJson());
			
		});
	}

	void parseQuestionConfig()
	{
		resLoad.Instance.LoadJsonFile ("LDB/questionConfig", json => {
			
			// Maps the file as an array of DayQuestion.questionStruct, keeping the file's order.
			questionList = JsonMapper.ToObject<List<DayQuestion.questionStruct>>(json.ToJson());
			
		});
	}

	void parseRichManConfig()
	{
		resLoad.Instance.LoadJsonFile ("LDB/richManMapConfig", json => {
			
			richManMapInfo = JsonMapper.ToObject<Dictionary<string, RichManMapInfo>>(json.ToJson());
			
		});
	}

	void parseActivityConfig()
	{
		resLoad.Instance.LoadJsonFile ("LDB/activityConfig", json => {
			
			activityList = JsonMapper.ToObject<List<ActivityInfo>>(json.ToJson());
			
		});
	}

	void parseRoleExp()
	{
		resLoad.Instance.LoadJsonFile ("LDB/roleExp", json => {
			
			_lsRoleExp = JsonMapper.ToObject<List<int>>(json.ToJson());
			
		});
	}

	void parseRoleSkill()
	{
		resLoad.Instance.LoadJsonFile ("LDB/roleSkillConfig", json => {
			
			_dicRoleSkill = JsonMapper.ToObject<Dictionary<string,List<roleSkillStruct>>>(json.ToJson());
			
		});
	}

	void parsePetAptitude()
	{
		resLoad.Instance.LoadJsonFile ("LDB/petAptitude", json => {
			
			_dicMaxPetAptitude = JsonMapper.ToObject<Dictionary<string, petAptitude>>(json.ToJson());
			
		});
	}

	void parsePetAptitudeByNature()
	{
		resLoad.Instance.LoadJsonFile ("LDB/petAptitudeByNature", json => {
			
			_dicPetAptitudeByNature = JsonMapper.ToObject<Dictionary< string, petAptitudeByNature>>(json.ToJson());
			
		});
	}

	void parseRichManBubbleColor()
	{
		resLoad.Instance.LoadJsonFile ("LDB/richMamBubbleColor", json => {
			
			_color = JsonMapper.ToObject<Dictionary<string, string>>(json.ToJson());
			
		});
	}

	void parseFightSportsRewards()
	{
		resLoad.Instance.LoadJsonFile ("LDB/fightSportReward", json => {
			
			_lsFightSportsRewards = JsonMapper.ToObject<List<fightSports>>(json.ToJson());
			
		});
	}

	void parseFightBossRewards()
	{
		resLoad.Instance.LoadJsonFile ("LDB/fightBossReward", json => {
			
			_bossRewards = JsonMapper.ToObject<Dictionary<string, List<itemCount>>>(json.ToJson());
			
		});
	}

	void parseRankBossRewards()
	{
		resLoad.Instance.LoadJsonFile ("LDB/rankBossReward", json => {
			
			// This is the last load that initLdb starts.
			_rankBossRewards = JsonMapper.ToObject<List<fightBossReward>>(json.ToJson());
			
		});
	}
	/// <summary>
	/// Returns the held object itself, so a caller's change to it is visible to every later caller.
	/// </summary>
	public CONFIG_INFO getConfigInfo ()
	{
				return _configInfo;
		}

	public string getAttrName (ATTR_TYPE aType)
	{
		// Every attribute number from 81 upward returns the same fixed label without a lookup, and
		// 0 returns "None". Any other number indexes dAttrToString by its decimal text, so 12
		// reads "12". A missing entry throws KeyNotFoundException.
		if((byte)aType >= 81)
		{
			return "技能强化";
		}

		byte attr = (byte)aType;
		if (attr == 0)
			return "None";

			return  _eaDes.dAttrToString [attr.ToString ()];
	}

	public EQUIP_ATTR_DES.ATTR_DES getAttrDes (ATTR_TYPE aType, JOB job)
	{
		EQUIP_ATTR_DES.ATTR_DES ad = new EQUIP_ATTR_DES.ATTR_DES();
		// Uses the same 81 split as getAttrName but the other way round. Below 81 it returns a
		// new, unfilled ATTR_DES. From 81 upward it reads dAttrDes by attribute and then job
		// number text, so attribute 85 with job 2 reads ["85"]["2"]. A missing entry throws.
		if((byte)aType < 81)
		{
			return ad;
		}else{
			byte attr = (byte)aType;
			byte j = (byte)job;
			ad = _eaDes.dAttrDes [attr.ToString ()][j.ToString ()];
		}


		return ad;
	}
	
	public EQUIP_ATTR_RANGE getEquipAttrRange (ushort equipTypeId)
	{
				// Indexes directly, so an unknown type id throws KeyNotFoundException instead of
				// returning null as the other lookups do.
				return dEquipAttrRange [equipTypeId.ToString ()];
		}

	public ITEM_DES getItemDes (int typeId)
	{
				// Returns null for an unknown id. The id is converted to text for both the check
				// and the read.
				if (_itemDes.ContainsKey (typeId.ToString ())) {
						return _itemDes [typeId.ToString ()];
				}
		return null;
	}

	public SKILL_DES getSkillDesInfo (ushort skillId)
	{
		SKILL_DES sd = null;
		
		// Looks up by the numeric id directly, because this table is keyed by ushort. Returns null
		// when the skill is absent.
		if (_dSkillDes.ContainsKey (skillId)) {
			sd =  _dSkillDes[skillId];
		}
		
		return sd;
	}

	public PETSKILL_DES getPetSkillDes(ushort skillId) 
	{
		PETSKILL_DES sd = null;
		
		if (dPetSkillDes.ContainsKey (skillId.ToString ())) {
			sd =  dPetSkillDes[skillId.ToString ()];
		}
		
		return sd;
	}

	public List<ushort> getJobSkills (JOB job)
	{
		List<ushort> jss = null;
		
		// Returns null for any job other than the four loaded in parseJobSkills. The list returned
		// is the stored one.
		if (_dJobSkills.ContainsKey (job)) {
			jss =  _dJobSkills[job];
		}
		
		return jss;
	}

	public List<List<ushort>> getAllChatExpression()
	{
		return _lsChatExpression;
	}

	/// <summary>
	/// These getters return the list or map the class holds, not a copy. A caller's change is seen
	/// everywhere, and a reload assigns a new instance, so references taken earlier keep the old
	/// data.
	/// </summary>
	public List<int> getVipExp()
	{
		return _lsVipExp;
	}

	public Dictionary<string, vipPrivilege> getVipPrivilege()
	{
		return VipPrivilegeDic;
	}

	public monthCard getMcInfo()
	{
		return mc;
	}

	public List<int> getPetExp()
	{
		return _lsPetExp;
	}

	public List<int>  getTacticalExp()
	{
		return _lsTacticalExp;
	}

	public string getJobName(ushort typeId)
	{
		// Returns the empty string for an unknown type id, so getNpcSay can use the result without
		// a null check.
		if (!_dJobNames.ContainsKey (typeId.ToString ()))
			return string.Empty;
		return _dJobNames[typeId.ToString()].name;
	}

	public NPC_INFO getJobInfo(ushort typeId)
	{
		// Returns null for an unknown id, while getJobName above returns the empty string instead.
		if (!_dJobNames.ContainsKey (typeId.ToString ()))
			return null;
		return _dJobNames[typeId.ToString()];
	}

	public Color getMonsterMagEffect(ushort typeId)
	{
		// An unknown monster type gets plain white, the neutral tint.
		if (!_dMonsterEffect.ContainsKey (typeId.ToString ()))
		{
			return Color.white;
		}
		byte[] bs  = _dMonsterEffect [typeId.ToString ()];
		// Color32 components from 0 to 255 become Color components from 0 to 1. For example, bytes
		// 255, 128, 0, 255 give about (1, 0.502, 0, 1). An array shorter than four bytes throws
		// IndexOutOfRangeException.
		Color c = new Color32 (bs[0], bs[1], bs[2], bs[3]);
		return c;
	}

	public CHAPTER_DES getChapterDes (byte chapter)
	{
		// The chapter byte is looked up as decimal text, so chapter 3 reads "3". An absent chapter
		// returns null.
		if (!_dChapterDes.ContainsKey (chapter.ToString ())) {
			return null;
		}

		return _dChapterDes [chapter.ToString()];
	}

	public NPC_SAY getNpcSay (ushort npcTypeId)
	{
				// An unknown npc returns this fresh NPC_SAY, with no name filled in.
				NPC_SAY ns = new NPC_SAY();
				string npcId = npcTypeId.ToString ();

		if (dNpcSay.ContainsKey (npcId)) {
			ns = dNpcSay [npcId];
						// The name comes from the npcId stored in the entry, which need not equal
						// the requested npcTypeId. It is the empty string when that id has no job
						// name.
						ns.npcName =  getJobName (ns.npcId);
		}

				return ns;
		}

	public TASKNPC_SAY getTaskNpcSay(ushort taskId)
	{
		// Every id above 20000 reads the shared "20000" entry, while the result still carries the
		// requested id in taskId. For example, 20035 reads "20000" and sets taskId to 20035. An id
		// of 20000 or less reads its own key.
		ushort maxNum = 20000;
		ushort num = taskId;
		// Returned unchanged, with its default taskId, when no entry matches.
		TASKNPC_SAY ts = new TASKNPC_SAY ();
		if (taskId > maxNum) {
			taskId = (ushort)maxNum;//主线任务使用
		}
		string tn = taskId.ToString ();
		if (dicTaskNpcSay.ContainsKey (tn)) {
			ts = dicTaskNpcSay[tn];
			ts.taskId = num;
		}
		
		return ts;
	}

	public Dictionary<string, CHAPACTER_INFO.gateInfo> getChapterConfigInfo (byte chapter)
	{
		Dictionary<string, CHAPACTER_INFO.gateInfo> result = null;
		// Returns null when the chapter has no entry. Otherwise it returns the stored inner map.
		if (chapterInfo.dChapterInfo.ContainsKey (chapter.ToString ())) {
			result = chapterInfo.dChapterInfo[chapter.ToString()];
		}
		
		return result;
	}

	public PET_INFO getPetConfigInfo (ushort petTypeId)
	{
		PET_INFO pet = null;
		
		// Returns null for an unknown pet type.
		if (petInfo.ContainsKey (petTypeId.ToString ())) {
			pet =  petInfo[petTypeId.ToString ()];
		}
		
		return pet;
	}

	public string getShilianBossDes (ushort bossTypeId)
	{
		string result = null;
		
		if (shilianBossDes.ContainsKey (bossTypeId.ToString ())) {
			result =  shilianBossDes[bossTypeId.ToString ()];
		}
		
		return result;
	}

	public TaskStruct getTaskStructByTaskId(uint taskId)
	{
		// The uint task id is matched against the text keys loaded by parseTaskConfig. An unknown
		// id returns null.
		if (dicTask.ContainsKey(taskId.ToString()))
		{
			return dicTask[taskId.ToString()];
		}
		return null;
	}

	public TASK_DES getDailyTaskDes(ushort taskId)
	{
		TASK_DES result = null;
		
		if (dDailyTaskDes.ContainsKey (taskId.ToString ())) {
			result = dDailyTaskDes[taskId.ToString ()];
		}

		return result;
	}

	public List<GUIDE> getGuideinfo(ushort taskId)
	{
		List<GUIDE> result = null;
		
		// The task id selects a list of GUIDE steps. An id with no steps returns null, not an
		// empty list.
		if (guideDic.ContainsKey (taskId.ToString ())) {
			result = guideDic[taskId.ToString ()];
		}
		
		return result;
	}

	public equipMakeConfig getEquipTypeId(ushort makeBookTypeid, int slot, short bookCount)
	{
		// An unknown book returns this newly constructed config, with no random item appended.
		equipMakeConfig emConfig = new equipMakeConfig();
		
		if (equipMakeBookToEquipDic.ContainsKey(makeBookTypeid.ToString()))
		{

			// The append below is made on the object returned by Common.COM.DeepCopy, not on the
			// dictionary entry itself.
			emConfig = Common.COM.DeepCopy(equipMakeBookToEquipDic[makeBookTypeid.ToString()]) as equipMakeConfig;
			if (emConfig.lsRandomItem.Count != 0)
			{
				// The pick wraps around the random list. For example, slot 3 with bookCount 7
				// gives |3 − 7| = 4, and with four random items 4 % 4 = 0 picks the first. An
				// empty list skips the pick entirely, which avoids dividing by zero.
				int index = Mathf.Abs(slot - bookCount) % emConfig.lsRandomItem.Count;
				emConfig.lsNeedItem.Add(emConfig.lsRandomItem[index]);
			}
		}
		
		return emConfig;
	}

	public meltingConfig getMeltingConfig()
	{
		return mtConfig;
	}

	public meltingConfig.meltingItem getMeltingItem(ushort itemTypeId)
	{
		// An unknown item type returns this new meltingItem rather than null.
		meltingConfig.meltingItem item = new meltingConfig.meltingItem();

		if (mtConfig.dMeltingItem.ContainsKey(itemTypeId.ToString()))
		{
			item = mtConfig.dMeltingItem[itemTypeId.ToString()];
		}
		
		return item;
	}

	//武器升级  材料
	public void getWeaponStrengthenItem(ATTR_TYPE attr, short weaponUseLv, byte strangthenLv, ref itemCount item1, ref itemCount item2)
	{
		// Both ref outputs are written only when attr's member name is a key in dAttrTypeNeedItem.
		// Otherwise they keep whatever values the caller passed in.
		if (wsConfig.dAttrTypeNeedItem.ContainsKey(attr.ToString()))
		{
			item1.typeId = wsConfig.dAttrTypeNeedItem[attr.ToString()];
			// Uses integer division, so a use level of 35 needs 3 of the first item and any level
			// below 10 needs 0.
			item1.count = (short)(weaponUseLv/10);
			// The stone id is needStone plus the strengthen level, capped at plus 5. Level 3 gives
			// needStone + 3, and level 7 gives needStone + 5. Two stones are needed at every
			// level.
			if (strangthenLv > 5)
			{
				item2.typeId = (ushort)(wsConfig.needStone + 5);
			}else{
				item2.typeId = (ushort)(wsConfig.needStone + strangthenLv);
			}
			item2.count = 2;
		}
	}

	//钻石->金币
	public Dictionary<string, int> getDiamondChangeCoins()
	{
		return dDiamondChangeCoins;
	}

	public weaponLearnConfig getWeaponLearnConfig()
	{
		return lsWeaponLearn;
	}

	public tacticalConfig getTacticalConfig(byte id, short lv)
	{
		// An unknown id returns null. A known id gets a newly built config instead of the stored
		// one, so that allEffect can be filled in for this level.
		tacticalConfig tc = null;
		if (dTacticalConfig.ContainsKey(id.ToString()))
		{
			tc = new tacticalConfig();
			tc.id = dTacticalConfig[id.ToString()].id;
			tc.name = dTacticalConfig[id.ToString()].name;
			tc.des = dTacticalConfig[id.ToString()].des;
			// The description list is the stored reference, not a new list.
			tc.lsDes = dTacticalConfig[id.ToString()].lsDes;

			// allEffect is the stored format string with values worked out from lv. Ids outside
			// 1–5 leave allEffect at the default of a new tacticalConfig.
			switch(tc.id)
			{
			case 1:/*聚气阵*/
				// Produces a fractional first value. For lv 3 the arguments are 2 + 1.5 = 3.5 and
				// 5 + 30 = 35.
				tc.allEffect = string.Format(dTacticalConfig[id.ToString()].allEffect, (2+lv*0.5), 5+lv*10);
				break;
			case 2:/*御变阵*/
				// For lv 3 the arguments are 12 and 7.
				tc.allEffect = string.Format(dTacticalConfig[id.ToString()].allEffect, 9+lv, 4+lv);
				break;
			case 3:/*守御阵*/
				tc.allEffect = string.Format(dTacticalConfig[id.ToString()].allEffect, lv);
				break;
			case 4:/*灵障阵*/
				// Ids 4 and 5 use the same formula. For lv 3 the argument is 3 + 6 = 9.
				tc.allEffect = string.Format(dTacticalConfig[id.ToString()].allEffect, 3+lv*2);
				break;
			case 5:/*自由阵*/
				tc.allEffect = string.Format(dTacticalConfig[id.ToString()].allEffect, 3+lv*2);
				break;

			}

		}
		
		return tc;
	}

	public diamondBuyConfig getDiamondBuy()
	{
		return dDiamondBuy;
	}

	public string getErrorString(ERROR error)
	{
		// Keys are ERROR member names. An error with no text returns null.
		if (dicErrorStringConfig.ContainsKey(error.ToString()))
		{
			return dicErrorStringConfig[error.ToString()];
		}
		else
		{
			return null;
		}

	}

	public cityConfig getCityConfig(CRTY_CHAPTER city)
	{
		// An unknown city returns a new cityConfig rather than null.
		cityConfig cc = new cityConfig();
		if (dCityConfig.ContainsKey(city.ToString()))
		{
			cc = dCityConfig[city.ToString()];
		}
		
		return cc;
	}

	public byte getChapterConfig(CRTY_CHAPTER city)
	{
		// An unknown city gives chapter 0.
		byte chapter = 0;
		if (dCityConfig.ContainsKey(city.ToString()))
		{
			chapter = dCityConfig[city.ToString()].chapter;
		}
		
		return chapter;
	}

	public ushort getEggToPet(ushort eggTypeId)
	{
		// An unknown egg gives pet type 0.
		ushort pet =0;
		if (dEggToPet.ContainsKey(eggTypeId.ToString()))
		{
			pet = dEggToPet[eggTypeId.ToString()];
		}
		return pet;
	}

	//宠物属性
	public Dictionary<ATTR_TYPE, int> getPetAttr(PETCHARACTER character, short petLv, short star, int fightCount, float grow, petInfo.petAptitude apt)
	{
		// Reads three rows keyed by the PETCHARACTER member name. A character missing from any of
		// the three maps throws KeyNotFoundException.
		tagTwoAttr petInit = paConfig.dInitAttr [character.ToString ()];

		tagTwoAttr petUpStar = paConfig.dUpStarAddAttr [character.ToString ()];
		// The up-star bonus grows linearly with star. Star 3 triples each up-star value, and star
		// 0 removes the bonus.
		petUpStar.hp *= star;
		
		petUpStar.wugong *= star;
		
		petUpStar.wufang *= star;
		
		petUpStar.fagong *= star;
		
		petUpStar.fafang *= star;
		
		petUpStar.shanbi *= star;
		
		petUpStar.mingzhong *= star;
		
		petUpStar.sudu *= star;
		
		petUpStar.baoshang *= star;
		
		petUpStar.baolv *= star;

		tagTwoAttr add = paConfig.dFightCountAddAttr [character.ToString ()];
		// The battle bonus is 0.7 times the battle count times the row value. For example, 10
		// battles with a row hp of 5 adds 35.
		add.hp*=fightCount*0.7f;
		add.wugong*=fightCount*0.7f;
		add.wufang*=fightCount*0.7f;
		add.fagong*=fightCount*0.7f;
		add.fafang*=fightCount*0.7f;
		add.shanbi*=fightCount*0.7f;
		add.mingzhong*=fightCount*0.7f;
		add.sudu*=fightCount*0.7f;
		add.baoshang*=fightCount*0.7f;
		add.baolv*=fightCount*0.7f;
		
		// Adds the base row, the star bonus and the battle bonus, field by field.
		petInit.hp+=petUpStar.hp+add.hp;
		petInit.wugong+=petUpStar.wugong+add.wugong;
		petInit.wufang+=petUpStar.wufang+add.wufang;
		petInit.fagong+=petUpStar.fagong+add.fagong;
		petInit.fafang+=petUpStar.fafang+add.fafang;
		petInit.shanbi+=petUpStar.shanbi+add.shanbi;
		petInit.mingzhong+=petUpStar.mingzhong+add.mingzhong;
		petInit.sudu+=petUpStar.sudu+add.sudu;
		petInit.baoshang+=petUpStar.baoshang+add.baoshang;
		petInit.baolv+=petUpStar.baolv+add.baolv;

		
		// Each attribute then gains grow × level × aptitude ÷ divisor. The divisor is 70 for hp,
		// 400 for both defences and speed, and 200 for the rest. For example, grow 1.2, level 10
		// and Hp_Aptitude 1400 add 1.2 × 10 × 1400 ÷ 70 = 240.
		petInit.hp+=(grow*petLv*apt.Hp_Aptitude/70f);
		petInit.wugong+=(grow*petLv*apt.PhyHarm_Aptitude/200f);
		petInit.wufang+=(grow*petLv*apt.PhyDef_Aptitude/400f);
		petInit.fagong+=(grow*petLv*apt.MagHarm_Aptitude/ 200f);
		petInit.fafang+=(grow*petLv*apt.MagDef_Aptitude/400f);
		petInit.shanbi+=(grow*petLv*apt.Dodge_Aptitude/ 200f);
		petInit.mingzhong+=(grow*petLv*apt.Exact_Aptitude/ 200f);
		petInit.sudu+=(grow*petLv*apt.Speed_Aptitude/ 400f);
		petInit.baoshang+=(grow*petLv*apt.CritHarm_Aptitude/ 200f);
		petInit.baolv+=(grow*petLv*apt.Crit_Aptitude/ 200f);
		
		Dictionary<ATTR_TYPE, int> dAttr = new Dictionary<ATTR_TYPE, int>();

		// The int casts drop the fraction, so 240.9 becomes 240. Each of the ten attribute keys is
		// added once to a new dictionary.
		dAttr.Add(ATTR_TYPE.ATTR_TYPE_HP, (int)petInit.hp);
		dAttr.Add(ATTR_TYPE.ATTR_TYPE_PHYHARM, (int)petInit.wugong);
		dAttr.Add(ATTR_TYPE.ATTR_TYPE_PHYDEF, (int)petInit.wufang);
		dAttr.Add(ATTR_TYPE.ATTR_TYPE_MAGHARM, (int)petInit.fagong);
		dAttr.Add(ATTR_TYPE.ATTR_TYPE_MAGDEF, (int)petInit.fafang);
		dAttr.Add(ATTR_TYPE.ATTR_TYPE_DODGE, (int)petInit.shanbi);
		dAttr.Add(ATTR_TYPE.ATTR_TYPE_EXACT, (int)petInit.mingzhong);
		dAttr.Add(ATTR_TYPE.ATTR_TYPE_SPEED, (int)petInit.sudu);
		dAttr.Add(ATTR_TYPE.ATTR_TYPE_CRITHARM, (int)petInit.baoshang);
		dAttr.Add(ATTR_TYPE.ATTR_TYPE_CRIT, (int)petInit.baolv);

		return dAttr;
	}

	//武器学习效果
	public List<weaponLearnEffectConfig> getWeaponLearnEffect(JOB job)
	{
		 List<weaponLearnEffectConfig> lsWEffect = null;
		// Keyed by JOB member name. A job with no effects returns null.
		if (dWeaponLearnEffect.ContainsKey(job.ToString()))
		{
			lsWEffect = dWeaponLearnEffect[job.ToString()];
		}
		return lsWEffect;
	}

	/// <summary>
	/// Unlike the get methods, this is exposed as a property, but it still returns the live list.
	/// </summary>
	public List<string> getPetUpStarTipsList
	{
		get{
			return petUpstarTipsList;
		}
	}

	//试炼副本
	public trialConfig getTrialInfo(byte idx)
	{
		trialConfig tInfo = null;
		
		// The index byte is looked up as decimal text. An unknown index returns null.
		if (dtrialConfigDic.ContainsKey(idx.ToString()))
		{
			tInfo = dtrialConfigDic[idx.ToString()];
		}
		return tInfo;
	}

	public Dictionary<string, List <shopItemConfig >> getshopItemDic
	{
		get{
			
			return shopItemDic;
		}

	}

	public Dictionary<string, List <shopItemConfig >> getGroceriesItemDic
	{
		get{
			
			return GroceriesItemDic;
		}
		
	}

	public Dictionary<string, List <shopItemConfig >> getPKShopItemDic
	{
		get{
			
			return PKShopItemDic;
		}
		
	}

	public Dictionary<string, List <shopItemConfig >> getRMShopItemDic
	{
		get{
			
			return richManShopItemDic;
		}
		
	}

	public monsterTowerConfig getMonsterTowerDic
	{
		get{
			
			return mTowerConfig;
		}
		
	}

	//暴击比例
	public double getQualityAddAttr(ATTR_TYPE attr, byte lv)
	{
		// Stays 0 when attr's member name has no entry.
		double val = 0;
		if (quality.ContainsKey(attr.ToString()))
		{
			// The stored text is parsed with double.Parse using the current culture, then scaled
			// by lv. For example, "0.5" at level 4 gives 2.0.
			val = double.Parse(quality[attr.ToString()]);
			val *= lv;
		}
		
		return val;
	}

	//序章
	public Dictionary<string, preludeAnims> getPrelude
	{
		get{
			
			return preludeDic;
		}
		
	}

	public Dictionary<string, preludeNPCTalk> getPreludeTalk
	{
		get{
			
			return preludeTalkDic;
		}
		
	}

	public string getEffectPath(EFFECT_TYPE type)
	{
		// Keyed by EFFECT_TYPE member name. An unknown type returns null.
		if (dicEffectPath.ContainsKey(type.ToString()))
		{
			return dicEffectPath[type.ToString()];
		}
		return null;
	}

	public List<string> getFightChatDes
	{
		get{
			return fightChatDesList;
		}
	
	}

	public List<string> getIgnoreList
	{
		get{
			return ignoreList;
		}
	
	}

	//主角属性
	public role2AttrBaseValue getRole2BaseValue
	{
		// Returns the single base-value object as loaded, without copying it.
		get {
			return role2AttrBase;
		}
	}

	public Dictionary<string, role2AttrGrow> getRole2AttrGrow
	{
		get {
			return role2AttrGrowDic;
		}
	}

	public Dictionary<string, List<ChapterProgress>> getChapterProgress
	{
		get
		{
			return chapterProgress;
		}
	}

	//获取怪物资源数据
	public Dictionary<string, List<string>> getMonsterBunderPathDic{
		get
		{
			return monsterBundlerPathDic;
		}
	}

	/// <summary>
	/// Returns the live dictionary loaded by parseChargeDartConfig.
	/// </summary>
	public Dictionary<string, ChargeDartAward> getChargeDartDic{
		get{
			return chargeDartAwardDic;
		}
	}

	public List<ldbDefine.DayQuestion.questionStruct> getQuestionList
	{
		get{
			return questionList;
		}
	}

	/// <summary>
	/// Returns the live map loaded by parseRichManConfig.
	/// </summary>
	public Dictionary<string, ldbDefine.RichManMapInfo>getRichManMapInfo
	{
		get{
			return richManMapInfo;
		}
	}

	public List<ldbDefine.ActivityInfo>getActivitys
	{
		get{
			return activityList;
		}
	}

	//降级
	public List<int> getRoleExp()
	{
		return _lsRoleExp;
	}

	/// <summary>
	/// The map holds lists of roleSkillStruct entries exactly as loaded from roleSkillConfig.
	/// </summary>
	public Dictionary<string, List<roleSkillStruct>> getRoleSkillExpAndCoin()
	{
		return _dicRoleSkill;
	}

	public Dictionary<string, petAptitude> getMaxPetAptitude()
	{
		return _dicMaxPetAptitude;
	}

	public Dictionary<string,petAptitudeByNature> getPetAptitudeByNature()
	{
		return _dicPetAptitudeByNature;
	}

	public Dictionary<string, string> getRichManBubbleColor()
	{
		return _color;
	}

	public List<fightSports> getFightSportsRewards()
	{
		return _lsFightSportsRewards;
	}

	/// <summary>
	/// Returns the live reward map. Each key maps to a list of item/count pairs.
	/// </summary>
	public Dictionary<string, List<itemCount>> getFightBossRewards()
	{
		return _bossRewards;
	}

	public List<fightBossReward> getRankBossRewards()
	{
		return _rankBossRewards;
	}
}
