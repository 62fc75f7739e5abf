/*
 * Builds animation arrays for the SKLAA_YH_ skills. Each class has an empty constructor and a
 * static MakeAnimArray that creates a new AnimArray holding a single step, AP_YH_SKL1 through
 * AP_YH_SKL8 to match the class number. Unlike the SR skills, none of these adds a move step.
 */
namespace FightModule
{
	public class SKLAA_YH_1
	{
		public SKLAA_YH_1()
		{
		}

		/// <summary>
		/// Returns a one-entry array with AP_YH_SKL1; a fresh array is built on each call.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_YH_SKL1());
			return animArray;
		}
	}

	public class SKLAA_YH_2
	{
		public SKLAA_YH_2()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_YH_SKL2());
			return animArray;
		}
	}

	public class SKLAA_YH_3
	{
		public SKLAA_YH_3()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_YH_SKL3());
			return animArray;
		}
	}

	public class SKLAA_YH_4
	{
		public SKLAA_YH_4()
		{
		}

		/// <summary>
		/// Same single-step pattern, holding AP_YH_SKL4.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_YH_SKL4());
			return animArray;
		}
	}

	public class SKLAA_YH_5
	{
		public SKLAA_YH_5()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_YH_SKL5());
			return animArray;
		}
	}

	public class SKLAA_YH_6
	{
		public SKLAA_YH_6()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_YH_SKL6());
			return animArray;
		}
	}

	public class SKLAA_YH_7
	{
		public SKLAA_YH_7()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_YH_SKL7());
			return animArray;
		}
	}

	public class SKLAA_YH_8
	{
		public SKLAA_YH_8()
		{
		}

		/// <summary>
		/// Holds only AP_YH_SKL8, the last in the numbered series.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_YH_SKL8());
			return animArray;
		}
	}
}
