/*
 * Keeps one waiting overlay shared by keyed requests. show loads the overlay prefab on first use
 * and parents it under the first UI root, or hands the wait to the existing overlay. close ends
 * one key and destroys the overlay once no waits remain. Keys closed before the prefab loads go
 * into _lsClosed, so the late callback drops them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Common;

	public class showWaiting : Singleton<showWaiting>
    {
		private uiwaiting _wt;
        private List<uint> _lsClosed = new List<uint>();

		public void show(float waitTime, uint key, Action<uint> cbTimeOut = null)
		{
			if(_wt == null)
			{
				Singleton<resLoad>.Instance.loadResAsync<uiwaiting>("Prefab/ui/waiting/ui_waiting", key, (uiwaiting t, object _key ) => {
                    if (_lsClosed.IndexOf((uint)_key) != -1)
                    {
                        _lsClosed.Remove((uint)_key);
                        return;
                    }
                    if (_wt == null)
                    {
                        _wt = UnityEngine.GameObject.Instantiate(t);
                        _wt.transform.parent = UIRoot.list[0].transform;
                        _wt.transform.localScale = Vector3.one;
                        _wt.transform.localPosition = Vector3.zero;
                    }
                    _wt.waitTime(waitTime, cbTimeOut, (uint)_key);
				});
			}
			else
			{
				_wt.waitTime(waitTime, cbTimeOut, key);
			}
			
		}

		public void close(uint key)
		{
            if (_wt != null)//存在则关闭
            {
                _wt.closeWait(key);
                if (_wt.getWaitCount() == 0)
                    destroy();
            }
            else
            {
                // Keys whose value shifted right by 8 equals 0x37, such as 0x3701, are never
                // recorded, so a late load for such a key still shows the overlay.
                if(key >> 8 != 0x37)
                    _lsClosed.Add(key);
            }				
		}
		
		public void destroy()
        {
            if (_wt != null)
            {
                _wt.gameObject.SetActive(false);
                GameObject.Destroy(_wt.gameObject);
                _wt = null;
            }
		}
	}
