/*
 * Shows an hp change on a fight object. A positive hp plays the heal effect; otherwise BoomEff is
 * played with OnEnd. In both cases a plain number popup follows, also finishing through OnEnd.
 */
using FightModule;
using Common;

public class hp_anim: AnimPart_Hp
{
	public hp_anim()
	{
	}

	public override void Play(FIGHT_OBJECT gfo, int hp , int atkNum , int atkCount )
	{
		OnHurt (atkNum, atkCount);
		if (hp>0)
		{
			HealEff.ShowHealEff (gfo, delegate()
			{
				return;
			});
		}
		else
		{
			BoomEff.ShowHealEff (gfo,OnEnd);
		}
		Blood.ShowBlood (gfo, OnEnd ,Blood.BloodType.pugong, hp , atkNum , atkCount );
	}
}
