/*
 * Base for transpos parts. Play takes two stage positions, and the part signals completion only
 * through OnEnd; its type reads as Transpos.
 */
using UnityEngine;

namespace FightModule
{
    public abstract class AnimPart_Transpos : AnimPart
    {
        public OnEndEvent OnEnd;
        public abstract void Play(StagePos pos1, StagePos pos2);
        protected AnimPart_Transpos() : base() { }
        protected override AnimPartType GetAnimPartType() { return AnimPartType.Transpos; }
    }
}
