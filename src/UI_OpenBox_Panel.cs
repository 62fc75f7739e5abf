/*
 * Shows a box-opening reward sequence: a chest animation that, at its attack event, lays reward
 * icons out in a three-by-three grid, then waits for a tap on the mask to tear everything down.
 * initRes must finish before initData, because Play clones the template that initRes loads, once
 * for the chest and once per reward. setSortOrder should also run before initData, since the chest
 * and item panel orders are derived from the stored sortingOrder, which is 0 until then. Reward
 * clones are held in a list local to Play and in the lsItems field, and CloseEff destroys both
 * before calling the caller's Close callback.
 */
using UnityEngine;
using structDefine;
using System.Collections.Generic;
using System;

public class UI_OpenBox_Panel : _baseUi {

    /// <summary>
    /// Hidden template loaded in initRes; it is never shown itself, only cloned for the chest and
    /// for each reward.
    /// </summary>
    private SpinePlugin Box;
    private int sortingOrder;
    /// <summary>
    /// Local positions of the nine grid cells, row by row from the top left; an item's cell is
    /// chosen by index i % 9.
    /// </summary>
    private List<Vector3> lv;
    /// <summary>
    /// Set by initData: boxId picks the chest skin, lis lists the rewards, and Close runs when the
    /// mask is tapped to dismiss.
    /// </summary>
    private OpenBoxStruct obs;

    public struct OpenBoxStruct
    {
        public List<itemCount> lis;
        public int boxId;
        public Action Close;
    }

    public UI_OpenBox_Panel()
        : base()
    {
         lv = new List<Vector3>() { new Vector3(218,110,0),
                                    new Vector3(338,110,0),
                                    new Vector3(458,110,0),
                                    new Vector3(218,-10,0),
                                    new Vector3(338 ,-10,0),
                                    new Vector3(458,-10,0),
                                    new Vector3(218,-130,0),
                                    new Vector3(338,-130,0),
                                    new Vector3(458,-130,0),
                                   };
         lsItems = new List<SpinePlugin>();
    }

