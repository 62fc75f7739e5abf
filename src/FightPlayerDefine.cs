/*
 * Shared constants for fight characters: animation clip names, two effect names, default height
 * offsets, a default speed, and two positions.
 */
using UnityEngine;

public class FightPlayerDefine
{
    public const string AN_Idle = "idle";
    public const string AN_Walk = "walk";
    public const string AN_FlyGo = "fly_1";
    public const string AN_FlyBack = "fly_2";
    public const string AN_Hurt = "hurt";
    public const string AN_Dead = "dead";
    public const string AN_Dodge = "dodge";

    public const string EF_Name1 = "anim_1";
    public const string EF_Name2 = "anim_2";

    public const float f_hp_y_default = 2.5f;
    public const float f_title_y_default = 285.0f;

    public const float f_speed_default = 12.0f;

    /// <summary>
    /// V3_blue and V3_red differ only in the sign of x.
    /// </summary>
    public static Vector3 V3_blue = new Vector3(2.96f, -0.26f, 0);
    public static Vector3 V3_red = new Vector3(-2.96f, -0.26f, 0);
}
