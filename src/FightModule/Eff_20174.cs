using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
	/// <summary>
	/// Plays a two-layer effect on the target. This object plays anim_1 and an unparented clone
	/// plays anim_2. The clone's attack event calls OnHurt(1, 1), and the end of anim_2 calls OnEnd
	/// and destroys both objects, so the end callback of anim_1 is empty.
	/// </summary>
	public class Eff_20174 : FightEffect
	{
        private SpinePlugin sp;

        public Eff_20174() : base()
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
            // Unlike a parented clone, this copy keeps its own world position and does not follow
            // this object.
            GameObject spObj = GameObject.Instantiate(sp.gameObject);

            SpinePlugin sp2 = spObj.GetComponent<SpinePlugin>();
            sp.SetSortOrder(0);
            sp2.SetSortOrder(0);

            Vector3 targetv3 = target.ToVector3();
            this.transform.position = new Vector3(targetv3.x, targetv3.y, targetv3.z < 0 ? targetv3.z - 0.01f : (targetv3.z * -1) - 0.01f);

            // For non-negative z the clone is 0.02 further along z than this object: with z = 3 it
            // sits at -2.99 while this object sits at -3.01. For negative z both share z - 0.01.
            sp2.transform.position = new Vector3(targetv3.x, targetv3.y, targetv3.z < 0 ? targetv3.z - 0.01f : (targetv3.z * -1) + 0.01f);


            sp2.onAttackEvent = delegate () {
                OnHurt(1, 1);
            };

            this.gameObject.SetActive(true);
            spObj.SetActive(true);
            sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str) {
            }, "anim_1"));

            sp2.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate (string str) {
                OnEnd();
                GameObject.Destroy(this.gameObject);
                GameObject.Destroy(spObj);
            }, "anim_2"));

        }
    }
}
