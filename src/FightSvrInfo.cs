/*
 * Describes fight units as the server sends them and places them on stage.
 * Fight_OBJ_Control.addObject turns one FIGHT_OBJECT_INFO into a FightModule.FIGHT_OBJECT, records
 * it at once, then creates the role and any pet asynchronously, parenting them under left_Objs for
 * red and right_Objs for blue. A pet occupies its master's server position plus 10, a rule that
 * getObjectByPos and changeObjectPos both rely on. Awake must run before addObject so the side
 * containers are resolved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FIGHT_OBJECT_INFO
{
    public uint id;
    public string name = string.Empty;
    public FightModule.StagePos pos;
    public FIGHT_OBJ_TYPE objType;
    public short lv;
    public ushort typeId;
    public byte weaponMaxLv;
    public ushort weaponId;
    public byte weaponEff;
    public uint skinId;
    public uint widgetId;
    public int power;
    public int hp;
    public int hpMax;
    public bool isDied;
    /// <summary>
    /// Optional pet of this unit; null means none, and addObject builds the pet only after its
    /// master.
    /// </summary>
    public FIGHT_OBJECT_INFO pet;

    /// <summary>
    /// objType values by role: MASTER is a player's own character (PLAYER), as opposed to its pet.
    /// </summary>
    public static class TYPE
    {
        public const FIGHT_OBJ_TYPE MASTER = FIGHT_OBJ_TYPE.PLAYER;
    }
}
public class FIGHT_OBJECTS
{
    public List<FIGHT_OBJECT_INFO> lsObjs;
    public byte redTactical;
    public byte blueTactical;

}
public class FIGHT_SHURT
{
    public uint id;
    public int hurt;
    public int shurt;
    public string name;
    public short lv;
    public ushort head;
    public FightModule.StagePos pos;
    public FIGHT_OBJ_TYPE objType;
}
public class BLUE_SIGHT_POS
{
    public static Vector3 v3_pos3_blue = new Vector3(486f, 14f, -86f);
    public static Vector3 v3_pos2_blue = new Vector3(323f, -119f, -219f);
    public static Vector3 v3_pos1_blue = new Vector3(260f,120f,20f);
  
}
  
public class RED_SIGHT_POS
{
    /// <summary>
    /// Same points as BLUE_SIGHT_POS with x negated, mirroring the blue side across x = 0.
    /// </summary>
    public static Vector3 v3_pos3_red = new Vector3(-486f, 14f, -86f);
    public static Vector3 v3_pos2_red = new Vector3(-323f, -119f, -219f);
    public static Vector3 v3_pos1_red = new Vector3(-260f, 120f,20f);
}
public class Fight_OBJ_Control : MonoBehaviour
{

    /// <summary>
    /// Every unit placed by addObject, masters only; each pet hangs off its entry's pet field.
    /// </summary>
    private List<FightModule.FIGHT_OBJECT> lsFightObjs = new List<FightModule.FIGHT_OBJECT> { };
    public  Transform  left_Objs;
    public  Transform right_Objs;
	void Awake ()
    {
        // Searches direct children only, so children with these exact names must exist before
        // addObject parents units under them.
        left_Objs = transform.Find("left_Objs");
        right_Objs = transform.Find("right_Objs");
	}

	void Start () {
	
	}
	#region 添加Object
    public void addObject(FIGHT_OBJECT_INFO obj,Action cb_finished)
    {
        FightModule.FIGHT_OBJECT fightObj = new FightModule.FIGHT_OBJECT();
        fightObj.id = obj.id;
        fightObj.tf_p = null;
        fightObj.pos = obj.pos;
        fightObj.typeId = obj.typeId;
        // Added before the asynchronous creation finishes, so a lookup by position can return this
        // entry while tf_p and sp are still null.
        lsFightObjs.Add(fightObj);
        createObject(fightObj, obj, (go, fo, foi) =>
        {
            // Creation failed: the entry stays in the list without a transform, but the caller is
            // still notified.
            if (go == null)
            {
                cb_finished.Invoke();
                return;
            }
            fo.tf_p = go.transform.parent;
            go.transform.localScale = Vector3.one;
            fo.sp = go.GetComponent<SpinePlugin>();
            // Only player-type units get a weapon skin, named by the weapon id, and a weapon
            // effect.
            if (obj.objType == FIGHT_OBJ_TYPE.PLAYER || obj.objType == FIGHT_OBJ_TYPE.MPLAYER)
            {
                fo.sp.SetSkin(obj.weaponId.ToString());
                fo.sp.setWeaponEffect(obj.weaponEff);
            }
            fo.tf_p.localPosition = fo.pos.ToVector3();
            if (foi.isDied)
            {
                fo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "dead"));
            }
            else
            {
                fo.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "idle"));
            }
            // Red units go on the left and are turned 180 degrees about Y to face the blue side;
            // blue units keep their default facing.
            if (fo.pos.camp == FightModule.FightObjCamp.Red)
            {
                fo.tf_p.SetParent(left_Objs);
                fo.sp.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
            else if (fo.pos.camp == FightModule.FightObjCamp.Blue)
            {
                fo.tf_p.SetParent(right_Objs);
            }
            if (foi.pet != null)
            {
                // cb_finished fires only after the pet is built, so callers see master and pet
                // ready together.
                new createObject().createObj(foi.pet.typeId, foi.pet.pos.getSvrPos(), (oi) =>
                {
                    FightModule.FIGHT_OBJECT pet = new FightModule.FIGHT_OBJECT();
                    fo.pet = pet;
                    pet.id =foi.pet.id;
                    pet.typeId = foi.pet.typeId;
                    // Example: a master at server position 3 gets its pet at 13, the same offset
                    // getObjectByPos subtracts.
                    pet.pos = new FightModule.StagePos((byte)(foi.pet.pos.getSvrPos() + 10));
                    pet.sp = oi.sp;
                    pet.tf_p = oi.parent.transform;
                    pet.pet = null;
                    pet.tf_p.localPosition = fo.pet.pos.ToVector3();
                    pet.tf_p.localScale = Vector3.one;
                    pet.sp.transform.localScale = Vector3.one * 0.8f;
                    if (fo.pos.camp == FightModule.FightObjCamp.Red)
                    {
                        fo.tf_p.SetParent(left_Objs);
                        fo.pet.sp.transform.localEulerAngles = new Vector3(0, 180, 0);
                    }
                    if (foi.isDied)
                    {
                        fo.pet.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, null, "dead"));
                    }
                    else
                    {
                        fo.pet.sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, "idle"));
                    }
                    cb_finished.Invoke();
                });
            }
            else
            {
                cb_finished.Invoke();
            }
        });
    }
	#endregion

    /// <summary>
    /// 根据位置取得object
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    #region Obj位置及其接口
    public FightModule.FIGHT_OBJECT getObjectByPos(FightModule.StagePos pos)
    {
        // Positions above 10 address a pet: 12 becomes 2, and the pet of the unit at 2 is
        // returned; position 10 itself is treated as a master.
        bool pet = false;
        FightModule.StagePos posNow = new FightModule.StagePos(pos.getSvrPos());
        if (posNow.pos > 10)
        {
            posNow.pos -= 10;
            pet = true;
        }
        FightModule.FIGHT_OBJECT obj = null;
        for (int i = 0; i < lsFightObjs.Count; i++)
        {
            if (lsFightObjs[i].pos == posNow)
            {
                if (pet)
                {
                    obj = lsFightObjs[i].pet;
                }
                else
                {
                    obj = lsFightObjs[i];
                }
                break;
            }
        }
        // Null when no unit holds the position, or when that unit has no pet.
        return obj;
    }



    /// <summary>
    /// Swaps the recorded positions of the units at pos1 and pos2 and re-derives each pet's
    /// position as its master's plus 10; only data changes, not transforms. If either position is
    /// empty, the other unit simply moves.
    /// </summary>
    public void changeObjectPos(FightModule.StagePos pos1, FightModule.StagePos pos2)
    {
        Debug.Log("换位结束通知:" + pos1.getSvrPos() + " -> " + pos2.getSvrPos());
        FightModule.FIGHT_OBJECT obj1 = null;
        FightModule.FIGHT_OBJECT obj2 = null;
        for (int i = 0; i < lsFightObjs.Count; i++)
        {
            if (lsFightObjs[i].pos == pos1)
            {
                obj1 = lsFightObjs[i];
            }
            else if (lsFightObjs[i].pos == pos2)
            {
                obj2 = lsFightObjs[i];
            }
        }
        if (obj1 != null)
        {
            obj1.pos = pos2;
            if (obj1.pet != null)
            {
                obj1.pet.pos = new FightModule.StagePos((byte)(obj1.pos.getSvrPos() + 10));
            }
        }
        if (obj2 != null)
        {
            obj2.pos = pos1;
            if (obj2.pet != null)
            {
                obj2.pet.pos = new FightModule.StagePos((byte)(obj2.pos.getSvrPos() + 10));
            }
        }
    }

    #endregion
    #region 创建object
    private void createObject(FightModule.FIGHT_OBJECT obj, FIGHT_OBJECT_INFO foi, Action<GameObject, FightModule.FIGHT_OBJECT, FIGHT_OBJECT_INFO> cb_over)
    {
        // The skin id is narrowed to ushort, keeping only its low 16 bits; go.self is passed back
        // together with the unit entry and its info.
        new createObject().createRole(obj.typeId, (ushort)foi.skinId, obj.pos.getSvrPos(), (go) =>
        {
            cb_over.Invoke(go.self, obj, foi);
        });
    }
    #endregion
}
