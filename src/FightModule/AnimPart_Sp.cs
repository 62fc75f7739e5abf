/*
 * Derives from the Hp part, so it shares the Hurt Play signature, and reports its type as Sp.
 */
using UnityEngine;

namespace FightModule
{
    public abstract class AnimPart_Sp : AnimPart_Hp
    {
        protected AnimPart_Sp() : base() { }
        protected override AnimPartType GetAnimPartType() { return AnimPartType.Sp; }
    }
}
