/*
 * Abstract base for animation parts. Each subclass reports its kind by overriding GetAnimPartType,
 * and the type property calls that override on every read.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
    public abstract class AnimPart
    {
        public AnimPartInterface api;

        protected AnimPart() { }
        protected abstract AnimPartType GetAnimPartType();
        public AnimPartType type { get { return GetAnimPartType(); } }
        protected virtual void Update() { }
    }
}
