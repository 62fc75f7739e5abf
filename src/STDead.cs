/*
 * Finds the object named Buff_QPD, plays its anim_3 once and destroys it afterwards; does nothing
 * if no such object exists.
 */
using UnityEngine;

public class STDead
{

	public static void Dead()
	{
		GameObject go = GameObject.Find("Buff_QPD");
		if (go != null)
		{
			go.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, s => Object.Destroy(go), new[] { "anim_3" }));
		}
	}
}
