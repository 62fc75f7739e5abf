/*
 * Guide step kinds, stored in one byte, plus a box count of none, one or two.
 */
using UnityEngine;
using Common;
using GameUpdateModule;
using LitJson;


public enum GuideStepType : byte
{
    UiButton = 0,           //按钮
    SpineButton = 1,        //3D物体
    NpcTalk = 2,            //Npc对话
    Description = 3,        //描述
    NoFinger = 4,           //无手指，只有文字
}
public enum BoxType
{
    None = 0,
    One = 1,
    Two = 2,
}
