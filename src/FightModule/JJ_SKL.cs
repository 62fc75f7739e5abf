/*
 * Eight factories build the animation arrays for the JJ skills, with a new array on every call.
 * SKLAA_JJ_1 to SKLAA_JJ_4 surround their skill part with AP_JJ_MoveGo and AP_JJ_MoveBack pairs,
 * five parts in all. SKLAA_JJ_5 to SKLAA_JJ_8 hold only their skill part.
 */
namespace FightModule
{
	public class SKLAA_JJ_1
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			// Array layout here is MoveGo, MoveBack, AP_JJ_SKL1, MoveGo, MoveBack, five entries;
			// SKLAA_JJ_2 to SKLAA_JJ_4 use the same layout, and each Add creates a separate
			// instance.
			arr.Add(new AP_JJ_MoveGo());
			arr.Add(new AP_JJ_MoveBack());

			arr.Add(new AP_JJ_SKL1());

			arr.Add(new AP_JJ_MoveGo());
			arr.Add(new AP_JJ_MoveBack());

			return arr;
		}
	}

	public class SKLAA_JJ_2
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			arr.Add(new AP_JJ_MoveGo());
			arr.Add(new AP_JJ_MoveBack());

			arr.Add(new AP_JJ_SKL2());

			arr.Add(new AP_JJ_MoveGo());
			arr.Add(new AP_JJ_MoveBack());

			return arr;
		}
	}

	public class SKLAA_JJ_3
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			arr.Add(new AP_JJ_MoveGo());
			arr.Add(new AP_JJ_MoveBack());

			arr.Add(new AP_JJ_SKL3());

			arr.Add(new AP_JJ_MoveGo());
			arr.Add(new AP_JJ_MoveBack());

			return arr;
		}
	}

	public class SKLAA_JJ_4
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			arr.Add(new AP_JJ_MoveGo());
			arr.Add(new AP_JJ_MoveBack());

			arr.Add(new AP_JJ_SKL4());

			arr.Add(new AP_JJ_MoveGo());
			arr.Add(new AP_JJ_MoveBack());

			return arr;
		}
	}

	public class SKLAA_JJ_5
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			// Unlike SKLAA_JJ_1 to SKLAA_JJ_4, no MoveGo or MoveBack parts are added, so the array
			// holds one element.
			arr.Add(new AP_JJ_SKL5());

			return arr;
		}
	}

	public class SKLAA_JJ_6
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			arr.Add(new AP_JJ_SKL6());

			return arr;
		}
	}

	public class SKLAA_JJ_7
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			arr.Add(new AP_JJ_SKL7());

			return arr;
		}
	}

	public class SKLAA_JJ_8
	{
		public static AnimArray MakeAnimArray()
		{
			AnimArray arr = new AnimArray();

			arr.Add(new AP_JJ_SKL8());

			return arr;
		}
	}
}
