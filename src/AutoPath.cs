/*
 * Looks up the position info for a task id and, if any is found, passes it to MoveMgr.AutoMove.
 */
using structDefine;
using Common;

public class ObjPosInfo
{
    public ushort id;
    public MAPID mapId;
}

public class AutoPath {
    public static void Path(ushort taskId)
    {
        ObjPosInfo obj = GameData.Instance._roleInfo.taskMgr.GetPosInfoByTask(taskId );

        if (obj != null)
        {
            MoveMgr.AutoMove( obj  );
        }
    }
}
