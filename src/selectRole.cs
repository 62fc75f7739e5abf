/*
 * Runs the role selection scene. It fetches the account's roles and a batch of random names,
 * creates both panels and shows the create panel when no role exists, otherwise the select panel.
 * Both panels link to each other behind a black loading screen. Creating a role picks the first
 * free slot of three; the server's answer comes back through the sr_createRole command, which
 * refreshes the role list. Entering the game sends a burst of data requests, then waits for the
 * self-team notification to choose the scene to load.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using UnityEngine.SceneManagement;
using Common;
using static uiDefine;
using structDefine;

public class selectRole : MonoBehaviour
{
	/// <summary>
	/// Roles keyed by slot number; createPlayer treats 1, 2 and 3 as the only slots.
	/// </summary>
	private Dictionary<byte,structDefine.selectPlayerInfo> _dPlayerInfo = new Dictionary<byte,structDefine.selectPlayerInfo>();
	private List<string> _lsRandomNames = new List<string>();
	void Start ()
	{
		// The handler is registered in Start and removed in OnDestroy, so create results reach
		// this component only while it exists.
		Singleton<cmdAssign>.Instance.Register( cmdAssign.CMD.sr_createRole, cbCreateRole );
	}

	void OnDestroy()
	{
		Singleton<cmdAssign>.Instance.UnRegister( cmdAssign.CMD.sr_createRole, cbCreateRole );
	}

	public void setBg()
	{
		resLoad.Instance.loadResAsync<Sprite>( "BigBg/selectRole/xr_beij", null, (Sprite sp, object p) => {
			// A missing sprite shows a message box but is still assigned to the renderer.
			if (sp == null ) {
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("背景是空的");
			}
			SpriteRenderer spr = transform.Find("bg").GetComponent<SpriteRenderer>();
			spr.sprite = sp;
			spr.transform.localScale = Vector3.one;
		} );
	}

	public void getSelectRole( System.Action cb_finished )
	{
		// The random-name request starts only after the role list has been parsed, and cb_finished
		// runs after both.
		sendPack.GetRoles(true,(uint size,ParsePack pk,deal_recv dl)=>{
			_dPlayerInfo = dl.fn_0x21_0x01(pk,size);
			sendPack.GetRandomName(5,true,(uint s,ParsePack p,deal_recv d)=>{
				_lsRandomNames = d.fn_0x21_0x02(p,s);
				cb_finished();
			});
		});				
	}

	public void initScene( System.Action cb_finished )
	{
		// Both panels are created before either is shown, so switching between them later only
		// needs showUi and closeUi.
		uiMgr.Instance.createUi( UI_TYPE.UI_SELECTROLE, (bool b, UI_TYPE type) => {
			uiMgr.Instance.createUi( UI_TYPE.UI_CREATEROLE, (bool b1, UI_TYPE type1) => {
				if ( _dPlayerInfo.Count == 0 ) {
					initCreateRolePanel( cb_finished );
				} else {
					initSelectRolePanel( cb_finished );
				}
			});
		});
	}

	private void initSelectRolePanel( System.Action cb_finished )
	{
		// cb_finished is not called here directly; it is handed to the panel as InitFinished.
		uiMgr.Instance.showUi<SelectRole_Panel>( UI_TYPE.UI_SELECTROLE, (_baseUi ssr) => {
			SelectRole_Panel.SelRole sr = new SelectRole_Panel.SelRole();
			sr.lr = new List<SelectRole_Panel.Role>();

			sr.historyPlayerId = Common.Singleton<GameData>.Instance._lastSelectRole;

			if (_dPlayerInfo.Count != 0) {
				foreach(var pairs in _dPlayerInfo)
				{
					SelectRole_Panel.Role r = new SelectRole_Panel.Role();
					r.id = pairs.Value.playerid;
					r.job = pairs.Value.job;

					r.lv = pairs.Value.lv;
					r.skinId = pairs.Value.fashion;
					r.partId = pairs.Value.ornament;
					r.name = pairs.Value.name;
					r.weaponId = pairs.Value.weapon;
					r.weaponEff = (byte)pairs.Value.wLight;
					sr.lr.Add (r);
				}
			}

			// Closes the select panel and opens the create panel under the loading screen, which
			// is hidden once the create panel is set up.
			sr.CreateRole = () => {
				LoadingMgr.Instance.Show(ShowLoadingType.BLACK, () => {
					uiMgr.Instance.closeUi( UI_TYPE.UI_SELECTROLE );
					initCreateRolePanel(
						() => {
							LoadingMgr.Instance.Hide( ShowLoadingType.BLACK );
						}
					);
				});
			};

			sr.Back = () => {
				LoadingMgr.Instance.Show(ShowLoadingType.BLACK, () => {
					DDOLSingleton<changeScreen>.Instance.change<cg_newLogin>("newLogin");
				});
			};

			// The panel supplies the slot index of the chosen role.
			sr.EnterGame = this.intoGame;

			sr.InitFinished = () => {
				cb_finished();
			};

			ssr.initData( sr );
		});		
	}

	private void initCreateRolePanel ( System.Action cb_finished )
	{
		// Unlike the select panel, this calls cb_finished right after initData.
		uiMgr.Instance.showUi<UI_CreateRole_Panel>( UI_TYPE.UI_CREATEROLE, (_baseUi ssr) => {
			UI_CreateRole_Panel.CreateRoleInfo cr = new UI_CreateRole_Panel.CreateRoleInfo ();
			cr.lsRandomName = _lsRandomNames;
			// Requests five names without a local callback, so this code does not update
			// lsRandomName.
			cr.RandomNameFunc = () => {
				sendPack.GetRandomName(5);
			};
			cr.CreateRoleFunc = this.createPlayer;
			cr.BackClickFunc = () => {
				LoadingMgr.Instance.Show(ShowLoadingType.BLACK, () => {
					uiMgr.Instance.closeUi( UI_TYPE.UI_CREATEROLE );
					initSelectRolePanel(() => {
						LoadingMgr.Instance.Hide( ShowLoadingType.BLACK );
					});
				});
			};
			ssr.initData( cr );

			cb_finished();
		});
	}

	/// <summary>
	/// Takes the lowest free slot. Example: slots 1 and 3 taken gives slot 2; all three taken shows
	/// an error box and sends nothing.
	/// </summary>
	private void createPlayer ( dataDefine.JOB job, string name) {
		if ( !_dPlayerInfo.ContainsKey(1) ) {
			sendPack.CreateRole( 1, (byte)job, 0, name, true, dealCreateRole );
		}
		else if ( !_dPlayerInfo.ContainsKey(2) ) {
			sendPack.CreateRole( 2, (byte)job, 0, name, true, dealCreateRole );
		}
		else if ( !_dPlayerInfo.ContainsKey(3) ) {
			sendPack.CreateRole( 3, (byte)job, 0, name, true, dealCreateRole );
		}
		else {
			DDOLSingleton<UI_MsgBox>.Instance.NewBox("创建角色发生异常,错误的位置!!!");
		}
	}

	private void dealCreateRole( uint size, ParsePack pk, deal_recv dr) {
		dr.fn_0x21_0x03(pk, size);
	}

	/// <summary>
	/// param[0] is the creation result code; on success param[1] is read as the new player's id.
	/// </summary>
	private void cbCreateRole(object[] param)
	{
		switch( (dataDefine.CREATE_ROLE_ERROR)param[0] ) {
			case dataDefine.CREATE_ROLE_ERROR.ERROR_NONE:
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("创建成功。");
                PlayEffect.Play(EFFECT_TYPE.NEWROLE);
				// The role list is fetched again so the select panel includes the new role.
				sendPack.GetRoles(true,(uint s,ParsePack p,deal_recv d)=>{
					_dPlayerInfo = d.fn_0x21_0x01(p,s);
					// Storing the new id makes initSelectRolePanel pass it as historyPlayerId.
					Singleton<GameData>.Instance._lastSelectRole = (uint)param[1];
					LoadingMgr.Instance.Show(ShowLoadingType.BLACK, () => {
						uiMgr.Instance.closeUi( UI_TYPE.UI_CREATEROLE );
						initSelectRolePanel(() => {
							LoadingMgr.Instance.Hide( ShowLoadingType.BLACK );
						});
					});
				});
				break;
			case dataDefine.CREATE_ROLE_ERROR.ERROR_NAME:
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("名字已存在。",(UI_MsgBox x)=>{
					x.Close();
				});
				break;
			case dataDefine.CREATE_ROLE_ERROR.ERROR_MAX:
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("角色创建已满。",(UI_MsgBox x)=>{
					x.Close();
				});
				break;
			case dataDefine.CREATE_ROLE_ERROR.ERROR_POSHAVE:
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("该位置已创建角色。",(UI_MsgBox x)=>{
					x.Close();
				});
				break;
			default:
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("发生异常错误。",(UI_MsgBox x)=>{
					x.Close();
				});
				break;
		}
	}

	private void intoGame(byte index)
	{
        // Accepts only slots 1 to 3, the same range createPlayer uses.
        if (index < 1 || index > 3)
        {
            DDOLSingleton<UI_MsgBox>.Instance.NewBox("选择的角色错误!!!");
            return;
        }

        // Cached game data, task notices and the guide manager are reset before the new role's
        // data arrives.
        Singleton<GameData>.Instance.ClearCache();
		TaskNotice.Instance.Init();
		GuideMgr.Instance.Init();

		LoadingMgr.Instance.Show(ShowLoadingType.BLACK,() => {
		sendPack.SelRoleIntoGame( index, true, (uint size,ParsePack pack,deal_recv deal) => {
			// On success the loading screen is left showing; the scene change that follows
			// notify_SelfTeam is expected to replace it.
			if (deal.fn_0x21_0x05(pack,size)) {
				//发送一些基本信息
				sendPack.GetRoleInfo();
				sendPack.GetAccountInfo();
				sendPack.GetRoleAttr();
				sendPack.GetCoin();
				sendPack.GetWeaponResetCnt();
				sendPack.GetDiamond();
				sendPack.GetSvrTime();
				sendPack.GetFatigue();
				sendPack.GetSkill();
				sendPack.GetTactical();
				sendPack.GetPractice();
				sendPack.GetItems();
				sendPack.GetPets();
				sendPack.GetSigninInfo();
				sendPack.GetMailList();
				sendPack.GetChapterInfo();
				sendPack.GetFriends();
				sendPack.GetLocalBattleArray();
				sendPack.GetQihunInfo();
				sendPack.GetSprotsRank();
				sendPack.GetCheckerboardInfo();
				sendPack.GetEscortInfo ();
				sendPack.GetVIPBoxInfo();
				sendPack.GetDayTask();
				sendPack.GetHaveTask();
				sendPack.GetActorTeam();
				// Registered after the requests are sent; notify_SelfTeam removes itself, so it
				// handles one notification per entry.
				Singleton<cmdAssign>.Instance.Register( cmdAssign.CMD.gd_selfTeam, notify_SelfTeam );
			}
			else {
				LoadingMgr.Instance.Hide( ShowLoadingType.BLACK );
				DDOLSingleton<UI_MsgBox>.Instance.NewBox("选择的角色错误!!!");
				return ;
			}
		});
		});
	}

	void notify_SelfTeam(object[] _params)
	{
		// Unregistering first means a repeated team notification cannot start a second scene
		// change.
		Singleton<cmdAssign>.Instance.UnRegister( cmdAssign.CMD.gd_selfTeam, notify_SelfTeam );
        sendPack.GetCurMap(true, (uint s, ParsePack p, deal_recv d) =>
        {
            MAPID map_Id = d.fn_0x31_0x0D(p, s);
            sendPack.ReqIsFighting(true, (uint s1, ParsePack p1, deal_recv d1) =>
            {
                bool isfighting = d1.fn_0x31_0x29(p1, s1);
                // When the server reports a fight in progress, this method does nothing further.
                if (!isfighting)
                {
                    //检测序章
                    sendPack.GetNewGuide(true, (uint s2, ParsePack p2, deal_recv d2) =>
                    {
                        byte g = d2.fn_0x31_0x28(p2, s2);
                        // A guide value of 0 leads to a prompt. The first callback finishes guide
                        // type 1 and routes by chapter; the second loads the prelude scene.
                        if (g == 0)
                        {
                            DDOLSingleton<UI_MsgBox>.Instance.NewBox("是否跳过序章", (UI_MsgBox x) =>
                            {
                                x.Close();
                                // The finish request reports the stored step of guide type 1, or 0
                                // when none is recorded.
                                byte t = 0;
                                if(Singleton<GameData>.Instance._roleInfo.dNewGuideIndex.ContainsKey(dataDefine.NEWGUIDE_TYPE.GUIDE_TYPE_1))
                                {
                                    t = Singleton<GameData>.Instance._roleInfo.dNewGuideIndex[dataDefine.NEWGUIDE_TYPE.GUIDE_TYPE_1];
                                }
                                sendPack.FinishGuide(dataDefine.NEWGUIDE_TYPE.GUIDE_TYPE_1, t);
                                // Chapters 1 to 6 load the chapter scene, 102 and 103 load their
                                // own scenes, and 101 or any other value loads the main scene.
                                switch (map_Id.chapter)
                                {
                                    case 1:
                                    case 2:
                                    case 3:
                                    case 4:
                                    case 5:
                                    case 6:
                                        DDOLSingleton<changeScreen>.Instance.change<cg_chapterScene>("chapterScene");
                                        break;
                                    //练武厅
                                    case 102:
                                        DDOLSingleton<changeScreen>.Instance.change<cg_lwcScene>("lwcScene");
                                        break;
                                    case 103:
                                        DDOLSingleton<changeScreen>.Instance.change<cg_homeScene>("homeScene");
                                        break;
                                    case 101:
                                    default:
                                        DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene");
                                        break;
                                }
                            }, (UI_MsgBox y) =>
                            {
                                y.Close();
                                DDOLSingleton<changeScreen>.Instance.change<PreclueScene>("Prelude");
                            });
                        }
                        else
                        {
                            //修真界任务不走主界面
                            if(Singleton<GameData>.Instance._roleInfo.taskMgr.GetCurMainTaskId() == 10236)
                            {
                                LoadingMgr.Instance.Show(ShowLoadingType.BLACK, () =>
                                {
                                    DDOLSingleton<changeScreen>.Instance.change<cg_dreamLand>("dreamLand");
                                });
                                return ;
                            }
                            switch (map_Id.chapter)
                            {
                                case 1:
                                case 2:
                                case 3:
                                case 4:
                                case 5:
                                case 6:
                                    DDOLSingleton<changeScreen>.Instance.change<cg_chapterScene>("chapterScene");
                                    break;
                                //练武厅
                                case 102:
                                    DDOLSingleton<changeScreen>.Instance.change<cg_lwcScene>("lwcScene",()=>{
										// After the scene loads, a non-zero escort start time
										// restores the escort display.
										if(Singleton<GameData>.Instance._roleInfo.escortInfo.startTime != 0)
										{
											uiMainControl.Instance.initChargeDart();
										}
									});
                                    break;
                                case 103:
                                    DDOLSingleton<changeScreen>.Instance.change<cg_homeScene>("homeScene");
                                    break;
                                case 101:
                                default:
                                    DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene");
                                    break;
                            }
                        }
                    });
                }
            });
        });
	}
}
