/*
 * Holds a single IGetGoFightObj reference, which animation parts reach through their api field.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
    public class AnimPartInterface
    {
        public IGetGoFightObj GetGoFightObj;
    }
}
