/*
 * Plays a dodge for the fight object at the first stage position; the target position is not used.
 * If no object stands there, OnEnd is called at once. Type id 20033 is routed to XSSwitch. Any
 * other type plays "dodge" with its sound, then settles into looping "idle".
 */
using FightModule;
using Common;

public class Miss_anim: AnimPart_Miss
{
	Fight_Buff_Control _fbc;
	public Miss_anim(Fight_Buff_Control fbc)
	{
		_fbc = fbc;
	}

	public override void Play(StagePos obj, StagePos target)
	{
		FIGHT_OBJECT gfo = api.GetGoFightObj(obj);
		if (gfo != null)
		{
			if (gfo.typeId == 20033)
			{
				XSSwitch.XSMiss (gfo, _fbc, OnEnd);
			}
			else{
				gfo.sp.onSoundEvent = () => FightAudioMgr.PlayMiss ();
				gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate(string str)
					{
						if (str == "dodge") {
							// OnEnd fires when "dodge" completes, not when the looping "idle"
							// starts.
							OnEnd ();
							gfo.sp.onSoundEvent =null;
						}
					}, new string[]
					{
						"dodge",
						"idle"
					}));
			}
		}
		else
		{
			OnEnd ();
		}
	}
}
