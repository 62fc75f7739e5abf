/*
 * Holds the latest map notification until a listener exists: notify passes it to the registered
 * callback or stores it, and listen replays a stored one whose mapId is nonzero, then clears it.
 */
using System;
using Common;
using structDefine;

public class JoinGateFight : Singleton<JoinGateFight>
{
    private Action<MAPID> _notify;
    private MAPID map = new MAPID();
	
    public void notify(object[] _params)
    {
        MAPID msg = (MAPID)_params[0];
        if (_notify != null)
        {
            _notify(msg);
        }
        else
        {
            map = msg;
        }
    }
	
    public void listen(Action<MAPID> cb)
    {
        _notify = cb;
        if (map.mapId != 0)
        {
            MAPID pending = map;
            map.mapId = 0;
            cb(pending);
        }
    }
	
    public void clearListen()
    {
        _notify = null;
    }
}