    public override void initData(object data)
    {
        // The cast throws unless the caller passes an OpenBoxStruct. Play starts at once, so Box
        // must already have been loaded by initRes.
        obs = (OpenBoxStruct)data;
        Play(obs.lis);
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        resLoad.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/Level_rewards", null, delegate(SpinePlugin s, object go4)
        {
            Box = GameObject.Instantiate<SpinePlugin>(s);
            Box.transform.SetParent(this.transform);
            Box.transform.localPosition = new Vector3(-258, 23);
            Box.transform.localScale = Vector3.one * 100;
            Box.gameObject.SetActive(false);
            // The frame texture is set on the template before any clone exists, so every clone
            // made in Play inherits it; cb_finished runs only after both loads have completed.
            resLoad.Instance.loadResAsync<Texture>("Icon/item/itemkuang2", Box, delegate(Texture t4, object go5)
            {
                SpinePlugin sss = (SpinePlugin)go5;
                sss.transform.Find("SkeletonUtility-Root/root/wp/Panel/Item/Fram").GetComponent<UITexture>().mainTexture = t4;
                setFont(transform);
                cb_finished(this);
            });
        });

    }

    public override void onHide()
    {
        // Removes the CloseEff handler that _play attaches to the mask, so a hidden panel no
        // longer reacts to taps.
        UIEventListener.Get(this.transform.Find("Mask")).SetHande(null);
    }

    public override void onShow()
    {
    
    }

    public override void setSortOrder(int sortOrder)
    {
        sortingOrder = sortOrder;
        UIPanel panel = this.transform.GetComponent<UIPanel>();
        panel.sortingOrder = sortingOrder;
        panel.depth = sortingOrder;
    }

    List<SpinePlugin> lsItems;

    /// <summary>
    /// 播放箱子动画
    /// </summary>
    /// <param name="lc"></param>
    private void Play(List<itemCount> lc)
    {
        List<SpinePlugin> lsp = new List<SpinePlugin>();
        for (int i = 0; i < lc.Count; i++)
        {
            // Each reward gets a hidden clone at the origin; it is moved to its grid cell and
            // shown only in _play.
            SpinePlugin go = GameObject.Instantiate<SpinePlugin>(Box);
            go.transform.SetParent(this.transform);
            go.gameObject.SetActive(false);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one * 100;
            resLoad.Instance.loadResAsync<Texture>("Icon/item/" + lc[i].typeId, go, delegate(Texture t, object go2)
            {
                SpinePlugin sss = (SpinePlugin)go2;
                sss.transform.Find("SkeletonUtility-Root/root/wp/Panel/Item").GetComponent<UITexture>().mainTexture = t;
                // Clones join lsp only once their icon has loaded, so lsp follows load completion
                // order, and an item still loading when the chest's attack event fires is not laid
                // out.
                lsp.Add(sss);
            });
            // The count label is written at once, before the icon arrives.
            go.transform.Find("SkeletonUtility-Root/root/wp/Panel/Item/Lab").GetComponent<UILabel>().text = lc[i].count.ToString();
        }

        
        SpinePlugin go3 = GameObject.Instantiate<SpinePlugin>(Box);
        go3.transform.SetParent(this.transform);
        go3.transform.localPosition = Vector3.zero;
        go3.transform.localScale = Vector3.one * 100;
        // The skin name is built from the id, e.g. boxId 3 gives "x_3"; the chest sits one order
        // above the panel, and items start at two above.
        go3.SetSkin("x_" + obs.boxId);
        go3.gameObject.SetActive(true);
        go3.SetSortOrder(sortingOrder + 1);

        // The chest's attack event, reached during its animation, is what triggers the reward
        // layout.
        go3.onAttackEvent = delegate
        {
            _play(lsp, lv, go3);
        };

        go3.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, delegate(string s) { }, new string[] { "anim_3", "anim_4" }));

        // The collider size is in the chest's local units, so the 100× scale set above also
        // enlarges it.
        BoxCollider b = go3.gameObject.AddComponent<BoxCollider>();
        b.center = Vector3.zero;
        b.size = new Vector3(13, 8, 1);
    }

    private void _play(List<SpinePlugin> lsp, List<Vector3> lv, SpinePlugin go)
    {
        for (int i = 0; i < lsp.Count; i++)
        {
            SpinePlugin x = lsp[i];
            lsItems.Add(x);
            // Item 9 goes back to cell 0, as does item 18, and so on around the grid.
            int m = i % 9;
            x.transform.localPosition = lv[m];
            // Only the first page of nine is shown; with 12 items, items 9 to 11 share cells 0 to
            // 2 and stay hidden for now.
            x.gameObject.SetActive(i < 9);
            UIPanel panel = x.transform.Find("SkeletonUtility-Root/root/wp/Panel").GetComponent<UIPanel>();
            // Each item gets its own order, two above the panel plus its index, so later items
            // draw over earlier ones and all draw over the chest.
            panel.sortingOrder = sortingOrder + 2 + i;
            panel.depth = sortingOrder + 2 + i;
            x.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate(string s)
            {
                // With more than nine items, finishing the reveal hides the first page and plays
                // the second; when a second-page item finishes, the chest is set looping anim_4.
                if (lsItems.Count > 9)
                {
                    lsItems.ForEach(delegate(SpinePlugin _sp)
                    {
                        _sp.gameObject.SetActive(false);
                    });
                    for (int k = 9; k < lsItems.Count; k++)
                    {
                        lsItems[k].gameObject.SetActive(true);
                        lsItems[k].play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, delegate(string _s)
                        {
                            go.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, delegate(string s2)
                            {
                                
                            }, new string[] { "anim_4" }));
                        }, new string[] { "anim_k2" }));
                    }
                }
                // After a reveal, tapping the mask ends the sequence; the chest and lsp travel to
                // CloseEff as handler parameters.
                UIEventListener.Get(this.transform.Find("Mask")).SetHande(CloseEff, go, lsp);
            }, new string[] { "anim_k2" }));
        }

    }
    
         
    void CloseEff(GameObject go, params System.Object[] param)
       {
           // Parameter order matches the SetHande call in _play: the chest first, then the reward
           // list.
           SpinePlugin go2 = (SpinePlugin)param[0];
           List<SpinePlugin> re = (List<SpinePlugin>)param[1];
           GameObject.Destroy(go2.gameObject);
           for (int i = 0; i < re.Count; i++)
           {
               GameObject.Destroy(re[i].gameObject);
           }
           // Close is invoked after the chest and lsp clones are destroyed but before lsItems is
           // emptied and the panel is closed.
           obs.Close();
           lsItems.ForEach(delegate(SpinePlugin _go)
            {
                GameObject.Destroy(_go.gameObject);
            });
            lsItems.Clear();
           uiMgr.Instance.closeUi(uiDefine.UI_TYPE.UI_OPENBOX);
       }
}
