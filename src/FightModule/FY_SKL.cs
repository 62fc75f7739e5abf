/*
 * Eight factory classes, SKLAA_FY_1 to SKLAA_FY_8, each return a new AnimArray holding one part.
 * The part is AP_FY_SKL1 to AP_FY_SKL8 to match the class number. Nothing is cached or shared
 * between calls, so each call gets its own array and part.
 */
namespace FightModule
{
	public class SKLAA_FY_1
	{
		/// <summary>
		/// No movement parts are added, unlike the first four JJ skills, so this array holds only
		/// the skill part.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			arr.Add(new AP_FY_SKL1());

			return arr;
		}
	}

	public class SKLAA_FY_2
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			arr.Add(new AP_FY_SKL2());

			return arr;
		}
	}

	public class SKLAA_FY_3
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			arr.Add(new AP_FY_SKL3());

			return arr;
		}
	}

	public class SKLAA_FY_4
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			arr.Add(new AP_FY_SKL4());

			return arr;
		}
	}

	public class SKLAA_FY_5
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			// Same single-part pattern with AP_FY_SKL5; the numbers of the class and the part
			// always match in this file.
			arr.Add(new AP_FY_SKL5());

			return arr;
		}
	}

	public class SKLAA_FY_6
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			arr.Add(new AP_FY_SKL6());

			return arr;
		}
	}

	public class SKLAA_FY_7
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			arr.Add(new AP_FY_SKL7());

			return arr;
		}
	}

	public class SKLAA_FY_8
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			arr.Add(new AP_FY_SKL8());

			return arr;
		}
	}
}
