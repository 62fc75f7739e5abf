/*
 * Plays a critical-hit death on a fight object. It starts the "dead" animation with its sound,
 * plays "dead" on any pet, and shows the hurt effect, a crit-style damage popup and a camera
 * shake. Both the death animation and the popup are given OnEnd as their finish callback. An
 * object with type id 20035 also triggers STDead.Dead.
 */
using FightModule;
using Common;
using UnityEngine;

public class CritDead_anim: AnimPart_CritDead
{
	public CritDead_anim()
	{
	}

	public override void Play(FIGHT_OBJECT gfo, int hp , int atkNum , int atkCount )
	{
		OnHurt (atkNum, atkCount);
		gfo.sp.onSoundEvent = () => FightAudioMgr.PlayDead (gfo.typeId);
		gfo.sp.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (str) => {
			// Once "dead" finishes, the sound hook is cleared so it fires no more for this object.
			if (str == "dead") {
				OnEnd ();
				gfo.sp.onSoundEvent = null;
			}
		}, new string[] {
			"dead"
		}));
		if (gfo.pet != null) {
			gfo.pet.sp.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (str) => {
			}, new string[] {
				"dead"
			}));
		}
		HurtEff.ShowHurtEff (gfo, delegate() {
			return;
		});
		Blood.ShowBlood (gfo, OnEnd, Blood.BloodType.baoji, hp, atkNum, atkCount);
		// Shakes the main camera with a count of 5 and a 0.2 value, the same call the other hit
		// handlers make.
		DDOLSingleton<Shake>.Instance.InitByCount (Camera.main.gameObject, 5, false, 0.2f);
		if (gfo.typeId==20035)
		{
			STDead.Dead ();
		}
	}
}
