/*
 * Derives from the Hurt part and reports its type as Hp; the Dead, CritDead and Sp parts all
 * derive from this one.
 */
using UnityEngine;

namespace FightModule
{
    public abstract class AnimPart_Hp : AnimPart_Hurt
    {
        protected AnimPart_Hp() : base() { }
        protected override AnimPartType GetAnimPartType() { return AnimPartType.Hp; }
    }
}
