/*
 * Base for hurt parts. Play takes the fighter, hp, atkNum and atkCount, and progress comes back
 * through OnHurt and OnEnd; its type reads as Hurt.
 */
using UnityEngine;

namespace FightModule
{
    public abstract class AnimPart_Hurt : AnimPart
    {
        public OnHurtEvent OnHurt;
        public OnEndEvent OnEnd;
        public abstract void Play(FIGHT_OBJECT gfo, int hp, int atkNum, int atkCount);
        protected AnimPart_Hurt() : base() { }
        protected override AnimPartType GetAnimPartType() { return AnimPartType.Hurt; }
    }
}
