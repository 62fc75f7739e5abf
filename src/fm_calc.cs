/*
 * Computes how a hit's damage is split across multi-hit attacks and where an attacker stands, by
 * moving a target position along x by camp and nudging it back along z.
 */
using UnityEngine;

public class fm_calc 
{

	public int CalcHurt(FightModule.AnimPartInterface api, uint sklId, int hp, int lost, int atkNum, int atkCount)
	{
		// Only the last hit returns the remainder: with hp 100, 3 hits and lost 66, the calls
		// return 33, 33, then 34.
		if (atkNum == atkCount) {
			ShowHarmValue.flag = true;
			return (hp-lost);
		} else {
			if (ShowHarmValue.flag)
			{
				ShowHarmValue.flag = false;
			}
			return (hp/atkCount);
		}
	}

	static public Vector3 CalcSklAttackPos(FightModule.StagePos obj, Vector3 atkPos, FightModule.FightObjCamp camp, uint sklId)
	{
		// A zero skill id leaves the position unchanged.
		if (sklId != 0)
		{
			ldbDefine.SKILL_DES skillDesInfo = Common.Singleton<GameData>.Instance._ldb.getSkillDesInfo((ushort)sklId);

			float attackRange = (float)skillDesInfo.attackRange;

			// The offset is applied only when the two camps differ.
			if(obj.camp != camp)
			{
				switch(obj.camp)
				{
				case FightModule.FightObjCamp.Red:
					atkPos.x -= attackRange;
					break;
				case FightModule.FightObjCamp.Blue:
					atkPos.x += attackRange;
					break;
				}
				atkPos.z -= 0.11f;
			}
		}

		return atkPos;
	}

	/// <summary>
	/// Uses a fixed 2.0 offset per camp instead of a skill range.
	/// </summary>
	static public Vector3 CalcJobAttackPos(FightModule.StagePos obj, Vector3 atkPos, FightModule.FightObjCamp camp, uint jobId) {
		if(camp == FightModule.FightObjCamp.Blue){
			atkPos.x -= 2.0f;
		}else if(camp == FightModule.FightObjCamp.Red){
			atkPos.x += 2.0f;
		}
		
		atkPos.z -= 0.11f;
		
		return atkPos;
	}
}
