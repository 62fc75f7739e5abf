/*
 * Maps each boss skill class to a fixed list of animation steps. Each class has only an empty
 * constructor and a static MakeAnimArray. That method creates a new AnimArray, adds one or more
 * freshly built AP_ step objects and returns it, so callers need no instance and never share an
 * array between calls. Some skills place their AP_BOSS_ step between two AP_Monster_Move steps,
 * and SkillAA_BOSS_SNSKILL2 adds a move only after its step. The remaining skills hold their
 * AP_BOSS_ step alone. Changing what a skill contains means editing its Add calls here.
 */
namespace FightModule
{
	public class SkillAA_BOSS_YLSKILL1
	{
		/// <summary>
		/// Empty constructor; nothing is stored, because MakeAnimArray is static and builds
		/// everything per call.
		/// </summary>
		public SkillAA_BOSS_YLSKILL1()
		{
		}

		/// <summary>
		/// Builds three entries in this order: a move, the AP_BOSS_YLSKILL1 step, then a second
		/// move.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			// The leading move step comes before the skill step.
			animArray.Add(new AP_Monster_Move());
			animArray.Add(new AP_BOSS_YLSKILL1());
			// A second new AP_Monster_Move rather than the first one reused, so the two move
			// entries are distinct objects.
			animArray.Add(new AP_Monster_Move());
			return animArray;
		}
	}

	public class SkillAA_BOSS_YLSKILL2
	{
		public SkillAA_BOSS_YLSKILL2()
		{
		}

		/// <summary>
		/// Holds only AP_BOSS_YLSKILL2, with no move before or after it, unlike YLSKILL1 above.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_YLSKILL2());
			return animArray;
		}
	}

	public class SkillAA_BOSS_GMSKILL1
	{
		public SkillAA_BOSS_GMSKILL1()
		{
		}

		/// <summary>
		/// GMSKILL1 through GMSKILL4 each return a one-entry array holding the matching
		/// AP_BOSS_GMSKILL step and no move.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_GMSKILL1());
			return animArray;
		}
	}

	public class SkillAA_BOSS_GMSKILL2
	{
		public SkillAA_BOSS_GMSKILL2()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_GMSKILL2());
			return animArray;
		}
	}

	public class SkillAA_BOSS_GMSKILL3
	{
		public SkillAA_BOSS_GMSKILL3()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_GMSKILL3());
			return animArray;
		}
	}

	public class SkillAA_BOSS_GMSKILL4
	{
		public SkillAA_BOSS_GMSKILL4()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_GMSKILL4());
			return animArray;
		}
	}

	public class SkillAA_BOSS_PHLSKILL1
	{
		public SkillAA_BOSS_PHLSKILL1()
		{
		}

		/// <summary>
		/// Uses the same move, skill, move shape as YLSKILL1, with AP_BOSS_PHLSKILL1 in the middle.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_Move());
			animArray.Add(new AP_BOSS_PHLSKILL1());
			// The closing move step is added after the skill step, matching the leading one.
			animArray.Add(new AP_Monster_Move());
			return animArray;
		}
	}

	public class SkillAA_BOSS_PHLSKILL2
	{
		public SkillAA_BOSS_PHLSKILL2()
		{
		}

		/// <summary>
		/// PHLSKILL2 and PHLSKILL3 leave out the surrounding moves and hold only their own step.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_PHLSKILL2());
			return animArray;
		}
	}

	public class SkillAA_BOSS_PHLSKILL3
	{
		public SkillAA_BOSS_PHLSKILL3()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_PHLSKILL3());
			return animArray;
		}
	}

	public class SkillAA_BOSS_DJSKILL1
	{
		public SkillAA_BOSS_DJSKILL1()
		{
		}

		/// <summary>
		/// DJSKILL1, DJSKILL2, DJFUHUO and DJSKILL3 each build a one-entry array. DJFUHUO keeps the
		/// same pattern despite its different suffix.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_DJSKILL1());
			return animArray;
		}
	}

	public class SkillAA_BOSS_DJSKILL2
	{
		public SkillAA_BOSS_DJSKILL2()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_DJSKILL2());
			return animArray;
		}
	}

	public class SkillAA_BOSS_DJFUHUO
	{
		public SkillAA_BOSS_DJFUHUO()
		{
		}

		/// <summary>
		/// Holds only the AP_BOSS_DJFUHUO step.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_DJFUHUO());
			return animArray;
		}
	}

	public class SkillAA_BOSS_DJSKILL3
	{
		public SkillAA_BOSS_DJSKILL3()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_DJSKILL3());
			return animArray;
		}
	}

	public class SkillAA_BOSS_RBSKILL2
	{
		public SkillAA_BOSS_RBSKILL2()
		{
		}

		/// <summary>
		/// RBSKILL2 and RBSKILL3 are one-entry arrays holding their AP_BOSS_RBSKILL step.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_RBSKILL2());
			return animArray;
		}
	}

	public class SkillAA_BOSS_RBSKILL3
	{
		public SkillAA_BOSS_RBSKILL3()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_RBSKILL3());
			return animArray;
		}
	}

	public class SkillAA_BOSS_BJSKILL1
	{
		public SkillAA_BOSS_BJSKILL1()
		{
		}

		/// <summary>
		/// BJSKILL1 to BJSKILL5 each hold a single AP_BOSS_BJSKILL step with no move steps.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_BJSKILL1());
			return animArray;
		}
	}

	public class SkillAA_BOSS_BJSKILL2
	{
		public SkillAA_BOSS_BJSKILL2()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_BJSKILL2());
			return animArray;
		}
	}

	public class SkillAA_BOSS_BJSKILL3
	{
		public SkillAA_BOSS_BJSKILL3()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_BJSKILL3());
			return animArray;
		}
	}

	public class SkillAA_BOSS_BJSKILL4
	{
		public SkillAA_BOSS_BJSKILL4()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_BJSKILL4());
			return animArray;
		}
	}

	public class SkillAA_BOSS_BJSKILL5
	{
		public SkillAA_BOSS_BJSKILL5()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_BJSKILL5());
			return animArray;
		}
	}

	public class SkillAA_BOSS_WXLSKILL2
	{
		public SkillAA_BOSS_WXLSKILL2()
		{
		}

		/// <summary>
		/// WXLSKILL2 and WXLSKILL3 hold one step each.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_WXLSKILL2());
			return animArray;
		}
	}

	public class SkillAA_BOSS_WXLSKILL3
	{
		public SkillAA_BOSS_WXLSKILL3()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_WXLSKILL3());
			return animArray;
		}
	}

	public class SkillAA_BOSS_TWSKILL2
	{
		public SkillAA_BOSS_TWSKILL2()
		{
		}

		/// <summary>
		/// TWSKILL2 and TWSKILL3 hold one step each.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_TWSKILL2());
			return animArray;
		}
	}

	public class SkillAA_BOSS_TWSKILL3
	{
		public SkillAA_BOSS_TWSKILL3()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_TWSKILL3());
			return animArray;
		}
	}

	public class SkillAA_BOSS_YJSKILL2
	{
		public SkillAA_BOSS_YJSKILL2()
		{
		}

		/// <summary>
		/// Three entries: AP_BOSS_YJSKILL2 sits between two separately created move steps.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_Move());
			animArray.Add(new AP_BOSS_YJSKILL2());
			animArray.Add(new AP_Monster_Move());
			return animArray;
		}
	}

	public class SkillAA_BOSS_YJSKILL3
	{
		public SkillAA_BOSS_YJSKILL3()
		{
		}

		/// <summary>
		/// YJSKILL3 repeats the move, skill, move order of YJSKILL2.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_Move());
			animArray.Add(new AP_BOSS_YJSKILL3());
			animArray.Add(new AP_Monster_Move());
			return animArray;
		}
	}

	public class SkillAA_BOSS_YJSKILL4
	{
		public SkillAA_BOSS_YJSKILL4()
		{
		}

		/// <summary>
		/// Unlike YJSKILL2 and YJSKILL3, YJSKILL4 holds only its skill step, with no moves around
		/// it.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_YJSKILL4());
			return animArray;
		}
	}

	public class SkillAA_BOSS_WWSKILL2
	{
		public SkillAA_BOSS_WWSKILL2()
		{
		}

		/// <summary>
		/// WWSKILL2 and WWSKILL3 are one-entry arrays.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_WWSKILL2());
			return animArray;
		}
	}

	public class SkillAA_BOSS_WWSKILL3
	{
		public SkillAA_BOSS_WWSKILL3()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_WWSKILL3());
			return animArray;
		}
	}

	public class SkillAA_BOSS_MMWCSKILL1
	{
		public SkillAA_BOSS_MMWCSKILL1()
		{
		}

		/// <summary>
		/// MMWCSKILL1 to MMWCSKILL3 each add just their matching AP_BOSS_MMWCSKILL step.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_MMWCSKILL1());
			return animArray;
		}
	}

	public class SkillAA_BOSS_MMWCSKILL2
	{
		public SkillAA_BOSS_MMWCSKILL2()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_MMWCSKILL2());
			return animArray;
		}
	}

	public class SkillAA_BOSS_MMWCSKILL3
	{
		public SkillAA_BOSS_MMWCSKILL3()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_MMWCSKILL3());
			return animArray;
		}
	}

	public class SkillAA_BOSS_SHSKILL1
	{
		public SkillAA_BOSS_SHSKILL1()
		{
		}

		/// <summary>
		/// SHSKILL1 and SHSKILL2 hold one step each.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_SHSKILL1());
			return animArray;
		}
	}

	public class SkillAA_BOSS_SHSKILL2
	{
		public SkillAA_BOSS_SHSKILL2()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_SHSKILL2());
			return animArray;
		}
	}

	public class SkillAA_BOSS_LSMSKILL1
	{
		public SkillAA_BOSS_LSMSKILL1()
		{
		}

		/// <summary>
		/// LSMSKILL1 to LSMSKILL3 each hold one step.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_LSMSKILL1());
			return animArray;
		}
	}

	public class SkillAA_BOSS_LSMSKILL2
	{
		public SkillAA_BOSS_LSMSKILL2()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_LSMSKILL2());
			return animArray;
		}
	}

	public class SkillAA_BOSS_LSMSKILL3
	{
		public SkillAA_BOSS_LSMSKILL3()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_LSMSKILL3());
			return animArray;
		}
	}

	public class SkillAA_BOSS_SNSKILL2
	{
		public SkillAA_BOSS_SNSKILL2()
		{
		}

		/// <summary>
		/// Builds two entries: AP_BOSS_SNSKILL2 first, then a single AP_Monster_Move. There is no
		/// move before the skill step, unlike the three-entry skills in this file.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			// The skill step is added first, so the move comes after it in the array.
			animArray.Add(new AP_BOSS_SNSKILL2());
			animArray.Add(new AP_Monster_Move());
			return animArray;
		}
	}

	public class SkillAA_BOSS_SNSKILL3
	{
		public SkillAA_BOSS_SNSKILL3()
		{
		}

		/// <summary>
		/// SNSKILL3 holds only its skill step, without the trailing move that SNSKILL2 adds.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_SNSKILL3());
			return animArray;
		}
	}

	public class SkillAA_BOSS_HHESKILL1
	{
		public SkillAA_BOSS_HHESKILL1()
		{
		}

		/// <summary>
		/// Same three-entry shape again: a move, AP_BOSS_HHESKILL1, then a second move.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_Move());
			animArray.Add(new AP_BOSS_HHESKILL1());
			animArray.Add(new AP_Monster_Move());
			return animArray;
		}
	}

	public class SkillAA_BOSS_HHESKILL2
	{
		public SkillAA_BOSS_HHESKILL2()
		{
		}

		/// <summary>
		/// HHESKILL2 holds a single step with no moves.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_HHESKILL2());
			return animArray;
		}
	}

	public class SkillAA_BOSS_DZSFSKILL2
	{
		public SkillAA_BOSS_DZSFSKILL2()
		{
		}

		/// <summary>
		/// Holds only AP_BOSS_DZSFSKILL2.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_DZSFSKILL2());
			return animArray;
		}
	}

	public class SkillAA_BOSS_SDSKILL1
	{
		public SkillAA_BOSS_SDSKILL1()
		{
		}

		/// <summary>
		/// SDSKILL1 and SDSKILL2 each hold one step, like most skills in this file.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_SDSKILL1());
			return animArray;
		}
	}

	public class SkillAA_BOSS_SDSKILL2
	{
		public SkillAA_BOSS_SDSKILL2()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_BOSS_SDSKILL2());
			return animArray;
		}
	}
}
