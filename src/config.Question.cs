/*
 * Builds the fixed set of daily quiz questions in code and writes them out as a JSON config file.
 * One method creates each question from literal text: a prompt, a category taken from the
 * DAYQUESTIONTYPE enum, four choice strings and an answer string. It then collects all 44
 * questions into a list in a set order. The list goes through LitJson into a JsonData tree, and
 * resLoad.Instance.SaveJsonFile stores that tree under "_LDB/questionConfig.json". The method
 * reads no input, so each call rebuilds the same content.
 */
using System.Collections.Generic;
using Common;
using dataDefine;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using ldbDefine;


public partial class config : Singleton<config>
{
	/// <summary>
	/// Returns nothing; its only effect is the SaveJsonFile call at the end. Each question block
	/// follows the same steps: prompt, type, a fresh four-entry choice list, answer string, then
	/// the questionStruct constructor. To add a question, write another block and also add its
	/// variable to the list initializer, or it never reaches the file.
	/// </summary>
	void setQuestion()//配置题目文件的方法
	{
		//第一个题目与答案
		string question1 = "李大闯处每天可以领取几个任务委托？";
		// The enum is cast to int here and back to DAYQUESTIONTYPE in the constructor call. That
		// round trip gives back the same member, TYPE_DOUBLE_CHOICE for this block. The int local
		// is only an intermediate value.
		int type1 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		// Each question gets exactly four choices. They are added in the order they appear in the
		// serialized list, so reordering the Add calls changes the stored order.
		List<string> choices1 = new List<string>();
		choices1.Add("1");
		choices1.Add("2");
		choices1.Add("4");
		choices1.Add("5");
		// The answer is stored as text, not as an index. "5" matches the fourth choice added
		// above. It must stay identical to one of the choice strings, so changing a choice's
		// wording means changing the answer too.
		string answer1 = "5";
		// Arguments go in the order prompt, type, choices, answer. The struct takes the choices1
		// list as it stands at this point, after all four Add calls.
		DayQuestion.questionStruct q1 = new DayQuestion.questionStruct(question1, (DAYQUESTIONTYPE)type1, choices1, answer1);

		//第二个题目与答案
		string question2 = "商店里最高可以买到几级的武器？";
		int type2 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		// choices1 is pointed at a new list before the Add calls. This question is then built with
		// its own list object, not the one already passed to the q1 constructor. Removing this
		// line would send "10", "30", "60" and "20" into that earlier list.
		choices1 = new List<string>();
		choices1.Add("10");
		choices1.Add("30");
		choices1.Add("60");
		choices1.Add("20");
		// The correct answer need not be in any fixed position. Here "20" is the last of the four
		// entries.
		string answer2 = "20";
		DayQuestion.questionStruct q2 = new DayQuestion.questionStruct(question2, (DAYQUESTIONTYPE)type2, choices1, answer2);

		//第三个题目与答案
		string question3 = "游戏中最多可以几人组队？";
		int type3 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		choices1.Add("2");
		choices1.Add("4");
		choices1.Add("3");
		choices1.Add("6");
		// "3" is the third entry added. Answer position varies from question to question, so
		// nothing here depends on an index.
		string answer3 = "3";
		DayQuestion.questionStruct q3 = new DayQuestion.questionStruct(question3, (DAYQUESTIONTYPE)type3, choices1, answer3);

		//第四个题目与答案
		string question4 = "擂台玩法的开放时间是何时？";
		int type4 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		// Times are plain strings in "HH:mm:ss" form. The answer "20:30:00" must repeat the
		// seconds part exactly as the choice spells it.
		choices1.Add("16:00:00");
		choices1.Add("19:00:00");
		choices1.Add("20:30:00");
		choices1.Add("21:30:00");
		string answer4 = "20:30:00";
		DayQuestion.questionStruct q4 = new DayQuestion.questionStruct(question4, (DAYQUESTIONTYPE)type4, choices1, answer4);

		//第五个题目与答案
		string question5 = "黎武城没有以下哪个NPC？";
		int type5 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		// Choices can be names instead of numbers. All values are strings, so numeric and text
		// options are handled the same way.
		choices1.Add("丑婆婆");
		choices1.Add("午初");
		choices1.Add("暖玉");
		choices1.Add("李大闯");
		// The answer "午初" is the second choice. For this "which is not" prompt, the text still
		// names the single correct option, like every other block.
		string answer5 = "午初";
		DayQuestion.questionStruct q5 = new DayQuestion.questionStruct(question5, (DAYQUESTIONTYPE)type5, choices1, answer5);

		//第六个题目与答案
		string question6 = "镇妖塔在多少级才会开启？";
		int type6 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		choices1.Add("20");
		choices1.Add("15");
		choices1.Add("10");
		choices1.Add("5");
		string answer6 = "15";
		DayQuestion.questionStruct q6 = new DayQuestion.questionStruct(question6, (DAYQUESTIONTYPE)type6, choices1, answer6);

		//第七个题目与答案
		string question7 = "武学修炼总共能修炼几次？";
		int type7 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		choices1.Add("2");
		choices1.Add("4");
		choices1.Add("6");
		choices1.Add("8");
		string answer7 = "6";
		DayQuestion.questionStruct q7 = new DayQuestion.questionStruct(question7, (DAYQUESTIONTYPE)type7, choices1, answer7);

		//第八个题目与答案
		string question8 = "哪一个阵法会克制士血阵？";
		int type8 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		choices1.Add("曜雷阵");
		choices1.Add("云下阵");
		choices1.Add("地载阵");
		choices1.Add("翠围阵");
		string answer8 = "地载阵";
		DayQuestion.questionStruct q8 = new DayQuestion.questionStruct(question8, (DAYQUESTIONTYPE)type8, choices1, answer8);

		//第九个题目与答案
		string question971 = "角色使用器魂能吸附多少种武器？";
		int type971 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		choices1.Add("6");
		choices1.Add("5");
		choices1.Add("7");
		choices1.Add("4");
		string answer971 = "6";
		// "6" appears first in this list, unlike question 7, where "6" is the third entry.
		DayQuestion.questionStruct q971 = new DayQuestion.questionStruct(question971, (DAYQUESTIONTYPE)type971, choices1, answer971);

		//第十个题目与答案
		string question972 = "角色总共有几个技能？";
		int type972 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		choices1.Add("6");
		choices1.Add("7");
		choices1.Add("8");
		choices1.Add("9");
		string answer972 = "8";
		// "8" matches the third choice. Questions 16 and 10 use the same choice set "6" to "9"
		// with the same answer, but each still builds its own list.
		DayQuestion.questionStruct q972 = new DayQuestion.questionStruct(question972, (DAYQUESTIONTYPE)type972, choices1, answer972);

		//第十一题目与答案
		string question10 = "宠物孵化处有一颗小树，它是什么颜色的么？";
		// The variable is named 10, but it is the eleventh question. It follows q971 and q972 in
		// the list initializer, so its array index is 10.
		int type10 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		choices1.Add("绿色");
		choices1.Add("红色");
		choices1.Add("粉色");
		choices1.Add("棕色");
		string answer10 = "粉色";
		DayQuestion.questionStruct q10 = new DayQuestion.questionStruct(question10, (DAYQUESTIONTYPE)type10, choices1, answer10);

		//第十二题目与答案
		string question1101 = "签到需要签到几天才能拿到宝箱？";
		int type1101 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		choices1.Add("5");
		choices1.Add("6");
		choices1.Add("7");
		choices1.Add("8");
		string answer1101 = "7";
		// "7" is the third entry. In the list initializer q1101 follows q10 and comes before q11,
		// so it is the twelfth element, index 11.
		DayQuestion.questionStruct q1101 = new DayQuestion.questionStruct(question1101, (DAYQUESTIONTYPE)type1101, choices1, answer1101);

		//第十三题目与答案
		string question11 = "合成一个1级矿石需要多少个矿渣？";
		int type11 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		choices1.Add("10");
		choices1.Add("20");
		choices1.Add("12");
		choices1.Add("15");
		string answer11 = "10";
		DayQuestion.questionStruct q11 = new DayQuestion.questionStruct(question11, (DAYQUESTIONTYPE)type11, choices1, answer11);

		//第十四题目与答案
		string question1301 = "角色时装在哪个NPC商店才可以买到？";
		int type1301 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		choices1.Add("有钱爷爷");
		choices1.Add("丑婆婆");
		choices1.Add("擂台商店");
		choices1.Add("暖玉");
		string answer1301 = "丑婆婆";
		// "丑婆婆" is the second entry. It is also a choice in question 5, but each question keeps
		// its own list.
		DayQuestion.questionStruct q1301 = new DayQuestion.questionStruct(question1301, (DAYQUESTIONTYPE)type1301, choices1, answer1301);

		//第十五题目与答案
		string question12 = "哪一个阵法会克制云下阵？";
		int type12 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		choices1.Add("曜雷阵");
		choices1.Add("士血阵");
		choices1.Add("地载阵");
		choices1.Add("翠围阵");
		string answer12 = "翠围阵";
		DayQuestion.questionStruct q12 = new DayQuestion.questionStruct(question12, (DAYQUESTIONTYPE)type12, choices1, answer12);

		//第十六题目与答案
		string question13 = "宠物最多可以携带几个？";
		int type13 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		choices1.Add("6");
		choices1.Add("7");
		choices1.Add("8");
		choices1.Add("9");
		string answer13 = "8";
		DayQuestion.questionStruct q13 = new DayQuestion.questionStruct(question13, (DAYQUESTIONTYPE)type13, choices1, answer13);

		//第十七题目与答案
		string question14 = "武器需要强化几级才能开启绚丽特效？";
		int type14 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		// Choices here include the unit character "级". The answer "满级" must include it too, to
		// match the fourth entry exactly.
		choices1.Add("1级");
		choices1.Add("2级");
		choices1.Add("3级");
		choices1.Add("满级");
		string answer14 = "满级";
		DayQuestion.questionStruct q14 = new DayQuestion.questionStruct(question14, (DAYQUESTIONTYPE)type14, choices1, answer14);

		//第十八题目与答案
		string question15 = "宠物的精魄主要可以从哪里获得？";
		int type15 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		choices1.Add("午初");
		choices1.Add("有钱爷爷");
		choices1.Add("丑婆婆");
		choices1.Add("张铁匠");
		string answer15 = "午初";
		// "午初" is the first entry. It is also the answer to question 5, an unrelated question.
		DayQuestion.questionStruct q15 = new DayQuestion.questionStruct(question15, (DAYQUESTIONTYPE)type15, choices1, answer15);

		//第十九题目与答案
		string question16 = "技能觉悟是哪一个性格的宠物技能书？";
		int type16 = (int)DAYQUESTIONTYPE.TYPE_DOUBLE_CHOICE;
		choices1 = new List<string>();
		choices1.Add("凶猛");
		choices1.Add("智慧");
		choices1.Add("稳重");
		choices1.Add("通用");
		string answer16 = "稳重";
		DayQuestion.questionStruct q16 = new DayQuestion.questionStruct(question16, (DAYQUESTIONTYPE)type16, choices1, answer16);

		//第二十题目与答案
		string question1701 = "绝剑技能苦手需要消耗多少能量施法？";
		// From here on the type changes. The first 19 questions in list order (q1 through q16) all
		// use TYPE_DOUBLE_CHOICE. This block and the next use TYPE_JUEJIAN.
		int type1701 = (int)DAYQUESTIONTYPE.TYPE_JUEJIAN;
		choices1 = new List<string>();
		choices1.Add("2");
		choices1.Add("3");
		choices1.Add("4");
		choices1.Add("5");
		string answer1701 = "4";
		DayQuestion.questionStruct q1701 = new DayQuestion.questionStruct(question1701, (DAYQUESTIONTYPE)type1701, choices1, answer1701);

		//第二十一题目与答案
		string question1801 = "绝剑技能跪剑弹锋在一号位会对敌人造成什么效果？";
		// The second of the two TYPE_JUEJIAN questions. Its answer "降低速度" is the first entry.
		int type1801 = (int)DAYQUESTIONTYPE.TYPE_JUEJIAN;
		choices1 = new List<string>();
		choices1.Add("降低速度");
		choices1.Add("伤害增加");
		choices1.Add("降低物防");
		choices1.Add("造成流血");
		string answer1801 = "降低速度";
		DayQuestion.questionStruct q1801 = new DayQuestion.questionStruct(question1801, (DAYQUESTIONTYPE)type1801, choices1, answer1801);

		//第二十二题目与答案
		string question1901 = "翻云技能碧江散天需要消耗多少能量施法？";
		// The two TYPE_FANYUN questions follow, keeping the same 2 to 5 numeric choice set as the
		// TYPE_JUEJIAN cost question.
		int type1901 = (int)DAYQUESTIONTYPE.TYPE_FANYUN;
		choices1 = new List<string>();
		choices1.Add("2");
		choices1.Add("3");
		choices1.Add("4");
		choices1.Add("5");
		string answer1901 = "2";
		DayQuestion.questionStruct q1901 = new DayQuestion.questionStruct(question1901, (DAYQUESTIONTYPE)type1901, choices1, answer1901);

		//第二十三题目与答案
		string question2001 = "翻云技能掌灵劈在一号位会对敌人造成什么效果？";
		int type2001 = (int)DAYQUESTIONTYPE.TYPE_FANYUN;
		choices1 = new List<string>();
		choices1.Add("降低速度");
		choices1.Add("伤害增加");
		choices1.Add("降低法防");
		choices1.Add("造成流血");
		string answer2001 = "降低法防";
		DayQuestion.questionStruct q2001 = new DayQuestion.questionStruct(question2001, (DAYQUESTIONTYPE)type2001, choices1, answer2001);

		//第二十四题目与答案
		string question2101 = "师容技能思泊需要消耗多少能量施法？";
		// The two TYPE_SHIRONG questions follow. This cost question's answer "2" is the first
		// entry.
		int type2101 = (int)DAYQUESTIONTYPE.TYPE_SHIRONG;
		choices1 = new List<string>();
		choices1.Add("2");
		choices1.Add("3");
		choices1.Add("4");
		choices1.Add("5");
		string answer2101 = "2";
		DayQuestion.questionStruct q2101 = new DayQuestion.questionStruct(question2101, (DAYQUESTIONTYPE)type2101, choices1, answer2101);

		//第二十五题目与答案
		string question2201 = "师容技能微咫尺在一号位会对敌人造成什么效果？";
		int type2201 = (int)DAYQUESTIONTYPE.TYPE_SHIRONG;
		choices1 = new List<string>();
		choices1.Add("降低速度");
		choices1.Add("伤害增加");
		choices1.Add("降低法防");
		choices1.Add("造成眩晕");
		string answer2201 = "造成眩晕";
		// The answer "造成眩晕" is the fourth entry. It replaces "造成流血", used in the two earlier
		// position-one questions.
		DayQuestion.questionStruct q2201 = new DayQuestion.questionStruct(question2201, (DAYQUESTIONTYPE)type2201, choices1, answer2201);

		//第二十六题目与答案
		string question23 = "玉火技能芽萌普渡需要消耗多少能量施法？";
		// TYPE_YUHUO has only this single question in the list, unlike the two apiece for the
		// three types before it.
		int type23 = (int)DAYQUESTIONTYPE.TYPE_YUHUO;
		choices1 = new List<string>();
		choices1.Add("2");
		choices1.Add("3");
		choices1.Add("4");
		choices1.Add("5");
		string answer23 = "4";
		DayQuestion.questionStruct q23 = new DayQuestion.questionStruct(question23, (DAYQUESTIONTYPE)type23, choices1, answer23);

		//第二十七题目与答案
		string question24 = "边春滩的句芒性别是？";
		// The chapter types begin here. Each of TYPE_CHAPTER_1 through TYPE_CHAPTER_6 gets exactly
		// three questions, 18 in all, which brings the total to 19 + 2 + 2 + 2 + 1 + 18 = 44.
		int type24 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_1;
		choices1 = new List<string>();
		choices1.Add("女");
		choices1.Add("男");
		choices1.Add("人妖");
		choices1.Add("雌雄同体");
		string answer24 = "男";
		DayQuestion.questionStruct q24 = new DayQuestion.questionStruct(question24, (DAYQUESTIONTYPE)type24, choices1, answer24);

		//第二十八题目与答案
		string question25 = "边春滩句芒会掉落什么材料？";
		int type25 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_1;
		choices1 = new List<string>();
		choices1.Add("春意盎然之羽");
		choices1.Add("春神之触");
		choices1.Add("苍绿林间之心");
		choices1.Add("天地霸气");
		// "春神之触" is the second entry, which makes the answer match choice text, not position.
		string answer25 = "春神之触";
		DayQuestion.questionStruct q25 = new DayQuestion.questionStruct(question25, (DAYQUESTIONTYPE)type25, choices1, answer25);

		//第二十九题目与答案
		string question26 = "鱼郎拿的武器是什么？";
		int type26 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_1;
		choices1 = new List<string>();
		choices1.Add("流星锤");
		choices1.Add("深水之力");
		choices1.Add("双星大锤");
		choices1.Add("玩个锤子");
		string answer26 = "深水之力";
		DayQuestion.questionStruct q26 = new DayQuestion.questionStruct(question26, (DAYQUESTIONTYPE)type26, choices1, answer26);

		//第三十题目与答案
		string question27 = "仑者之林的湖里住着的精怪是？";
		// TYPE_CHAPTER_2 covers this question, q28 and q2901.
		int type27 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_2;
		choices1 = new List<string>();
		choices1.Add("鱼郎");
		choices1.Add("鱼精");
		choices1.Add("美人鱼");
		choices1.Add("海妖");
		string answer27 = "鱼精";
		DayQuestion.questionStruct q27 = new DayQuestion.questionStruct(question27, (DAYQUESTIONTYPE)type27, choices1, answer27);

		//第三十一题目与答案
		string question28 = "护身泥甲在仑者之林的哪一关掉落？";
		int type28 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_2;
		choices1 = new List<string>();
		choices1.Add("第2关");
		choices1.Add("第3关");
		choices1.Add("第4关");
		choices1.Add("第5关");
		// "第5关" is the last entry. The answer must keep the "第" and "关" wrapping to match it.
		string answer28 = "第5关";
		DayQuestion.questionStruct q28 = new DayQuestion.questionStruct(question28, (DAYQUESTIONTYPE)type28, choices1, answer28);

		//第三十二题目与答案
		string question2901 = "帝江尾巴有几根羽毛？";
		int type2901 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_2;
		choices1 = new List<string>();
		choices1.Add("1根");
		choices1.Add("2根");
		choices1.Add("3根");
		choices1.Add("5根");
		string answer2901 = "3根";
		// Counter words like "根" are part of every choice, so the answer "3根" carries it as well.
		DayQuestion.questionStruct q2901 = new DayQuestion.questionStruct(question2901, (DAYQUESTIONTYPE)type2901, choices1, answer2901);

		//第三十三题目与答案
		string question30 = "浮玉之木的日白有几只角？";
		// TYPE_CHAPTER_3 covers this question, q31 and q3101.
		int type30 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_3;
		choices1 = new List<string>();
		choices1.Add("1只");
		choices1.Add("2只");
		choices1.Add("3只");
		choices1.Add("4只");
		string answer30 = "4只";
		DayQuestion.questionStruct q30 = new DayQuestion.questionStruct(question30, (DAYQUESTIONTYPE)type30, choices1, answer30);

		//第三十四题目与答案
		string question31 = "浮玉之木总共有几个植物精怪？";
		int type31 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_3;
		choices1 = new List<string>();
		choices1.Add("1");
		choices1.Add("2");
		choices1.Add("3");
		choices1.Add("4");
		string answer31 = "2";
		DayQuestion.questionStruct q31 = new DayQuestion.questionStruct(question31, (DAYQUESTIONTYPE)type31, choices1, answer31);

		//第三十五题目与答案
		string question3101 = "浮玉之木的最终boos是谁？";
		int type3101 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_3;
		choices1 = new List<string>();
		choices1.Add("日白");
		choices1.Add("日黑");
		choices1.Add("白咎");
		choices1.Add("黑咎");
		string answer3101 = "白咎";
		DayQuestion.questionStruct q3101 = new DayQuestion.questionStruct(question3101, (DAYQUESTIONTYPE)type3101, choices1, answer3101);

		//第三十六题目与答案
		string question32 = "羽碑的中间是什么布阵图？";
		// TYPE_CHAPTER_4 covers this question, q33 and q34.
		int type32 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_4;
		choices1 = new List<string>();
		choices1.Add("七星阵");
		choices1.Add("八卦阵");
		choices1.Add("北斗阵");
		choices1.Add("士血阵");
		string answer32 = "八卦阵";
		DayQuestion.questionStruct q32 = new DayQuestion.questionStruct(question32, (DAYQUESTIONTYPE)type32, choices1, answer32);

		//第三十七题目与答案
		string question33 = "杂物饥渴精华在哪一章节的图掉落？";
		int type33 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_4;
		choices1 = new List<string>();
		choices1.Add("浮玉之木");
		choices1.Add("羽碑");
		choices1.Add("毅国");
		choices1.Add("边春滩");
		// The answer "羽碑" is a choice here, as a place name. The other entries name places as
		// well.
		string answer33 = "羽碑";
		DayQuestion.questionStruct q33 = new DayQuestion.questionStruct(question33, (DAYQUESTIONTYPE)type33, choices1, answer33);

		//第三十八题目与答案
		string question34 = "克制宠物技能金刚的技能是？";
		int type34 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_4;
		choices1 = new List<string>();
		choices1.Add("波动");
		choices1.Add("绕指");
		choices1.Add("寸步");
		choices1.Add("觉悟");
		string answer34 = "绕指";
		DayQuestion.questionStruct q34 = new DayQuestion.questionStruct(question34, (DAYQUESTIONTYPE)type34, choices1, answer34);

		//第三十九题目与答案
		string question35 = "毅国带有灯笼的精怪是哪一只呢？";
		// TYPE_CHAPTER_5 covers this question, q36 and q37.
		int type35 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_5;
		choices1 = new List<string>();
		choices1.Add("狐妖");
		choices1.Add("兔精 ");
		choices1.Add("雪衣女");
		choices1.Add("鲛怪");
		// The answer and the second choice both end in a space. They match because both carry it,
		// so editing the text of one means editing the other in the same way.
		string answer35 = "兔精 ";
		DayQuestion.questionStruct q35 = new DayQuestion.questionStruct(question35, (DAYQUESTIONTYPE)type35, choices1, answer35);

		//第四十题目与答案
		string question36 = "狐妖会掉落什么合成材料？";
		int type36 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_5;
		choices1 = new List<string>();
		choices1.Add("迷乱之尾");
		choices1.Add("妖物弥漫之心");
		choices1.Add("极恶精华");
		choices1.Add("迷乱之新");
		string answer36 = "迷乱之尾";
		DayQuestion.questionStruct q36 = new DayQuestion.questionStruct(question36, (DAYQUESTIONTYPE)type36, choices1, answer36);

		//第四十一题目与答案
		string question37 = "杨靖会掉落的一件传世材料是？";
		int type37 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_5;
		choices1 = new List<string>();
		choices1.Add("手套");
		choices1.Add("靴子");
		choices1.Add("战甲");
		choices1.Add("战斧");
		string answer37 = "靴子";
		DayQuestion.questionStruct q37 = new DayQuestion.questionStruct(question37, (DAYQUESTIONTYPE)type37, choices1, answer37);

		//第四十二题目与答案
		string question38 = "守郊的仙童拿作武器的是？";
		// TYPE_CHAPTER_6 covers this question, q39 and q40, the last three in the list.
		int type38 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_6;
		choices1 = new List<string>();
		choices1.Add("太鼓");
		choices1.Add("沙鼓");
		choices1.Add("拨浪鼓");
		choices1.Add("手鼓");
		string answer38 = "拨浪鼓";
		DayQuestion.questionStruct q38 = new DayQuestion.questionStruct(question38, (DAYQUESTIONTYPE)type38, choices1, answer38);

		//第四十三题目与答案
		string question39 = "守郊的鬼差所戴的帽子上有几个小鬼？";
		int type39 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_6;
		choices1 = new List<string>();
		choices1.Add("1");
		choices1.Add("2");
		choices1.Add("3");
		choices1.Add("4");
		string answer39 = "4";
		DayQuestion.questionStruct q39 = new DayQuestion.questionStruct(question39, (DAYQUESTIONTYPE)type39, choices1, answer39);

		//第四十四题目与答案
		string question40 = "守郊的最终boss是谁？";
		int type40 = (int)DAYQUESTIONTYPE.TYPE_CHAPTER_6;
		choices1 = new List<string>();
		choices1.Add("午初");
		choices1.Add("山海");
		choices1.Add("李思邈");
		choices1.Add("师丹");
		string answer40 = "山海";
		// q40 is the final element of the list initializer, index 43 of 44.
		DayQuestion.questionStruct q40 = new DayQuestion.questionStruct(question40, (DAYQUESTIONTYPE)type40, choices1, answer40);


		//把上边的题目存进每日习题的题目配置结构
		List<DayQuestion.questionStruct> questions = new List<DayQuestion.questionStruct>() { q1, q2, q3, q4, q5, q6, q7, q8, q971, q972, q10, q1101, q11,
		q1301, q12, q13, q14, q15, q16, q1701, q1801, q1901, q2001, q2101, q2201, q23, q24, q25, q26, q27, q28, q2901, q30, q31, q3101, q32,
		q33, q34, q35, q36, q37, q38, q39, q40};

		// The order of the list initializer fixes the order of the JSON array. Variable names
		// never appear in the output. The array has one object per questionStruct, holding
		// whatever members LitJson serializes from that struct.
		string json = JsonMapper.ToJson(questions);
		// Parsing the string back gives a JsonData tree, an array of 44 objects. That is the form
		// SaveJsonFile takes here, which is why the data goes through text first.
		JsonData dataPar = JsonMapper.ToObject(json);

		// The save comes last, so the file holds every question in the list above. A struct built
		// above but left out of the list would not be written.
		resLoad.Instance.SaveJsonFile(dataPar, "_LDB/questionConfig.json");

	}
}
