/*
 * Builds the whole chapter-and-gate table in code and writes it out as a JSON file.
 * setChapterConfigInfo fills one CHAPACTER_INFO whose dChapterInfo maps a chapter key string to an
 * inner map, and that inner map goes from a gate key string to a gateInfo record. Each record is
 * fully set before it is added. Chapters "1" to "6" hold a start gate "0" with only a position,
 * plus seven monster gates with tomb, monsters, level, coin and exp rewards, two reward id lists
 * and optional waypoints. Chapters "101" to "103" hold only positions and an optional typeId. At
 * the end LitJson turns the object into text, parses that text back into a JsonData tree, and
 * passes the tree to resLoad's SaveJsonFile with a relative path.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using ldbDefine;
using Common;


public partial class config : Singleton<config>
{
  /// <summary>
  /// Runs straight through with no inputs and no branches. For each gate it creates, fills and then
  /// adds a record, and each chapter's inner dictionary is added before any of its gates. The order
  /// matters because indexing dChapterInfo with a key that is not yet present throws
  /// KeyNotFoundException. Dictionary.Add throws ArgumentException on a repeated key, so a copied
  /// block whose chapter or gate key was not changed stops the whole run before the save at the
  /// end. The CHAPACTER_INFO is local, so a second call builds a new table instead of colliding
  /// with the first call's keys.
  /// </summary>
  void setChapterConfigInfo()
  {
      // dChapterInfo is used without being assigned, so a new CHAPACTER_INFO must already hold a
      // usable dictionary. Every chapter goes into this single object, and it is the only thing
      // serialized at the end; a gate built but never added to it is not saved.
      CHAPACTER_INFO chapter = new CHAPACTER_INFO();

      // Chapter keys are strings: "1" to "6", then "101" to "103". They become JSON property names
      // when serialized, so a reader has to look chapters up by exactly the same text; "1" and
      // "01" would be two different chapters.
      chapter.dChapterInfo.Add("1", new Dictionary<string, CHAPACTER_INFO.gateInfo>());

      // Gate "0" of chapters 1 to 6 sets only a position and an empty lsMoveTo. It has no
      // tombType, monsters, level, rewards or reward lists, so those fields keep whatever a new
      // gateInfo starts with and are serialized that way. Example: gate_1_0 ends up at (5.76, -3)
      // with zero waypoints.
      CHAPACTER_INFO.gateInfo gate_1_0 = new CHAPACTER_INFO.gateInfo();
      // Every gate in the table, including those with no rewards, gets its own new waypoint list.
      // lsMoveTo is therefore always an empty or filled list here and is never left to the
      // gateInfo default.
      gate_1_0.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_1_0.x = 5.76f;
      gate_1_0.y = -3;
      // The gate key is the gate's place in its chapter, as a string. Chapters 1 to 6 use "0" to
      // "7", chapter 101 uses "0" to "8", chapter 102 uses "0" to "7" and chapter 103 uses "0" to
      // "2". Adding a key twice to the same chapter throws.
      chapter.dChapterInfo["1"].Add("0", gate_1_0);

      // Gates 1 to 7 of chapters 1 to 6 share one layout. Each block creates the gate and its
      // lists, sets the tomb, monsters and level, sets the position, sets the four reward numbers,
      // fills the single and team reward lists, adds any waypoints, and then adds the gate to its
      // chapter. Blocks share no variables, so changing one gate touches only its own block.
      CHAPACTER_INFO.gateInfo gate_1_1 = new CHAPACTER_INFO.gateInfo();
      gate_1_1.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      // This line creates three lists: the two reward id lists and monTypes. gateReward itself is
      // never created here, so the code relies on a new gateInfo already holding a usable
      // gateReward. Each gate gets its own list instances; if two gates shared one list, Add calls
      // made for one gate would also appear in the other.
      gate_1_1.gateReward.lsSingleReward = new List<ushort>();gate_1_1.gateReward.lsTeamReward = new List<ushort>(); gate_1_1.monTypes = new List<ushort>();
      // tombType is "tomb" followed by the chapter number. All seven monster gates of a chapter
      // use the same string: "tomb1" through chapter 1, up to "tomb6" in chapter 6.
      gate_1_1.tombType = "tomb1";
      // In every gate that sets both, monType repeats the first entry of monTypes. For gates 1 to
      // 5 the value is 20101 + 5 × (chapter − 1) + (gate − 1). Chapter 1 gate 1 gives 20101,
      // chapter 2 gate 1 gives 20106, and chapter 6 gate 5 gives 20101 + 25 + 4 = 20130.
      gate_1_1.monType = 20101;
      // monTypes is an ordered list and may repeat ids; this gate lists 20101 twice. Gate 1 of
      // each chapter lists only that chapter's first regular type: twice in chapters 1 to 5 and
      // three times in chapter 6. Every id must fit a ushort, which ranges from 0 to 65535.
      gate_1_1.monTypes.Add((ushort)20101);
      gate_1_1.monTypes.Add((ushort)20101);
      // monLv is 10 × (chapter − 1) + 1 for gate 1 and 10 × (chapter − 1) + 2 × (gate − 1) for
      // gates 2 to 7. Chapter 1 runs 1, 2, 4, 6, 8, 10, 12 and chapter 2 runs 11, 12, 14, …, 22.
      // Each chapter's gate 1 therefore sits one level below the previous chapter's gate 7 (12,
      // then 11).
      gate_1_1.monLv = 1;
      // The position uses two decimals here and is stored apart from lsMoveTo. None of the
      // waypoint lists in this table ends exactly on its own gate's x and y.
      gate_1_1.x = 2.374f;
      gate_1_1.y = -2.233f;
      // coin is 50 × (chapter − 1) + 5 for gate 1 and 50 × (chapter − 1) + 10 × (gate − 1) for
      // gates 2 to 7. Chapter 1 gives 5, 10, 20, 30, 40, 50, 60, and chapter 6 gate 1 gives 250 +
      // 5 = 255.
      gate_1_1.gateReward.coin = 5;
      // exp is the same for gates 1 to 5 of a chapter: 60, 300, 600, 1500, 2400 and 3000 for
      // chapters 1 to 6. Gates 6 and 7 use larger values, and gate 7 is 1.5 times gate 6 in every
      // chapter, for example 800 and 1200 in chapter 1.
      gate_1_1.gateReward.exp = 60;
      // In every monster gate of this table, teamCoin equals coin and teamExp equals exp. They are
      // separate fields, so keeping the pairs equal means changing both.
      gate_1_1.gateReward.teamCoin = 5;
      gate_1_1.gateReward.teamExp = 60;
      // lsSingleReward holds ushort ids in insertion order, and nothing here sorts it. For gates 1
      // to 5 it has eight entries. First comes the gate's own id, 11000 + 7 × (chapter − 1) +
      // gate. Then come 11401, 11402 and 11403. Last come four ids that start at 10000 + chapter +
      // 1 and step by 20. Chapter 1 gate 1 gives 11001, 11401, 11402, 11403, 10002, 10022, 10042,
      // 10062.
      gate_1_1.gateReward.lsSingleReward.Add((ushort)11001);
      gate_1_1.gateReward.lsSingleReward.Add((ushort)11401);
      gate_1_1.gateReward.lsSingleReward.Add((ushort)11402);
      gate_1_1.gateReward.lsSingleReward.Add((ushort)11403);
      // These four ids move up by one per chapter: 10002 to 10062 in chapter 1, 10003 to 10063 in
      // chapter 2, and so on up to 10007 to 10067 in chapter 6.
      gate_1_1.gateReward.lsSingleReward.Add((ushort)10002);
      gate_1_1.gateReward.lsSingleReward.Add((ushort)10022);
      gate_1_1.gateReward.lsSingleReward.Add((ushort)10042);
      gate_1_1.gateReward.lsSingleReward.Add((ushort)10062);
      // In gates 1 to 6, lsTeamReward repeats lsSingleReward entry for entry. Only gate 7 of each
      // chapter differs, by one extra id at the end. The two lists are separate objects, so each
      // one is filled on its own.
      gate_1_1.gateReward.lsTeamReward.Add((ushort)11001);
      gate_1_1.gateReward.lsTeamReward.Add((ushort)11401);
      gate_1_1.gateReward.lsTeamReward.Add((ushort)11402);
      gate_1_1.gateReward.lsTeamReward.Add((ushort)11403);
      gate_1_1.gateReward.lsTeamReward.Add((ushort)10002);
      gate_1_1.gateReward.lsTeamReward.Add((ushort)10022);
      gate_1_1.gateReward.lsTeamReward.Add((ushort)10042);
      gate_1_1.gateReward.lsTeamReward.Add((ushort)10062);

      // The gate is added only after all its fields and lists are set. If gateInfo is a value
      // type, Add stores a copy, and edits made through gate_1_1 afterward would not reach the
      // table. If it is a reference type, they would. Doing every assignment before Add gives the
      // same result in both cases.
      chapter.dChapterInfo["1"].Add("1", gate_1_1);

      // From gate 2 on, monTypes starts with the gate's own type and then adds one or two types
      // taken from the same chapter's block of five regular types. Here that is 20102 followed by
      // 20101.
      CHAPACTER_INFO.gateInfo gate_1_2 = new CHAPACTER_INFO.gateInfo();
      gate_1_2.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_1_2.gateReward.lsSingleReward = new List<ushort>();gate_1_2.gateReward.lsTeamReward = new List<ushort>(); gate_1_2.monTypes = new List<ushort>();
      gate_1_2.tombType = "tomb1";
      gate_1_2.monType = 20102;
      gate_1_2.monTypes.Add((ushort)20102);
      gate_1_2.monTypes.Add((ushort)20101);
      // Worked value: 10 × 0 + 2 × (2 − 1) = 2. The gates 2 to 7 rule starts here, which is why
      // gate 1 (level 1) and gate 2 (level 2) are one apart while later gates step by two.
      gate_1_2.monLv = 2;
      gate_1_2.x = -1.62f;
      gate_1_2.y = -2.59f;
      // Worked value: 50 × 0 + 10 × (2 − 1) = 10. The step from gate 1 to gate 2 is 5 coins; from
      // gate 2 on, each step is 10.
      gate_1_2.gateReward.coin = 10;
      gate_1_2.gateReward.exp = 60;
      gate_1_2.gateReward.teamCoin = 10;
      gate_1_2.gateReward.teamExp = 60;
      // The gate's own id goes up by one per gate (11002 here), and it is the only entry that
      // differs between the reward lists of gates 1 to 5 in the same chapter.
      gate_1_2.gateReward.lsSingleReward.Add((ushort)11002);
      gate_1_2.gateReward.lsSingleReward.Add((ushort)11401);
      gate_1_2.gateReward.lsSingleReward.Add((ushort)11402);
      gate_1_2.gateReward.lsSingleReward.Add((ushort)11403);
      gate_1_2.gateReward.lsSingleReward.Add((ushort)10002);
      gate_1_2.gateReward.lsSingleReward.Add((ushort)10022);
      gate_1_2.gateReward.lsSingleReward.Add((ushort)10042);
      gate_1_2.gateReward.lsSingleReward.Add((ushort)10062);
      gate_1_2.gateReward.lsTeamReward.Add((ushort)11002);
      gate_1_2.gateReward.lsTeamReward.Add((ushort)11401);
      gate_1_2.gateReward.lsTeamReward.Add((ushort)11402);
      gate_1_2.gateReward.lsTeamReward.Add((ushort)11403);
      gate_1_2.gateReward.lsTeamReward.Add((ushort)10002);
      gate_1_2.gateReward.lsTeamReward.Add((ushort)10022);
      gate_1_2.gateReward.lsTeamReward.Add((ushort)10042);
      gate_1_2.gateReward.lsTeamReward.Add((ushort)10062);
      // lsMoveTo holds intermediate points in order. Gate 1 of chapter 1 has none and this gate
      // has one. 0.829999983f is how 0.83 prints at float precision; both spellings round to the
      // same float, so either one stores the same value.
      gate_1_2.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(0.829999983f, -3.20000005f));

      // The key "2" matches the gate's own place in the chapter. Nothing checks that a gate's key
      // agrees with its variable name, so a copied block keeps whatever key is typed here.
      chapter.dChapterInfo["1"].Add("2", gate_1_2);

      CHAPACTER_INFO.gateInfo gate_1_3 = new CHAPACTER_INFO.gateInfo();
      gate_1_3.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_1_3.gateReward.lsSingleReward = new List<ushort>();gate_1_3.gateReward.lsTeamReward = new List<ushort>(); gate_1_3.monTypes = new List<ushort>();
      gate_1_3.tombType = "tomb1";
      gate_1_3.monType = 20103;
      // This gate lists three types, its own 20103 followed by 20101 and 20102. monTypes holds two
      // or three entries in most monster gates and only one in gate 7 of chapters 3 and 5.
      gate_1_3.monTypes.Add((ushort)20103);
      gate_1_3.monTypes.Add((ushort)20101);
      gate_1_3.monTypes.Add((ushort)20102);
      // Worked value: 10 × 0 + 2 × (3 − 1) = 4.
      gate_1_3.monLv = 4;
      gate_1_3.x = -3.49f;
      gate_1_3.y = -0.41f;
      // Worked value: 50 × 0 + 10 × (3 − 1) = 20. exp stays at 60, the chapter 1 value for gates 1
      // to 5.
      gate_1_3.gateReward.coin = 20;
      gate_1_3.gateReward.exp = 60;
      gate_1_3.gateReward.teamCoin = 20;
      gate_1_3.gateReward.teamExp = 60;
      gate_1_3.gateReward.lsSingleReward.Add((ushort)11003);
      gate_1_3.gateReward.lsSingleReward.Add((ushort)11401);
      gate_1_3.gateReward.lsSingleReward.Add((ushort)11402);
      gate_1_3.gateReward.lsSingleReward.Add((ushort)11403);
      gate_1_3.gateReward.lsSingleReward.Add((ushort)10002);
      gate_1_3.gateReward.lsSingleReward.Add((ushort)10022);
      gate_1_3.gateReward.lsSingleReward.Add((ushort)10042);
      gate_1_3.gateReward.lsSingleReward.Add((ushort)10062);
      gate_1_3.gateReward.lsTeamReward.Add((ushort)11003);
      gate_1_3.gateReward.lsTeamReward.Add((ushort)11401);
      gate_1_3.gateReward.lsTeamReward.Add((ushort)11402);
      gate_1_3.gateReward.lsTeamReward.Add((ushort)11403);
      gate_1_3.gateReward.lsTeamReward.Add((ushort)10002);
      gate_1_3.gateReward.lsTeamReward.Add((ushort)10022);
      gate_1_3.gateReward.lsTeamReward.Add((ushort)10042);
      gate_1_3.gateReward.lsTeamReward.Add((ushort)10062);
      // A single waypoint, at about (-2.06, -1.13). The gate itself is at (-3.49, -0.41).
      gate_1_3.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-2.05999994f, -1.12999999f));

      chapter.dChapterInfo["1"].Add("3", gate_1_3);

      CHAPACTER_INFO.gateInfo gate_1_4 = new CHAPACTER_INFO.gateInfo();
      gate_1_4.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_1_4.gateReward.lsSingleReward = new List<ushort>();gate_1_4.gateReward.lsTeamReward = new List<ushort>(); gate_1_4.monTypes = new List<ushort>();
      gate_1_4.tombType = "tomb1";
      gate_1_4.monType = 20104;
      gate_1_4.monTypes.Add((ushort)20104);
      gate_1_4.monTypes.Add((ushort)20102);
      gate_1_4.monTypes.Add((ushort)20101);
      gate_1_4.monLv = 6;
      gate_1_4.x = -3.27f;
      gate_1_4.y = 1.32f;
      gate_1_4.gateReward.coin = 30;
      gate_1_4.gateReward.exp = 60;
      gate_1_4.gateReward.teamCoin = 30;
      gate_1_4.gateReward.teamExp = 60;
      gate_1_4.gateReward.lsSingleReward.Add((ushort)11004);
      gate_1_4.gateReward.lsSingleReward.Add((ushort)11401);
      gate_1_4.gateReward.lsSingleReward.Add((ushort)11402);
      gate_1_4.gateReward.lsSingleReward.Add((ushort)11403);
      gate_1_4.gateReward.lsSingleReward.Add((ushort)10002);
      gate_1_4.gateReward.lsSingleReward.Add((ushort)10022);
      gate_1_4.gateReward.lsSingleReward.Add((ushort)10042);
      gate_1_4.gateReward.lsSingleReward.Add((ushort)10062);
      gate_1_4.gateReward.lsTeamReward.Add((ushort)11004);
      gate_1_4.gateReward.lsTeamReward.Add((ushort)11401);
      gate_1_4.gateReward.lsTeamReward.Add((ushort)11402);
      gate_1_4.gateReward.lsTeamReward.Add((ushort)11403);
      gate_1_4.gateReward.lsTeamReward.Add((ushort)10002);
      gate_1_4.gateReward.lsTeamReward.Add((ushort)10022);
      gate_1_4.gateReward.lsTeamReward.Add((ushort)10042);
      gate_1_4.gateReward.lsTeamReward.Add((ushort)10062);
      // Two waypoints for this gate. Across the table a gate has between zero and six waypoints,
      // and six occurs in chapter 2 gate 6 and chapter 6 gate 3. An empty list stays an empty list
      // rather than being dropped.
      gate_1_4.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-4.42999983f, 0.75f));
      gate_1_4.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-4.46999979f, 1.35000002f));

      chapter.dChapterInfo["1"].Add("4", gate_1_4);

      CHAPACTER_INFO.gateInfo gate_1_5 = new CHAPACTER_INFO.gateInfo();
      gate_1_5.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_1_5.gateReward.lsSingleReward = new List<ushort>();gate_1_5.gateReward.lsTeamReward = new List<ushort>(); gate_1_5.monTypes = new List<ushort>();
      gate_1_5.tombType = "tomb1";
      gate_1_5.monType = 20105;
      gate_1_5.monTypes.Add((ushort)20105);
      gate_1_5.monTypes.Add((ushort)20103);
      gate_1_5.monTypes.Add((ushort)20104);
      gate_1_5.monLv = 8;
      gate_1_5.x = -0.25f;
      gate_1_5.y = -0.28f;
      gate_1_5.gateReward.coin = 40;
      gate_1_5.gateReward.exp = 60;
      gate_1_5.gateReward.teamCoin = 40;
      gate_1_5.gateReward.teamExp = 60;
      gate_1_5.gateReward.lsSingleReward.Add((ushort)11005);
      gate_1_5.gateReward.lsSingleReward.Add((ushort)11401);
      gate_1_5.gateReward.lsSingleReward.Add((ushort)11402);
      gate_1_5.gateReward.lsSingleReward.Add((ushort)11403);
      gate_1_5.gateReward.lsSingleReward.Add((ushort)10002);
      gate_1_5.gateReward.lsSingleReward.Add((ushort)10022);
      gate_1_5.gateReward.lsSingleReward.Add((ushort)10042);
      gate_1_5.gateReward.lsSingleReward.Add((ushort)10062);
      gate_1_5.gateReward.lsTeamReward.Add((ushort)11005);
      gate_1_5.gateReward.lsTeamReward.Add((ushort)11401);
      gate_1_5.gateReward.lsTeamReward.Add((ushort)11402);
      gate_1_5.gateReward.lsTeamReward.Add((ushort)11403);
      gate_1_5.gateReward.lsTeamReward.Add((ushort)10002);
      gate_1_5.gateReward.lsTeamReward.Add((ushort)10022);
      gate_1_5.gateReward.lsTeamReward.Add((ushort)10042);
      gate_1_5.gateReward.lsTeamReward.Add((ushort)10062);
      gate_1_5.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-1.83000004f, 0.74000001f));
      // -1.0800000429153442f has more digits than a float holds, so it is rounded to the nearest
      // float. That is the same value -1.08f gives, which is why the long and short spellings in
      // this table store matching values.
      gate_1_5.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-1.0800000429153442f, 0.11999999731779099f));

      chapter.dChapterInfo["1"].Add("5", gate_1_5);

      // Gate 6 of each chapter differs from gates 1 to 5 in three ways. Its first monster type is
      // 20026 + chapter (20027 here). Its exp is much larger (800 here, against 60). Its reward
      // lists have seven entries instead of eight: the four stepped 100xx ids are replaced by one
      // id, 11300 + chapter, followed by 9001 and 9002.
      CHAPACTER_INFO.gateInfo gate_1_6 = new CHAPACTER_INFO.gateInfo();
      gate_1_6.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_1_6.gateReward.lsSingleReward = new List<ushort>();gate_1_6.gateReward.lsTeamReward = new List<ushort>(); gate_1_6.monTypes = new List<ushort>();
      gate_1_6.tombType = "tomb1";
      gate_1_6.monType = 20027;
      gate_1_6.monTypes.Add((ushort)20027);
      gate_1_6.monTypes.Add((ushort)20101);
      gate_1_6.monTypes.Add((ushort)20104);
      // Worked value: 10 × 0 + 2 × (6 − 1) = 10, with coin 50 by the matching coin rule.
      gate_1_6.monLv = 10;
      gate_1_6.x = 4.51f;
      gate_1_6.y = 1.02f;
      gate_1_6.gateReward.coin = 50;
      gate_1_6.gateReward.exp = 800;
      gate_1_6.gateReward.teamCoin = 50;
      gate_1_6.gateReward.teamExp = 800;
      gate_1_6.gateReward.lsSingleReward.Add((ushort)11006);
      gate_1_6.gateReward.lsSingleReward.Add((ushort)11401);
      gate_1_6.gateReward.lsSingleReward.Add((ushort)11402);
      gate_1_6.gateReward.lsSingleReward.Add((ushort)11403);
      // 11300 + 1 = 11301. Gate 7 repeats the chapter's 11300 + chapter id and adds 11300 +
      // chapter + 1, except in chapter 6, where the second id is 11301 again.
      gate_1_6.gateReward.lsSingleReward.Add((ushort)11301);
      gate_1_6.gateReward.lsSingleReward.Add((ushort)9001);
      gate_1_6.gateReward.lsSingleReward.Add((ushort)9002);
      gate_1_6.gateReward.lsTeamReward.Add((ushort)11006);
      gate_1_6.gateReward.lsTeamReward.Add((ushort)11401);
      gate_1_6.gateReward.lsTeamReward.Add((ushort)11402);
      gate_1_6.gateReward.lsTeamReward.Add((ushort)11403);
      gate_1_6.gateReward.lsTeamReward.Add((ushort)11301);
      gate_1_6.gateReward.lsTeamReward.Add((ushort)9001);
      gate_1_6.gateReward.lsTeamReward.Add((ushort)9002);
      // Four waypoints, running from about (-0.37, 0.29) to (3.09, 1.14). The gate itself is at
      // (4.51, 1.02), stored separately in x and y.
      gate_1_6.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-0.370000005f, 0.289999992f));
      gate_1_6.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(0.379999995f, 0.829999983f));
      gate_1_6.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(1.40999997f, 1.09000003f));
      gate_1_6.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(3.08999991f, 1.14000003f));

      chapter.dChapterInfo["1"].Add("6", gate_1_6);

      // Gate 7 of each chapter has the longest reward lists: 14 single entries and 15 team
      // entries. It has no waypoints in any chapter, its exp is 1.5 times gate 6, and its first
      // monster type is 20020 + chapter (20021 here).
      CHAPACTER_INFO.gateInfo gate_1_7 = new CHAPACTER_INFO.gateInfo();
      gate_1_7.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_1_7.gateReward.lsSingleReward = new List<ushort>();gate_1_7.gateReward.lsTeamReward = new List<ushort>(); gate_1_7.monTypes = new List<ushort>();
      gate_1_7.tombType = "tomb1";
      // 20020 + 1 = 20021. The other two monster types still come from chapter 1's block of
      // regular types, 20101 to 20105.
      gate_1_7.monType = 20021;
      gate_1_7.monTypes.Add((ushort)20021);
      gate_1_7.monTypes.Add((ushort)20103);
      gate_1_7.monTypes.Add((ushort)20101);
      gate_1_7.monLv = 12;
      gate_1_7.x = 5.67f;
      gate_1_7.y = 0.52f;
      gate_1_7.gateReward.coin = 60;
      // Worked value: 800 × 1.5 = 1200. The team exp below repeats it.
      gate_1_7.gateReward.exp = 1200;
      gate_1_7.gateReward.teamCoin = 60;
      gate_1_7.gateReward.teamExp = 1200;
      // The list keeps this order: the gate's own id, 11403 (11401 and 11402 are not used here),
      // two 113xx ids, then 11091, 11092, 11094, 11095 and 11096. 11093 is missing from that run
      // in every gate 7.
      gate_1_7.gateReward.lsSingleReward.Add((ushort)11007);
      gate_1_7.gateReward.lsSingleReward.Add((ushort)11403);
      gate_1_7.gateReward.lsSingleReward.Add((ushort)11301);
      gate_1_7.gateReward.lsSingleReward.Add((ushort)11302);
      gate_1_7.gateReward.lsSingleReward.Add((ushort)11091);
      gate_1_7.gateReward.lsSingleReward.Add((ushort)11092);
      gate_1_7.gateReward.lsSingleReward.Add((ushort)11094);
      gate_1_7.gateReward.lsSingleReward.Add((ushort)11095);
      gate_1_7.gateReward.lsSingleReward.Add((ushort)11096);
      // 9009 comes before 9001 to 9004 in insertion order. Because nothing reorders the list, the
      // serialized array keeps exactly this sequence.
      gate_1_7.gateReward.lsSingleReward.Add((ushort)9009);
      gate_1_7.gateReward.lsSingleReward.Add((ushort)9001);
      gate_1_7.gateReward.lsSingleReward.Add((ushort)9002);
      gate_1_7.gateReward.lsSingleReward.Add((ushort)9003);
      gate_1_7.gateReward.lsSingleReward.Add((ushort)9004);
      // The team list copies the 14 single entries in the same order before adding its extra one.
      gate_1_7.gateReward.lsTeamReward.Add((ushort)11007);
      gate_1_7.gateReward.lsTeamReward.Add((ushort)11403);
      gate_1_7.gateReward.lsTeamReward.Add((ushort)11301);
      gate_1_7.gateReward.lsTeamReward.Add((ushort)11302);
      gate_1_7.gateReward.lsTeamReward.Add((ushort)11091);
      gate_1_7.gateReward.lsTeamReward.Add((ushort)11092);
      gate_1_7.gateReward.lsTeamReward.Add((ushort)11094);
      gate_1_7.gateReward.lsTeamReward.Add((ushort)11095);
      gate_1_7.gateReward.lsTeamReward.Add((ushort)11096);
      gate_1_7.gateReward.lsTeamReward.Add((ushort)9009);
      gate_1_7.gateReward.lsTeamReward.Add((ushort)9001);
      gate_1_7.gateReward.lsTeamReward.Add((ushort)9002);
      gate_1_7.gateReward.lsTeamReward.Add((ushort)9003);
      gate_1_7.gateReward.lsTeamReward.Add((ushort)9004);
      // This is the one team entry with no single-list match. Every gate 7 team list ends with
      // 9006, giving 15 team entries against 14 single ones.
      gate_1_7.gateReward.lsTeamReward.Add((ushort)9006);

      // Chapter 1 ends with eight gates, keys "0" to "7"; this is the last write into its inner
      // dictionary.
      chapter.dChapterInfo["1"].Add("7", gate_1_7);

      // Chapter "2" repeats the chapter 1 layout with shifted numbers: monsters 20106 to 20110,
      // levels 11 to 22, coins 55 to 110, exp 300 for gates 1 to 5, own reward ids 11008 to 11014,
      // stepped ids starting at 10003, and tombType "tomb2".
      chapter.dChapterInfo.Add("2", new Dictionary<string, CHAPACTER_INFO.gateInfo>());

      CHAPACTER_INFO.gateInfo gate_2_0 = new CHAPACTER_INFO.gateInfo();
      gate_2_0.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      // Chapter 2 starts on the left at about x = -6.03, while chapter 1's start gate sits at x =
      // 5.76. Each chapter's gate 0 has its own position.
      gate_2_0.x = -6.03000021f;
      gate_2_0.y = -1.11000001f;
      chapter.dChapterInfo["2"].Add("0", gate_2_0);

      CHAPACTER_INFO.gateInfo gate_2_1 = new CHAPACTER_INFO.gateInfo();
      gate_2_1.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_2_1.gateReward.lsSingleReward = new List<ushort>();gate_2_1.gateReward.lsTeamReward = new List<ushort>(); gate_2_1.monTypes = new List<ushort>();
      // Worked value: "tomb" + chapter 2 gives "tomb2", the same for all seven monster gates
      // below.
      gate_2_1.tombType = "tomb2";
      gate_2_1.monType = 20106;
      gate_2_1.monTypes.Add((ushort)20106);
      gate_2_1.monTypes.Add((ushort)20106);
      // Worked value: 10 × (2 − 1) + 1 = 11.
      gate_2_1.monLv = 11;
      // -2.95 is a plain double literal, and C# has no implicit double-to-float conversion, so
      // this line builds only if x and y accept double. The f-suffixed values elsewhere widen into
      // the same fields with their float rounding, so 5.76f ends up as about 5.7600002 rather than
      // 5.76.
      gate_2_1.x = -2.95;
      gate_2_1.y = -0.01;
      // Worked value: 50 × (2 − 1) + 5 = 55.
      gate_2_1.gateReward.coin = 55;
      gate_2_1.gateReward.exp = 300;
      gate_2_1.gateReward.teamCoin = 55;
      gate_2_1.gateReward.teamExp = 300;
      // Worked value: 11000 + 7 × (2 − 1) + 1 = 11008, one after chapter 1's last own id, 11007.
      gate_2_1.gateReward.lsSingleReward.Add((ushort)11008);
      gate_2_1.gateReward.lsSingleReward.Add((ushort)11401);
      gate_2_1.gateReward.lsSingleReward.Add((ushort)11402);
      gate_2_1.gateReward.lsSingleReward.Add((ushort)11403);
      // The stepped ids start at 10000 + 2 + 1 = 10003 in chapter 2 and go 10003, 10023, 10043,
      // 10063.
      gate_2_1.gateReward.lsSingleReward.Add((ushort)10003);
      gate_2_1.gateReward.lsSingleReward.Add((ushort)10023);
      gate_2_1.gateReward.lsSingleReward.Add((ushort)10043);
      gate_2_1.gateReward.lsSingleReward.Add((ushort)10063);
      gate_2_1.gateReward.lsTeamReward.Add((ushort)11008);
      gate_2_1.gateReward.lsTeamReward.Add((ushort)11401);
      gate_2_1.gateReward.lsTeamReward.Add((ushort)11402);
      gate_2_1.gateReward.lsTeamReward.Add((ushort)11403);
      gate_2_1.gateReward.lsTeamReward.Add((ushort)10003);
      gate_2_1.gateReward.lsTeamReward.Add((ushort)10023);
      gate_2_1.gateReward.lsTeamReward.Add((ushort)10043);
      gate_2_1.gateReward.lsTeamReward.Add((ushort)10063);
      // Unlike gate 1 of the other chapters, this gate has two waypoints. Whether a gate has any
      // depends only on its own block.
      gate_2_1.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-4.73999977f, -0.680000007f));
      gate_2_1.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-3.54999995f, -0.370000005f));

      // Gate "1" of chapter 2 is added under the chapter key "2"; the same gate key "1" in another
      // chapter is a separate entry.
      chapter.dChapterInfo["2"].Add("1", gate_2_1);

      CHAPACTER_INFO.gateInfo gate_2_2 = new CHAPACTER_INFO.gateInfo();
      gate_2_2.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_2_2.gateReward.lsSingleReward = new List<ushort>();gate_2_2.gateReward.lsTeamReward = new List<ushort>(); gate_2_2.monTypes = new List<ushort>();
      gate_2_2.tombType = "tomb2";
      gate_2_2.monType = 20107;
      gate_2_2.monTypes.Add((ushort)20107);
      // Here the extra monster types are 20106 twice. Repeats within monTypes are kept as separate
      // list entries.
      gate_2_2.monTypes.Add((ushort)20106);
      gate_2_2.monTypes.Add((ushort)20106);
      gate_2_2.monLv = 12;
      gate_2_2.x = -2.35;
      gate_2_2.y = -1.67;
      gate_2_2.gateReward.coin = 60;
      gate_2_2.gateReward.exp = 300;
      gate_2_2.gateReward.teamCoin = 60;
      gate_2_2.gateReward.teamExp = 300;
      gate_2_2.gateReward.lsSingleReward.Add((ushort)11009);
      gate_2_2.gateReward.lsSingleReward.Add((ushort)11401);
      gate_2_2.gateReward.lsSingleReward.Add((ushort)11402);
      gate_2_2.gateReward.lsSingleReward.Add((ushort)11403);
      gate_2_2.gateReward.lsSingleReward.Add((ushort)10003);
      gate_2_2.gateReward.lsSingleReward.Add((ushort)10023);
      gate_2_2.gateReward.lsSingleReward.Add((ushort)10043);
      gate_2_2.gateReward.lsSingleReward.Add((ushort)10063);
      gate_2_2.gateReward.lsTeamReward.Add((ushort)11009);
      gate_2_2.gateReward.lsTeamReward.Add((ushort)11401);
      gate_2_2.gateReward.lsTeamReward.Add((ushort)11402);
      gate_2_2.gateReward.lsTeamReward.Add((ushort)11403);
      gate_2_2.gateReward.lsTeamReward.Add((ushort)10003);
      gate_2_2.gateReward.lsTeamReward.Add((ushort)10023);
      gate_2_2.gateReward.lsTeamReward.Add((ushort)10043);
      gate_2_2.gateReward.lsTeamReward.Add((ushort)10063);
      // This gate's last waypoint, (-1.82000005f, -1.24000001f), is also the first waypoint of
      // gate 3. The two lists are independent objects, so changing one point does not change the
      // other.
      gate_2_2.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-2.81999993f, -0.819999993f));
      gate_2_2.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-1.82000005f, -1.24000001f));

      chapter.dChapterInfo["2"].Add("2", gate_2_2);

      CHAPACTER_INFO.gateInfo gate_2_3 = new CHAPACTER_INFO.gateInfo();
      gate_2_3.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_2_3.gateReward.lsSingleReward = new List<ushort>();gate_2_3.gateReward.lsTeamReward = new List<ushort>(); gate_2_3.monTypes = new List<ushort>();
      gate_2_3.tombType = "tomb2";
      gate_2_3.monType = 20108;
      gate_2_3.monTypes.Add((ushort)20108);
      gate_2_3.monTypes.Add((ushort)20107);
      gate_2_3.monTypes.Add((ushort)20107);
      // Worked value: 10 × 1 + 2 × (3 − 1) = 14, with coin 50 + 20 = 70.
      gate_2_3.monLv = 14;
      gate_2_3.x = 0.8;
      gate_2_3.y = -2.54;
      gate_2_3.gateReward.coin = 70;
      gate_2_3.gateReward.exp = 300;
      gate_2_3.gateReward.teamCoin = 70;
      gate_2_3.gateReward.teamExp = 300;
      gate_2_3.gateReward.lsSingleReward.Add((ushort)11010);
      gate_2_3.gateReward.lsSingleReward.Add((ushort)11401);
      gate_2_3.gateReward.lsSingleReward.Add((ushort)11402);
      gate_2_3.gateReward.lsSingleReward.Add((ushort)11403);
      gate_2_3.gateReward.lsSingleReward.Add((ushort)10003);
      gate_2_3.gateReward.lsSingleReward.Add((ushort)10023);
      gate_2_3.gateReward.lsSingleReward.Add((ushort)10043);
      gate_2_3.gateReward.lsSingleReward.Add((ushort)10063);
      gate_2_3.gateReward.lsTeamReward.Add((ushort)11010);
      gate_2_3.gateReward.lsTeamReward.Add((ushort)11401);
      gate_2_3.gateReward.lsTeamReward.Add((ushort)11402);
      gate_2_3.gateReward.lsTeamReward.Add((ushort)11403);
      gate_2_3.gateReward.lsTeamReward.Add((ushort)10003);
      gate_2_3.gateReward.lsTeamReward.Add((ushort)10023);
      gate_2_3.gateReward.lsTeamReward.Add((ushort)10043);
      gate_2_3.gateReward.lsTeamReward.Add((ushort)10063);
      // This repeats the final waypoint of gate 2 exactly, so the two paths meet at that point.
      gate_2_3.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-1.82000005f, -1.24000001f));
      gate_2_3.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-0.550000011920929f, -1.75f));
      gate_2_3.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(0.230000004172325f, -2.00999999f));

      chapter.dChapterInfo["2"].Add("3", gate_2_3);

      CHAPACTER_INFO.gateInfo gate_2_4 = new CHAPACTER_INFO.gateInfo();
      gate_2_4.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_2_4.gateReward.lsSingleReward = new List<ushort>();gate_2_4.gateReward.lsTeamReward = new List<ushort>(); gate_2_4.monTypes = new List<ushort>();
      gate_2_4.tombType = "tomb2";
      gate_2_4.monType = 20109;
      gate_2_4.monTypes.Add((ushort)20109);
      gate_2_4.monTypes.Add((ushort)20108);
      gate_2_4.monTypes.Add((ushort)20106);
      gate_2_4.monLv = 16;
      gate_2_4.x = 3.34;
      gate_2_4.y = -0.34;
      gate_2_4.gateReward.coin = 80;
      gate_2_4.gateReward.exp = 300;
      gate_2_4.gateReward.teamCoin = 80;
      gate_2_4.gateReward.teamExp = 300;
      gate_2_4.gateReward.lsSingleReward.Add((ushort)11011);
      gate_2_4.gateReward.lsSingleReward.Add((ushort)11401);
      gate_2_4.gateReward.lsSingleReward.Add((ushort)11402);
      gate_2_4.gateReward.lsSingleReward.Add((ushort)11403);
      gate_2_4.gateReward.lsSingleReward.Add((ushort)10003);
      gate_2_4.gateReward.lsSingleReward.Add((ushort)10023);
      gate_2_4.gateReward.lsSingleReward.Add((ushort)10043);
      gate_2_4.gateReward.lsSingleReward.Add((ushort)10063);
      gate_2_4.gateReward.lsTeamReward.Add((ushort)11011);
      gate_2_4.gateReward.lsTeamReward.Add((ushort)11401);
      gate_2_4.gateReward.lsTeamReward.Add((ushort)11402);
      gate_2_4.gateReward.lsTeamReward.Add((ushort)11403);
      gate_2_4.gateReward.lsTeamReward.Add((ushort)10003);
      gate_2_4.gateReward.lsTeamReward.Add((ushort)10023);
      gate_2_4.gateReward.lsTeamReward.Add((ushort)10043);
      gate_2_4.gateReward.lsTeamReward.Add((ushort)10063);
      // 1.39999997615814f is 1.4 written out at float precision. It rounds to the same float as
      // 1.4f, so the long spelling does not change the stored value.
      gate_2_4.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(1.39999997615814f, -2.1500000953674316f));
      gate_2_4.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(2.54999995231628f, -1.64999997615814f));
      gate_2_4.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(3.50999999046326f, -1.05999994277954f));

      chapter.dChapterInfo["2"].Add("4", gate_2_4);

      CHAPACTER_INFO.gateInfo gate_2_5 = new CHAPACTER_INFO.gateInfo();
      gate_2_5.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_2_5.gateReward.lsSingleReward = new List<ushort>();gate_2_5.gateReward.lsTeamReward = new List<ushort>(); gate_2_5.monTypes = new List<ushort>();
      gate_2_5.tombType = "tomb2";
      // Worked value: 20101 + 5 × (2 − 1) + (5 − 1) = 20110, chapter 2's last regular type.
      gate_2_5.monType = 20110;
      gate_2_5.monTypes.Add((ushort)20110);
      gate_2_5.monTypes.Add((ushort)20106);
      gate_2_5.monTypes.Add((ushort)20109);
      gate_2_5.monLv = 18;
      gate_2_5.x = -0.11;
      gate_2_5.y = -0.28;
      gate_2_5.gateReward.coin = 90;
      gate_2_5.gateReward.exp = 300;
      gate_2_5.gateReward.teamCoin = 90;
      gate_2_5.gateReward.teamExp = 300;
      gate_2_5.gateReward.lsSingleReward.Add((ushort)11012);
      gate_2_5.gateReward.lsSingleReward.Add((ushort)11401);
      gate_2_5.gateReward.lsSingleReward.Add((ushort)11402);
      gate_2_5.gateReward.lsSingleReward.Add((ushort)11403);
      gate_2_5.gateReward.lsSingleReward.Add((ushort)10003);
      gate_2_5.gateReward.lsSingleReward.Add((ushort)10023);
      gate_2_5.gateReward.lsSingleReward.Add((ushort)10043);
      gate_2_5.gateReward.lsSingleReward.Add((ushort)10063);
      gate_2_5.gateReward.lsTeamReward.Add((ushort)11012);
      gate_2_5.gateReward.lsTeamReward.Add((ushort)11401);
      gate_2_5.gateReward.lsTeamReward.Add((ushort)11402);
      gate_2_5.gateReward.lsTeamReward.Add((ushort)11403);
      gate_2_5.gateReward.lsTeamReward.Add((ushort)10003);
      gate_2_5.gateReward.lsTeamReward.Add((ushort)10023);
      gate_2_5.gateReward.lsTeamReward.Add((ushort)10043);
      gate_2_5.gateReward.lsTeamReward.Add((ushort)10063);
      // Three waypoints with falling x (about 2.74, 2.10, 0.95). The gate itself is at x = -0.11.
      gate_2_5.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(2.74000000953674f, 0.159999996423721f));
      gate_2_5.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(2.0999999046325684f, 0.159999996423721f));
      gate_2_5.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(0.949999988079071f, 0.189999997615814f));

      chapter.dChapterInfo["2"].Add("5", gate_2_5);

      CHAPACTER_INFO.gateInfo gate_2_6 = new CHAPACTER_INFO.gateInfo();
      gate_2_6.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_2_6.gateReward.lsSingleReward = new List<ushort>();gate_2_6.gateReward.lsTeamReward = new List<ushort>(); gate_2_6.monTypes = new List<ushort>();
      gate_2_6.tombType = "tomb2";
      // Worked value: 20026 + 2 = 20028.
      gate_2_6.monType = 20028;
      gate_2_6.monTypes.Add((ushort)20028);
      gate_2_6.monTypes.Add((ushort)20110);
      gate_2_6.monTypes.Add((ushort)20109);
      gate_2_6.monLv = 20;
      gate_2_6.x = 2.71;
      gate_2_6.y = 1.49;
      gate_2_6.gateReward.coin = 100;
      // Gate 6 exp is 1600 in chapter 2, against 300 for gates 1 to 5 of the same chapter.
      gate_2_6.gateReward.exp = 1600;
      gate_2_6.gateReward.teamCoin = 100;
      gate_2_6.gateReward.teamExp = 1600;
      gate_2_6.gateReward.lsSingleReward.Add((ushort)11013);
      gate_2_6.gateReward.lsSingleReward.Add((ushort)11401);
      gate_2_6.gateReward.lsSingleReward.Add((ushort)11402);
      gate_2_6.gateReward.lsSingleReward.Add((ushort)11403);
      gate_2_6.gateReward.lsSingleReward.Add((ushort)11302);
      gate_2_6.gateReward.lsSingleReward.Add((ushort)9001);
      gate_2_6.gateReward.lsSingleReward.Add((ushort)9002);
      gate_2_6.gateReward.lsTeamReward.Add((ushort)11013);
      gate_2_6.gateReward.lsTeamReward.Add((ushort)11401);
      gate_2_6.gateReward.lsTeamReward.Add((ushort)11402);
      gate_2_6.gateReward.lsTeamReward.Add((ushort)11403);
      gate_2_6.gateReward.lsTeamReward.Add((ushort)11302);
      gate_2_6.gateReward.lsTeamReward.Add((ushort)9001);
      gate_2_6.gateReward.lsTeamReward.Add((ushort)9002);
      // Gate 6 starts from (0.95, 0.19), the final waypoint of gate 5, and adds five more for six
      // in total. No gate in chapters 1 to 5 has a longer list.
      gate_2_6.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(0.949999988079071f, 0.189999997615814f));
      gate_2_6.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(0.949999988079071f, 0.860000014305115f));
      gate_2_6.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(1.14999997615814f, 1.51999998092651f));
      gate_2_6.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(1.53999996185303f, 1.9700000286102295f));
      gate_2_6.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(3.61999988555908f, 1.87000000476837f));
      gate_2_6.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(4.03000020980835f, 0.980000019073486f));

      chapter.dChapterInfo["2"].Add("6", gate_2_6);

      // Gate 7 of chapter 2 follows the chapter 1 gate 7 layout, with monster type 20022 and no
      // waypoints.
      CHAPACTER_INFO.gateInfo gate_2_7 = new CHAPACTER_INFO.gateInfo();
      gate_2_7.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_2_7.gateReward.lsSingleReward = new List<ushort>();gate_2_7.gateReward.lsTeamReward = new List<ushort>(); gate_2_7.monTypes = new List<ushort>();
      gate_2_7.tombType = "tomb2";
      gate_2_7.monType = 20022;
      gate_2_7.monTypes.Add((ushort)20022);
      gate_2_7.monTypes.Add((ushort)20110);
      gate_2_7.monTypes.Add((ushort)20108);
      gate_2_7.monLv = 22;
      // 2f and 1f are whole numbers and are stored exactly as 2 and 1.
      gate_2_7.x = 2f;
      gate_2_7.y = 1f;
      gate_2_7.gateReward.coin = 110;
      // Worked value: 1600 × 1.5 = 2400.
      gate_2_7.gateReward.exp = 2400;
      gate_2_7.gateReward.teamCoin = 110;
      gate_2_7.gateReward.teamExp = 2400;
      gate_2_7.gateReward.lsSingleReward.Add((ushort)11014);
      gate_2_7.gateReward.lsSingleReward.Add((ushort)11403);
      // 11300 + 2 = 11302, followed by 11303. Chapter 1's gate 7 used 11301 and 11302.
      gate_2_7.gateReward.lsSingleReward.Add((ushort)11302);
      gate_2_7.gateReward.lsSingleReward.Add((ushort)11303);
      gate_2_7.gateReward.lsSingleReward.Add((ushort)11091);
      gate_2_7.gateReward.lsSingleReward.Add((ushort)11092);
      gate_2_7.gateReward.lsSingleReward.Add((ushort)11094);
      gate_2_7.gateReward.lsSingleReward.Add((ushort)11095);
      gate_2_7.gateReward.lsSingleReward.Add((ushort)11096);
      gate_2_7.gateReward.lsSingleReward.Add((ushort)9009);
      gate_2_7.gateReward.lsSingleReward.Add((ushort)9001);
      gate_2_7.gateReward.lsSingleReward.Add((ushort)9002);
      gate_2_7.gateReward.lsSingleReward.Add((ushort)9003);
      gate_2_7.gateReward.lsSingleReward.Add((ushort)9004);
      gate_2_7.gateReward.lsTeamReward.Add((ushort)11014);
      gate_2_7.gateReward.lsTeamReward.Add((ushort)11403);
      gate_2_7.gateReward.lsTeamReward.Add((ushort)11302);
      gate_2_7.gateReward.lsTeamReward.Add((ushort)11303);
      gate_2_7.gateReward.lsTeamReward.Add((ushort)11091);
      gate_2_7.gateReward.lsTeamReward.Add((ushort)11092);
      gate_2_7.gateReward.lsTeamReward.Add((ushort)11094);
      gate_2_7.gateReward.lsTeamReward.Add((ushort)11095);
      gate_2_7.gateReward.lsTeamReward.Add((ushort)11096);
      gate_2_7.gateReward.lsTeamReward.Add((ushort)9009);
      gate_2_7.gateReward.lsTeamReward.Add((ushort)9001);
      gate_2_7.gateReward.lsTeamReward.Add((ushort)9002);
      gate_2_7.gateReward.lsTeamReward.Add((ushort)9003);
      gate_2_7.gateReward.lsTeamReward.Add((ushort)9004);
      // As in every gate 7, 9006 appears only in the team list.
      gate_2_7.gateReward.lsTeamReward.Add((ushort)9006);

      chapter.dChapterInfo["2"].Add("7", gate_2_7);

      // Chapter "3" shifts the pattern again: monsters 20111 to 20115, levels 21 to 32, coins 105
      // to 160, exp 600 for gates 1 to 5, own ids 11015 to 11021, stepped ids from 10004, and
      // tombType "tomb3".
      chapter.dChapterInfo.Add("3", new Dictionary<string, CHAPACTER_INFO.gateInfo>());

      // Chapter 3 starts on the right, at about (5.80, -2.50).
      CHAPACTER_INFO.gateInfo gate_3_0 = new CHAPACTER_INFO.gateInfo();
      gate_3_0.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_3_0.x = 5.80000019f;
      gate_3_0.y = -2.5f;
      chapter.dChapterInfo["3"].Add("0", gate_3_0);

      CHAPACTER_INFO.gateInfo gate_3_1 = new CHAPACTER_INFO.gateInfo();
      gate_3_1.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_3_1.gateReward.lsSingleReward = new List<ushort>();gate_3_1.gateReward.lsTeamReward = new List<ushort>(); gate_3_1.monTypes = new List<ushort>();
      gate_3_1.tombType = "tomb3";
      gate_3_1.monType = 20111;
      gate_3_1.monTypes.Add((ushort)20111);
      gate_3_1.monTypes.Add((ushort)20111);
      // Worked value: 10 × (3 − 1) + 1 = 21.
      gate_3_1.monLv = 21;
      gate_3_1.x = 2.71;
      gate_3_1.y = -1.87;
      // Worked value: 50 × (3 − 1) + 5 = 105.
      gate_3_1.gateReward.coin = 105;
      gate_3_1.gateReward.exp = 600;
      gate_3_1.gateReward.teamCoin = 105;
      gate_3_1.gateReward.teamExp = 600;
      // Worked value: 11000 + 7 × (3 − 1) + 1 = 11015.
      gate_3_1.gateReward.lsSingleReward.Add((ushort)11015);
      gate_3_1.gateReward.lsSingleReward.Add((ushort)11401);
      gate_3_1.gateReward.lsSingleReward.Add((ushort)11402);
      gate_3_1.gateReward.lsSingleReward.Add((ushort)11403);
      gate_3_1.gateReward.lsSingleReward.Add((ushort)10004);
      gate_3_1.gateReward.lsSingleReward.Add((ushort)10024);
      gate_3_1.gateReward.lsSingleReward.Add((ushort)10044);
      gate_3_1.gateReward.lsSingleReward.Add((ushort)10064);
      gate_3_1.gateReward.lsTeamReward.Add((ushort)11015);
      gate_3_1.gateReward.lsTeamReward.Add((ushort)11401);
      gate_3_1.gateReward.lsTeamReward.Add((ushort)11402);
      gate_3_1.gateReward.lsTeamReward.Add((ushort)11403);
      gate_3_1.gateReward.lsTeamReward.Add((ushort)10004);
      gate_3_1.gateReward.lsTeamReward.Add((ushort)10024);
      gate_3_1.gateReward.lsTeamReward.Add((ushort)10044);
      gate_3_1.gateReward.lsTeamReward.Add((ushort)10064);

      // Gate 1 of chapter 3 has no waypoints, so its lsMoveTo is added as the empty list created
      // above.
      chapter.dChapterInfo["3"].Add("1", gate_3_1);

      CHAPACTER_INFO.gateInfo gate_3_2 = new CHAPACTER_INFO.gateInfo();
      gate_3_2.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_3_2.gateReward.lsSingleReward = new List<ushort>();gate_3_2.gateReward.lsTeamReward = new List<ushort>(); gate_3_2.monTypes = new List<ushort>();
      gate_3_2.tombType = "tomb3";
      gate_3_2.monType = 20112;
      gate_3_2.monTypes.Add((ushort)20112);
      gate_3_2.monTypes.Add((ushort)20111);
      gate_3_2.monLv = 22;
      // 4.9 and 1.17 are double literals, like most gate positions in chapters 2 to 6.
      gate_3_2.x = 4.9;
      gate_3_2.y = 1.17;
      gate_3_2.gateReward.coin = 110;
      gate_3_2.gateReward.exp = 600;
      gate_3_2.gateReward.teamCoin = 110;
      gate_3_2.gateReward.teamExp = 600;
      gate_3_2.gateReward.lsSingleReward.Add((ushort)11016);
      gate_3_2.gateReward.lsSingleReward.Add((ushort)11401);
      gate_3_2.gateReward.lsSingleReward.Add((ushort)11402);
      gate_3_2.gateReward.lsSingleReward.Add((ushort)11403);
      gate_3_2.gateReward.lsSingleReward.Add((ushort)10004);
      gate_3_2.gateReward.lsSingleReward.Add((ushort)10024);
      gate_3_2.gateReward.lsSingleReward.Add((ushort)10044);
      gate_3_2.gateReward.lsSingleReward.Add((ushort)10064);
      gate_3_2.gateReward.lsTeamReward.Add((ushort)11016);
      gate_3_2.gateReward.lsTeamReward.Add((ushort)11401);
      gate_3_2.gateReward.lsTeamReward.Add((ushort)11402);
      gate_3_2.gateReward.lsTeamReward.Add((ushort)11403);
      gate_3_2.gateReward.lsTeamReward.Add((ushort)10004);
      gate_3_2.gateReward.lsTeamReward.Add((ushort)10024);
      gate_3_2.gateReward.lsTeamReward.Add((ushort)10044);
      gate_3_2.gateReward.lsTeamReward.Add((ushort)10064);
      // Two waypoints here, about (3.87, -1.80) then (3.30, 0.70). Gate 3 below has none.
      gate_3_2.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(3.86999988555908f, -1.79999995231628f));
      gate_3_2.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(3.29999995231628f, 0.699999988079071f));

      chapter.dChapterInfo["3"].Add("2", gate_3_2);

      CHAPACTER_INFO.gateInfo gate_3_3 = new CHAPACTER_INFO.gateInfo();
      gate_3_3.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_3_3.gateReward.lsSingleReward = new List<ushort>();gate_3_3.gateReward.lsTeamReward = new List<ushort>(); gate_3_3.monTypes = new List<ushort>();
      gate_3_3.tombType = "tomb3";
      gate_3_3.monType = 20113;
      gate_3_3.monTypes.Add((ushort)20113);
      gate_3_3.monTypes.Add((ushort)20112);
      gate_3_3.monLv = 24;
      gate_3_3.x = 1.02;
      gate_3_3.y = 0.93;
      gate_3_3.gateReward.coin = 120;
      gate_3_3.gateReward.exp = 600;
      gate_3_3.gateReward.teamCoin = 120;
      gate_3_3.gateReward.teamExp = 600;
      gate_3_3.gateReward.lsSingleReward.Add((ushort)11017);
      gate_3_3.gateReward.lsSingleReward.Add((ushort)11401);
      gate_3_3.gateReward.lsSingleReward.Add((ushort)11402);
      gate_3_3.gateReward.lsSingleReward.Add((ushort)11403);
      gate_3_3.gateReward.lsSingleReward.Add((ushort)10004);
      gate_3_3.gateReward.lsSingleReward.Add((ushort)10024);
      gate_3_3.gateReward.lsSingleReward.Add((ushort)10044);
      gate_3_3.gateReward.lsSingleReward.Add((ushort)10064);
      gate_3_3.gateReward.lsTeamReward.Add((ushort)11017);
      gate_3_3.gateReward.lsTeamReward.Add((ushort)11401);
      gate_3_3.gateReward.lsTeamReward.Add((ushort)11402);
      gate_3_3.gateReward.lsTeamReward.Add((ushort)11403);
      gate_3_3.gateReward.lsTeamReward.Add((ushort)10004);
      gate_3_3.gateReward.lsTeamReward.Add((ushort)10024);
      gate_3_3.gateReward.lsTeamReward.Add((ushort)10044);
      gate_3_3.gateReward.lsTeamReward.Add((ushort)10064);

      // With no Add calls on lsMoveTo, gate 3 of chapter 3 is stored with an empty waypoint list.
      chapter.dChapterInfo["3"].Add("3", gate_3_3);

      CHAPACTER_INFO.gateInfo gate_3_4 = new CHAPACTER_INFO.gateInfo();
      gate_3_4.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_3_4.gateReward.lsSingleReward = new List<ushort>();gate_3_4.gateReward.lsTeamReward = new List<ushort>(); gate_3_4.monTypes = new List<ushort>();
      gate_3_4.tombType = "tomb3";
      gate_3_4.monType = 20114;
      gate_3_4.monTypes.Add((ushort)20114);
      gate_3_4.monTypes.Add((ushort)20113);
      gate_3_4.monTypes.Add((ushort)20111);
      gate_3_4.monLv = 26;
      gate_3_4.x = -3.74;
      gate_3_4.y = 0.72;
      gate_3_4.gateReward.coin = 130;
      gate_3_4.gateReward.exp = 600;
      gate_3_4.gateReward.teamCoin = 130;
      gate_3_4.gateReward.teamExp = 600;
      gate_3_4.gateReward.lsSingleReward.Add((ushort)11018);
      gate_3_4.gateReward.lsSingleReward.Add((ushort)11401);
      gate_3_4.gateReward.lsSingleReward.Add((ushort)11402);
      gate_3_4.gateReward.lsSingleReward.Add((ushort)11403);
      gate_3_4.gateReward.lsSingleReward.Add((ushort)10004);
      gate_3_4.gateReward.lsSingleReward.Add((ushort)10024);
      gate_3_4.gateReward.lsSingleReward.Add((ushort)10044);
      gate_3_4.gateReward.lsSingleReward.Add((ushort)10064);
      gate_3_4.gateReward.lsTeamReward.Add((ushort)11018);
      gate_3_4.gateReward.lsTeamReward.Add((ushort)11401);
      gate_3_4.gateReward.lsTeamReward.Add((ushort)11402);
      gate_3_4.gateReward.lsTeamReward.Add((ushort)11403);
      gate_3_4.gateReward.lsTeamReward.Add((ushort)10004);
      gate_3_4.gateReward.lsTeamReward.Add((ushort)10024);
      gate_3_4.gateReward.lsTeamReward.Add((ushort)10044);
      gate_3_4.gateReward.lsTeamReward.Add((ushort)10064);
      // -2.75f is exactly representable as a float, so it stores -2.75 with no rounding.
      gate_3_4.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-2.75f, 1.70000004768372f));

      chapter.dChapterInfo["3"].Add("4", gate_3_4);

      CHAPACTER_INFO.gateInfo gate_3_5 = new CHAPACTER_INFO.gateInfo();
      gate_3_5.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_3_5.gateReward.lsSingleReward = new List<ushort>();gate_3_5.gateReward.lsTeamReward = new List<ushort>(); gate_3_5.monTypes = new List<ushort>();
      gate_3_5.tombType = "tomb3";
      gate_3_5.monType = 20115;
      gate_3_5.monTypes.Add((ushort)20115);
      gate_3_5.monTypes.Add((ushort)20112);
      gate_3_5.monTypes.Add((ushort)20112);
      gate_3_5.monLv = 28;
      gate_3_5.x = -4.08;
      gate_3_5.y = -1.34;
      gate_3_5.gateReward.coin = 140;
      gate_3_5.gateReward.exp = 600;
      gate_3_5.gateReward.teamCoin = 140;
      gate_3_5.gateReward.teamExp = 600;
      gate_3_5.gateReward.lsSingleReward.Add((ushort)11019);
      gate_3_5.gateReward.lsSingleReward.Add((ushort)11401);
      gate_3_5.gateReward.lsSingleReward.Add((ushort)11402);
      gate_3_5.gateReward.lsSingleReward.Add((ushort)11403);
      gate_3_5.gateReward.lsSingleReward.Add((ushort)10004);
      gate_3_5.gateReward.lsSingleReward.Add((ushort)10024);
      gate_3_5.gateReward.lsSingleReward.Add((ushort)10044);
      gate_3_5.gateReward.lsSingleReward.Add((ushort)10064);
      gate_3_5.gateReward.lsTeamReward.Add((ushort)11019);
      gate_3_5.gateReward.lsTeamReward.Add((ushort)11401);
      gate_3_5.gateReward.lsTeamReward.Add((ushort)11402);
      gate_3_5.gateReward.lsTeamReward.Add((ushort)11403);
      gate_3_5.gateReward.lsTeamReward.Add((ushort)10004);
      gate_3_5.gateReward.lsTeamReward.Add((ushort)10024);
      gate_3_5.gateReward.lsTeamReward.Add((ushort)10044);
      gate_3_5.gateReward.lsTeamReward.Add((ushort)10064);
      // Three waypoints for this gate, ending at about (-3.70, -1.30) near the gate at (-4.08,
      // -1.34).
      gate_3_5.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-4.73999977f, 0.680000007152557f));
      gate_3_5.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-5.59999990f, -0.75f));
      gate_3_5.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-3.70000004f, -1.29999995f));

      chapter.dChapterInfo["3"].Add("5", gate_3_5);

      CHAPACTER_INFO.gateInfo gate_3_6 = new CHAPACTER_INFO.gateInfo();
      gate_3_6.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_3_6.gateReward.lsSingleReward = new List<ushort>();gate_3_6.gateReward.lsTeamReward = new List<ushort>(); gate_3_6.monTypes = new List<ushort>();
      gate_3_6.tombType = "tomb3";
      // Worked value: 20026 + 3 = 20029.
      gate_3_6.monType = 20029;
      gate_3_6.monTypes.Add((ushort)20029);
      gate_3_6.monTypes.Add((ushort)20114);
      gate_3_6.monTypes.Add((ushort)20113);
      gate_3_6.monLv = 30;
      gate_3_6.x = -0.96;
      gate_3_6.y = -0.74;
      gate_3_6.gateReward.coin = 150;
      // Gate 6 exp is 4000 in chapter 3.
      gate_3_6.gateReward.exp = 4000;
      gate_3_6.gateReward.teamCoin = 150;
      gate_3_6.gateReward.teamExp = 4000;
      gate_3_6.gateReward.lsSingleReward.Add((ushort)11020);
      gate_3_6.gateReward.lsSingleReward.Add((ushort)11401);
      gate_3_6.gateReward.lsSingleReward.Add((ushort)11402);
      gate_3_6.gateReward.lsSingleReward.Add((ushort)11403);
      gate_3_6.gateReward.lsSingleReward.Add((ushort)11303);
      gate_3_6.gateReward.lsSingleReward.Add((ushort)9001);
      gate_3_6.gateReward.lsSingleReward.Add((ushort)9002);
      gate_3_6.gateReward.lsTeamReward.Add((ushort)11020);
      gate_3_6.gateReward.lsTeamReward.Add((ushort)11401);
      gate_3_6.gateReward.lsTeamReward.Add((ushort)11402);
      gate_3_6.gateReward.lsTeamReward.Add((ushort)11403);
      gate_3_6.gateReward.lsTeamReward.Add((ushort)11303);
      gate_3_6.gateReward.lsTeamReward.Add((ushort)9001);
      gate_3_6.gateReward.lsTeamReward.Add((ushort)9002);
      gate_3_6.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(0.360000014305115f, -1.45000005f));

      chapter.dChapterInfo["3"].Add("6", gate_3_6);

      CHAPACTER_INFO.gateInfo gate_3_7 = new CHAPACTER_INFO.gateInfo();
      gate_3_7.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_3_7.gateReward.lsSingleReward = new List<ushort>();gate_3_7.gateReward.lsTeamReward = new List<ushort>(); gate_3_7.monTypes = new List<ushort>();
      gate_3_7.tombType = "tomb3";
      // This gate lists only its own type, so monTypes has a single entry here, as in chapter 5
      // gate 7. Every other monster gate lists two or three.
      gate_3_7.monType = 20023;
      gate_3_7.monTypes.Add((ushort)20023);
      gate_3_7.monLv = 32;
      // The position has float-precision digits, for example -0.869999980926514f for about -0.87.
      // Unlike most gates in this chapter, these are f-suffixed floats.
      gate_3_7.x = -0.869999980926514f;
      gate_3_7.y = -2.41000008583069f;
      gate_3_7.gateReward.coin = 160;
      // Worked value: 4000 × 1.5 = 6000.
      gate_3_7.gateReward.exp = 6000;
      gate_3_7.gateReward.teamCoin = 160;
      gate_3_7.gateReward.teamExp = 6000;
      gate_3_7.gateReward.lsSingleReward.Add((ushort)11021);
      gate_3_7.gateReward.lsSingleReward.Add((ushort)11403);
      // 11300 + 3 = 11303, followed by 11304.
      gate_3_7.gateReward.lsSingleReward.Add((ushort)11303);
      gate_3_7.gateReward.lsSingleReward.Add((ushort)11304);
      gate_3_7.gateReward.lsSingleReward.Add((ushort)11091);
      gate_3_7.gateReward.lsSingleReward.Add((ushort)11092);
      gate_3_7.gateReward.lsSingleReward.Add((ushort)11094);
      gate_3_7.gateReward.lsSingleReward.Add((ushort)11095);
      gate_3_7.gateReward.lsSingleReward.Add((ushort)11096);
      gate_3_7.gateReward.lsSingleReward.Add((ushort)9009);
      gate_3_7.gateReward.lsSingleReward.Add((ushort)9001);
      gate_3_7.gateReward.lsSingleReward.Add((ushort)9002);
      gate_3_7.gateReward.lsSingleReward.Add((ushort)9003);
      gate_3_7.gateReward.lsSingleReward.Add((ushort)9004);
      gate_3_7.gateReward.lsTeamReward.Add((ushort)11021);
      gate_3_7.gateReward.lsTeamReward.Add((ushort)11403);
      gate_3_7.gateReward.lsTeamReward.Add((ushort)11303);
      gate_3_7.gateReward.lsTeamReward.Add((ushort)11304);
      gate_3_7.gateReward.lsTeamReward.Add((ushort)11091);
      gate_3_7.gateReward.lsTeamReward.Add((ushort)11092);
      gate_3_7.gateReward.lsTeamReward.Add((ushort)11094);
      gate_3_7.gateReward.lsTeamReward.Add((ushort)11095);
      gate_3_7.gateReward.lsTeamReward.Add((ushort)11096);
      gate_3_7.gateReward.lsTeamReward.Add((ushort)9009);
      gate_3_7.gateReward.lsTeamReward.Add((ushort)9001);
      gate_3_7.gateReward.lsTeamReward.Add((ushort)9002);
      gate_3_7.gateReward.lsTeamReward.Add((ushort)9003);
      gate_3_7.gateReward.lsTeamReward.Add((ushort)9004);
      gate_3_7.gateReward.lsTeamReward.Add((ushort)9006);

      chapter.dChapterInfo["3"].Add("7", gate_3_7);

      // Chapter "4" continues the pattern: monsters 20116 to 20120, levels 31 to 42, coins 155 to
      // 210, exp 1500 for gates 1 to 5, own ids 11022 to 11028, stepped ids from 10005, and
      // tombType "tomb4".
      chapter.dChapterInfo.Add("4", new Dictionary<string, CHAPACTER_INFO.gateInfo>());

      // Chapter 4 starts near the bottom centre, at about (-1.35, -2.85), unlike chapters 1, 3, 5
      // and 6, whose start gates sit near x = 5.6 to 5.8.
      CHAPACTER_INFO.gateInfo gate_4_0 = new CHAPACTER_INFO.gateInfo();
      gate_4_0.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_4_0.x = -1.35000002f;
      gate_4_0.y = -2.84999990f;
      chapter.dChapterInfo["4"].Add("0", gate_4_0);

      CHAPACTER_INFO.gateInfo gate_4_1 = new CHAPACTER_INFO.gateInfo();
      gate_4_1.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_4_1.gateReward.lsSingleReward = new List<ushort>();gate_4_1.gateReward.lsTeamReward = new List<ushort>(); gate_4_1.monTypes = new List<ushort>();
      gate_4_1.tombType = "tomb4";
      gate_4_1.monType = 20116;
      gate_4_1.monTypes.Add((ushort)20116);
      gate_4_1.monTypes.Add((ushort)20116);
      // Worked value: 10 × (4 − 1) + 1 = 31.
      gate_4_1.monLv = 31;
      gate_4_1.x = -4.62;
      gate_4_1.y = -2.16;
      gate_4_1.gateReward.coin = 155;
      gate_4_1.gateReward.exp = 1500;
      gate_4_1.gateReward.teamCoin = 155;
      gate_4_1.gateReward.teamExp = 1500;
      // Worked value: 11000 + 7 × 3 + 1 = 11022.
      gate_4_1.gateReward.lsSingleReward.Add((ushort)11022);
      gate_4_1.gateReward.lsSingleReward.Add((ushort)11401);
      gate_4_1.gateReward.lsSingleReward.Add((ushort)11402);
      gate_4_1.gateReward.lsSingleReward.Add((ushort)11403);
      // The stepped ids start at 10000 + 4 + 1 = 10005 in chapter 4.
      gate_4_1.gateReward.lsSingleReward.Add((ushort)10005);
      gate_4_1.gateReward.lsSingleReward.Add((ushort)10025);
      gate_4_1.gateReward.lsSingleReward.Add((ushort)10045);
      gate_4_1.gateReward.lsSingleReward.Add((ushort)10065);
      gate_4_1.gateReward.lsTeamReward.Add((ushort)11022);
      gate_4_1.gateReward.lsTeamReward.Add((ushort)11401);
      gate_4_1.gateReward.lsTeamReward.Add((ushort)11402);
      gate_4_1.gateReward.lsTeamReward.Add((ushort)11403);
      gate_4_1.gateReward.lsTeamReward.Add((ushort)10005);
      gate_4_1.gateReward.lsTeamReward.Add((ushort)10025);
      gate_4_1.gateReward.lsTeamReward.Add((ushort)10045);
      gate_4_1.gateReward.lsTeamReward.Add((ushort)10065);

      chapter.dChapterInfo["4"].Add("1", gate_4_1);

      CHAPACTER_INFO.gateInfo gate_4_2 = new CHAPACTER_INFO.gateInfo();
      gate_4_2.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_4_2.gateReward.lsSingleReward = new List<ushort>();gate_4_2.gateReward.lsTeamReward = new List<ushort>(); gate_4_2.monTypes = new List<ushort>();
      gate_4_2.tombType = "tomb4";
      gate_4_2.monType = 20117;
      gate_4_2.monTypes.Add((ushort)20117);
      gate_4_2.monTypes.Add((ushort)20116);
      gate_4_2.monLv = 32;
      gate_4_2.x = -4.32;
      gate_4_2.y = -0.17;
      gate_4_2.gateReward.coin = 160;
      gate_4_2.gateReward.exp = 1500;
      gate_4_2.gateReward.teamCoin = 160;
      gate_4_2.gateReward.teamExp = 1500;
      gate_4_2.gateReward.lsSingleReward.Add((ushort)11023);
      gate_4_2.gateReward.lsSingleReward.Add((ushort)11401);
      gate_4_2.gateReward.lsSingleReward.Add((ushort)11402);
      gate_4_2.gateReward.lsSingleReward.Add((ushort)11403);
      gate_4_2.gateReward.lsSingleReward.Add((ushort)10005);
      gate_4_2.gateReward.lsSingleReward.Add((ushort)10025);
      gate_4_2.gateReward.lsSingleReward.Add((ushort)10045);
      gate_4_2.gateReward.lsSingleReward.Add((ushort)10065);
      gate_4_2.gateReward.lsTeamReward.Add((ushort)11023);
      gate_4_2.gateReward.lsTeamReward.Add((ushort)11401);
      gate_4_2.gateReward.lsTeamReward.Add((ushort)11402);
      gate_4_2.gateReward.lsTeamReward.Add((ushort)11403);
      gate_4_2.gateReward.lsTeamReward.Add((ushort)10005);
      gate_4_2.gateReward.lsTeamReward.Add((ushort)10025);
      gate_4_2.gateReward.lsTeamReward.Add((ushort)10045);
      gate_4_2.gateReward.lsTeamReward.Add((ushort)10065);
      gate_4_2.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-3.90000009536743f, -2.54999995231628f));
      gate_4_2.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-4.5f, -1.70000004768372f));
      // -3 is an int argument. It converts implicitly to the POSITION parameter type and stores
      // exactly -3; -4, 1 and 0 elsewhere work the same way.
      gate_4_2.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-3, -0.330000013113022f));

      chapter.dChapterInfo["4"].Add("2", gate_4_2);

      CHAPACTER_INFO.gateInfo gate_4_3 = new CHAPACTER_INFO.gateInfo();
      gate_4_3.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_4_3.gateReward.lsSingleReward = new List<ushort>();gate_4_3.gateReward.lsTeamReward = new List<ushort>(); gate_4_3.monTypes = new List<ushort>();
      gate_4_3.tombType = "tomb4";
      gate_4_3.monType = 20118;
      gate_4_3.monTypes.Add((ushort)20118);
      gate_4_3.monTypes.Add((ushort)20116);
      gate_4_3.monTypes.Add((ushort)20117);
      gate_4_3.monLv = 34;
      gate_4_3.x = -2.1;
      gate_4_3.y = 1.1;
      gate_4_3.gateReward.coin = 170;
      gate_4_3.gateReward.exp = 1500;
      gate_4_3.gateReward.teamCoin = 170;
      gate_4_3.gateReward.teamExp = 1500;
      gate_4_3.gateReward.lsSingleReward.Add((ushort)11024);
      gate_4_3.gateReward.lsSingleReward.Add((ushort)11401);
      gate_4_3.gateReward.lsSingleReward.Add((ushort)11402);
      gate_4_3.gateReward.lsSingleReward.Add((ushort)11403);
      gate_4_3.gateReward.lsSingleReward.Add((ushort)10005);
      gate_4_3.gateReward.lsSingleReward.Add((ushort)10025);
      gate_4_3.gateReward.lsSingleReward.Add((ushort)10045);
      gate_4_3.gateReward.lsSingleReward.Add((ushort)10065);
      gate_4_3.gateReward.lsTeamReward.Add((ushort)11024);
      gate_4_3.gateReward.lsTeamReward.Add((ushort)11401);
      gate_4_3.gateReward.lsTeamReward.Add((ushort)11402);
      gate_4_3.gateReward.lsTeamReward.Add((ushort)11403);
      gate_4_3.gateReward.lsTeamReward.Add((ushort)10005);
      gate_4_3.gateReward.lsTeamReward.Add((ushort)10025);
      gate_4_3.gateReward.lsTeamReward.Add((ushort)10045);
      gate_4_3.gateReward.lsTeamReward.Add((ushort)10065);
      // A single waypoint, at (-4, 0.6), with an integer first argument.
      gate_4_3.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-4, 0.600000023841858f));

      chapter.dChapterInfo["4"].Add("3", gate_4_3);

      CHAPACTER_INFO.gateInfo gate_4_4 = new CHAPACTER_INFO.gateInfo();
      gate_4_4.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_4_4.gateReward.lsSingleReward = new List<ushort>();gate_4_4.gateReward.lsTeamReward = new List<ushort>(); gate_4_4.monTypes = new List<ushort>();
      gate_4_4.tombType = "tomb4";
      gate_4_4.monType = 20119;
      gate_4_4.monTypes.Add((ushort)20119);
      gate_4_4.monTypes.Add((ushort)20118);
      gate_4_4.monTypes.Add((ushort)20117);
      gate_4_4.monLv = 36;
      gate_4_4.x = 3.37;
      gate_4_4.y = 0.97;
      gate_4_4.gateReward.coin = 180;
      gate_4_4.gateReward.exp = 1500;
      gate_4_4.gateReward.teamCoin = 180;
      gate_4_4.gateReward.teamExp = 1500;
      gate_4_4.gateReward.lsSingleReward.Add((ushort)11025);
      gate_4_4.gateReward.lsSingleReward.Add((ushort)11401);
      gate_4_4.gateReward.lsSingleReward.Add((ushort)11402);
      gate_4_4.gateReward.lsSingleReward.Add((ushort)11403);
      gate_4_4.gateReward.lsSingleReward.Add((ushort)10005);
      gate_4_4.gateReward.lsSingleReward.Add((ushort)10025);
      gate_4_4.gateReward.lsSingleReward.Add((ushort)10045);
      gate_4_4.gateReward.lsSingleReward.Add((ushort)10065);
      gate_4_4.gateReward.lsTeamReward.Add((ushort)11025);
      gate_4_4.gateReward.lsTeamReward.Add((ushort)11401);
      gate_4_4.gateReward.lsTeamReward.Add((ushort)11402);
      gate_4_4.gateReward.lsTeamReward.Add((ushort)11403);
      gate_4_4.gateReward.lsTeamReward.Add((ushort)10005);
      gate_4_4.gateReward.lsTeamReward.Add((ushort)10025);
      gate_4_4.gateReward.lsTeamReward.Add((ushort)10045);
      gate_4_4.gateReward.lsTeamReward.Add((ushort)10065);
      // A single waypoint, at (1, 1.3). The gate itself is at (3.37, 0.97).
      gate_4_4.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(1, 1.29999995231628f));

      chapter.dChapterInfo["4"].Add("4", gate_4_4);

      CHAPACTER_INFO.gateInfo gate_4_5 = new CHAPACTER_INFO.gateInfo();
      gate_4_5.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_4_5.gateReward.lsSingleReward = new List<ushort>();gate_4_5.gateReward.lsTeamReward = new List<ushort>(); gate_4_5.monTypes = new List<ushort>();
      gate_4_5.tombType = "tomb4";
      gate_4_5.monType = 20120;
      gate_4_5.monTypes.Add((ushort)20120);
      gate_4_5.monTypes.Add((ushort)20119);
      gate_4_5.monTypes.Add((ushort)20119);
      gate_4_5.monLv = 38;
      gate_4_5.x = 1.95;
      gate_4_5.y = -2.18;
      gate_4_5.gateReward.coin = 190;
      gate_4_5.gateReward.exp = 1500;
      gate_4_5.gateReward.teamCoin = 190;
      gate_4_5.gateReward.teamExp = 1500;
      gate_4_5.gateReward.lsSingleReward.Add((ushort)11026);
      gate_4_5.gateReward.lsSingleReward.Add((ushort)11401);
      gate_4_5.gateReward.lsSingleReward.Add((ushort)11402);
      gate_4_5.gateReward.lsSingleReward.Add((ushort)11403);
      gate_4_5.gateReward.lsSingleReward.Add((ushort)10005);
      gate_4_5.gateReward.lsSingleReward.Add((ushort)10025);
      gate_4_5.gateReward.lsSingleReward.Add((ushort)10045);
      gate_4_5.gateReward.lsSingleReward.Add((ushort)10065);
      gate_4_5.gateReward.lsTeamReward.Add((ushort)11026);
      gate_4_5.gateReward.lsTeamReward.Add((ushort)11401);
      gate_4_5.gateReward.lsTeamReward.Add((ushort)11402);
      gate_4_5.gateReward.lsTeamReward.Add((ushort)11403);
      gate_4_5.gateReward.lsTeamReward.Add((ushort)10005);
      gate_4_5.gateReward.lsTeamReward.Add((ushort)10025);
      gate_4_5.gateReward.lsTeamReward.Add((ushort)10045);
      gate_4_5.gateReward.lsTeamReward.Add((ushort)10065);
      gate_4_5.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(3.13000011444092f, -0.180000007152557f));
      // -1.0f and the integer arguments elsewhere give exact whole values, while long decimal
      // forms such as 3.4000000953674316f round to the nearest float.
      gate_4_5.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(3.4000000953674316f, -1.0f));

      chapter.dChapterInfo["4"].Add("5", gate_4_5);

      CHAPACTER_INFO.gateInfo gate_4_6 = new CHAPACTER_INFO.gateInfo();
      gate_4_6.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_4_6.gateReward.lsSingleReward = new List<ushort>();gate_4_6.gateReward.lsTeamReward = new List<ushort>(); gate_4_6.monTypes = new List<ushort>();
      gate_4_6.tombType = "tomb4";
      // Worked value: 20026 + 4 = 20030.
      gate_4_6.monType = 20030;
      gate_4_6.monTypes.Add((ushort)20030);
      gate_4_6.monTypes.Add((ushort)20116);
      gate_4_6.monTypes.Add((ushort)20118);
      gate_4_6.monLv = 40;
      gate_4_6.x = 0.4;
      gate_4_6.y = -0.36;
      gate_4_6.gateReward.coin = 200;
      // Gate 6 exp is 6400 in chapter 4. Gate 7 below uses 9600, the same figure as chapter 6 gate
      // 6.
      gate_4_6.gateReward.exp = 6400;
      gate_4_6.gateReward.teamCoin = 200;
      gate_4_6.gateReward.teamExp = 6400;
      gate_4_6.gateReward.lsSingleReward.Add((ushort)11027);
      gate_4_6.gateReward.lsSingleReward.Add((ushort)11401);
      gate_4_6.gateReward.lsSingleReward.Add((ushort)11402);
      gate_4_6.gateReward.lsSingleReward.Add((ushort)11403);
      // 11300 + 4 = 11304, the id that chapter 3's gate 7 listed second.
      gate_4_6.gateReward.lsSingleReward.Add((ushort)11304);
      gate_4_6.gateReward.lsSingleReward.Add((ushort)9001);
      gate_4_6.gateReward.lsSingleReward.Add((ushort)9002);
      gate_4_6.gateReward.lsTeamReward.Add((ushort)11027);
      gate_4_6.gateReward.lsTeamReward.Add((ushort)11401);
      gate_4_6.gateReward.lsTeamReward.Add((ushort)11402);
      gate_4_6.gateReward.lsTeamReward.Add((ushort)11403);
      gate_4_6.gateReward.lsTeamReward.Add((ushort)11304);
      gate_4_6.gateReward.lsTeamReward.Add((ushort)9001);
      gate_4_6.gateReward.lsTeamReward.Add((ushort)9002);
      // Three waypoints, all f-suffixed floats written with nine significant digits.
      gate_4_6.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-0.370000005f, -1.77999997f));
      gate_4_6.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-1.36000001f, -1.12000000f));
      gate_4_6.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-0.980000019f, -0.419999987f));

      chapter.dChapterInfo["4"].Add("6", gate_4_6);

      CHAPACTER_INFO.gateInfo gate_4_7 = new CHAPACTER_INFO.gateInfo();
      gate_4_7.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_4_7.gateReward.lsSingleReward = new List<ushort>();gate_4_7.gateReward.lsTeamReward = new List<ushort>(); gate_4_7.monTypes = new List<ushort>();
      gate_4_7.tombType = "tomb4";
      gate_4_7.monType = 20024;
      gate_4_7.monTypes.Add((ushort)20024);
      gate_4_7.monTypes.Add((ushort)20119);
      gate_4_7.monTypes.Add((ushort)20120);
      gate_4_7.monLv = 42;
      gate_4_7.x = 1.5f;
      gate_4_7.y = -1.26999998f;
      gate_4_7.gateReward.coin = 210;
      // Worked value: 6400 × 1.5 = 9600.
      gate_4_7.gateReward.exp = 9600;
      gate_4_7.gateReward.teamCoin = 210;
      gate_4_7.gateReward.teamExp = 9600;
      gate_4_7.gateReward.lsSingleReward.Add((ushort)11028);
      gate_4_7.gateReward.lsSingleReward.Add((ushort)11403);
      gate_4_7.gateReward.lsSingleReward.Add((ushort)11304);
      // 11305 is 11300 + 4 + 1, the next chapter's 113xx id.
      gate_4_7.gateReward.lsSingleReward.Add((ushort)11305);
      gate_4_7.gateReward.lsSingleReward.Add((ushort)11091);
      gate_4_7.gateReward.lsSingleReward.Add((ushort)11092);
      gate_4_7.gateReward.lsSingleReward.Add((ushort)11094);
      gate_4_7.gateReward.lsSingleReward.Add((ushort)11095);
      gate_4_7.gateReward.lsSingleReward.Add((ushort)11096);
      gate_4_7.gateReward.lsSingleReward.Add((ushort)9009);
      gate_4_7.gateReward.lsSingleReward.Add((ushort)9001);
      gate_4_7.gateReward.lsSingleReward.Add((ushort)9002);
      gate_4_7.gateReward.lsSingleReward.Add((ushort)9003);
      gate_4_7.gateReward.lsSingleReward.Add((ushort)9004);
      gate_4_7.gateReward.lsTeamReward.Add((ushort)11028);
      gate_4_7.gateReward.lsTeamReward.Add((ushort)11403);
      gate_4_7.gateReward.lsTeamReward.Add((ushort)11304);
      gate_4_7.gateReward.lsTeamReward.Add((ushort)11305);
      gate_4_7.gateReward.lsTeamReward.Add((ushort)11091);
      gate_4_7.gateReward.lsTeamReward.Add((ushort)11092);
      gate_4_7.gateReward.lsTeamReward.Add((ushort)11094);
      gate_4_7.gateReward.lsTeamReward.Add((ushort)11095);
      gate_4_7.gateReward.lsTeamReward.Add((ushort)11096);
      gate_4_7.gateReward.lsTeamReward.Add((ushort)9009);
      gate_4_7.gateReward.lsTeamReward.Add((ushort)9001);
      gate_4_7.gateReward.lsTeamReward.Add((ushort)9002);
      gate_4_7.gateReward.lsTeamReward.Add((ushort)9003);
      gate_4_7.gateReward.lsTeamReward.Add((ushort)9004);
      gate_4_7.gateReward.lsTeamReward.Add((ushort)9006);

      chapter.dChapterInfo["4"].Add("7", gate_4_7);

      // Chapter "5" continues the pattern: monsters 20121 to 20125, levels 41 to 52, coins 205 to
      // 260, exp 2400 for gates 1 to 5, own ids 11029 to 11035, stepped ids from 10006, and
      // tombType "tomb5".
      chapter.dChapterInfo.Add("5", new Dictionary<string, CHAPACTER_INFO.gateInfo>());

      // Chapter 5 starts at about (5.65, -2.77), close to where chapters 1 and 3 start.
      CHAPACTER_INFO.gateInfo gate_5_0 = new CHAPACTER_INFO.gateInfo();
      gate_5_0.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_5_0.x = 5.65000009f;
      gate_5_0.y = -2.76999998f;
      chapter.dChapterInfo["5"].Add("0", gate_5_0);

      CHAPACTER_INFO.gateInfo gate_5_1 = new CHAPACTER_INFO.gateInfo();
      gate_5_1.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_5_1.gateReward.lsSingleReward = new List<ushort>();gate_5_1.gateReward.lsTeamReward = new List<ushort>(); gate_5_1.monTypes = new List<ushort>();
      gate_5_1.tombType = "tomb5";
      gate_5_1.monType = 20121;
      gate_5_1.monTypes.Add((ushort)20121);
      gate_5_1.monTypes.Add((ushort)20121);
      // Worked value: 10 × (5 − 1) + 1 = 41, with coin 200 + 5 = 205.
      gate_5_1.monLv = 41;
      gate_5_1.x = 2.66000009f;
      gate_5_1.y = -2.02999997f;
      gate_5_1.gateReward.coin = 205;
      gate_5_1.gateReward.exp = 2400;
      gate_5_1.gateReward.teamCoin = 205;
      gate_5_1.gateReward.teamExp = 2400;
      // Worked value: 11000 + 7 × 4 + 1 = 11029.
      gate_5_1.gateReward.lsSingleReward.Add((ushort)11029);
      gate_5_1.gateReward.lsSingleReward.Add((ushort)11401);
      gate_5_1.gateReward.lsSingleReward.Add((ushort)11402);
      gate_5_1.gateReward.lsSingleReward.Add((ushort)11403);
      // The stepped ids start at 10000 + 5 + 1 = 10006.
      gate_5_1.gateReward.lsSingleReward.Add((ushort)10006);
      gate_5_1.gateReward.lsSingleReward.Add((ushort)10026);
      gate_5_1.gateReward.lsSingleReward.Add((ushort)10046);
      gate_5_1.gateReward.lsSingleReward.Add((ushort)10066);
      gate_5_1.gateReward.lsTeamReward.Add((ushort)11029);
      gate_5_1.gateReward.lsTeamReward.Add((ushort)11401);
      gate_5_1.gateReward.lsTeamReward.Add((ushort)11402);
      gate_5_1.gateReward.lsTeamReward.Add((ushort)11403);
      gate_5_1.gateReward.lsTeamReward.Add((ushort)10006);
      gate_5_1.gateReward.lsTeamReward.Add((ushort)10026);
      gate_5_1.gateReward.lsTeamReward.Add((ushort)10046);
      gate_5_1.gateReward.lsTeamReward.Add((ushort)10066);

      chapter.dChapterInfo["5"].Add("1", gate_5_1);

      CHAPACTER_INFO.gateInfo gate_5_2 = new CHAPACTER_INFO.gateInfo();
      gate_5_2.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_5_2.gateReward.lsSingleReward = new List<ushort>();gate_5_2.gateReward.lsTeamReward = new List<ushort>(); gate_5_2.monTypes = new List<ushort>();
      gate_5_2.tombType = "tomb5";
      gate_5_2.monType = 20122;
      gate_5_2.monTypes.Add((ushort)20122);
      gate_5_2.monTypes.Add((ushort)20121);
      // The gate's own type 20122 appears again at the end, so the list holds 20122, 20121, 20122
      // and 20122 is counted twice.
      gate_5_2.monTypes.Add((ushort)20122);
      gate_5_2.monLv = 42;
      gate_5_2.x = -0.63;
      gate_5_2.y = -2.34;
      gate_5_2.gateReward.coin = 210;
      gate_5_2.gateReward.exp = 2400;
      gate_5_2.gateReward.teamCoin = 210;
      gate_5_2.gateReward.teamExp = 2400;
      gate_5_2.gateReward.lsSingleReward.Add((ushort)11030);
      gate_5_2.gateReward.lsSingleReward.Add((ushort)11401);
      gate_5_2.gateReward.lsSingleReward.Add((ushort)11402);
      gate_5_2.gateReward.lsSingleReward.Add((ushort)11403);
      gate_5_2.gateReward.lsSingleReward.Add((ushort)10006);
      gate_5_2.gateReward.lsSingleReward.Add((ushort)10026);
      gate_5_2.gateReward.lsSingleReward.Add((ushort)10046);
      gate_5_2.gateReward.lsSingleReward.Add((ushort)10066);
      gate_5_2.gateReward.lsTeamReward.Add((ushort)11030);
      gate_5_2.gateReward.lsTeamReward.Add((ushort)11401);
      gate_5_2.gateReward.lsTeamReward.Add((ushort)11402);
      gate_5_2.gateReward.lsTeamReward.Add((ushort)11403);
      gate_5_2.gateReward.lsTeamReward.Add((ushort)10006);
      gate_5_2.gateReward.lsTeamReward.Add((ushort)10026);
      gate_5_2.gateReward.lsTeamReward.Add((ushort)10046);
      gate_5_2.gateReward.lsTeamReward.Add((ushort)10066);

      chapter.dChapterInfo["5"].Add("2", gate_5_2);

      CHAPACTER_INFO.gateInfo gate_5_3 = new CHAPACTER_INFO.gateInfo();
      gate_5_3.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_5_3.gateReward.lsSingleReward = new List<ushort>();gate_5_3.gateReward.lsTeamReward = new List<ushort>(); gate_5_3.monTypes = new List<ushort>();
      gate_5_3.tombType = "tomb5";
      gate_5_3.monType = 20123;
      gate_5_3.monTypes.Add((ushort)20123);
      gate_5_3.monTypes.Add((ushort)20122);
      gate_5_3.monTypes.Add((ushort)20121);
      gate_5_3.monLv = 44;
      gate_5_3.x = -3.3;
      gate_5_3.y = -1.27;
      gate_5_3.gateReward.coin = 220;
      gate_5_3.gateReward.exp = 2400;
      gate_5_3.gateReward.teamCoin = 220;
      gate_5_3.gateReward.teamExp = 2400;
      gate_5_3.gateReward.lsSingleReward.Add((ushort)11031);
      gate_5_3.gateReward.lsSingleReward.Add((ushort)11401);
      gate_5_3.gateReward.lsSingleReward.Add((ushort)11402);
      gate_5_3.gateReward.lsSingleReward.Add((ushort)11403);
      gate_5_3.gateReward.lsSingleReward.Add((ushort)10006);
      gate_5_3.gateReward.lsSingleReward.Add((ushort)10026);
      gate_5_3.gateReward.lsSingleReward.Add((ushort)10046);
      gate_5_3.gateReward.lsSingleReward.Add((ushort)10066);
      gate_5_3.gateReward.lsTeamReward.Add((ushort)11031);
      gate_5_3.gateReward.lsTeamReward.Add((ushort)11401);
      gate_5_3.gateReward.lsTeamReward.Add((ushort)11402);
      gate_5_3.gateReward.lsTeamReward.Add((ushort)11403);
      gate_5_3.gateReward.lsTeamReward.Add((ushort)10006);
      gate_5_3.gateReward.lsTeamReward.Add((ushort)10026);
      gate_5_3.gateReward.lsTeamReward.Add((ushort)10046);
      gate_5_3.gateReward.lsTeamReward.Add((ushort)10066);

      chapter.dChapterInfo["5"].Add("3", gate_5_3);

      CHAPACTER_INFO.gateInfo gate_5_4 = new CHAPACTER_INFO.gateInfo();
      gate_5_4.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_5_4.gateReward.lsSingleReward = new List<ushort>();gate_5_4.gateReward.lsTeamReward = new List<ushort>(); gate_5_4.monTypes = new List<ushort>();
      gate_5_4.tombType = "tomb5";
      gate_5_4.monType = 20124;
      gate_5_4.monTypes.Add((ushort)20124);
      // 20124 is listed twice before 20123, so repeats are not limited to gate 1.
      gate_5_4.monTypes.Add((ushort)20124);
      gate_5_4.monTypes.Add((ushort)20123);
      gate_5_4.monLv = 46;
      gate_5_4.x = -2.28;
      gate_5_4.y = 1.07;
      gate_5_4.gateReward.coin = 230;
      gate_5_4.gateReward.exp = 2400;
      gate_5_4.gateReward.teamCoin = 230;
      gate_5_4.gateReward.teamExp = 2400;
      gate_5_4.gateReward.lsSingleReward.Add((ushort)11032);
      gate_5_4.gateReward.lsSingleReward.Add((ushort)11401);
      gate_5_4.gateReward.lsSingleReward.Add((ushort)11402);
      gate_5_4.gateReward.lsSingleReward.Add((ushort)11403);
      gate_5_4.gateReward.lsSingleReward.Add((ushort)10006);
      gate_5_4.gateReward.lsSingleReward.Add((ushort)10026);
      gate_5_4.gateReward.lsSingleReward.Add((ushort)10046);
      gate_5_4.gateReward.lsSingleReward.Add((ushort)10066);
      gate_5_4.gateReward.lsTeamReward.Add((ushort)11032);
      gate_5_4.gateReward.lsTeamReward.Add((ushort)11401);
      gate_5_4.gateReward.lsTeamReward.Add((ushort)11402);
      gate_5_4.gateReward.lsTeamReward.Add((ushort)11403);
      gate_5_4.gateReward.lsTeamReward.Add((ushort)10006);
      gate_5_4.gateReward.lsTeamReward.Add((ushort)10026);
      gate_5_4.gateReward.lsTeamReward.Add((ushort)10046);
      gate_5_4.gateReward.lsTeamReward.Add((ushort)10066);
      gate_5_4.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-2.97000002861023f, -0.600000023841858f));
      // Two waypoints, the second at (-4, 1.11) with an integer x.
      gate_5_4.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-4, 1.11000001430511f));

      chapter.dChapterInfo["5"].Add("4", gate_5_4);

      CHAPACTER_INFO.gateInfo gate_5_5 = new CHAPACTER_INFO.gateInfo();
      gate_5_5.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_5_5.gateReward.lsSingleReward = new List<ushort>();gate_5_5.gateReward.lsTeamReward = new List<ushort>(); gate_5_5.monTypes = new List<ushort>();
      gate_5_5.tombType = "tomb5";
      gate_5_5.monType = 20125;
      gate_5_5.monTypes.Add((ushort)20125);
      gate_5_5.monTypes.Add((ushort)20124);
      gate_5_5.monTypes.Add((ushort)20121);
      gate_5_5.monLv = 48;
      gate_5_5.x = 0.29;
      gate_5_5.y = 0.92;
      gate_5_5.gateReward.coin = 240;
      gate_5_5.gateReward.exp = 2400;
      gate_5_5.gateReward.teamCoin = 240;
      gate_5_5.gateReward.teamExp = 2400;
      gate_5_5.gateReward.lsSingleReward.Add((ushort)11033);
      gate_5_5.gateReward.lsSingleReward.Add((ushort)11401);
      gate_5_5.gateReward.lsSingleReward.Add((ushort)11402);
      gate_5_5.gateReward.lsSingleReward.Add((ushort)11403);
      gate_5_5.gateReward.lsSingleReward.Add((ushort)10006);
      gate_5_5.gateReward.lsSingleReward.Add((ushort)10026);
      gate_5_5.gateReward.lsSingleReward.Add((ushort)10046);
      gate_5_5.gateReward.lsSingleReward.Add((ushort)10066);
      gate_5_5.gateReward.lsTeamReward.Add((ushort)11033);
      gate_5_5.gateReward.lsTeamReward.Add((ushort)11401);
      gate_5_5.gateReward.lsTeamReward.Add((ushort)11402);
      gate_5_5.gateReward.lsTeamReward.Add((ushort)11403);
      gate_5_5.gateReward.lsTeamReward.Add((ushort)10006);
      gate_5_5.gateReward.lsTeamReward.Add((ushort)10026);
      gate_5_5.gateReward.lsTeamReward.Add((ushort)10046);
      gate_5_5.gateReward.lsTeamReward.Add((ushort)10066);

      // Gates 1, 2, 3, 5, 6 and 7 of chapter 5 have no waypoints; only gate 4 above adds any in
      // this chapter.
      chapter.dChapterInfo["5"].Add("5", gate_5_5);

      CHAPACTER_INFO.gateInfo gate_5_6 = new CHAPACTER_INFO.gateInfo();
      gate_5_6.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_5_6.gateReward.lsSingleReward = new List<ushort>();gate_5_6.gateReward.lsTeamReward = new List<ushort>(); gate_5_6.monTypes = new List<ushort>();
      gate_5_6.tombType = "tomb5";
      // Worked value: 20026 + 5 = 20031.
      gate_5_6.monType = 20031;
      gate_5_6.monTypes.Add((ushort)20031);
      gate_5_6.monTypes.Add((ushort)20123);
      gate_5_6.monTypes.Add((ushort)20123);
      gate_5_6.monLv = 50;
      gate_5_6.x = 3.77;
      gate_5_6.y = 1.09;
      gate_5_6.gateReward.coin = 250;
      // Gate 6 exp is 8000 in chapter 5.
      gate_5_6.gateReward.exp = 8000;
      gate_5_6.gateReward.teamCoin = 250;
      gate_5_6.gateReward.teamExp = 8000;
      gate_5_6.gateReward.lsSingleReward.Add((ushort)11034);
      gate_5_6.gateReward.lsSingleReward.Add((ushort)11401);
      gate_5_6.gateReward.lsSingleReward.Add((ushort)11402);
      gate_5_6.gateReward.lsSingleReward.Add((ushort)11403);
      // 11300 + 5 = 11305.
      gate_5_6.gateReward.lsSingleReward.Add((ushort)11305);
      gate_5_6.gateReward.lsSingleReward.Add((ushort)9001);
      gate_5_6.gateReward.lsSingleReward.Add((ushort)9002);
      gate_5_6.gateReward.lsTeamReward.Add((ushort)11034);
      gate_5_6.gateReward.lsTeamReward.Add((ushort)11401);
      gate_5_6.gateReward.lsTeamReward.Add((ushort)11402);
      gate_5_6.gateReward.lsTeamReward.Add((ushort)11403);
      gate_5_6.gateReward.lsTeamReward.Add((ushort)11305);
      gate_5_6.gateReward.lsTeamReward.Add((ushort)9001);
      gate_5_6.gateReward.lsTeamReward.Add((ushort)9002);

      chapter.dChapterInfo["5"].Add("6", gate_5_6);

      CHAPACTER_INFO.gateInfo gate_5_7 = new CHAPACTER_INFO.gateInfo();
      gate_5_7.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_5_7.gateReward.lsSingleReward = new List<ushort>();gate_5_7.gateReward.lsTeamReward = new List<ushort>(); gate_5_7.monTypes = new List<ushort>();
      gate_5_7.tombType = "tomb5";
      // Worked value: 20020 + 5 = 20025, the only entry in this gate's monTypes.
      gate_5_7.monType = 20025;
      gate_5_7.monTypes.Add((ushort)20025);
      gate_5_7.monLv = 52;
      gate_5_7.x = 4.36000013f;
      gate_5_7.y = 1.07000005f;
      gate_5_7.gateReward.coin = 260;
      // Worked value: 8000 × 1.5 = 12000.
      gate_5_7.gateReward.exp = 12000;
      gate_5_7.gateReward.teamCoin = 260;
      gate_5_7.gateReward.teamExp = 12000;
      gate_5_7.gateReward.lsSingleReward.Add((ushort)11035);
      gate_5_7.gateReward.lsSingleReward.Add((ushort)11403);
      gate_5_7.gateReward.lsSingleReward.Add((ushort)11305);
      // 11306 is 11300 + 5 + 1.
      gate_5_7.gateReward.lsSingleReward.Add((ushort)11306);
      gate_5_7.gateReward.lsSingleReward.Add((ushort)11091);
      gate_5_7.gateReward.lsSingleReward.Add((ushort)11092);
      gate_5_7.gateReward.lsSingleReward.Add((ushort)11094);
      gate_5_7.gateReward.lsSingleReward.Add((ushort)11095);
      gate_5_7.gateReward.lsSingleReward.Add((ushort)11096);
      gate_5_7.gateReward.lsSingleReward.Add((ushort)9009);
      gate_5_7.gateReward.lsSingleReward.Add((ushort)9001);
      gate_5_7.gateReward.lsSingleReward.Add((ushort)9002);
      gate_5_7.gateReward.lsSingleReward.Add((ushort)9003);
      gate_5_7.gateReward.lsSingleReward.Add((ushort)9004);
      gate_5_7.gateReward.lsTeamReward.Add((ushort)11035);
      gate_5_7.gateReward.lsTeamReward.Add((ushort)11403);
      gate_5_7.gateReward.lsTeamReward.Add((ushort)11305);
      gate_5_7.gateReward.lsTeamReward.Add((ushort)11306);
      gate_5_7.gateReward.lsTeamReward.Add((ushort)11091);
      gate_5_7.gateReward.lsTeamReward.Add((ushort)11092);
      gate_5_7.gateReward.lsTeamReward.Add((ushort)11094);
      gate_5_7.gateReward.lsTeamReward.Add((ushort)11095);
      gate_5_7.gateReward.lsTeamReward.Add((ushort)11096);
      gate_5_7.gateReward.lsTeamReward.Add((ushort)9009);
      gate_5_7.gateReward.lsTeamReward.Add((ushort)9001);
      gate_5_7.gateReward.lsTeamReward.Add((ushort)9002);
      gate_5_7.gateReward.lsTeamReward.Add((ushort)9003);
      gate_5_7.gateReward.lsTeamReward.Add((ushort)9004);
      gate_5_7.gateReward.lsTeamReward.Add((ushort)9006);

      chapter.dChapterInfo["5"].Add("7", gate_5_7);

      // Chapter "6" is the last monster chapter: monsters 20126 to 20130, levels 51 to 62, coins
      // 255 to 310, exp 3000 for gates 1 to 5, own ids 11036 to 11042, stepped ids from 10007, and
      // tombType "tomb6".
      chapter.dChapterInfo.Add("6", new Dictionary<string, CHAPACTER_INFO.gateInfo>());

      // Chapter 6 starts at about (5.60, -2.50).
      CHAPACTER_INFO.gateInfo gate_6_0 = new CHAPACTER_INFO.gateInfo();
      gate_6_0.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_6_0.x = 5.59999990f;
      gate_6_0.y = -2.5f;
      chapter.dChapterInfo["6"].Add("0", gate_6_0);

      CHAPACTER_INFO.gateInfo gate_6_1 = new CHAPACTER_INFO.gateInfo();
      gate_6_1.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_6_1.gateReward.lsSingleReward = new List<ushort>();gate_6_1.gateReward.lsTeamReward = new List<ushort>(); gate_6_1.monTypes = new List<ushort>();
      gate_6_1.tombType = "tomb6";
      gate_6_1.monType = 20126;
      // Gate 1 of chapter 6 lists 20126 three times, the only gate 1 with more than two monTypes
      // entries.
      gate_6_1.monTypes.Add((ushort)20126);
      gate_6_1.monTypes.Add((ushort)20126);
      gate_6_1.monTypes.Add((ushort)20126);
      // Worked value: 10 × (6 − 1) + 1 = 51.
      gate_6_1.monLv = 51;
      gate_6_1.x = 3.69;
      gate_6_1.y = -2.14;
      gate_6_1.gateReward.coin = 255;
      gate_6_1.gateReward.exp = 3000;
      gate_6_1.gateReward.teamCoin = 255;
      gate_6_1.gateReward.teamExp = 3000;
      // Worked value: 11000 + 7 × 5 + 1 = 11036.
      gate_6_1.gateReward.lsSingleReward.Add((ushort)11036);
      gate_6_1.gateReward.lsSingleReward.Add((ushort)11401);
      gate_6_1.gateReward.lsSingleReward.Add((ushort)11402);
      gate_6_1.gateReward.lsSingleReward.Add((ushort)11403);
      // The stepped ids start at 10000 + 6 + 1 = 10007.
      gate_6_1.gateReward.lsSingleReward.Add((ushort)10007);
      gate_6_1.gateReward.lsSingleReward.Add((ushort)10027);
      gate_6_1.gateReward.lsSingleReward.Add((ushort)10047);
      gate_6_1.gateReward.lsSingleReward.Add((ushort)10067);
      gate_6_1.gateReward.lsTeamReward.Add((ushort)11036);
      gate_6_1.gateReward.lsTeamReward.Add((ushort)11401);
      gate_6_1.gateReward.lsTeamReward.Add((ushort)11402);
      gate_6_1.gateReward.lsTeamReward.Add((ushort)11403);
      gate_6_1.gateReward.lsTeamReward.Add((ushort)10007);
      gate_6_1.gateReward.lsTeamReward.Add((ushort)10027);
      gate_6_1.gateReward.lsTeamReward.Add((ushort)10047);
      gate_6_1.gateReward.lsTeamReward.Add((ushort)10067);

      chapter.dChapterInfo["6"].Add("1", gate_6_1);

      CHAPACTER_INFO.gateInfo gate_6_2 = new CHAPACTER_INFO.gateInfo();
      gate_6_2.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_6_2.gateReward.lsSingleReward = new List<ushort>();gate_6_2.gateReward.lsTeamReward = new List<ushort>(); gate_6_2.monTypes = new List<ushort>();
      gate_6_2.tombType = "tomb6";
      gate_6_2.monType = 20127;
      gate_6_2.monTypes.Add((ushort)20127);
      gate_6_2.monTypes.Add((ushort)20126);
      gate_6_2.monTypes.Add((ushort)20127);
      gate_6_2.monLv = 52;
      gate_6_2.x = -1.2;
      gate_6_2.y = -2.67;
      gate_6_2.gateReward.coin = 260;
      gate_6_2.gateReward.exp = 3000;
      gate_6_2.gateReward.teamCoin = 260;
      gate_6_2.gateReward.teamExp = 3000;
      gate_6_2.gateReward.lsSingleReward.Add((ushort)11037);
      gate_6_2.gateReward.lsSingleReward.Add((ushort)11401);
      gate_6_2.gateReward.lsSingleReward.Add((ushort)11402);
      gate_6_2.gateReward.lsSingleReward.Add((ushort)11403);
      gate_6_2.gateReward.lsSingleReward.Add((ushort)10007);
      gate_6_2.gateReward.lsSingleReward.Add((ushort)10027);
      gate_6_2.gateReward.lsSingleReward.Add((ushort)10047);
      gate_6_2.gateReward.lsSingleReward.Add((ushort)10067);
      gate_6_2.gateReward.lsTeamReward.Add((ushort)11037);
      gate_6_2.gateReward.lsTeamReward.Add((ushort)11401);
      gate_6_2.gateReward.lsTeamReward.Add((ushort)11402);
      gate_6_2.gateReward.lsTeamReward.Add((ushort)11403);
      gate_6_2.gateReward.lsTeamReward.Add((ushort)10007);
      gate_6_2.gateReward.lsTeamReward.Add((ushort)10027);
      gate_6_2.gateReward.lsTeamReward.Add((ushort)10047);
      gate_6_2.gateReward.lsTeamReward.Add((ushort)10067);
      // A single waypoint, at (1.37, -3.25), below the gate's own y of -2.67.
      gate_6_2.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(1.37000000476837f, -3.25f));

      chapter.dChapterInfo["6"].Add("2", gate_6_2);

      CHAPACTER_INFO.gateInfo gate_6_3 = new CHAPACTER_INFO.gateInfo();
      gate_6_3.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_6_3.gateReward.lsSingleReward = new List<ushort>();gate_6_3.gateReward.lsTeamReward = new List<ushort>(); gate_6_3.monTypes = new List<ushort>();
      gate_6_3.tombType = "tomb6";
      gate_6_3.monType = 20128;
      gate_6_3.monTypes.Add((ushort)20128);
      gate_6_3.monTypes.Add((ushort)20127);
      gate_6_3.monTypes.Add((ushort)20128);
      gate_6_3.monLv = 54;
      gate_6_3.x = -3.46;
      // y mixes an f-suffixed literal (0.5f) with a plain double x on the line above. 0.5 is exact
      // in both types, so the stored value is the same.
      gate_6_3.y = 0.5f;
      gate_6_3.gateReward.coin = 270;
      gate_6_3.gateReward.exp = 3000;
      gate_6_3.gateReward.teamCoin = 270;
      gate_6_3.gateReward.teamExp = 3000;
      gate_6_3.gateReward.lsSingleReward.Add((ushort)11038);
      gate_6_3.gateReward.lsSingleReward.Add((ushort)11401);
      gate_6_3.gateReward.lsSingleReward.Add((ushort)11402);
      gate_6_3.gateReward.lsSingleReward.Add((ushort)11403);
      gate_6_3.gateReward.lsSingleReward.Add((ushort)10007);
      gate_6_3.gateReward.lsSingleReward.Add((ushort)10027);
      gate_6_3.gateReward.lsSingleReward.Add((ushort)10047);
      gate_6_3.gateReward.lsSingleReward.Add((ushort)10067);
      gate_6_3.gateReward.lsTeamReward.Add((ushort)11038);
      gate_6_3.gateReward.lsTeamReward.Add((ushort)11401);
      gate_6_3.gateReward.lsTeamReward.Add((ushort)11402);
      gate_6_3.gateReward.lsTeamReward.Add((ushort)11403);
      gate_6_3.gateReward.lsTeamReward.Add((ushort)10007);
      gate_6_3.gateReward.lsTeamReward.Add((ushort)10027);
      gate_6_3.gateReward.lsTeamReward.Add((ushort)10047);
      gate_6_3.gateReward.lsTeamReward.Add((ushort)10067);
      // Six waypoints, tied with chapter 2 gate 6 as the longest path in the table.
      gate_6_3.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-2.17000007629395f, -2.14000010490417f));
      gate_6_3.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-2.95000004768372f, -1.0f));
      gate_6_3.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-3.82999992370606f, -1.0f));
      gate_6_3.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-3.22000002861023f, 0.25f));
      gate_6_3.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-3.52999997138977f, 0.5f));
      gate_6_3.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-4, 0.949999988079071f));

      chapter.dChapterInfo["6"].Add("3", gate_6_3);

      CHAPACTER_INFO.gateInfo gate_6_4 = new CHAPACTER_INFO.gateInfo();
      gate_6_4.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_6_4.gateReward.lsSingleReward = new List<ushort>();gate_6_4.gateReward.lsTeamReward = new List<ushort>(); gate_6_4.monTypes = new List<ushort>();
      gate_6_4.tombType = "tomb6";
      gate_6_4.monType = 20129;
      gate_6_4.monTypes.Add((ushort)20129);
      gate_6_4.monTypes.Add((ushort)20128);
      gate_6_4.monTypes.Add((ushort)20126);
      gate_6_4.monLv = 56;
      gate_6_4.x = -1.4;
      gate_6_4.y = 0.03;
      gate_6_4.gateReward.coin = 280;
      gate_6_4.gateReward.exp = 3000;
      gate_6_4.gateReward.teamCoin = 280;
      gate_6_4.gateReward.teamExp = 3000;
      gate_6_4.gateReward.lsSingleReward.Add((ushort)11039);
      gate_6_4.gateReward.lsSingleReward.Add((ushort)11401);
      gate_6_4.gateReward.lsSingleReward.Add((ushort)11402);
      gate_6_4.gateReward.lsSingleReward.Add((ushort)11403);
      gate_6_4.gateReward.lsSingleReward.Add((ushort)10007);
      gate_6_4.gateReward.lsSingleReward.Add((ushort)10027);
      gate_6_4.gateReward.lsSingleReward.Add((ushort)10047);
      gate_6_4.gateReward.lsSingleReward.Add((ushort)10067);
      gate_6_4.gateReward.lsTeamReward.Add((ushort)11039);
      gate_6_4.gateReward.lsTeamReward.Add((ushort)11401);
      gate_6_4.gateReward.lsTeamReward.Add((ushort)11402);
      gate_6_4.gateReward.lsTeamReward.Add((ushort)11403);
      gate_6_4.gateReward.lsTeamReward.Add((ushort)10007);
      gate_6_4.gateReward.lsTeamReward.Add((ushort)10027);
      gate_6_4.gateReward.lsTeamReward.Add((ushort)10047);
      gate_6_4.gateReward.lsTeamReward.Add((ushort)10067);
      gate_6_4.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-3.56999993324279f, 1.72000002861023f));
      gate_6_4.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-1.34000003337860f, 1.90999996662140f));
      gate_6_4.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-0.879999995231628f, 1.79999995231628f));
      gate_6_4.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-0.759999990463257f, 1.10000002384186f));
      // A trailing 0 is an integer argument and stores exactly zero.
      gate_6_4.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(-1.79999995231628f, 0));

      chapter.dChapterInfo["6"].Add("4", gate_6_4);

      CHAPACTER_INFO.gateInfo gate_6_5 = new CHAPACTER_INFO.gateInfo();
      gate_6_5.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_6_5.gateReward.lsSingleReward = new List<ushort>();gate_6_5.gateReward.lsTeamReward = new List<ushort>(); gate_6_5.monTypes = new List<ushort>();
      gate_6_5.tombType = "tomb6";
      gate_6_5.monType = 20130;
      gate_6_5.monTypes.Add((ushort)20130);
      gate_6_5.monTypes.Add((ushort)20127);
      gate_6_5.monTypes.Add((ushort)20129);
      gate_6_5.monLv = 58;
      gate_6_5.x = 1.51;
      gate_6_5.y = -0.74;
      gate_6_5.gateReward.coin = 290;
      gate_6_5.gateReward.exp = 3000;
      gate_6_5.gateReward.teamCoin = 290;
      gate_6_5.gateReward.teamExp = 3000;
      gate_6_5.gateReward.lsSingleReward.Add((ushort)11040);
      gate_6_5.gateReward.lsSingleReward.Add((ushort)11401);
      gate_6_5.gateReward.lsSingleReward.Add((ushort)11402);
      gate_6_5.gateReward.lsSingleReward.Add((ushort)11403);
      gate_6_5.gateReward.lsSingleReward.Add((ushort)10007);
      gate_6_5.gateReward.lsSingleReward.Add((ushort)10027);
      gate_6_5.gateReward.lsSingleReward.Add((ushort)10047);
      gate_6_5.gateReward.lsSingleReward.Add((ushort)10067);
      gate_6_5.gateReward.lsTeamReward.Add((ushort)11040);
      gate_6_5.gateReward.lsTeamReward.Add((ushort)11401);
      gate_6_5.gateReward.lsTeamReward.Add((ushort)11402);
      gate_6_5.gateReward.lsTeamReward.Add((ushort)11403);
      gate_6_5.gateReward.lsTeamReward.Add((ushort)10007);
      gate_6_5.gateReward.lsTeamReward.Add((ushort)10027);
      gate_6_5.gateReward.lsTeamReward.Add((ushort)10047);
      gate_6_5.gateReward.lsTeamReward.Add((ushort)10067);
      gate_6_5.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(1.75999999046326f, -0.75f));

      chapter.dChapterInfo["6"].Add("5", gate_6_5);

      CHAPACTER_INFO.gateInfo gate_6_6 = new CHAPACTER_INFO.gateInfo();
      gate_6_6.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_6_6.gateReward.lsSingleReward = new List<ushort>();gate_6_6.gateReward.lsTeamReward = new List<ushort>(); gate_6_6.monTypes = new List<ushort>();
      gate_6_6.tombType = "tomb6";
      // Worked value: 20026 + 6 = 20032.
      gate_6_6.monType = 20032;
      gate_6_6.monTypes.Add((ushort)20032);
      gate_6_6.monTypes.Add((ushort)20126);
      gate_6_6.monTypes.Add((ushort)20127);
      gate_6_6.monLv = 60;
      gate_6_6.x = 4.2;
      gate_6_6.y = 0.2;
      gate_6_6.gateReward.coin = 300;
      // Gate 6 exp is 9600 in chapter 6, the same figure as chapter 4's gate 7.
      gate_6_6.gateReward.exp = 9600;
      gate_6_6.gateReward.teamCoin = 300;
      gate_6_6.gateReward.teamExp = 9600;
      gate_6_6.gateReward.lsSingleReward.Add((ushort)11041);
      gate_6_6.gateReward.lsSingleReward.Add((ushort)11401);
      gate_6_6.gateReward.lsSingleReward.Add((ushort)11402);
      gate_6_6.gateReward.lsSingleReward.Add((ushort)11403);
      gate_6_6.gateReward.lsSingleReward.Add((ushort)11306);
      gate_6_6.gateReward.lsSingleReward.Add((ushort)9001);
      gate_6_6.gateReward.lsSingleReward.Add((ushort)9002);
      gate_6_6.gateReward.lsTeamReward.Add((ushort)11041);
      gate_6_6.gateReward.lsTeamReward.Add((ushort)11401);
      gate_6_6.gateReward.lsTeamReward.Add((ushort)11402);
      gate_6_6.gateReward.lsTeamReward.Add((ushort)11403);
      gate_6_6.gateReward.lsTeamReward.Add((ushort)11306);
      gate_6_6.gateReward.lsTeamReward.Add((ushort)9001);
      gate_6_6.gateReward.lsTeamReward.Add((ushort)9002);
      gate_6_6.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(2.68000006675720f, 0.360000014305115f));
      gate_6_6.lsMoveTo.Add(new CHAPACTER_INFO.POSITION(3.57999992370606f, -0.430000007152557f));

      chapter.dChapterInfo["6"].Add("6", gate_6_6);

      CHAPACTER_INFO.gateInfo gate_6_7 = new CHAPACTER_INFO.gateInfo();
      gate_6_7.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_6_7.gateReward.lsSingleReward = new List<ushort>();gate_6_7.gateReward.lsTeamReward = new List<ushort>(); gate_6_7.monTypes = new List<ushort>();
      gate_6_7.tombType = "tomb6";
      // Worked value: 20020 + 6 = 20026.
      gate_6_7.monType = 20026;
      gate_6_7.monTypes.Add((ushort)20026);
      gate_6_7.monTypes.Add((ushort)20130);
      gate_6_7.monTypes.Add((ushort)20128);
      gate_6_7.monLv = 62;
      gate_6_7.x = 5.30000019f;
      gate_6_7.y = 0.29000000f;
      gate_6_7.gateReward.coin = 310;
      // Worked value: 9600 × 1.5 = 14400.
      gate_6_7.gateReward.exp = 14400;
      gate_6_7.gateReward.teamCoin = 310;
      gate_6_7.gateReward.teamExp = 14400;
      gate_6_7.gateReward.lsSingleReward.Add((ushort)11042);
      gate_6_7.gateReward.lsSingleReward.Add((ushort)11403);
      gate_6_7.gateReward.lsSingleReward.Add((ushort)11306);
      // Here the second 113xx id is 11301 rather than 11300 + 6 + 1 = 11307, so chapter 6's gate 7
      // reuses chapter 1's id.
      gate_6_7.gateReward.lsSingleReward.Add((ushort)11301);
      gate_6_7.gateReward.lsSingleReward.Add((ushort)11091);
      gate_6_7.gateReward.lsSingleReward.Add((ushort)11092);
      gate_6_7.gateReward.lsSingleReward.Add((ushort)11094);
      gate_6_7.gateReward.lsSingleReward.Add((ushort)11095);
      gate_6_7.gateReward.lsSingleReward.Add((ushort)11096);
      gate_6_7.gateReward.lsSingleReward.Add((ushort)9009);
      gate_6_7.gateReward.lsSingleReward.Add((ushort)9001);
      gate_6_7.gateReward.lsSingleReward.Add((ushort)9002);
      gate_6_7.gateReward.lsSingleReward.Add((ushort)9003);
      gate_6_7.gateReward.lsSingleReward.Add((ushort)9004);
      gate_6_7.gateReward.lsTeamReward.Add((ushort)11042);
      gate_6_7.gateReward.lsTeamReward.Add((ushort)11403);
      gate_6_7.gateReward.lsTeamReward.Add((ushort)11306);
      gate_6_7.gateReward.lsTeamReward.Add((ushort)11301);
      gate_6_7.gateReward.lsTeamReward.Add((ushort)11091);
      gate_6_7.gateReward.lsTeamReward.Add((ushort)11092);
      gate_6_7.gateReward.lsTeamReward.Add((ushort)11094);
      gate_6_7.gateReward.lsTeamReward.Add((ushort)11095);
      gate_6_7.gateReward.lsTeamReward.Add((ushort)11096);
      gate_6_7.gateReward.lsTeamReward.Add((ushort)9009);
      gate_6_7.gateReward.lsTeamReward.Add((ushort)9001);
      gate_6_7.gateReward.lsTeamReward.Add((ushort)9002);
      gate_6_7.gateReward.lsTeamReward.Add((ushort)9003);
      gate_6_7.gateReward.lsTeamReward.Add((ushort)9004);
      // The final team-only 9006 of the last monster chapter; from here on no gate sets rewards.
      gate_6_7.gateReward.lsTeamReward.Add((ushort)9006);

      chapter.dChapterInfo["6"].Add("7", gate_6_7);

      // Chapters "101" to "103" use a different shape. Each gate sets only a position, an empty
      // lsMoveTo and sometimes a typeId. There are no tombType, monsters, level, rewards or reward
      // lists, so those fields keep their gateInfo defaults.
      chapter.dChapterInfo.Add("101", new Dictionary<string, CHAPACTER_INFO.gateInfo>());

      CHAPACTER_INFO.gateInfo gate_101_0 = new CHAPACTER_INFO.gateInfo();
      gate_101_0.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_101_0.x = -10.8000002f;
      gate_101_0.y = -1.5f;
      // typeId is set only in these chapters. Gates 4 and 8 of chapter 101 and gate 7 of chapter
      // 102 leave it unset.
      gate_101_0.typeId = 20601;
      chapter.dChapterInfo["101"].Add("0", gate_101_0);

      CHAPACTER_INFO.gateInfo gate_101_1 = new CHAPACTER_INFO.gateInfo();
      gate_101_1.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_101_1.x = 3.00999999046326f;
      gate_101_1.y = -0.129999995231628f;
      gate_101_1.typeId = 20604;
      chapter.dChapterInfo["101"].Add("1", gate_101_1);

      CHAPACTER_INFO.gateInfo gate_101_2 = new CHAPACTER_INFO.gateInfo();
      gate_101_2.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_101_2.x = -5.61000013351440f;
      gate_101_2.y = 1.73000001907349f;
      gate_101_2.typeId = 20602;
      chapter.dChapterInfo["101"].Add("2", gate_101_2);

      CHAPACTER_INFO.gateInfo gate_101_3 = new CHAPACTER_INFO.gateInfo();
      gate_101_3.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      // 7.99999999999976f is within 2.4e-13 of 8, far closer than the float spacing near 8 (about
      // 4.8e-7), so it rounds to exactly 8.0f.
      gate_101_3.x = 7.99999999999976f;
      gate_101_3.y = 3.05f;
      gate_101_3.typeId = 20605;
      chapter.dChapterInfo["101"].Add("3", gate_101_3);

      CHAPACTER_INFO.gateInfo gate_101_4 = new CHAPACTER_INFO.gateInfo();
      gate_101_4.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      // No typeId is set here, so this gate keeps the default value.
      gate_101_4.x = -10.8400001525879f;
      gate_101_4.y = 1.95000004768372f;
      chapter.dChapterInfo["101"].Add("4", gate_101_4);

      CHAPACTER_INFO.gateInfo gate_101_5 = new CHAPACTER_INFO.gateInfo();
      gate_101_5.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_101_5.x = -0.419999986886978f;
      gate_101_5.y = 0.870000004768372f;
      gate_101_5.typeId = 20603;
      chapter.dChapterInfo["101"].Add("5", gate_101_5);

      CHAPACTER_INFO.gateInfo gate_101_6 = new CHAPACTER_INFO.gateInfo();
      gate_101_6.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_101_6.x = -3.11999988555908f;
      gate_101_6.y = -0.490000009536743f;
      gate_101_6.typeId = 20501;
      chapter.dChapterInfo["101"].Add("6", gate_101_6);

      CHAPACTER_INFO.gateInfo gate_101_7 = new CHAPACTER_INFO.gateInfo();
      gate_101_7.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      // 5.7 is a plain double while y is an f-suffixed float; both are assigned to the same pair
      // of fields.
      gate_101_7.x = 5.7;
      gate_101_7.y = -0.850000023841858f;
      gate_101_7.typeId = 20502;
      chapter.dChapterInfo["101"].Add("7", gate_101_7);

      CHAPACTER_INFO.gateInfo gate_101_8 = new CHAPACTER_INFO.gateInfo();
      gate_101_8.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      // The last gate of chapter 101 mirrors gate 0: (10.8, -1.5) against (-10.8, -1.5). Chapter
      // 102 repeats both end points.
      gate_101_8.x = 10.8000001907349f;
      gate_101_8.y = -1.5f;
      chapter.dChapterInfo["101"].Add("8", gate_101_8);

      // Chapter 102 has eight gates, "0" to "7". Gates 1 to 6 share y ≈ -0.7 and have rising x
      // from -7.5 to 10.3.
      chapter.dChapterInfo.Add("102", new Dictionary<string, CHAPACTER_INFO.gateInfo>());

      CHAPACTER_INFO.gateInfo gate_102_0 = new CHAPACTER_INFO.gateInfo();
      gate_102_0.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_102_0.x = -10.8000002f;
      gate_102_0.y = -1.5f;
      // typeId 20603 is also used by gate 5 of chapter 101, so typeId values are not unique across
      // the table.
      gate_102_0.typeId = 20603;
      chapter.dChapterInfo["102"].Add("0", gate_102_0);

      CHAPACTER_INFO.gateInfo gate_102_1 = new CHAPACTER_INFO.gateInfo();
      gate_102_1.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_102_1.x = -7.5f;
      gate_102_1.y = -0.699999988079071f;
      gate_102_1.typeId = 20511;
      chapter.dChapterInfo["102"].Add("1", gate_102_1);

      CHAPACTER_INFO.gateInfo gate_102_2 = new CHAPACTER_INFO.gateInfo();
      gate_102_2.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_102_2.x = -2.2999999523162842f;
      gate_102_2.y = -0.699999988079071f;
      gate_102_2.typeId = 20512;
      chapter.dChapterInfo["102"].Add("2", gate_102_2);

      CHAPACTER_INFO.gateInfo gate_102_3 = new CHAPACTER_INFO.gateInfo();
      gate_102_3.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      // 0.3 is a plain double, while the other x values in this chapter are floats.
      gate_102_3.x = 0.3;
      gate_102_3.y = -0.699999988079071f;
      gate_102_3.typeId = 20513;
      chapter.dChapterInfo["102"].Add("3", gate_102_3);

      CHAPACTER_INFO.gateInfo gate_102_4 = new CHAPACTER_INFO.gateInfo();
      gate_102_4.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_102_4.x = 3.5f;
      gate_102_4.y = -0.699999988079071f;
      // typeId 20515 comes before 20514 here, so a typeId's order does not follow its gate key.
      gate_102_4.typeId = 20515;
      chapter.dChapterInfo["102"].Add("4", gate_102_4);

      CHAPACTER_INFO.gateInfo gate_102_5 = new CHAPACTER_INFO.gateInfo();
      gate_102_5.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_102_5.x = 7.5f;
      gate_102_5.y = -0.699999988079071f;
      gate_102_5.typeId = 20514;
      chapter.dChapterInfo["102"].Add("5", gate_102_5);

      CHAPACTER_INFO.gateInfo gate_102_6 = new CHAPACTER_INFO.gateInfo();
      gate_102_6.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_102_6.x = 10.3000001907349f;
      gate_102_6.y = -0.699999988079071f;
      gate_102_6.typeId = 20516;
      chapter.dChapterInfo["102"].Add("6", gate_102_6);

      CHAPACTER_INFO.gateInfo gate_102_7 = new CHAPACTER_INFO.gateInfo();
      gate_102_7.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_102_7.x = 10.8000001907349f;
      gate_102_7.y = -1.5f;
      // No typeId is set for this end gate, matching gate 8 of chapter 101.
      chapter.dChapterInfo["102"].Add("7", gate_102_7);

      // Chapter 103 holds three gates, "0" to "2", and has no gates at the ±10.8 end points.
      chapter.dChapterInfo.Add("103", new Dictionary<string, CHAPACTER_INFO.gateInfo>());

      CHAPACTER_INFO.gateInfo gate_103_0 = new CHAPACTER_INFO.gateInfo();
      gate_103_0.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_103_0.x = -7.0f;
      gate_103_0.y = 0.850000023841858f;
      gate_103_0.typeId = 20608;
      chapter.dChapterInfo["103"].Add("0", gate_103_0);

      CHAPACTER_INFO.gateInfo gate_103_1 = new CHAPACTER_INFO.gateInfo();
      gate_103_1.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      // Gates 1 and 2 of chapter 103 have identical positions and differ only in typeId (20609 and
      // 20610). Each is still its own entry under its own key.
      gate_103_1.x = -0.0299999993294477f;
      gate_103_1.y = -0.819999992847443f;
      gate_103_1.typeId = 20609;
      chapter.dChapterInfo["103"].Add("1", gate_103_1);

      CHAPACTER_INFO.gateInfo gate_103_2 = new CHAPACTER_INFO.gateInfo();
      gate_103_2.lsMoveTo = new List<CHAPACTER_INFO.POSITION>();
      gate_103_2.x = -0.0299999993294477f;
      gate_103_2.y = -0.819999992847443f;
      gate_103_2.typeId = 20610;
      chapter.dChapterInfo["103"].Add("2", gate_103_2);

      // LitJson serializes the object's public members into a single JSON string. The string-keyed
      // dictionaries become nested JSON objects keyed by chapter and then by gate.
      string str = JsonMapper.ToJson(chapter);

      // The text is parsed back into a generic JsonData tree, which is the form SaveJsonFile is
      // called with; the typed object is not passed on.
      JsonData objJson = JsonMapper.ToObject(str);
      // Hands the tree and the relative path _LDB/chapterConfigInfo.json to the resLoad singleton.
      // Any exception from the Add calls above prevents this call, so a half-built table never
      // reaches the save.
      Singleton<resLoad>.Instance.SaveJsonFile(objJson, "_LDB/chapterConfigInfo.json");
  }
}
