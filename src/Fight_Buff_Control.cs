/*
 * Tracks which buff ids each fight object carries, keyed by object id, holding each id at most
 * once per object.
 */
using System.Collections.Generic;
using UnityEngine;

//角色Buf控制,直接关联UI
public class Fight_Buff_Control
{
    //bufContol键：objId值：List<bufId>
    private Dictionary<uint, List<ushort>> dBufferMgr = new Dictionary<uint, List<ushort>>();
    
    //添加Buf
    public void addBuf(ushort bufId,uint objId)
    {
        // Adding an id the object already has is ignored.
        if (dBufferMgr.ContainsKey(objId))
        {
            if (dBufferMgr[objId].Contains(bufId))
            {
                return;
            }
            dBufferMgr[objId].Add(bufId);
        }
        else
        {
            dBufferMgr.Add(objId, new List<ushort> { bufId });
        }
    }

    //移除Buf
    public void subBuf(ushort bufId, uint objId)
    {
        if (dBufferMgr.ContainsKey(objId))
        {
            // Removing an absent buff does nothing; an unknown object only logs.
            dBufferMgr[objId].Remove(bufId);
        }
        else
        {
            Debug.Log("你要删除的"+objId+"这个ID有问题");
        }
    }

    //Buf中是否存在此Id
    public bool isHaveBuf(ushort bufId, uint objId)
    {
        if (dBufferMgr.ContainsKey(objId))
        {
            return dBufferMgr[objId].Contains(bufId);
        }
        return false;
    }

    //list<bufId> 根据角色id，得到buf列表
    public List<ushort> getBuffsById(uint objId)
    {
        if (dBufferMgr.ContainsKey(objId))
        {
            // Returns the stored list itself, so changes made by the caller alter this control's
            // state; null for unknown ids.
            return dBufferMgr[objId];
        }
        return null;
    }

    //此objId buffer清空
    public void clearBuffById(uint objId)
    {
        if (dBufferMgr.ContainsKey(objId))
        {
            // Empties the list but keeps the key, so getBuffsById then returns an empty list, not
            // null.
            dBufferMgr[objId].Clear();
        }
    }
}
