/*
 * Attack parts that drive a fighter's Spine animation and report hits and the end of the part
 * through OnHurt and OnEnd. The handler for the attack event is set before the animation starts.
 * Some parts load an effect when that event fires. Those parts use a shared wait counter that
 * starts at 2, so OnEnd fires only after both the effect and the named animation have finished,
 * whichever finishes first. Parts without an effect report one hit, OnHurt(1, 1), at the attack
 * event and end when their animation completes.
 */
using UnityEngine;

namespace FightModule
{
	public class AP_SR_SKL4 : AnimPart_Attack
	{
		public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
		{
			// Captured by both closures below; each finishing source subtracts one, so the second
			// to finish brings it to 0 and calls OnEnd.
			int wait = 2;
			// Replaces any earlier handler on gfo.sp, and it must be set before play so the attack
			// event raised by skill3_1 starts the effect load.
			gfo.sp.onAttackEvent = delegate ()
			{
				EffectPlayer.Load((uint)1304, delegate (FightEffect eff)
				{
					// When no effect loads, one hit is reported and the part ends at once; the
					// later skill3_1 callback then only takes wait from 2 to 1 and does not call
					// OnEnd a second time.
					if (null == eff)
					{
						OnHurt(1, 1);
						OnEnd();
						return;
					}

					// Hit counts come from the effect, so the number and timing of OnHurt calls
					// follow its cur and count values.
					eff.OnHurt = delegate (int cur, int count)
					{
						OnHurt(cur, count);
					};

					eff.OnEnd = delegate ()
					{
						wait--;
						if (wait == 0)
						{
							OnEnd();
						}
					};

					// The effect plays against the given target rather than a fixed slot.
					eff.Play(gfo, target);
				});
			};

			gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
				SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,

				delegate (string str)
				{
					// Here OnEnd is called through wait, in the same way as the effect's own OnEnd.
					if (str == "skill3_1")
					{
						// Example: if the effect ends first, wait goes 2 to 1 there and reaches 0
						// here, so OnEnd runs from this callback.
						wait--;
						if (wait == 0)
						{
							OnEnd();

							return;
						}
					}
				},

				"skill3_1", "idle"
				));
		}
	}
    public class AP_SR_SKL5 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // No effect is loaded; the attack event alone reports a single hit of 1 of 1.
            gfo.sp.onAttackEvent = delegate ()
            {
                OnHurt(1, 1);
            };
            // Chooses skill4_1 when gfo.pos == target and skill4_2 otherwise; each branch ends
            // only on its own animation name.
            if (gfo.pos == target)
            {
                gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
                    SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,

                    delegate (string str)
                    {
                        if (str == "skill4_1")
                        {
                            OnEnd();

                            return;
                        }
                    },

                    "skill4_1", "idle"
                    ));
            }
            else
            {
                gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
                    SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,

                    delegate (string str)
                    {
                        if (str == "skill4_2")
                        {
                            OnEnd();

                            return;
                        }
                    },

                    "skill4_2", "idle"
                    ));
            }
           
        }
    }
    public class AP_SR_SKL6 : AnimPart_Attack
    {
        public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
        {
            // Same pattern as AP_SR_SKL5 without the position check: one hit on the attack event,
            // and OnEnd when skill5 completes.
            gfo.sp.onAttackEvent = delegate ()
			{
                OnHurt(1, 1);
			};

            gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,

                delegate (string str)
                {
                    if (str == "skill5")
                    {
                        OnEnd();

                        return;
                    }
                },

                "skill5", "idle"
                ));
        }
    }

	public class AP_SR_SKL7 : AnimPart_Attack
	{
		public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
		{
			// Same two-source countdown as AP_SR_SKL4, here with effect 1307 and animation skill6.
			int wait = 2;
			gfo.sp.onAttackEvent = delegate ()
			{
				EffectPlayer.Load((uint)1307, delegate (FightEffect eff)
				{
					if (null == eff)
					{
						OnHurt(1, 1);
						OnEnd();
						return;
					}

					eff.OnHurt = delegate (int cur, int count)
					{
						OnHurt(cur, count);
					};

					eff.OnEnd = delegate ()
					{
						wait--;
						if (wait == 0)
						{
							OnEnd();
						}
					};

					eff.Play(gfo, target);
				});
			};

			gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
				SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,

				delegate (string str)
				{
					// Only the skill6 name decrements wait, so callbacks for other names such as
					// idle leave the count unchanged.
					if (str == "skill6")
					{
						wait--;
						if (wait == 0)
						{
							OnEnd();

							return;
						}
					}
				},

				"skill6", "idle"
				));
		}
	}

	public class AP_SR_SKL8 : AnimPart_Attack
	{
		public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
		{
			// Same two-source countdown as AP_SR_SKL4, with effect 1308 and animation skill7.
			int wait = 2;
			gfo.sp.onAttackEvent = delegate ()
			{
				EffectPlayer.Load((uint)1308, delegate (FightEffect eff)
				{
					if (null == eff)
					{
						OnHurt(1, 1);
						OnEnd();
						return;
					}

					eff.OnHurt = delegate (int cur, int count)
					{
						OnHurt(cur, count);
					};

					eff.OnEnd = delegate ()
					{
						wait--;
						if (wait == 0)
						{
							OnEnd();
						}
					};

					// The effect targets the given target; its OnEnd and the skill7 callback each
					// take wait down by one.
					eff.Play(gfo, target);
				});
			};

			gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
				SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,

				delegate (string str)
				{
					if (str == "skill7")
					{
						wait--;
						if (wait == 0)
						{
							OnEnd();

							return;
						}
					}
				},

				"skill7", "idle"
				));
		}
	}
}
