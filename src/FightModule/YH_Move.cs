/*
 * A move part and eight attack parts animate one fighter. AP_YH_Move works out an attack position
 * from the target's fighter object, or from the stage position when there is none. It walks the
 * fighter there, then calls OnEnd and switches to idle. Attack parts with an effect load it on the
 * Spine attack event and share a wait counter of 2 with the animation's completion callback, so
 * OnEnd needs both to finish. SKL3 to SKL5 also copy the loaded effect with GameObject.Instantiate
 * and play the copies on fixed camp slots instead of the given target. In those parts only one
 * copy's callbacks are wired into the counter.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FightModule
{
	public class AP_YH_Move : AnimPart_Move
	{
		public override void Play(AnimPartInterface api, FIGHT_OBJECT gfo, StagePos target, uint sklId)
		{
			// A null result means no fighter object was found for the target, so the stage
			// position is used instead.
			FIGHT_OBJECT obj = api.GetGoFightObj(target);

			Vector3 pos = Vector3.zero;

			if (null == obj)
			{
				// Without an object the target's own stage coordinates feed the calculation; with
				// one, the live position of obj.tf_p is used, so a fighter that has moved is
				// tracked.
				pos = fm_calc.CalcSklAttackPos(gfo.pos, target.ToVector3(), target.camp, sklId);
			}
			else
			{
				pos = fm_calc.CalcSklAttackPos(gfo.pos, obj.tf_p.position, target.camp, sklId);
			}

			// A new objMove component is added on every Play call and used for this single move.
			objMove om = gfo.sp.gameObject.AddComponent<objMove>();



			// A single waypoint, so the move goes straight to the computed attack position.
			List<Vector3> vs = new List<Vector3>();
			vs.Add(pos);

			// Walk loops while objMove runs; its callback does nothing, so completion of the move,
			// not of the animation, ends this part.
			gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
				SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,

				delegate (string str)
				{

				},


				"walk"
				));



			// The callback runs when the move finishes; OnEnd is reported before idle starts, so
			// the next part begins while idle is being set.
			om.Move(vs, 12, true, delegate ()
			{
				OnEnd();

				gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
					SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,

					delegate (string str)
					{

					},


					"idle"
					));
			});
		}
	}



	public class AP_YH_SKL1 : AnimPart_Attack
	{
		public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
		{
			// Shared by the effect's OnEnd and the attack1 callback; OnEnd runs only when both
			// have decremented it.
			int wait = 2;
			gfo.sp.onAttackEvent = delegate ()
			{
				EffectPlayer.Load((uint)1401, delegate (FightEffect eff)
				{
					// If effect 1401 fails to load, one hit is reported and the part ends; the
					// attack1 callback later leaves wait at 1 and does not end it again.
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

					// Hits come from the effect's cur and count, and it plays on the given target.
					eff.Play(gfo, target);
				});
			};

			gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
				SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,

				delegate (string str)
				{
					// Example: if attack1 completes first, wait drops to 1 here, and the effect's
					// OnEnd later brings it to 0 and calls OnEnd.
					if (str == "attack1")
					{
						wait--;
						if (wait == 0)
						{
							OnEnd();

							return;
						}
					}
				},

				"attack1", "idle"
				));
		}
	}



	public class AP_YH_SKL2 : AnimPart_Attack
	{
		public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
		{
			// No effect: the attack event reports a single hit of 1 of 1, and skill1 completing
			// ends the part.
			gfo.sp.onAttackEvent = delegate ()
			{
				OnHurt(1, 1);
			};

			gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
				SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,

				delegate (string str)
				{
					if (str == "skill1")
					{
						OnEnd();

						return;
					}
				},

				"skill1", "idle"
				));
		}
	}

	public class AP_YH_SKL3 : AnimPart_Attack
	{
		public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
		{
			int wait = 2;
			gfo.sp.onAttackEvent = delegate ()
			{
				// Effect 1403 is loaded once and then duplicated, so two instances play from a
				// single load.
				EffectPlayer.Load((uint)1403, delegate (FightEffect eff)
				{
					if (null == eff)
					{
						OnHurt(1, 1);
						OnEnd();
						return;
					}

					// The copy is a separate object; only its OnHurt and OnEnd are set below, so
					// hits and the countdown follow the copy alone.
					GameObject go = GameObject.Instantiate(eff.gameObject);

					FightEffect ef = go.GetComponent<FightEffect>();

					ef.OnHurt = delegate (int cur, int count)
					{
						OnHurt(cur, count);
					};

					ef.OnEnd = delegate ()
					{
						wait--;
						if (wait == 0)
						{
							OnEnd();
						}
					};

					// Both positions stay null when the camp is neither Blue nor Red, and those
					// nulls are then passed to Play.
					StagePos pos = null;
					StagePos pos2 = null;
					// A Blue fighter hits Red slots 1 and 2 and a Red fighter hits Blue slots 1
					// and 2; the target parameter is not used for placement.
					if (gfo.pos.camp == FightObjCamp.Blue)
					{
						pos = new StagePos(FightObjCamp.Red, 1);
						pos2 = new StagePos(FightObjCamp.Red, 2);

					}
					else if (gfo.pos.camp == FightObjCamp.Red)
					{
						pos = new StagePos(FightObjCamp.Blue, 1);
						pos2 = new StagePos(FightObjCamp.Blue, 2);
					}
					// The original effect plays at the first slot without callbacks set in this
					// method, and the copy plays at the second slot and drives OnHurt and wait.
					eff.Play(gfo, pos);
					ef.Play(gfo, pos2);
				});
			};

			gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
				SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,

				delegate (string str)
				{
					// Counts down on skill2 completion; with the copy's OnEnd this makes the two
					// decrements that reach 0.
					if (str == "skill2")
					{
						wait--;
						if (wait == 0)
						{
							OnEnd();

							return;
						}
					}
				},

				"skill2", "idle"
				));
		}
	}
	public class AP_YH_SKL4 : AnimPart_Attack
	{
		public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
		{
			int wait = 2;
			gfo.sp.onAttackEvent = delegate ()
			{
				EffectPlayer.Load((uint)1404, delegate (FightEffect eff)
				{
					if (null == eff)
					{
						OnHurt(1, 1);
						OnEnd();
						return;
					}


					// Two copies of effect 1404 are made, three instances in all; ef is played but
					// gets no callbacks here.
					GameObject go = GameObject.Instantiate(eff.gameObject);
					FightEffect ef = go.GetComponent<FightEffect>();

					GameObject go2 = GameObject.Instantiate(eff.gameObject);

					FightEffect ef2 = go2.GetComponent<FightEffect>();

					// The cur and count passed in are ignored, and each call reports 1 of 1, so
					// every hit signal from ef2 is a full single hit.
					ef2.OnHurt = delegate (int cur, int count)
					{
						OnHurt(1, 1);
					};

					// Only ef2's end counts toward wait, together with the skill3 animation.
					ef2.OnEnd = delegate ()
					{
						wait--;
						if (wait == 0)
						{
							OnEnd();
						}
					};

					StagePos pos = null;
					StagePos pos2 = null;
					StagePos pos3 = null;
					// Unlike AP_YH_SKL3, the slots are in gfo's own camp, 1 to 3; positions stay
					// null for any other camp.
					if (gfo.pos.camp == FightObjCamp.Blue)
					{
						pos = new StagePos(FightObjCamp.Blue, 1);
						pos2 = new StagePos(FightObjCamp.Blue, 2);
						pos3 = new StagePos(FightObjCamp.Blue, 3);

					}
					else if (gfo.pos.camp == FightObjCamp.Red)
					{
						pos = new StagePos(FightObjCamp.Red, 1);
						pos2 = new StagePos(FightObjCamp.Red, 2);
						pos3 = new StagePos(FightObjCamp.Red, 3);
					}

					// Each of the three instances plays at its own slot: the original at slot 1,
					// ef at slot 2 and ef2 at slot 3.
					eff.Play(gfo, pos);
					ef.Play(gfo, pos2);
					ef2.Play(gfo, pos3);

				});
			};

			gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
				SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,

				delegate (string str)
				{
					// Decrements wait on skill3 completion; OnEnd runs here only if ef2 has
					// already ended.
					if (str == "skill3")
					{
						wait--;
						if (wait == 0)
						{
							OnEnd();

							return;
						}
					}
				},

				"skill3", "idle"
				));
		}
	}
	public class AP_YH_SKL5 : AnimPart_Attack
	{
		public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
		{
			// Same layout as AP_YH_SKL4, with effect 1405 and animation skill4: three instances on
			// own-camp slots 1 to 3, and only ef2 wired into hits and wait.
			int wait = 2;
			gfo.sp.onAttackEvent = delegate ()
			{
				EffectPlayer.Load((uint)1405, delegate (FightEffect eff)
				{
					if (null == eff)
					{
						OnHurt(1, 1);
						OnEnd();
						return;
					}


					GameObject go = GameObject.Instantiate(eff.gameObject);
					FightEffect ef = go.GetComponent<FightEffect>();

					GameObject go2 = GameObject.Instantiate(eff.gameObject);

					FightEffect ef2 = go2.GetComponent<FightEffect>();

					// Reports a fixed 1 of 1 on each ef2 hit, whatever cur and count the effect
					// passes.
					ef2.OnHurt = delegate (int cur, int count)
					{
						OnHurt(1, 1);
					};

					ef2.OnEnd = delegate ()
					{
						wait--;
						if (wait == 0)
						{
							OnEnd();
						}
					};

					StagePos pos = null;
					StagePos pos2 = null;
					StagePos pos3 = null;
					if (gfo.pos.camp == FightObjCamp.Blue)
					{
						pos = new StagePos(FightObjCamp.Blue, 1);
						pos2 = new StagePos(FightObjCamp.Blue, 2);
						pos3 = new StagePos(FightObjCamp.Blue, 3);

					}
					else if (gfo.pos.camp == FightObjCamp.Red)
					{
						pos = new StagePos(FightObjCamp.Red, 1);
						pos2 = new StagePos(FightObjCamp.Red, 2);
						pos3 = new StagePos(FightObjCamp.Red, 3);
					}

					// The original and ef play without callbacks set here; ef2 at slot 3 decides
					// the hits and one of the two decrements.
					eff.Play(gfo, pos);
					ef.Play(gfo, pos2);
					ef2.Play(gfo, pos3);

				});
			};

			gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
				SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,

				delegate (string str)
				{
					// Counts down wait on skill4 completion; the part ends once the effect
					// has also counted down.
					if (str == "skill4")
					{
						wait--;
						if (wait == 0)
						{
							OnEnd();

							return;
						}
					}
				},

				"skill4", "idle"
				));
		}
	}
	public class AP_YH_SKL6 : AnimPart_Attack
	{
		public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
		{
			// One hit on the attack event, then OnEnd as soon as skill5 completes, with no effect
			// and no counter.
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

	public class AP_YH_SKL7 : AnimPart_Attack
	{
		public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
		{
			// Same as AP_YH_SKL6 but ends on skill6.
			gfo.sp.onAttackEvent = delegate ()
			{
				OnHurt(1, 1);
			};

			gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
				SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST,

				delegate (string str)
				{
					if (str == "skill6")
					{
						OnEnd();

						return;
					}
				},

				"skill6", "idle"
				));
		}
	}

	public class AP_YH_SKL8 : AnimPart_Attack
	{
		public override void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src)
		{
			// Same two-source countdown as AP_YH_SKL1, here with effect 1408 played on the given
			// target and animation skill7.
			int wait = 2;
			gfo.sp.onAttackEvent = delegate ()
			{
				EffectPlayer.Load((uint)1408, delegate (FightEffect eff)
				{
					// A failed load reports one hit and ends at once; the later skill7 callback
					// only takes wait to 1.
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
					// Only skill7 decrements wait, so the part ends when both this animation and
					// effect 1408 have finished.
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
