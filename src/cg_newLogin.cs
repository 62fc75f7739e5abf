/*
 * Prepares the login screen: closes the socket, initializes click effects, and adds a newLogin
 * component to the "login" object, reporting 1.0 once its background is set.
 */
using System;
using UnityEngine;
using Common;

public class cg_newLogin : _BaseScreen {

	public cg_newLogin()
	{

	}

	public override void load(Action<float> _position_cb)
	{
		Common.DDOLSingleton<socket>.Instance.closeSocket();
		Common.DDOLSingleton<ClickEffect>.Instance.Init ();
		newLogin nl = GameObject.Find("login").AddComponent<newLogin>();
		nl.setBg(() => {
			_position_cb(1.0f);
		});
	}

	public override void loaded()
	{
		DDOLSingleton<AudioMgr>.Instance.PlayMusic("Audio/bg/newLogin");
		Singleton<showWaiting>.Instance.destroy();
		Singleton<LoadingMgr>.Instance.Destroy();
	}


}
