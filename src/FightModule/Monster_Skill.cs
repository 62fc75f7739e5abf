/*
 * Four factories build new arrays for monster skills. The two MOVE_ATTACK variants place an attack
 * between two separate AP_Monster_Move instances. The other two hold one part each.
 */
namespace FightModule
{
	public class SKLAA_PET_MOVE_ATTACK_1
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			// Order is move, attack, move, with three separate part objects;
			// SKLAA_PET_MOVE_ATTACK_2 differs only in using AP_Monster_Attack1_2.
			arr.Add(new AP_Monster_Move());
			arr.Add(new AP_Monster_Attack1());
			arr.Add(new AP_Monster_Move());
			return arr;
		}
	}
	public class SKLAA_PET_MOVE_ATTACK_2
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			arr.Add(new AP_Monster_Move());
			arr.Add(new AP_Monster_Attack1_2());
			arr.Add(new AP_Monster_Move());
			return arr;
		}
	}
	public class SKLAA_PET_ATTACK_1
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			arr.Add(new AP_Monster_Attack2());
			return arr;
		}
	}

	public class SkillAA_PET_ZHLHSkill
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_Monster_ZHLHSkill());
			return arr;
		}
	}
}
