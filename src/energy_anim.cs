/*
 * Shows an energy change on a fight object. A positive hp plays the energy spine effect, which
 * calls OnEnd when it finishes. Otherwise it builds a small floating label with an icon beside it
 * showing hp's value, and calls OnEnd right after requesting the icon texture, without waiting for
 * it. The label floats up, grows, then fades and destroys itself.
 */
using FightModule;
using Common;
using System;
using UnityEngine;

public class energy_anim: AnimPart_Sp
{
	public energy_anim()
	{
	}

	public override void Play(FIGHT_OBJECT gfo, int hp , int atkNum , int atkCount)
	{
		OnHurt(atkNum ,atkCount);
		if (hp>0)
		{
			Energy.ShowEnergy(gfo, OnEnd, hp ,atkNum , atkCount );
		}
		else{
			// Zero and negative hp both take this path, and the label text is hp as written,
			// including any minus sign.
			Common.Singleton<resLoad>.Instance.loadResAsync<Texture>("BigBg/fight/xuetiaoshangfangnengliang", null, delegate(Texture t2, object go2)
				{
					GameObject gameObject = new GameObject();
					UIPanel uIPanel = gameObject.AddComponent<UIPanel>();
					// Its own UIPanel with sorting order 1 is what lets this label draw outside
					// any existing UI panel.
					uIPanel.sortingOrder = 1;
					gameObject.name = "dnl";
					GameObject gameObject2 = new GameObject();
					GameObject gameObject3 = new GameObject();
					UITexture uITexture = gameObject3.AddComponent<UITexture>();
					uITexture.mainTexture = t2;
					gameObject2.transform.SetParent(gameObject.transform);
					gameObject3.transform.SetParent(gameObject.transform);
					// The icon sits 35 units to the right of the label and is sized 50 × 50.
					gameObject3.transform.localPosition = new Vector3(35f, 0f, 0f);
					gameObject3.GetComponent<UIWidget>().width = 50;
					gameObject3.GetComponent<UIWidget>().height = 50;
					UILabel uILabel = gameObject2.AddComponent<UILabel>();
					uILabel.text = hp.ToString();
					uILabel.trueTypeFont = Singleton<GameData>.Instance._font2;
					uILabel.fontSize = 20;
					gameObject2.transform.localPosition = new Vector3(0f, -4f, 0f);
					gameObject.layer = 0;
					gameObject.transform.SetParent(gfo.tf_p.transform);
					Vector3 zero = Vector3.zero;
					// Both offsets come from the spine height; for example, a height of 300 places
					// the label at x -1.5 and y 1.
					zero.y += gfo.sp.GetHight() / 300f;
					zero.x -= gfo.sp.GetHight() / 200f;
					gameObject.transform.localPosition = zero;
					gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
					Vector3 localPosition = gameObject.transform.localPosition;
					// The label rises 2 units over 2 s while it grows from 0.01 to 0.016 over 0.5
					// s. It then fades to alpha 0 over 0.5 s and is destroyed.
					TweenPosition.Begin(gameObject, 2f, new Vector3(localPosition.x, localPosition.y + 2f, localPosition.z));
					TweenScale tweenScale = TweenScale.Begin(gameObject, 0.5f, new Vector3(0.016f, 0.016f, 0.016f));
					tweenScale.onFinished.Add(new EventDelegate(delegate()
						{
							TweenColor tweenColor = TweenColor.Begin(gameObject, 0.5f, new Color(255f, 255f, 255f, 0f));
							tweenColor.onFinished.Add(new EventDelegate(delegate()
								{
									UnityEngine.Object.Destroy(gameObject);
									return;
								}));
							return;
						}));
					return;
				});
			// This runs before the texture callback, so the caller continues while the label is
			// still being built.
			OnEnd();
		}
	}
}
