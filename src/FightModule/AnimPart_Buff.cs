/*
 * Keeps the attack part's Play and callbacks unchanged but reports its type as Buff.
 */
using UnityEngine;

namespace FightModule
{
    public abstract class AnimPart_Buff : AnimPart_Attack
    {
        protected AnimPart_Buff() : base() { }
        protected override AnimPartType GetAnimPartType() { return AnimPartType.Buff; }
    }
}
