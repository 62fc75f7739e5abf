/*
 * Loads one named AudioClip asynchronously at most once and hands it to every caller. The type
 * field moves from -1 (not requested) to 0 (loading) to 1 (loaded). Callbacks that arrive while
 * loading are queued, and all of them run in order when the load completes.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Common;

//复杂管理AudioClip
public class AudioFactoryUnit {
	
	private string name;			//路径名
	
	const string PREFIX = "";
	
	public AudioClip data;

	int type = -1;
	public bool willDispose = true;
	
	List<Action<AudioClip>> callBackList = new List<Action<AudioClip>>();
	
	public AudioFactoryUnit( string _name ) {
		name = _name;
	}
	
	public AudioClip GetClip( Action<AudioClip> _callBack, bool _willDispose ) {		
		// This is a sticky AND. The requests true, false, true leave the unit non-disposable.
		willDispose = willDispose && _willDispose;
		if ( type == -1) {	//还没载入过
			type = 0;
			callBackList.Add( _callBack );
			Singleton<resLoad>.Instance.loadResAsync<AudioClip>(PREFIX + name, null, delegate(AudioClip _data,System.Object o) {
				data = _data;
				type = 1;
				foreach(Action<AudioClip> _callBack1 in callBackList){
					if( _callBack1 != null ) _callBack1( data );
				}			
				callBackList.Clear();
			} );			
			return null;
		}
		else if (type == 0) {	//正在载入中
			callBackList.Add( _callBack );
			return null;
		}
		else {	//载入完了
			if( _callBack != null ) _callBack( data );
			return data;
		}
	}
	
	//什么时候释放 最好不要动 以后还要引用
	public void Dispose() { //释放 这个界面不需要要一直保存	
		// type stays 1, so the unit would then hand out null. AudioFactory removes it from its
		// table straight after.
		Resources.UnloadAsset(data);
		data = null;
	}
}
