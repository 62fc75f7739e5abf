/*
 * Bundles, as public interface fields, the hooks a fight uses: hurt calculation, hp and sp
 * changes, transpos, death, and one builder per kind of animation array. It also creates an
 * AnimPartInterface for parts to share.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FightModule
{
    public class FightInterface
    {
        /// <summary>
        /// Every interface field starts null until something assigns it; only api is created with
        /// the object.
        /// </summary>
        public ICalcHurt CalcHurt;
        public IChangeHp ChangeHp;
        public IChangeSp ChangeSp;
        public ITranspos Transpos;
        public IDead Dead;
        public IMakeAnimArray_Hurt MakeAA_Hurt;
        public IMakeAnimArray_CritHit MakeAA_CritHit;
        public IMakeAnimArray_Hp MakeAA_Hp;
        public IMakeAnimArray_Sp MakeAA_Sp;
        public IMakeAnimArray_Dead MakeAA_Dead;
        public IMakeAnimArray_CritDead MakeAA_CritDead;
        public IMakeAnimArray_SKill MakeAA_Skill;
        /// <summary>
        /// Buff add and buff delete share the IMakeAnimArray_Buff type and are held as two separate
        /// fields.
        /// </summary>
        public IMakeAnimArray_Buff MakeAA_Buff_Add;
        public IMakeAnimArray_Buff MakeAA_Buff_Del;
        public IMakeAnimArray_Miss MakeAA_Miss;
        public IMakeAnimArray_Transpos MakeAA_Transpos;

        public AnimPartInterface api = new AnimPartInterface();
    }
}
