/*
 * Derives from the Hp part, so it keeps the Hurt part's Play signature and callbacks, but reports
 * its type as CritDead.
 */
using UnityEngine;

namespace FightModule
{
    public abstract class AnimPart_CritDead : AnimPart_Hp
    {
        protected AnimPart_CritDead() : base() { }
        protected override AnimPartType GetAnimPartType() { return AnimPartType.CritDead; }
    }
}
