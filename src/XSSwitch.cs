/*
 * Plays a hurt or dodge reaction on a fighter. When the buff control lists buff 13015 for that
 * fighter, the alternate set hurt2/idle2 or dodge2/idle2 is used; otherwise, or when no buff list
 * exists, the plain hurt/idle or dodge/idle is used. Each method calls the given end callback when
 * the reaction clip, not the idle after it, reports completion.
 */
using System.Collections.Generic;
using FightModule;
using UnityEngine;

public class XSSwitch
{
    public static void XSHurt(FIGHT_OBJECT _gfo,Fight_Buff_Control _fbc, OnEndEvent _OnEnd)
    {
        // getBuffsById is called twice, once for this null check and once to read the list; a null
        // result falls to the plain hurt branch.
        if (_fbc.getBuffsById(_gfo.id)!=null)
        {
            bool Hush = false;
            List<ushort> TrueBuff = _fbc.getBuffsById(_gfo.id);
            // The scan runs over every entry without breaking; any occurrence of 13015, duplicated
            // or not, sets the flag.
            for (int i = 0; i < TrueBuff.Count; i++)
            {
                if(TrueBuff[i] == 13015)
                {
                    Hush = true; 
                }
            }

            if (Hush)
            {
                UnityEngine.Debug.Log("小怪带着buff来了受伤");
                // The callback receives each finished clip's name; only hurt2 triggers _OnEnd, so
                // completion of idle2 does not call it again.
                _gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
                    SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate (string str) {
                        if (str == "hurt2")
                        {
                            _OnEnd();
                        }
                    }, new[] { "hurt2", "idle2" }));
            }
            else
            {
                _gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
                   SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate (string str) {
                       if (str == "hurt")
                       {
                           _OnEnd();
                       }
                   }, new[] { "hurt", "idle" }));
            }
        }
        else
        {
            _gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
               SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate (string str) {
                   if (str == "hurt")
                   {
                       _OnEnd();
                   }
               }, new[] { "hurt", "idle" }));
        }
        
    }
    /// <summary>
    /// Mirrors XSHurt with dodge clips: the same 13015 scan picks dodge2/idle2 over dodge/idle, and
    /// _OnEnd fires when the dodge clip's name is reported.
    /// </summary>
    public static void XSMiss(FIGHT_OBJECT _gfo, Fight_Buff_Control _fbc, OnEndEvent _OnEnd)
    {
        if (_fbc.getBuffsById(_gfo.id) != null)
        {
            bool Hush = false;
            List<ushort> TrueBuff = _fbc.getBuffsById(_gfo.id);
            for (int i = 0; i < TrueBuff.Count; i++)
            {
                if (TrueBuff[i] == 13015)
                {
                    Hush = true;
                }
            }
            if (Hush)
            {
                UnityEngine.Debug.Log("小树带着缠绕技能来了MISS");
                // Only the dodge2 name triggers _OnEnd; a finished idle2 is ignored by the
                // callback.
                _gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
                    SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate (string str) {
                        if (str == "dodge2")
                        {
                            _OnEnd();
                        }
                    }, new[] { "dodge2", "idle2" }));
            }
            else
            {
                _gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
                    SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate (string str) {
                        if (str == "dodge")
                        {
                            _OnEnd();
                        }
                    }, new[] { "dodge", "idle" }));
            }
        }
        else
        {
            _gfo.sp.play(new SPINE_PLUGIN_ANIM_INFO(
                SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate (string str) {
                    if (str == "dodge")
                    {
                        _OnEnd();
                    }
                }, new[] { "dodge", "idle" }));
        }
        
    }
}
