/*
 * Base component for fight effects. Subclasses must implement Play; Stop does nothing unless it is
 * overridden.
 */
using UnityEngine;

namespace FightModule
{
    public abstract class FightEffect : MonoBehaviour
    {
        public OnHurtEvent OnHurt;
        public OnEndEvent OnEnd;

        public abstract void Play(FIGHT_OBJECT obj, StagePos target);
        
        public virtual void Stop(FIGHT_OBJECT obj, StagePos target)
        {
        }
    }
}
