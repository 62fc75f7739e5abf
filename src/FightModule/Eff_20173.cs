/*
 * Plays a two-layer effect on the target. This object plays anim_1 and a clone made a child of it
 * plays anim_2. Only the clone's attack event calls OnHurt(1, 1), and only the end of the clone's
 * anim_2 calls OnEnd and destroys both objects. The end callback of anim_1 does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
	public class Eff_20173 : FightEffect
	{
        private SpinePlugin sp;

        public Eff_20173() : base()
		{

		}
		public override void Play(FIGHT_OBJECT obj, StagePos target)
		{
            FIGHT_OBJECT srcFb = obj;
            if (srcFb == null)
            {
                OnEnd();
                return;
            }

            sp = this.transform.GetComponent<SpinePlugin>();
            // The clone is parented under this object's transform, so it moves with it; it is
            // still destroyed explicitly at the end.
            GameObject spObj = GameObject.Instantiate(sp.gameObject);
            spObj.transform.SetParent(sp.transform);
            SpinePlugin sp2 = spObj.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            sp2.SetSortOrder(0);

            Vector3 targetv3 = target.ToVector3();
            this.transform.position = new Vector3(targetv3.x, targetv3.y, targetv3.z < 0 ? targetv3.z - 0.01f : (targetv3.z * -1) - 0.01f);

            // For negative z both layers land at z - 0.01. For non-negative z the clone gets -z +
            // 0.01: with z = 2 the clone sits at -1.99 and this object at -2.01.
            sp2.transform.position = new Vector3(targetv3.x, targetv3.y, targetv3.z < 0 ? targetv3.z - 0.01f : (targetv3.z * -1) + 0.01f);
            

            sp2.onAttackEvent = delegate () {
                OnHurt(1, 1);
            };

            this.gameObject.SetActive(true);
            spObj.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str) {
            }, "anim_1"));

            // Completion is tied to anim_2 on the clone, so this object stays alive until that
            // animation ends, whatever the length of anim_1.
            sp2.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str) {
                OnEnd();
                GameObject.Destroy(this.gameObject);
                GameObject.Destroy(spObj);
            }, "anim_2"));

        }
    }
}
