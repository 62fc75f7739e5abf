/*
 * Base for attack parts. Subclasses implement Play with a fighter and two stage positions and
 * report back through the OnHurt and OnEnd callbacks; its type reads as Attack.
 */
using UnityEngine;

namespace FightModule
{
    public abstract class AnimPart_Attack: AnimPart
    {
        public OnHurtEvent OnHurt;
        public OnEndEvent OnEnd;
        public abstract void Play(FIGHT_OBJECT gfo, StagePos target, StagePos src);
        protected AnimPart_Attack() : base() { }
        protected override AnimPartType GetAnimPartType() { return AnimPartType.Attack; }
    }
}
