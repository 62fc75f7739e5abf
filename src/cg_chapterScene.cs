/*
 * Loads the chapter scene. It attaches chapterScene to the UI_ChapterScene object, then shows
 * UI_Main, UI_Chapter and UI_Chat_Small in sequence, each waiting for the previous one's callback,
 * and closes all three. It tells the guide the scene is ready and creates the role after
 * InitAfterConfig finishes. Progress is reported as 1 only once the role exists. loaded then
 * starts the chapter music and hides the black loading screen.
 */
using Common;
using System;
using UnityEngine;

public class cg_chapterScene : _BaseScreen {
	public override void load (Action<float> _position_cb){
        chapterScene cs = GameObject.Find("UI_ChapterScene").AddComponent<chapterScene>();
        uiMgr.Instance.showUi<UI_Main>(uiDefine.UI_TYPE.UI_MAIN, _ui =>
        {
            uiMgr.Instance.showUi<UI_Chapter>(uiDefine.UI_TYPE.UI_CHAPTER, ui2 =>
            {
                uiMgr.Instance.showUi<UI_Chat_Small>(uiDefine.UI_TYPE.UI_CHAT_SMALL, ui3 =>
                {
                    uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_MAIN);
                    uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_CHAPTER);
                    uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_CHAT_SMALL);
                    GuideMgr.Instance.SceneLoadFinish();

                    cs.InitAfterConfig( () =>
                        {
                            //创建人物
                            cs.CreateSelfRole(false, delegate ()
                            {
                                _position_cb(1);
                            });
                        }
                    );                    

                });
            });
        });

    }
	
	public override void loaded (){
		// Track path is built from the chapter number, e.g. chapter 3 plays "Audio/bg/gate3".
		AudioMgr.Instance.PlayMusic("Audio/bg/gate" + GameData.Instance._roleInfo.mapId.chapter);
		LoadingMgr.Instance.Hide (ShowLoadingType.BLACK, null);
	}
}
