/*
 * Swaps two fight objects on the stage. The objects at both positions are resolved first, either
 * may be absent, and then the transposition effect is loaded. One copy of the effect plays at each
 * position. The swap itself happens on the first copy's attack event, part-way through its
 * animation. When that first copy ends, OnEnd is called and both copies are destroyed.
 */
using FightModule;
using Common;
using System;
using UnityEngine;

public class tranPos_anim: AnimPart_Transpos
{
public tranPos_anim()
	{
	}

	public override void Play(StagePos pos1 , StagePos pos2)
	{
		FIGHT_OBJECT fight_OBJECT = api.GetGoFightObj(pos1);
		FIGHT_OBJECT fight_OBJECT2 = api.GetGoFightObj(pos2);
		Singleton<resLoad>.Instance.loadRes("Prefab/spine/ui/transposition",delegate(UnityEngine.Object go){
			if(go == null)
			{
				return;
			}
			GameObject _eff = UnityEngine.Object.Instantiate(go) as GameObject;
			SpinePlugin _sp = _eff.GetComponent<SpinePlugin>();
			// The second effect is copied from the first instance, so both carry the same
			// components.
			GameObject _eff2 = UnityEngine.Object.Instantiate<GameObject>(_eff);
			Vector3 v1 = pos1.ToVector3();
			Vector3 v2 = pos2.ToVector3();
			// Both effects are moved 0.01 back on z, nearer the camera than the objects at those
			// positions.
			v1.z -= 0.01f;
			v2.z -= 0.01f;
			_eff.transform.position = v1;
			_eff2.transform.position = v2;
			SpinePlugin _sp2 = _eff2.GetComponent<SpinePlugin>();
			// Only the first effect's attack event performs the swap: the object from pos1 moves
			// to pos2 and the object from pos2 moves to pos1. Each pet is moved to the matching
			// pet spot.
			_sp.onAttackEvent = delegate()
				{
					if (fight_OBJECT != null)
					{
						fight_OBJECT.tf_p.localPosition = pos2.ToVector3();
						if (fight_OBJECT.pet != null)
						{
							fight_OBJECT.pet.tf_p.localPosition = pos2.PetToVector3();
						}
					}
					if (fight_OBJECT2 != null)
					{
						fight_OBJECT2.tf_p.localPosition = pos1.ToVector3();
						if (fight_OBJECT2.pet != null)
						{
							fight_OBJECT2.pet.tf_p.localPosition = pos1.PetToVector3();
						}
					}
				};
			// The first effect's end drives completion. The second effect only plays, with an
			// empty callback.
			_sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate(string s)
				{
					OnEnd();
					UnityEngine.Object.Destroy(_eff);
					UnityEngine.Object.Destroy(_eff2);
				}, new string[]
				{
			"anim_1"
				}));
			_sp2.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate(string s)
				{
				}, new string[]
				{
			"anim_1"
				}));
			FightAudioMgr.PlayChangePos ();
		});
	}
}
