/*
 * Plays the reaction to a critical hit. Damage plays a hurt animation, replays the first matching
 * buff visual and shows the hurt effect. Healing shows the heal effect instead. Either way a
 * crit-style number popup and a camera shake follow. The buff control passed to the constructor is
 * read for the target's buff ids.
 */
using FightModule;
using Common;
using UnityEngine;

public class Crithurt_anim: AnimPart_CritHit
{
	Fight_Buff_Control _fbc;
	public Crithurt_anim(Fight_Buff_Control fbc)
	{
		_fbc=fbc;
	}

	public override void Play(FIGHT_OBJECT gfo, int hp , int atkNum , int atkCount )
	{
		OnHurt (atkNum, atkCount);
		if (hp<0)
		{
			// Type id 20033 hands its hurt reaction to XSSwitch, which gets OnEnd as its finish
			// callback.
			if (gfo.typeId==20033)
			{
				XSSwitch.XSHurt (gfo, _fbc, OnEnd);
			}
			else{
				gfo.sp.onSoundEvent = () => FightAudioMgr.PlayHurt (gfo.typeId);
				// LOOPLAST plays "hurt" once and then stays looping on "idle". OnEnd fires when
				// "hurt" completes.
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
					// Only the first buff id matching 10001 or 12028 is handled. Its instantiated
					// child, found by the "(Clone)" name Unity gives copies, plays anim_2 and then
					// loops anim_1. The loop breaks even if that child is absent.
					if (buffs[i] == 10001||buffs[i] == 12028) {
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
		// With hp at zero, neither the hurt branch nor the heal effect runs, and only the popup
		// and shake follow.
		if (hp>0)
		{
			HealEff.ShowHealEff (gfo, delegate()
			{
				return;
			});
		}
		Blood.ShowBlood (gfo, OnEnd ,Blood.BloodType.baoji, hp , atkNum , atkCount );
		DDOLSingleton<Shake>.Instance.InitByCount (Camera.main.gameObject, 5, false, 0.2f);
	}
}
