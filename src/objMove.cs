/*
 * Moves the object it is attached to through a queue of local positions. Move stores the list,
 * speed and completion callback; Update then steps toward the first point by speed times
 * Time.deltaTime and drops each point once it is reached. After the last point it clears the queue
 * and calls the callback once. The list is kept by reference, so the caller's list is emptied as
 * points are reached. moveTo turns the object or its first child toward the direction of travel
 * and, when changeZ is set, sets z from y.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 一定时间坐标移动<br />
/// 挂载在需要动的物体上
/// </summary>
public class objMove : MonoBehaviour
{
    /// <summary>
    /// 移动的坐标集合
    /// </summary>
    List<Vector3> _lsPos;

    /// <summary>
    /// 移动完成后的回调
    /// </summary>
    System.Action cb_moveOver;

    /// <summary>
    /// 移动的速度
    /// </summary>
    float _speed;

    /// <summary>
    /// Set by each Move call. When true, z is set from local y after each step, and rightward moves
    /// also update face.
    /// </summary>
    bool changeZ = true;

    /// <summary>
    /// 人物朝向，0-右，180-左
    /// </summary>
    float face;

    /// <summary>
    /// 布局朝向，0-右，180-左
    /// </summary>
    float rotation;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A null queue means idle. An empty list given to Move is cleared without calling the
        // callback.
        if (_lsPos != null)
        {
            if (_lsPos.Count != 0)
            {
                Vector3 _endPos = _lsPos[0];  //移动的终点坐标

                //设置位置            
                if (moveTo(transform, _endPos, Time.deltaTime * _speed))
                {
                    _lsPos.RemoveAt(0);
                    //移动完成
                    if (_lsPos.Count == 0)
                    {
                        _lsPos = null;
                        if (cb_moveOver != null)
                            cb_moveOver();
                    }
                }
            }
            else
            {
                _lsPos = null;
            }
        }
    }

    /// <summary>
    /// 依次移动到各个目标地点
    /// </summary>
    public void Move(List<Vector3> lsPos, float speed, bool flag, System.Action cb)
    {
        // Replaces any path in progress; the previous callback is dropped without running.
        changeZ = flag;
        _lsPos = lsPos;
        cb_moveOver = cb;
        _speed = speed;
    }

    /// <summary>
    /// 移动物体<br />
    /// 修改Transform的localPosition
    /// </summary>
    /// <param name="obj">Transform</param>
    /// <param name="endPos">移动的终点坐标</param>
    /// <param name="cv">本帧移动的距离</param>
    /// <returns>是否移动完成到终点</returns>
    bool moveTo(Transform obj, Vector3 endPos, float cv)
    {
        float num_x = System.Math.Abs(obj.transform.localPosition.x - endPos.x);  //移动的总X距离
        float num_y = System.Math.Abs(obj.transform.localPosition.y - endPos.y);  //移动的总Y距离

        float disx = cv;//X方向每帧移动的距离
        float disy = cv;//y方向每帧移动的距离
        // The axis with more distance left moves the full step cv, and the other scales so both
        // arrive together. Example: 6 left on x, 3 on y, cv 0.5: disx 0.5, disy 3/6*0.5 = 0.25.
        // Equal distances take the else branch, giving both axes cv.
        if (num_x > num_y)
        {
            disx = cv; ;
            disy = num_y / num_x * disx;
        }
        else
        {
            disy = cv; ;
            disx = num_x / num_y * disy;
        }
        // Arrival needs both axes within one step. When both distances are 0, the ratio above is
        // 0/0, which is NaN, and only the explicit zero test ends the move.
        if ((num_x <= disx && num_y <= disy) || (num_x == 0 && num_y == 0))
        {
            obj.localPosition = endPos;

            // On arrival z becomes y minus 0.1 when changeZ is on; otherwise the position is kept.
            if (changeZ)
                obj.localPosition = new Vector3(obj.localPosition.x, obj.localPosition.y, obj.localPosition.y - 0.1f);
            else
                obj.localPosition = new Vector3(obj.localPosition.x, obj.localPosition.y, obj.localPosition.z);
            return true;
        }

        Vector3 _pos;
        // Rightward moves set rotation to 180, and leftward moves set face and rotation to 0. Each
        // axis steps only if the step stays short of endPos. Otherwise that axis pauses until the
        // other also comes within a step and the arrival test above snaps the object to endPos.
        if (endPos.x >= obj.localPosition.x && endPos.y >= obj.localPosition.y)
        {
            if (changeZ)
                face = 180;
            rotation = 180;
            float _disX = 0;
            float _disY = 0;
            if (obj.localPosition.x + disx < endPos.x)
                _disX = disx;
            if (obj.localPosition.y + disy < endPos.y)
                _disY = disy;
            _pos = new Vector3(_disX, _disY, 0);
        }
        else if (endPos.x >= obj.localPosition.x && endPos.y <= obj.localPosition.y)
        {
            if (changeZ)
                face = 180;
            rotation = 180;
            float _disX = 0;
            float _disY = 0;
            if (obj.localPosition.x + disx < endPos.x)
                _disX = disx;
            if (obj.localPosition.y - disy > endPos.y)
                _disY = -disy;
            _pos = new Vector3(_disX, _disY, 0);
        }
        else if (endPos.x <= obj.localPosition.x && endPos.y <= obj.localPosition.y)
        {
            face = 0;
            rotation = 0;
            float _disX = 0;
            float _disY = 0;
            if (obj.localPosition.x - disx > endPos.x)
                _disX = -disx;
            if (obj.localPosition.y - disy > endPos.y)
                _disY = -disy;
            _pos = new Vector3(_disX, _disY, 0);
        }
        else if (endPos.x <= obj.localPosition.x && endPos.y >= obj.localPosition.y)
        {
            face = 0;
            rotation = 0;
            float _disX = 0;
            float _disY = 0;
            if (obj.localPosition.x - disx > endPos.x)
                _disX = -disx;
            if (obj.localPosition.y + disy < endPos.y)
                _disY = disy;
            _pos = new Vector3(_disX, _disY, 0);
        }
        else
        {
            // Reached when none of the four direction tests match. It snaps to endPos with z equal
            // to y, without the 0.1 offset, applies facing and reports arrival.
            obj.localPosition = endPos;
            if (changeZ)
                obj.localPosition = new Vector3(obj.localPosition.x, obj.localPosition.y, obj.localPosition.y);
            else
                obj.localPosition = new Vector3(obj.localPosition.x, obj.localPosition.y, obj.localPosition.z);

            if (obj.childCount > 0)
            {
                obj.GetChild(0).localEulerAngles = new Vector3(0, face, 0);

            }
            else
            {
                obj.transform.localRotation = Quaternion.Euler(new Vector3(0, rotation, 0));
            }
            return true;
        }


        // A first child is turned by face; an object without children turns itself by rotation.
        if (obj.childCount > 0)
        {
            obj.GetChild(0).localEulerAngles = new Vector3(0, face, 0);

        }
        else
        {
            obj.transform.localRotation = Quaternion.Euler(new Vector3(0, rotation, 0));
        }

        // The step is applied, then z is reset to the new y when changeZ is on, so z keeps
        // matching y after each step.
        obj.localPosition += _pos;

        if (changeZ)
            obj.localPosition = new Vector3(obj.localPosition.x, obj.localPosition.y, obj.localPosition.y);
        else
            obj.localPosition = new Vector3(obj.localPosition.x, obj.localPosition.y, obj.localPosition.z);

        return false;

    }
}
