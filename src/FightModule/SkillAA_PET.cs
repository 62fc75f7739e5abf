/*
 * Maps each SkillAA_PET_ skill class to an animation array built from AP_Monster_ step objects.
 * Each class has an empty constructor and a static MakeAnimArray that creates a new AnimArray,
 * adds its steps and returns it. Callers therefore need no instance and get a separate array on
 * every call. The XMPF, XMCR, XMZJ, XMJZ and XMCS classes place their skill step between two
 * AP_Monster_Move steps. Every other class, including XMSL and XMHH, holds only its skill step.
 * The step objects come from the AP_Monster_ family, even though the classes are named
 * SkillAA_PET_.
 */
namespace FightModule
{
	public class SkillAA_PET_ZHSQSkill
	{
		/// <summary>
		/// Empty constructor; the class keeps no state.
		/// </summary>
		public SkillAA_PET_ZHSQSkill()
		{
		}

		/// <summary>
		/// Returns a one-entry array holding AP_Monster_ZHSQSkill, with no move steps.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_ZHSQSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_ZHBQSkill
	{
		public SkillAA_PET_ZHBQSkill()
		{
		}

		/// <summary>
		/// The ZH-prefixed classes from ZHBQ to ZHJL follow the same one-entry pattern, each with
		/// its matching AP_Monster_ZH step.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_ZHBQSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_ZHHDSkill
	{
		public SkillAA_PET_ZHHDSkill()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_ZHHDSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_ZHFLSkill
	{
		public SkillAA_PET_ZHFLSkill()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_ZHFLSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_ZHBFSkill
	{
		public SkillAA_PET_ZHBFSkill()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_ZHBFSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_ZHYCSkill
	{
		public SkillAA_PET_ZHYCSkill()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_ZHYCSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_ZHYLSkill
	{
		public SkillAA_PET_ZHYLSkill()
		{
		}

		/// <summary>
		/// Holds only AP_Monster_ZHYLSkill.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_ZHYLSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_ZHEMSkill
	{
		public SkillAA_PET_ZHEMSkill()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_ZHEMSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_ZHXSSkill
	{
		public SkillAA_PET_ZHXSSkill()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_ZHXSSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_ZHJLSkill
	{
		public SkillAA_PET_ZHJLSkill()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_ZHJLSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_WZQYSkill
	{
		public SkillAA_PET_WZQYSkill()
		{
		}

		/// <summary>
		/// The WZ-prefixed classes each build a one-entry array from their matching AP_Monster_WZ
		/// step.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_WZQYSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_WZZRSkill
	{
		public SkillAA_PET_WZZRSkill()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_WZZRSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_WZFYSkill
	{
		public SkillAA_PET_WZFYSkill()
		{
		}

		/// <summary>
		/// Holds only AP_Monster_WZFYSkill; no move is added.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_WZFYSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_WZSHSkill
	{
		public SkillAA_PET_WZSHSkill()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_WZSHSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_WZHRSkill
	{
		public SkillAA_PET_WZHRSkill()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_WZHRSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_WZTLSkill
	{
		public SkillAA_PET_WZTLSkill()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_WZTLSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_WZMJSkill
	{
		public SkillAA_PET_WZMJSkill()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_WZMJSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_TYYZSkill
	{
		public SkillAA_PET_TYYZSkill()
		{
		}

		/// <summary>
		/// The TY-prefixed classes, from TYYZ to TYHB, also return a single step each.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_TYYZSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_TYFYSkill
	{
		public SkillAA_PET_TYFYSkill()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_TYFYSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_TYCBSkill
	{
		public SkillAA_PET_TYCBSkill()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_TYCBSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_TYRZSkill
	{
		public SkillAA_PET_TYRZSkill()
		{
		}

		/// <summary>
		/// Holds only AP_Monster_TYRZSkill.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_TYRZSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_TYHBSkill
	{
		public SkillAA_PET_TYHBSkill()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_TYHBSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_XMPFSkill
	{
		public SkillAA_PET_XMPFSkill()
		{
		}

		/// <summary>
		/// Three entries in order: a move, AP_Monster_XMPFSkill, then a second, separately created
		/// move.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			// The leading move comes before the skill step; AP_Monster_Move is shared with the
			// boss skill arrays.
			animArray.Add(new AP_Monster_Move());
			animArray.Add(new AP_Monster_XMPFSkill());
			// The closing move is a new object, not the one added above.
			animArray.Add(new AP_Monster_Move());
			return animArray;
		}
	}

	public class SkillAA_PET_XMCRSkill
	{
		public SkillAA_PET_XMCRSkill()
		{
		}

		/// <summary>
		/// XMCR uses the same move, skill, move order as XMPF.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_Move());
			animArray.Add(new AP_Monster_XMCRSkill());
			animArray.Add(new AP_Monster_Move());
			return animArray;
		}
	}

	public class SkillAA_PET_XMZJSkill
	{
		public SkillAA_PET_XMZJSkill()
		{
		}

		/// <summary>
		/// XMZJ follows the move, skill, move order.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_Move());
			animArray.Add(new AP_Monster_XMZJSkill());
			animArray.Add(new AP_Monster_Move());
			return animArray;
		}
	}

	public class SkillAA_PET_XMJZSkill
	{
		public SkillAA_PET_XMJZSkill()
		{
		}

		/// <summary>
		/// XMJZ follows the move, skill, move order.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_Move());
			animArray.Add(new AP_Monster_XMJZSkill());
			animArray.Add(new AP_Monster_Move());
			return animArray;
		}
	}

	public class SkillAA_PET_XMCSSkill
	{
		public SkillAA_PET_XMCSSkill()
		{
		}

		/// <summary>
		/// XMCS is the last XM class with surrounding moves.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_Move());
			animArray.Add(new AP_Monster_XMCSSkill());
			animArray.Add(new AP_Monster_Move());
			return animArray;
		}
	}

	public class SkillAA_PET_XMSLSkill
	{
		public SkillAA_PET_XMSLSkill()
		{
		}

		/// <summary>
		/// XMSL drops the move steps that the earlier XM classes use and holds only its skill step.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_XMSLSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_XMHHSkill
	{
		public SkillAA_PET_XMHHSkill()
		{
		}

		/// <summary>
		/// XMHH also holds only its skill step, with no moves.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_XMHHSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_WZZBSkill
	{
		public SkillAA_PET_WZZBSkill()
		{
		}

		/// <summary>
		/// WZZB, WZJW and WZJF are one-entry arrays, like the other WZ classes above.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_WZZBSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_WZJWSkill
	{
		public SkillAA_PET_WZJWSkill()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_WZJWSkill());
			return animArray;
		}
	}

	public class SkillAA_PET_WZJFSkill
	{
		public SkillAA_PET_WZJFSkill()
		{
		}

		/// <summary>
		/// Holds only AP_Monster_WZJFSkill.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_Monster_WZJFSkill());
			return animArray;
		}
	}
}
