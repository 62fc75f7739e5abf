/*
 * Loads the dream land scene. It attaches dreamLand, shows then closes UI_Main and UI_Chapter, and
 * chains ShowChapterUI, role creation and NPC creation before reporting progress 1.
 */
using Common;
using System;
using UnityEngine;

/// <summary>
/// 梦幻岛
/// </summary>
public class cg_dreamLand : _BaseScreen {
	public override void load (Action<float> _position_cb){
		dreamLand dl = GameObject.Find("dreamLand").AddComponent<dreamLand>();
		uiMgr.Instance.showUi<UI_Main>(uiDefine.UI_TYPE.UI_MAIN, _ui =>
		{
			uiMgr.Instance.showUi<UI_Chapter>(uiDefine.UI_TYPE.UI_CHAPTER, ui2 =>
			{
				uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_MAIN);
				uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_CHAPTER);
				dl.ShowChapterUI(delegate(){
					dl.CreateSelfRole(false, delegate ()
					{
						dl.createNPC (delegate() {
							_position_cb(1);
						});
					});
				});
			});
		});
	}
	
	public override void loaded (){
		LoadingMgr.Instance.Hide (ShowLoadingType.BLACK, null);
	}
}
