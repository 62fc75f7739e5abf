/*
 * Singleton that loads, shows and hides UI panels, one instance per UI_TYPE value. createUi loads
 * a prefab asynchronously once: _lsCreateIng marks the load, later callers wait in _dCb, and the
 * result goes to _dUiObj_create. showUi reuses an instance from _dUiObj_show, or queues callers in
 * _dUILoadFinishedCb, instantiates the prefab under the first UIRoot, waits for initRes, then
 * registers, animates and orders the panel and answers every queued caller. closeUi only
 * deactivates the panel so later shows reuse it, while _showCount and _maxSortOrder keep newer
 * panels on top.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;

public class uiMgr : Singleton<uiMgr> {
    int _showCount = 0;
    uiDefine _uiDefine = new uiDefine();
    /// <summary>
    /// Worked example: from 50 with nothing open, showing A gives 50+0*5=50, B gives 50+1*5=55 and
    /// C gives 55+2*5=65. Closing C drops the count to 2 and the value to 55.
    /// </summary>
    int _maxSortOrder = 50;
    Dictionary<uiDefine.UI_TYPE, List<Action<_baseUi>>> _dUILoadFinishedCb = new Dictionary<uiDefine.UI_TYPE, List<Action<_baseUi>>>();
    Dictionary<uiDefine.UI_TYPE, UnityEngine.Object> _dUiObj_show = new Dictionary<uiDefine.UI_TYPE, UnityEngine.Object>();
    Dictionary<uiDefine.UI_TYPE, UnityEngine.Object> _dUiObj_create = new Dictionary<uiDefine.UI_TYPE, UnityEngine.Object>();
    List<uiDefine.UI_TYPE> _lsCreateIng = new List<uiDefine.UI_TYPE>();

    Dictionary<uiDefine.UI_TYPE, List<Action<bool, uiDefine.UI_TYPE>>> _dCb = new Dictionary<uiDefine.UI_TYPE, List<Action<bool, uiDefine.UI_TYPE>>>();


    /// <summary>
    /// Calls onHide on every registered panel, active or not, then drops all references and resets
    /// the ordering. The GameObjects themselves are left in the scene.
    /// </summary>
    public void destroy() {
        if (_dUiObj_show.Count > 0) {
            foreach (uiDefine.UI_TYPE t in _dUiObj_show.Keys) {
                GameObject obj = _dUiObj_show[t] as GameObject;
                obj.GetComponent<_baseUi>().onHide();
            }
        }
        _maxSortOrder = 50;
        _showCount = 0;

        _dCb.Clear();
        _lsCreateIng.Clear();
        _dUiObj_create.Clear();
        _dUiObj_show.Clear();
    }

    /// <param name="cb_finished">执行回调 参数1是是否成功，参数2是UI的类型.</param>
    public void createUi(uiDefine.UI_TYPE uiType, Action<bool, uiDefine.UI_TYPE> cb_finished) {
        // Answers synchronously when the prefab is cached or an instance is already registered.
        if (_dUiObj_create.ContainsKey(uiType) || _dUiObj_show.ContainsKey(uiType)) {
            cb_finished(true, uiType);
            return;
        }

        // A second request during a load joins _dCb. When the load completes, those waiters run
        // before the request that started it.
        if (_lsCreateIng.Contains(uiType)) {
            if (_dCb.ContainsKey(uiType)) {
                _dCb[uiType].Add(cb_finished);
            }
            else {
                List<Action<bool, uiDefine.UI_TYPE>> ls = new List<Action<bool, uiDefine.UI_TYPE>>();
                ls.Add(cb_finished);
                _dCb.Add(uiType, ls);
            }
            return;
        }

        _lsCreateIng.Add(uiType);
        string path = _uiDefine.getUiPath(uiType);
        if (path != null) //--注意： 以前这里没有判断上面，所以爆null.
        {
            // uiType travels as the user-data object and comes back as tTemp.
            Singleton<resLoad>.Instance.loadResAsync<_baseUi>(path, uiType, (_baseUi ui , System.Object obj) => {
                uiDefine.UI_TYPE tTemp = (uiDefine.UI_TYPE)obj;
                if (_lsCreateIng.Contains(uiType)) {
                    _lsCreateIng.Remove(uiType);
                }

                bool isSuccess = false;

                if (ui != null) {
                    isSuccess = true;
                    _dUiObj_create.Add(tTemp, ui.gameObject);
                }

                if (_dCb.ContainsKey(tTemp)) {
                    int cbCount = _dCb[tTemp].Count;
                    for (int i = 0; i < cbCount; ++i) {
                        _dCb[tTemp][i](isSuccess, tTemp);
                    }
                    _dCb.Remove(tTemp);
                }
                cb_finished(isSuccess, tTemp);
            });
        } else {
            // With no path there is nothing to load, so failure goes to any queued waiters and to
            // the caller at once.
            if (_lsCreateIng.Contains(uiType)) {
                _lsCreateIng.Remove(uiType);
            }

            if (_dCb.ContainsKey(uiType)) {
                int cbCount = _dCb[uiType].Count;
                for (int i = 0; i < cbCount; ++i) {
                    _dCb[uiType][i](false, uiType);
                }
                _dCb.Remove(uiType);
            }
            cb_finished(false, uiType);
        }
    }


    public void showUi<T>(uiDefine.UI_TYPE uiType, Action<_baseUi> cb_finished) where T : _baseUi {
        // Re-showing an open panel closes it first, so it takes a fresh, higher sort order instead
        // of keeping its old one.
        if (_dUiObj_show.ContainsKey(uiType)) {
            GameObject obj = _dUiObj_show[uiType] as GameObject;
            if (obj.activeSelf) {
                closeUi(uiType);
            }
            obj.transform.parent = UIRoot.list[0].transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            showObject(obj);

            //--增加排序
            _baseUi baseUi = obj.GetComponent<_baseUi>();
            _maxSortOrder += _showCount * 5;
            baseUi.onShow();
            baseUi.setSortOrder(_maxSortOrder);
            showCount();
            T size = obj.GetComponent<T>();
            cb_finished(size);
            return;
        }

        if (_dUILoadFinishedCb.ContainsKey(uiType)) {
            _dUILoadFinishedCb[uiType].Add(cb_finished);
            return;
        }
        _dUILoadFinishedCb.Add(uiType, new List<Action<_baseUi>>() { cb_finished });

        createUi(uiType, (bool isOk, uiDefine.UI_TYPE type) =>
        {
            if (isOk) {
                // The prefab is removed from the cache once instantiated, so creating another
                // instance later needs a fresh load.
                GameObject obj = _dUiObj_create[type] as GameObject;
                _dUiObj_create.Remove(type);
                obj = UnityEngine.Object.Instantiate(obj) as GameObject;
                obj.transform.parent = UIRoot.list[0].transform;
                // Zero scale keeps the instance invisible until initRes finishes and showObject
                // starts the pop animation.
                obj.transform.localScale = Vector3.zero;
                obj.transform.localPosition = Vector3.zero;
                obj.SetActive(true);
                _baseUi ui = obj.GetComponent<_baseUi>();

                ui.initRes((UnityEngine.Object t) =>
                {
                    // Registered only after initRes calls back, so closeUi and a repeated showUi
                    // cannot see the instance before then.
                    _dUiObj_show.Add(type, obj);
                    _baseUi baseUi = (_baseUi)t;
                    showObject(baseUi.gameObject);
                    //--增强界面排序问题
                    _maxSortOrder += _showCount * 5;
                    baseUi.onShow();
                    baseUi.setSortOrder(_maxSortOrder);
                    showCount();
                    for (int i = 0; i < _dUILoadFinishedCb[type].Count; i++) {
                        _dUILoadFinishedCb[type][i](baseUi);
                    }
                    _dUILoadFinishedCb.Remove(type);
                });
            } else {
                // When the load fails, every queued caller receives null.
                for (int i = 0; i < _dUILoadFinishedCb[type].Count; i++) {
                    _dUILoadFinishedCb[type][i](null);
                }
                _dUILoadFinishedCb.Remove(type);
            }
        });

    }

    public void closeUi(uiDefine.UI_TYPE uiType) {
        if (_dUiObj_show.ContainsKey(uiType)) {
            GameObject obj = _dUiObj_show[uiType] as GameObject;
            obj.GetComponent<_baseUi>().onHide();
            // Only an active panel lowers the count and the order, so closing an already hidden
            // panel leaves both unchanged.
            if (obj.activeSelf) {
                hideCount();
                _maxSortOrder -= _showCount * 5;
            }
            hideObject(obj);
        }
    }

    private void showCount() {
        _showCount++;
    }

    private void hideCount() {
        _showCount--;
    }

    /// <summary>
    /// 显示时的运作过程
    /// </summary>
    /// <param name="obj"></param>
    void showObject(GameObject obj) {
        obj.SetActive(true);
        obj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        // Pops from 0.3 to 1.1 scale over 0.1 s, then a one-shot finish delegate settles it from
        // 1.1 to 1 over 0.05 s.
        TweenScale tw = TweenScale.Begin(obj, 0.1f, new Vector3(0.3f, 0.3f, 0.3f), new Vector3(1.1f, 1.1f, 1.1f));
        EventDelegate eg = new EventDelegate(() =>
        {
            TweenScale.Begin(obj, 0.05f, new Vector3(1.1f, 1.1f, 1.1f), Vector3.one);
        });
        eg.oneShot = true;
        tw.SetOnFinished(eg);
        PlayEffect.Play(EFFECT_TYPE.UI_POP);
    }

    /// <summary>
    /// 隐藏时的运作方式 :  最后一句，这里已经修改，原来是Destroy，但是这样的话，会导致所有用到预设的对象都会丢失预设功能，所以没使用.
    /// </summary>
    /// <param name="obj"></param>
    void hideObject(GameObject obj) {
        // Deactivates only; the instance stays in _dUiObj_show and the next showUi reuses it.
        obj.SetActive(false);
    }
}
