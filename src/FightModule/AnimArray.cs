/*
 * Keeps a list of animation parts together with an index, idx, which starts at -1.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FightModule
{
    public class AnimArray : List<AnimPart>
    {
        public int idx = -1;
    }
}
