/*
 * Keeps the last ten chat messages for each chat type and forwards each new one to a listener.
 * notify stores the message, then sends it to the big listener if one is set, otherwise to the
 * small one. Registering either listener first replays every stored message to it.
 */
using System;
using System.Collections.Generic;
using Common;

public class chatCmd : Singleton<chatCmd>
{
    private Action<object[]> _notify_big;
    private Action<object[]> _notify_small;

    private Dictionary<ChatType, List<object[]>> chatDic = new Dictionary<ChatType, List<object[]>>();

    //聊天限制条数
    int limitCount = 10;

    public void notify(object[] _params)
    {
        ChatType type = (ChatType)_params[0];

        if (chatDic.ContainsKey(type))
        {
            chatDic[type].Add(_params);
        }
        else
        {
            chatDic.Add(type, new List<object[]>() { _params });
        }
        
        // Only one message is added per call, so dropping the oldest keeps each list at
        // limitCount; the eleventh message of a type removes the first.
        if (chatDic[type].Count > limitCount)
        {
            chatDic[type].RemoveAt(0);
        }

        if (_notify_big != null)
        {
            _notify_big(_params);
        }
        else if (_notify_small != null)
        {
            _notify_small(_params);
        }
    }	

    public void Listen_big(Action<object[]> notify_big)
    {
        _notify_big = notify_big;

        // Replay runs type by type in dictionary enumeration order, so messages of different types
        // are not in overall arrival order.
        foreach (KeyValuePair<ChatType, List<object[]>> kv in chatDic)
        {
        	List<object[]> valuse = kv.Value;
	 
	        for (int i = 0; i < valuse.Count; i++)
	        {
	            _notify_big(valuse[i]);
	        }
        }
    }
	
    public void Listen_small(Action<object[]> notify_small)
    {
        _notify_small = notify_small;
        foreach (KeyValuePair<ChatType, List<object[]>> kv in chatDic)
        {
            List<object[]> valuse = kv.Value;

            for (int i = 0; i < valuse.Count; i++)
            {
                _notify_small(valuse[i]);
            }
        }
    }

    public void clearListen_big()
    {
        _notify_big = null;
    }

    public void clearListen_small()
    {
        _notify_small = null;
    }
}
