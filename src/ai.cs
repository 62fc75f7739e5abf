/*
 * Sends the player to a map's scene and then runs a finish callback. If the role is already on the
 * target mapId, the callback is only deferred one frame. Otherwise a black loading screen is shown
 * first. Its callback switches to mainScene for chapter 0 or to chapterScene for any other
 * chapter, and the callback runs one frame after the switch.
 */
using System.Collections;
using UnityEngine;
using Common;
using System;
using structDefine;

public class ai : DDOLSingleton<ai>
{

    public void toScene(MAPID map, Action finish)
    {
        switch (map.chapter)
        {
            case 0:
                // Only mapId is compared, not chapter.
                if (GameData.Instance._roleInfo.mapId.mapId == map.mapId)
                {
                    DDOLSingleton<comStart>.Instance.StartCoroutine(notify(finish));
                }
                else
                {
                    LoadingMgr.Instance.Show(ShowLoadingType.BLACK, () =>
                    {
                        DDOLSingleton<changeScreen>.Instance.change<cg_mainScene>("mainScene", delegate()
                        {
                            DDOLSingleton<comStart>.Instance.StartCoroutine(notify(finish));
                        });
                    });
                }
                break;
            default:
                if (GameData.Instance._roleInfo.mapId.mapId == map.mapId)
                {
                    DDOLSingleton<comStart>.Instance.StartCoroutine(notify(finish));
                }
                else
                {
                    LoadingMgr.Instance.Show(ShowLoadingType.BLACK, () =>
                    {
                        DDOLSingleton<changeScreen>.Instance.change<cg_chapterScene>("chapterScene", delegate()
                        {
                            DDOLSingleton<comStart>.Instance.StartCoroutine(notify(finish));
                        });
                    });
                }
                break;
        }
    }

    /// <summary>
    /// Yields once so that cb runs on a later frame rather than inside the caller. A null cb is
    /// skipped.
    /// </summary>
    private IEnumerator notify(Action cb)
    {
        yield return null;
        if (cb != null)
        {
            cb();
        }
    }
}
