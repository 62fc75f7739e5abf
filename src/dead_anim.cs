/*
 * Plays a normal death on a fight object. It starts the "dead" animation with its sound, plays
 * "dead" on any pet, and shows the hurt effect, a plain damage popup and a camera shake. Both the
 * death animation and the popup are given OnEnd as their finish callback. Type id 20035 also
 * triggers STDead.Dead.
 */
using FightModule;
using Common;
using UnityEngine;

public class dead_anim: AnimPart_Dead
{
	public dead_anim()
	{
	}

	public override void Play(FIGHT_OBJECT gfo, int hp , int atkNum , int atkCount )
	{
		OnHurt (atkNum, atkCount);
		gfo.sp.onSoundEvent = () => FightAudioMgr.PlayDead (gfo.typeId);
		gfo.sp.play (new SPINE_PLUGIN_ANIM_INFO (SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (str) => {
			// When "dead" ends, OnEnd runs and the sound hook is cleared.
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
		// The pugong popup type is the only difference from the critical death handler.
		Blood.ShowBlood (gfo, OnEnd, Blood.BloodType.pugong, hp, atkNum, atkCount);
		DDOLSingleton<Shake>.Instance.InitByCount (Camera.main.gameObject, 5, false, 0.2f);
		if (gfo.typeId==20035)
		{
			STDead.Dead ();
		}
	}
}
