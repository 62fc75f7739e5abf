/*
 * Fills a monster detail popup. initRes loads the background and then the icon frame, and signals
 * ready only after both have arrived. initData shows the head icon, name and description for one
 * typeId, and onHide blanks them so the panel can be reused.
 */
using System;
using Common;
using UnityEngine;

public class UI_MonsterInfo_Panel : _baseUi
{
	public UIPanel mainPanel;

	public UITexture bg;

	public UITexture iconBg;

	public UITexture head;

	public UILabel name;

	public UILabel des;

	private MONSTERINFO_DATA data = default(MONSTERINFO_DATA);

    public override void initData(object _data)
    {
        data = (MONSTERINFO_DATA)_data;
        Singleton<resLoad>.Instance.loadResAsync("Icon/head/fight_" + data.typeId, null, delegate (Texture h, object _h)
        {
            head.mainTexture = h;
        });
        // Name and description come from the job table entry for the same typeId that selects the
        // head icon.
        name.text = Singleton<GameData>.Instance._ldb.getJobInfo(data.typeId).name;
        des.text = Singleton<GameData>.Instance._ldb.getJobInfo(data.typeId).des;
        setFont(base.transform);
    }

    public override void initRes(Action<UnityEngine.Object> cb_finished)
    {
        Singleton<resLoad>.Instance.loadResAsync("BigBg/ui/monsterInfo/jskg", null, delegate (Texture b, object _b)
        {
            bg.mainTexture = b;
            Singleton<resLoad>.Instance.loadResAsync("Icon/item/cwk", null, delegate (Texture c, object _c)
            {
                iconBg.mainTexture = c;
                cb_finished(this);
            });
        });
    }

    public override void onHide()
    {
        // Blanking these fields keeps a reused panel from briefly showing the previous monster
        // while the new head icon loads.
        head.mainTexture = null;
        name.text = null;
        des.text = null;
    }

    public override void onShow()
    {
    }

    public override void setSortOrder(int sortOrder)
    {
        mainPanel.sortingOrder = sortOrder;
        // Depth stays one above the sorting order; for example, 5 gives depth 6.
        mainPanel.depth = sortOrder + 1;
    }

    public struct MONSTERINFO_DATA
    {
        public ushort typeId;
    }
}
