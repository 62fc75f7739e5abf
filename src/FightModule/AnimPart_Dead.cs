/*
 * Derives from the Hp part and keeps the Hurt Play signature, but reports its type as Dead.
 */
using UnityEngine;

namespace FightModule
{
    public abstract class AnimPart_Dead : AnimPart_Hp
    {
        protected AnimPart_Dead() : base() { }
        protected override AnimPartType GetAnimPartType() { return AnimPartType.Dead; }
    }
}
