/*
 * Attaches a looping Spine animation to a fight object. Buff_10001, Buff_10002 and Buff_10003 each
 * override FightEffect.Play with the same steps and differ only in class name. Play parents this
 * GameObject under obj.tf_p and places it at a negative local z. It then activates the object,
 * loops "anim_1" and calls OnEnd in both branches. As a result, OnEnd runs as soon as playback
 * starts.
 */
using UnityEngine;

namespace FightModule
{
    public class Buff_10001 : FightEffect
    {
        /// <summary>
        /// Fetched from this GameObject on each non-null Play call and not assigned anywhere else.
        /// </summary>
        SpinePlugin sp;

        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            // A null target calls OnEnd at once, without touching the component, the parent or the
            // active state.
            if (obj == null)
            {
                OnEnd();
            }
            else
            {
                sp = gameObject.GetComponent<SpinePlugin>();

                sp.SetSortOrder(0);
                // The position set below is local to this new parent, so the effect follows
                // obj.tf_p.
                transform.SetParent(obj.tf_p.transform);
                Vector3 originP = obj.pos.ToVector3();
                // Local z is -|z| - 0.01, which is always at or below -0.01. For example, z = -2
                // gives -2.01, z = 3 gives -3.01 and z = 0 gives -0.01. Because x and y are zero,
                // the effect sits on the parent's origin.
                transform.localPosition = new Vector3(0, 0, originP.z < 0 ? originP.z - 0.01f : originP.z * -1 - 0.01f);
                // The object is activated only after its parent and position are set.
                gameObject.SetActive(true);

                // Loops "anim_1" with an empty callback, so the string the callback receives is
                // ignored.
                sp.play(new SPINE_PLUGIN_ANIM_INFO
                    (
                            SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                            (string str) =>
                            {
                            },
                        "anim_1"
                    )
                );

                // Runs right after play is called, without waiting for any animation callback.
                OnEnd();
            }
        }

        static System.Action<string> ate;
    }

    public class Buff_10002 : FightEffect
    {
        SpinePlugin sp;

        /// <summary>
        /// Same steps as Buff_10001.Play: parenting, the -|z| - 0.01 offset, activation, looping
        /// "anim_1" and an immediate OnEnd.
        /// </summary>
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            if (obj == null)
            {
                OnEnd();
            }
            else
            {
                sp = gameObject.GetComponent<SpinePlugin>();

                sp.SetSortOrder(0);
                transform.SetParent(obj.tf_p.transform);
                Vector3 originP = obj.pos.ToVector3();
                transform.localPosition = new Vector3(0, 0, originP.z < 0 ? originP.z - 0.01f : originP.z * -1 - 0.01f);
                gameObject.SetActive(true);

                sp.play(new SPINE_PLUGIN_ANIM_INFO
                    (
                            SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                            (string str) =>
                            {
                            },
                        "anim_1"
                    )
                );

                OnEnd();
            }
        }

        static System.Action<string> atg;
    }

    public class Buff_10003 : FightEffect
    {
        SpinePlugin sp;

        /// <summary>
        /// Same steps as Buff_10001.Play and Buff_10002.Play.
        /// </summary>
        public override void Play(FIGHT_OBJECT obj, StagePos target)
        {
            if (obj == null)
            {
                OnEnd();
            }
            else
            {
                sp = gameObject.GetComponent<SpinePlugin>();

                sp.SetSortOrder(0);
                transform.SetParent(obj.tf_p.transform);
                Vector3 originP = obj.pos.ToVector3();
                transform.localPosition = new Vector3(0, 0, originP.z < 0 ? originP.z - 0.01f : originP.z * -1 - 0.01f);
                gameObject.SetActive(true);

                sp.play(new SPINE_PLUGIN_ANIM_INFO
                    (
                            SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP,
                            (string str) =>
                            {
                            },
                        "anim_1"
                    )
                );

                OnEnd();
            }
        }

        static System.Action<string> ati;
    }
}
