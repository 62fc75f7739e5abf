/*
 * Holds a tokenSent flag that starts false, a registration method, and an iOS token getter that
 * takes a ref string.
 */
using UnityEngine;
using Common;

public class RemotePush  {

    private bool tokenSent = false;
	
    public void registerRemotePush()
    {
       
    }

    /// <summary>
    /// 获取IOS端的远程推送token
    /// </summary>
    public void getIOSRemotePushToken(ref string remoteToken)
    {
      
    }
	
}
