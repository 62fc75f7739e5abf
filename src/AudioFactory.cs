/*
 * Caches one AudioFactoryUnit per resource name behind a shared instance that is created on first
 * use. GetClip finds or creates the unit for a name and passes the request to it, so each clip is
 * loaded once however often it is asked for. RemoveClip, Dispose and DestroyAudioSource drop units
 * again, and the first two also unload their clips.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class AudioFactory {
	
	static AudioFactory _Instance;
	public static AudioFactory Instance {
		get {	if ( _Instance == null ){
					_Instance = new AudioFactory();
				}
				return _Instance;   }
	}
	
	Dictionary<string, AudioFactoryUnit> dic = new Dictionary<string, AudioFactoryUnit>(); //内存中的资源key为资源名
	
	public AudioClip GetClip(string _name, Action<AudioClip> _callBack) {	
		return GetClip(_name, _callBack, true);
	}
	
	//同一个资源 一次willDispose false，则禁止释放（false优先）
	public AudioClip GetClip(string _name, Action<AudioClip> _callBack, bool _willDispose) {		
		//取资源
		AudioFactoryUnit goUnit;
		if (dic.ContainsKey( _name ) == false) {	//如果找不到资源,则新建
			goUnit = new AudioFactoryUnit( _name );		//创建资源
			dic.Add( _name, goUnit );					//记录资源	
		}
		else {										//找到资源
			goUnit = dic[ _name ];
		}		
		
		return goUnit.GetClip( _callBack, _willDispose );	//获取资源本体		
	}
	
	/// <summary>
	/// The unit is found by the clip's own name, so it is only found when that name equals the key
	/// that was passed to GetClip. A null clip throws at the name read.
	/// </summary>
	public void RemoveClip(AudioClip _clip){
		string _name = _clip.name;
		if (dic.ContainsKey( _name ) == false) {	//如果找不到资源
			return;
		}
		else {										//找到资源
			AudioFactoryUnit goUnit = dic[ _name ];
			goUnit.Dispose();
			dic.Remove( _name );
			goUnit = null;
		}			
	}
	
	//跳场景清除全部资源
	public void Dispose( bool _force ) {		
		// Keys are gathered first and removed after the loop, because removing from a Dictionary
		// while enumerating it throws.
		List<string> arr = new List<string>();	//存放要释放的
		
		foreach( KeyValuePair<string, AudioFactoryUnit> _pair in dic ) {
			AudioFactoryUnit goUnit = _pair.Value;
			// Units whose willDispose went false survive unless _force is set.
			if( _force || goUnit.willDispose ) {
				goUnit.Dispose();
				arr.Add( _pair.Key );
			}			
		}
		for(int i=0; i<arr.Count; i++) {
			dic.Remove( arr[i] );
		}		
	}
	
	public void DestroyAudioSource(){
		// References are cleared without Resources.UnloadAsset, unlike Dispose.
		foreach(string key in dic.Keys){
			dic [key].data = null;
		}
		dic.Clear ();
	}
}
