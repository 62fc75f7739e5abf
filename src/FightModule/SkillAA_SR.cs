/*
 * Builds animation arrays for the SKLAA_SR_ skills from AP_SR_ step objects. Each class has an
 * empty constructor and a static MakeAnimArray that returns a new AnimArray on every call.
 * SKLAA_SR_1 and SKLAA_SR_2 place their skill step between two AP_SR_Move steps, while SKLAA_SR_3
 * to SKLAA_SR_8 each hold only their AP_SR_SKL step.
 */
namespace FightModule
{
	public class SKLAA_SR_1
	{
		public SKLAA_SR_1()
		{
		}

		/// <summary>
		/// Three entries: an AP_SR_Move, AP_SR_SKL1, then a second, separate AP_SR_Move.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_SR_Move());
			animArray.Add(new AP_SR_SKL1());
			animArray.Add(new AP_SR_Move());
			return animArray;
		}
	}

	public class SKLAA_SR_2
	{
		public SKLAA_SR_2()
		{
		}

		/// <summary>
		/// Same move, skill, move order around AP_SR_SKL2.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_SR_Move());
			animArray.Add(new AP_SR_SKL2());
			animArray.Add(new AP_SR_Move());
			return animArray;
		}
	}

	public class SKLAA_SR_3
	{
		public SKLAA_SR_3()
		{
		}

		/// <summary>
		/// From SKLAA_SR_3 onward, each array holds just its matching AP_SR_SKL step, with no move.
		/// </summary>
		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_SR_SKL3());
			return animArray;
		}
	}

	public class SKLAA_SR_4
	{
		public SKLAA_SR_4()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_SR_SKL4());
			return animArray;
		}
	}

	public class SKLAA_SR_5
	{
		public SKLAA_SR_5()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_SR_SKL5());
			return animArray;
		}
	}

	public class SKLAA_SR_6
	{
		public SKLAA_SR_6()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_SR_SKL6());
			return animArray;
		}
	}

	public class SKLAA_SR_7
	{
		public SKLAA_SR_7()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_SR_SKL7());
			return animArray;
		}
	}

	public class SKLAA_SR_8
	{
		public SKLAA_SR_8()
		{
		}

		public static AnimArray MakeAnimArray()
		{
			AnimArray animArray = new AnimArray();
			animArray.Add(new AP_SR_SKL8());
			return animArray;
		}
	}
}
