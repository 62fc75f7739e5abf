/*
 * Scene that plays the opening sequence. load sets up Logic_Prelude_Demo for the player's job and
 * forwards its progress values to the loader. loaded hides the black loading screen and starts
 * event 0.
 */
using UnityEngine;
using Common;
using System;
public class PreclueScene: _BaseScreen
{
    Logic_Prelude_Demo _lpd = new Logic_Prelude_Demo();
    public override void load(Action<float> position_cb)
    {
        //调用前置动画逻辑
        _lpd.initScreen(Singleton<GameData>.Instance._roleInfo.job, (value) =>
        {
            position_cb(value);
        });
    }
    /// <summary>
    /// 此时所有的UI都已经show了,可以直接关掉loading界面,在这里运行第一段对话,不会有卡顿和遮挡
    /// </summary>
    public override void loaded()
    {
        Common.Singleton<LoadingMgr>.Instance.Hide(ShowLoadingType.BLACK, null);
        _lpd.runEvent(0);
    }
}
