/*
 * Plays the reaction to a normal hit. A full reaction happens on the last hit of a sequence, or
 * when the current animation is one of idle, hurt, walk, fly or dead. The full reaction is a hurt
 * animation or heal effect, a buff visual, the hurt effect, and a number popup. Any other hit only
 * reports the damage and shows the popup, leaving the running animation untouched. Every hit
 * shakes the camera.
 */
using FightModule;
using Common;
using UnityEngine;

public class hurt_anim: AnimPart_Hurt
{
	Fight_Buff_Control _fbc;
	public hurt_anim(Fight_Buff_Control fbc)
	{
		_fbc=fbc;
	}

	public override void Play(FIGHT_OBJECT gfo, int hp , int atkNum , int atkCount )
	{
		string anim = gfo.sp.getLastAnimName ();
		// For example, the 2nd of 3 hits that lands during an attack animation takes the else
		// branch. The 3rd hit always takes the full path.
		if (atkNum==atkCount||anim=="idle"||anim=="hurt"||anim=="walk"||anim=="fly_1"||anim=="fly_2"||anim=="dead"||anim=="dead")
		{
			OnHurt (atkNum, atkCount);
			if (hp<0)
			{
				if (gfo.typeId==20033)
				{
					// Type id 20033 hands its hurt animation to XSSwitch, which gets OnEnd as its
					// finish callback.
					XSSwitch.XSHurt (gfo, _fbc, OnEnd);
				}
				else{
					gfo.sp.onSoundEvent = () => FightAudioMgr.PlayHurt (gfo.typeId);
					gfo.sp.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (str) => {
						if (str == "hurt") {
							OnEnd ();
							gfo.sp.onSoundEvent = null;
						}
					}, new string[] {
						"hurt",
						"idle"
					}));
				}
				if (_fbc.getBuffsById (gfo.id)!=null)
				{
					var buffs=_fbc.getBuffsById (gfo.id);
					for (int i = 0; i < buffs.Count; i++) {
						// Only the first buff id matching 10003, 10006 or 12028 is handled. Its
						// "(Clone)" child replays anim_2 and then loops anim_1. The loop stops
						// there even if the child is not found.
						if (buffs[i] == 10003 || buffs[i] == 10006 || buffs[i] == 12028) {
							if (gfo.tf_p.Find("buff_" + buffs[i] + "(Clone)") != null) {
								gfo.tf_p.Find("buff_" + buffs[i] + "(Clone)").GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate(string s)
									{
										return;
									}, new string[]
								{
									"anim_2",
									"anim_1"
								}));
							}
							break;
						}
					}
				}
				HurtEff.ShowHurtEff (gfo, delegate()
				{
					return;
				});
			}
			if (hp>0)
			{
				HealEff.ShowHealEff (gfo, delegate()
				{
					return;
				});
			}
			Blood.ShowBlood (gfo, OnEnd ,Blood.BloodType.pugong, hp , atkNum , atkCount );
		}
		else
		{
			// Only the damage report and the popup run here, so the spine keeps playing what it
			// already had.
			OnHurt (atkNum, atkCount);
			Blood.ShowBlood (gfo, OnEnd ,Blood.BloodType.pugong, hp , atkNum , atkCount );
		}
		DDOLSingleton<Shake>.Instance.InitByCount (Camera.main.gameObject, 5, false, 0.2f);
	}
}
