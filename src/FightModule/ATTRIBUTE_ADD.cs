/*
 * Each class here builds a fresh AnimArray and adds a single AP_ part instance to it. The part
 * type is fixed per class, so the result depends on no argument or stored value. Nothing is shared
 * between the classes or between calls. Each call therefore hands the caller a new array and a new
 * part object, which it can change without affecting later calls.
 */
namespace FightModule
{
	public class Absorb_Phy
	{
		/// <summary>
		/// Returns a one-element array holding a new AP_Absorb_Phy. Resist_Phy and the other
		/// classes below follow this same pattern.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			// This is the only Add call, so the returned array holds exactly one part; adding
			// another part here would change what every caller of this class receives.
			arr.Add(new AP_Absorb_Phy());


			return arr;
		}
	}

	public class Absorb_Mag
	{
		/// <summary>
		/// Same one-part pattern as Absorb_Phy, with AP_Absorb_Mag as the part.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_Absorb_Mag());


			return arr;
		}
	}

	public class Absorb_Hurt
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_Absorb_Hurt());


			return arr;
		}
	}

	public class Resist_Phy
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_Resist_Phy());


			return arr;
		}
	}

	public class Resist_Mag
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_Resist_Mag());


			return arr;
		}
	}

	public class Resist_Hurt
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_Resist_Hurt());


			return arr;
		}
	}

	public class NLJB_BuffAdd
	{
		/// <summary>
		/// Same one-part pattern, built around AP_NLJB_BuffAdd; the SRFJ, MH, CS, CS2 and XMJJ
		/// classes differ only in which AP_ type they create.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_NLJB_BuffAdd());


			return arr;
		}
	}

	public class SRFJ_BuffAdd
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_SRFJ_BuffAdd());


			return arr;
		}
	}

	public class MH_BuffAdd
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_MH_BuffAdd());


			return arr;
		}
	}

	public class CS_BuffAdd
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_CS_BuffAdd());


			return arr;
		}
	}

	public class CS2_BuffAdd
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_CS2_BuffAdd());


			return arr;
		}
	}

	public class SPEED_SUB
	{
		/// <summary>
		/// SPEED_SUB and SPEED_ADD each wrap their own AP_ part type, so their behaviour lies
		/// entirely in those types and not in these factories.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_SPEED_SUB());


			return arr;
		}
	}

	public class SPEED_ADD
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_SPEED_ADD());


			return arr;
		}
	}

	/// <summary>
	/// Returns a new array holding only an AP_HP_ADD part.
	/// </summary>
	public class HP_ADD
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_HP_ADD());


			return arr;
		}
	}

	public class XMJJ_BuffAdd
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_XMJJ_BuffAdd());


			return arr;
		}
	}

	public class Common_XY
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			// The class name Common_XY and the part name AP_CommonXY_BuffAdd differ in form, so a
			// search by one name does not find the other; the Common_ classes below keep this
			// mapping.
			arr.Add(new AP_CommonXY_BuffAdd());


			return arr;
		}
	}

	public class Common_LJ
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_CommonLJ_BuffAdd());


			return arr;
		}
	}

	public class Common_LJ2
	{
		/// <summary>
		/// Common_LJ2 creates AP_CommonLJ2_BuffAdd, a separate type from the AP_CommonLJ_BuffAdd
		/// used by Common_LJ.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_CommonLJ2_BuffAdd());


			return arr;
		}
	}

	public class Common_RS
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_CommonRS_BuffAdd());


			return arr;
		}
	}

	public class Common_GZ
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_CommonGZ_BuffAdd());


			return arr;
		}
	}

	public class Common_JG
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_CommonJG_BuffAdd());


			return arr;
		}
	}

	public class Common_CR
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_CommonCR_BuffAdd());


			return arr;
		}
	}

	public class Common_DHD
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_CommonDHD_BuffAdd());


			return arr;
		}
	}

	public class Common_TWD
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_CommonTWD_BuffAdd());


			return arr;
		}
	}

	public class Common_ZD
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_CommonZD_BuffAdd());


			return arr;
		}
	}

	public class Common_KH
	{
		/// <summary>
		/// The last factory, for AP_CommonKH_BuffAdd; it builds a new array on every call, like all
		/// the others.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();
			arr.Add(new AP_CommonKH_BuffAdd());


			return arr;
		}
	}
}
