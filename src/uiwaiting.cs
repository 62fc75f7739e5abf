/*
 * A waiting indicator that spins its "rotate" child and runs keyed timeouts. waitTime queues a
 * callback with a delay, Update ages the entries and fires the first expired one, and closeWait
 * cancels a key before it fires.
 */
using UnityEngine;
using System.Collections.Generic;
using System;



public class WAIT_INFO{
	public uint	key;
	public Action<uint> cbTimeOut;
	public float	lastTime;
	public float	wait;
	
}

public class uiwaiting : MonoBehaviour
{
	Transform    _rotate;
	
	List<WAIT_INFO> _lsCbTimeOut = new List<WAIT_INFO>();
	
	void Start()
	{
		_rotate = transform.Find( "rotate" );
	}
	
	// Update is called once per frame
	void Update()
	{
		if(_rotate.eulerAngles.z <= -360.0f)
		{
			_rotate.eulerAngles = Vector3.zero;;
		}
		else
		{
			_rotate.eulerAngles += new Vector3(0,0,-Time.deltaTime*200);
		}
		
		for (int i = 0; i < _lsCbTimeOut.Count; i++)
		{
		
			// Only entries up to the first expired one gain deltaTime this frame, so at most one
			// timeout fires per frame.
			_lsCbTimeOut[i].lastTime += Time.deltaTime;
			if(_lsCbTimeOut[i].lastTime >= _lsCbTimeOut[i].wait)
			{
				uint k = _lsCbTimeOut[i].key ;
				Action<uint> ac = _lsCbTimeOut[i].cbTimeOut;
				// The entry is removed before its callback runs, so the callback sees a list
				// without it.
				_lsCbTimeOut.RemoveAt (i);
				if (ac != null) ac(k);
				break;
			}
		}
		
	}
	public void waitTime(float wait, System.Action<uint> cbTimeOut ,uint key)
	{
		WAIT_INFO w = new WAIT_INFO();
		w.key = key;
		w.lastTime = 0.0f;
		w.wait = wait;
		w.cbTimeOut = cbTimeOut;
		_lsCbTimeOut.Add(w);
		
	}
	
	public int  getWaitCount()
	{
		return _lsCbTimeOut.Count;
	}
	
	public void closeWait(uint key)
	{
		for(int i = 0 ; i < _lsCbTimeOut.Count ; i++)
		{
			if(_lsCbTimeOut[i].key == key)
			{
				// Keys may repeat; only the first match is removed.
				_lsCbTimeOut.RemoveAt(i);
				break;
			}
		}	
	}
	
	
}
