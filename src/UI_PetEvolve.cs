/*
 * Plays the pet evolution popup. initRes loads three Spine animations once and keeps them hidden
 * under SpinePos. initData then picks one of two shows from the passed petEvolve_DATA. With
 * isRefreshPet set and a previous pet record, it runs the refresh animation with old and new name
 * panels and the old star count; otherwise it runs the star-up animation, laying out before and
 * after attribute labels and rise arrows on named bones. Both shows hang cloned panels and the
 * loaded pet model on Spine bones and enable tap-to-close only once the play callback reports
 * anim_1. onHide tears down everything cloned for one show, so every initData must be followed by
 * onHide before the next.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;
using System;

public class UI_PetEvolve : _baseUi {

	#region 界面组件

	private UIPanel mainPanel;
    private UIPanel childPanel;       //神兽刷新panel
    private UIPanel starPanel;
    private UIPanel labPanel;            //属性标签
	private Transform spinePos;
	private Transform namePanel;
	#endregion

	/// <summary>
	/// Attribute labels cloned from labPanel during a star-up show; onHide destroys every entry and
	/// empties the list.
	/// </summary>
	List<GameObject> lsObjs = new List<GameObject> ();
	#region 界面变量
	/// <summary>
	/// Loaded once in initRes and reused across shows; only its clone, clone_petRefreshSpine, is
	/// created and destroyed per show.
	/// </summary>
	private Transform petRefreshSpine;     //神兽刷新动画
    private Transform petUpStarSpine;   //神兽升级动画
	private Transform petStarSpine;		//升级星星动画
	private Transform petSpine;			//神兽动画
	private GameObject clone_petRefreshSpine; //克隆的神兽刷新动画
	/// <summary>
	/// Clone of namePanel holding the new pet's name, level and character, hung on the name_2 bone
	/// while namePanel shows the old values on name_1.
	/// </summary>
	private GameObject afterNamePanel;  //升星或属性进化后的神兽名称界面
	private GameObject starPanel2;		//克隆星星界面
    private GameObject starPanel3;      //克隆gameobject

    /// <summary>
    /// New values keyed by attribute caption, filled in insertion order; Add throws on a duplicate
    /// key, so onHide must clear it before the next initData.
    /// </summary>
    private Dictionary<string, string> attributeDic = new Dictionary<string, string>();
    /// <summary>
    /// Previous values under the same captions as attributeDic, so each new value can be looked up
    /// against its old one by key.
    /// </summary>
    private Dictionary<string, string> frontAttrDic = new Dictionary<string, string> ();
	#endregion

	#region 数据
	/// <summary>
	/// Payload passed to initData; isRefreshPet selects the refresh show, and beferPetInfo is the
	/// pet's state before evolving while curPetInfo is its state after.
	/// </summary>
	public struct petEvolve_DATA {
		public bool isRefreshPet;
		public structDefine.petInfo curPetInfo;
		public structDefine.petInfo beferPetInfo;
	}

	petEvolve_DATA data = new petEvolve_DATA ();
	#endregion

    #region 事件回调
	static Action<string> clz;
	static Action<string> cma;
	static Action<string> cmb;
	static Action<string> cmc;
	static Action<string> cme;
	static Action<string> cmf;
    #endregion

    #region unity回调
	/// <summary>
	/// Caches the panels that setSortOrder and initData use. The background texture and shared
	/// atlas load asynchronously, so their callbacks assign them whenever the load completes,
	/// possibly after this method returns.
	/// </summary>
	void Awake () {
		mainPanel=transform.GetComponent<UIPanel>();
        childPanel = transform.Find("NamePanel").GetComponent<UIPanel>();
        starPanel = transform.Find("StarPanel").GetComponent<UIPanel>();
        labPanel = transform.Find("LabPanel").GetComponent<UIPanel>();
		spinePos=transform.Find("SpinePos");
        namePanel = transform.Find("NamePanel");
		Common.Singleton<resLoad>.Instance.loadResAsync<Texture> ("BigBg/getPet/hc_heidi",null,(x,i)=>{
			namePanel.Find("Name/Bg").GetComponent<UITexture>().mainTexture=x;
		});

        Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>("Share/Atlas/ui_shared",null,(t,p)=>
            {
                namePanel.Find("Lv").GetComponent<UISprite>().atlas=t;
                namePanel.Find("Character").GetComponent<UISprite>().atlas = t;
            });
		setFont(transform);
	}
	#endregion
	
	#region 内部方法
	/// <summary>
	/// Bound as the click handler on the whole UI only after the first clip of a show has played,
	/// so a tap cannot close the popup mid-animation.
	/// </summary>
	private void close_Click(GameObject go, object[] _params) {
		Common.Singleton<uiMgr>.Instance.closeUi (uiDefine.UI_TYPE.UI_PETEVOLVE);
	}
	#endregion

	#region 外部接口

	/// <summary>
	/// Stacks the child panels two orders above the main panel and the spines relative to it. For
	/// example, sortOrder 10 gives the main panel order 10 and depth 11, the three child panels
	/// order 12 and depth 13, the refresh and up-star spines 12, and the star spine 13. The null
	/// checks let this run before initRes has created the spines.
	/// </summary>
	public override void setSortOrder(int sortOrder){

		mainPanel.sortingOrder = sortOrder;
		mainPanel.depth=sortOrder+1;
        childPanel.sortingOrder = mainPanel.sortingOrder + 2;
        childPanel.depth = mainPanel.depth + 2;
        starPanel.sortingOrder = mainPanel.sortingOrder + 2;
        starPanel.depth = mainPanel.depth + 2;
        labPanel.sortingOrder = mainPanel.sortingOrder + 2;
        labPanel.depth = mainPanel.depth + 2;
		if (petRefreshSpine != null ) {
			petRefreshSpine.GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder+2);
		}
        if (petStarSpine != null)
        {
            petStarSpine.GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder+3);
        }
		if (petUpStarSpine != null ) {
			petUpStarSpine.GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder+2);
		}
	}
	//负责数据初始化
	public override void initData (object _data){
        // The cast needs _data to be a boxed petEvolve_DATA. The spines used below are only
        // created by initRes, so that load must have finished before this runs.
        data = (petEvolve_DATA)_data;
        // A refresh request with no previous pet record falls through to the star-up branch.
        if (data.isRefreshPet && data.beferPetInfo != null)
        {
            //神兽刷新进化动画
            namePanel.Find("Name").GetComponent<UILabel>().text = Common.Singleton<GameData>.Instance._ldb.getJobName(data.beferPetInfo.typeId);
            namePanel.Find("Lv/Val").GetComponent<UILabel>().text = Common.Singleton<GameData>.Instance.getPetLv(data.beferPetInfo.exp).ToString();
            namePanel.Find("Character").GetComponent<UISprite>().spriteName = "character" + (byte)data.beferPetInfo.character;
            // Hidden until the pet model is ready, when it is moved onto the name_1 bone and shown
            // again.
            namePanel.gameObject.SetActive(false);

            clone_petRefreshSpine = GameObject.Instantiate(petRefreshSpine.gameObject) as GameObject;
            clone_petRefreshSpine.transform.parent = spinePos;
            // Scale 100 matches the scale initRes gives the original refresh spine, so the clone
            // renders at the same size.
            clone_petRefreshSpine.transform.localPosition = Vector3.one;
            clone_petRefreshSpine.transform.localScale = Vector3.one * 100f;
            // One order above the main panel, so the clone draws over the background while its
            // anim_2 plays.
            clone_petRefreshSpine.GetComponent<SpinePlugin>().SetSortOrder(mainPanel.sortingOrder + 1);

            // namePanel is inactive at this point, so the copy starts inactive and is switched on
            // later once it is on the name_2 bone.
            afterNamePanel = GameObject.Instantiate(namePanel.gameObject) as GameObject;
            afterNamePanel.transform.parent = transform;
            afterNamePanel.transform.Find("Name").GetComponent<UILabel>().text = Common.Singleton<GameData>.Instance._ldb.getJobName(data.curPetInfo.typeId);
            afterNamePanel.transform.Find("Lv/Val").GetComponent<UILabel>().text = Common.Singleton<GameData>.Instance.getPetLv(data.curPetInfo.exp).ToString();
            afterNamePanel.transform.Find("Character").GetComponent<UISprite>().spriteName = "character" + (byte)data.curPetInfo.character;

            // Two extra star icons, parked under SpinePos until the star count below decides
            // whether they go onto the star bone.
            starPanel2 = GameObject.Instantiate(starPanel.gameObject) as GameObject;
            starPanel2.transform.parent = spinePos;

            starPanel3 = GameObject.Instantiate(starPanel.gameObject) as GameObject;
            starPanel3.transform.parent = spinePos;

            createObject _createObj = new createObject();
            // Everything after this depends on the pet model, so the whole layout runs inside the
            // createObj callback rather than straight away.
            _createObj.createObj(data.curPetInfo.typeId, data.curPetInfo.id, (createObject.OBJECT_INFO objinfo) =>
            {
                petRefreshSpine.gameObject.SetActive(true);
                clone_petRefreshSpine.SetActive(true);

                petSpine = null;
                objinfo.parent.transform.SetParent(petRefreshSpine.GetComponent<SpinePlugin>().getBone("pet").transform);
                objinfo.parent.transform.localScale = Vector3.one;
                // Layer 5 is Unity's built-in UI layer, set on both the model root and its spine
                // so the UI camera renders them.
                objinfo.parent.layer=5;
                objinfo.parent.transform.localPosition = new Vector3(0f, -1f, 0f);
                objinfo.sp.gameObject.layer = 5;
                objinfo.sp.SetSortOrder(mainPanel.sortingOrder+1);
                objinfo.sp.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (x) => { }, "idle"));
                // Set only after the model is attached, so onHide destroys this model and not an
                // older one.
                petSpine = objinfo.parent.transform;

                namePanel.transform.SetParent(petRefreshSpine.GetComponent<SpinePlugin>().getBone("name_1").transform);
                namePanel.localPosition = Vector3.zero;
                // Scale 0.01 cancels the 100x scale of the refresh spine, giving the panel roughly
                // its authored size on the bone.
                namePanel.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                namePanel.gameObject.SetActive(true);

                afterNamePanel.transform.SetParent(petRefreshSpine.GetComponent<SpinePlugin>().getBone("name_2").transform);
                afterNamePanel.transform.localPosition = Vector3.zero;
                afterNamePanel.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                afterNamePanel.gameObject.SetActive(true);

                // Shows the star count before the refresh, spaced around the star bone. One star
                // sits at the centre; two sit at -0.25 and 0.25; three sit at 0, 0.5 and -0.5. Any
                // other count leaves all star icons hidden.
                switch (data.beferPetInfo.star)
                {
                    case 1:
                            starPanel.transform.parent = petRefreshSpine.GetComponent<SpinePlugin>().getBone("star").transform;
                            starPanel.transform.localPosition = Vector3.zero;
                            starPanel.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                            starPanel.gameObject.SetActive(true);
                        break;
                    case 2:
                        starPanel.transform.parent = petRefreshSpine.GetComponent<SpinePlugin>().getBone("star").transform;
                        starPanel.transform.localPosition = new Vector3(-0.25f, 0f, 0f);
                        starPanel.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                        starPanel.gameObject.SetActive(true);
                        starPanel2.transform.parent = petRefreshSpine.GetComponent<SpinePlugin>().getBone("star").transform;
                        starPanel2.transform.localPosition = new Vector3(0.25f, 0f, 0f);
                        starPanel2.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                        starPanel2.gameObject.SetActive(true);
                        break;
                    case 3:
                        starPanel.transform.parent = petRefreshSpine.GetComponent<SpinePlugin>().getBone("star").transform;
                        starPanel.transform.localPosition = Vector3.zero;
                        starPanel.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                        starPanel.gameObject.SetActive(true);
                        starPanel2.transform.parent = petRefreshSpine.GetComponent<SpinePlugin>().getBone("star").transform;
                        starPanel2.transform.localPosition = new Vector3(0.5f, 0f, 0f);
                        starPanel2.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                        starPanel2.gameObject.SetActive(true);
                        starPanel3.transform.parent = petRefreshSpine.GetComponent<SpinePlugin>().getBone("star").transform;
                        starPanel3.transform.localPosition = new Vector3(-0.5f, 0f, 0f);
                        starPanel3.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                        starPanel3.gameObject.SetActive(true);
                        break;
                    default:
                        break;
                }

                // Strong-character pets use the rg skin and every other character uses lg; the
                // original and the clone are kept on the same skin.
                if (data.curPetInfo.character == dataDefine.PETCHARACTER.CHARACTER_STRONG)
                {
                    petRefreshSpine.GetComponent<SpinePlugin>().SetSkin("rg");
                    clone_petRefreshSpine.GetComponent<SpinePlugin>().SetSkin("rg");
                }
                else
                {
                    petRefreshSpine.GetComponent<SpinePlugin>().SetSkin("lg");
                    clone_petRefreshSpine.GetComponent<SpinePlugin>().SetSkin("lg");
                }
                // Plays anim_1 followed by anim_3. When the callback reports anim_1, the clone is
                // hidden, the pet is raised one order above the refresh spine, and tap-to-close is
                // bound.
                petRefreshSpine.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (x) =>
                {
                    if (x == "anim_1")
                    {
                        clone_petRefreshSpine.gameObject.SetActive(false);
                        objinfo.sp.SetSortOrder(petRefreshSpine.GetComponent<SpinePlugin>().GetSortingOrder() + 1);
                        UIEventListener.Get(transform.gameObject).SetHande(close_Click);
                    }
                }, "anim_1","anim_3"));

                // Runs once at the same time as the original; its anim_2 is only visible until the
                // original's callback reports anim_1.
                clone_petRefreshSpine.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (x) => { }, "anim_2"));
            });
        }
        else
        {
            // The star-up show labels the panel with the new pet only; the old values appear as
            // attribute labels instead.
            namePanel.Find("Name").GetComponent<UILabel>().text = Common.Singleton<GameData>.Instance._ldb.getJobName(data.curPetInfo.typeId);
            namePanel.Find("Lv/Val").GetComponent<UILabel>().text = Common.Singleton<GameData>.Instance.getPetLv(data.curPetInfo.exp).ToString();
            namePanel.Find("Character").GetComponent<UISprite>().spriteName = "character" + (byte)data.curPetInfo.character;

            createObject _createObj = new createObject();
            _createObj.createObj(data.curPetInfo.typeId, data.curPetInfo.id, (createObject.OBJECT_INFO objinfo) =>
                {
                    //神兽升星进化动画
                    petUpStarSpine.gameObject.SetActive(true);

                    // Each call to getPetAttr builds the new potential values for the pet after
                    // evolving; these four keys plus the slot count make five rows.
                    attributeDic.Add("物攻", data.curPetInfo.getPetAttr()[dataDefine.ATTR_TYPE.POTENTIAL_PATTACK].ToString());
                    attributeDic.Add("物防", data.curPetInfo.getPetAttr()[dataDefine.ATTR_TYPE.POTENTIAL_PDEF].ToString());
                    attributeDic.Add("法攻", data.curPetInfo.getPetAttr()[dataDefine.ATTR_TYPE.POTENTIAL_MATTACK].ToString());
                    attributeDic.Add("法防", data.curPetInfo.getPetAttr()[dataDefine.ATTR_TYPE.POTENTIAL_MDEF].ToString());

                    attributeDic.Add("技能槽", SlotNum().ToString());
                    int num = 1;
                    // Rows are numbered from 1 in the order the dictionary enumerates them; each
                    // row puts its caption on bone zN_1 and its new value on bone zN_3.
                    foreach (var temp in attributeDic)
                    {
                        GameObject obj = GameObject.Instantiate(labPanel.gameObject) as GameObject;
                        obj.SetActive(true);
                        obj.transform.Find("Val").GetComponent<UILabel>().text = temp.Key;
                        obj.transform.SetParent(petUpStarSpine.GetComponent<SpinePlugin>().getBone(("z"+num)+"_1").transform);
                        obj.transform.localScale = Vector3.one * 0.01f;
                        obj.transform.localPosition = Vector3.zero;
                        lsObjs.Add(obj);

                        GameObject obj2 = GameObject.Instantiate(labPanel.gameObject) as GameObject;
                        obj2.SetActive(true);
                        obj2.transform.Find("Val").GetComponent<UILabel>().text = temp.Value;
                        obj2.transform.SetParent(petUpStarSpine.GetComponent<SpinePlugin>().getBone(("z" + num) + "_3").transform);
                        obj2.transform.localScale = Vector3.one * 0.01f;
                        obj2.transform.localPosition = Vector3.zero;
                        lsObjs.Add(obj2);
                        num++;
                    }

                    // Old values come from the level-data tables, using the previous pet's
                    // character, level, star, proficiency, growth and aptitude.
                    Dictionary<dataDefine.ATTR_TYPE, int> di = Common.Singleton<GameData>.Instance._ldb.getPetAttr(data.beferPetInfo.character, Common.Singleton<GameData>.Instance.getPetLv(data.beferPetInfo.exp), data.beferPetInfo.star, data.beferPetInfo.proficiency, data.beferPetInfo.grow, data.beferPetInfo.aptitude);
                    frontAttrDic.Add("物攻", di[dataDefine.ATTR_TYPE.POTENTIAL_PATTACK].ToString());
                    frontAttrDic.Add("物防", di[dataDefine.ATTR_TYPE.POTENTIAL_PDEF].ToString());
                    frontAttrDic.Add("法攻", di[dataDefine.ATTR_TYPE.POTENTIAL_MATTACK].ToString());
                    frontAttrDic.Add("法防", di[dataDefine.ATTR_TYPE.POTENTIAL_MDEF].ToString());
                    // The old slot count is taken as one less than the current pet's count, not
                    // computed from beferPetInfo.
                    frontAttrDic.Add("技能槽", (SlotNum()-1).ToString());
                    num = 1;
                    // Each old value goes on bone zN_2, between the caption and the new value of
                    // the same row number.
                    foreach (var temp in frontAttrDic)
                    {
                        GameObject obj = GameObject.Instantiate(labPanel.gameObject) as GameObject;
                        obj.SetActive(true);
                        obj.transform.Find("Val").GetComponent<UILabel>().text = temp.Value;
                        obj.transform.SetParent(petUpStarSpine.GetComponent<SpinePlugin>().getBone(("z" + num) + "_2").transform);
                        obj.transform.localScale = Vector3.one * 0.01f;
                        obj.transform.localPosition = Vector3.zero;
                        lsObjs.Add(obj);
                        num++;
                    }
                    // Only the first four rows are numeric attributes; the fifth, the slot count,
                    // gets no arrow.
                    num = 1;
                    foreach (var temp in attributeDic)
                    {
                        if (num <= 4)
                        {
                            // Both sides were written with int.ToString above, so parsing them
                            // back gives the original integers.
                            int i = int.Parse(temp.Value);
                            int j = int.Parse(frontAttrDic[temp.Key]);
                            // No gain hides the arrow and a gain shows it. For example, a new
                            // value of 120 against an old 100 sets arrow jt_s_N to scale one,
                            // while 100 against 100 sets scale zero.
                            if (i <= j)
                            {
                                petUpStarSpine.GetComponent<SpinePlugin>().getBone("jt_s_" + num).GetComponent<SkeletonUtilityBone>().zPosition = false;
                                petUpStarSpine.GetComponent<SpinePlugin>().getBone("jt_s_" + num).GetComponent<SkeletonUtilityBone>().position = false;
                                petUpStarSpine.GetComponent<SpinePlugin>().getBone("jt_s_" + num).GetComponent<SkeletonUtilityBone>().rotation = false;
                                // Override mode lets the GameObject transform drive the bone; with
                                // position and rotation turned off, only the scale written next is
                                // passed to the skeleton.
                                petUpStarSpine.GetComponent<SpinePlugin>().getBone("jt_s_" + num).GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Override;
                                petUpStarSpine.GetComponent<SpinePlugin>().getBone("jt_s_" + num).transform.localScale = Vector3.zero;
                            }
                            else
                            {
                                petUpStarSpine.GetComponent<SpinePlugin>().getBone("jt_s_" + num).GetComponent<SkeletonUtilityBone>().zPosition = false;
                                petUpStarSpine.GetComponent<SpinePlugin>().getBone("jt_s_" + num).GetComponent<SkeletonUtilityBone>().position = false;
                                petUpStarSpine.GetComponent<SpinePlugin>().getBone("jt_s_" + num).GetComponent<SkeletonUtilityBone>().rotation = false;
                                petUpStarSpine.GetComponent<SpinePlugin>().getBone("jt_s_" + num).GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Override;
                                petUpStarSpine.GetComponent<SpinePlugin>().getBone("jt_s_" + num).transform.localScale = Vector3.one;
                            }
                        }
                        num++;
                    }
                    
                    petSpine = null;
                    objinfo.parent.transform.SetParent(petUpStarSpine.GetComponent<SpinePlugin>().getBone("pet").transform);
                    objinfo.parent.transform.localScale = Vector3.one;
                    objinfo.parent.layer = 5;
                    objinfo.parent.transform.localPosition = new Vector3(0f, -1f, 0f);
                    objinfo.sp.gameObject.layer = 5;
                    // Sort order is set one above the up-star spine, so the pet draws over its
                    // effects.
                    objinfo.sp.SetSortOrder(petUpStarSpine.GetComponent<SpinePlugin>().GetSortingOrder() + 1);
                    objinfo.sp.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (x) => { }, "idle"));
                    petSpine = objinfo.parent.transform;
                    namePanel.transform.SetParent(petUpStarSpine.GetComponent<SpinePlugin>().getBone("name").transform);
                    namePanel.localPosition = Vector3.zero;
                    namePanel.localScale = new Vector3(0.01f, 0.01f, 0.01f);

                    // In this branch these are the only clones of the star icon, so onHide's
                    // destroy covers them.
                    starPanel2 = GameObject.Instantiate(starPanel.gameObject) as GameObject;
                    starPanel2.transform.parent = spinePos;

                    starPanel3 = GameObject.Instantiate(starPanel.gameObject) as GameObject;
                    starPanel3.transform.parent = spinePos;
                    // Lays out the stars the pet already had before this gain, to the left of the
                    // new one. Two stars show one icon at -0.25; three stars show icons at -0.5
                    // and 0. A single star shows no static icon here.
                    switch (data.curPetInfo.star)
                    {
                        case 2:
                            starPanel2.transform.parent = petUpStarSpine.GetComponent<SpinePlugin>().getBone("star").transform;
                            starPanel2.transform.localPosition = new Vector3(-0.25f, 0f, 0f);
                            starPanel2.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                            starPanel2.gameObject.SetActive(true);
                            break;
                        case 3:
                            starPanel2.transform.parent = petUpStarSpine.GetComponent<SpinePlugin>().getBone("star").transform;
                            starPanel2.transform.localPosition = new Vector3(-0.5f, 0f, 0f);
                            starPanel2.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                            starPanel2.gameObject.SetActive(true);

                            starPanel3.transform.parent = petUpStarSpine.GetComponent<SpinePlugin>().getBone("star").transform;
                            starPanel3.transform.localPosition = Vector3.zero;
                            starPanel3.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                            starPanel3.gameObject.SetActive(true);

                            break;
                        default:
                            break;
                    }

                    // Assigned before play is called, so the handler is in place whenever
                    // SpinePlugin invokes it during the up-star animation.
                    petUpStarSpine.GetComponent<SpinePlugin>().onAttackEvent = () =>
                        {
                            
                            // The new star plays its appearance animation in the last slot. Star 1
                            // uses 0, star 2 uses 0.25 and star 3 uses 0.5; together with the
                            // static icons placed above, this gives, for example, -0.5, 0 and 0.5
                            // for three stars.
                            switch (data.curPetInfo.star)
                            {
                                case 1:
                                    petStarSpine.parent = petUpStarSpine.GetComponent<SpinePlugin>().getBone("star").transform;
                                    petStarSpine.transform.localPosition = Vector3.zero;
                                    petStarSpine.transform.localScale = Vector3.one;
                                    petStarSpine.gameObject.SetActive(true);
                                    petStarSpine.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (x) => { }, "anim_1"));
                                    break;
                                case 2:
                                    petStarSpine.parent = petUpStarSpine.GetComponent<SpinePlugin>().getBone("star").transform;
                                    petStarSpine.transform.localPosition = new Vector3(0.25f, 0f, 0f);
                                    petStarSpine.transform.localScale = Vector3.one;
                                    petStarSpine.gameObject.SetActive(true);
                                    petStarSpine.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (x) => { }, "anim_1"));
                                    break;
                                case 3:
                                    petStarSpine.parent = petUpStarSpine.GetComponent<SpinePlugin>().getBone("star").transform;
                                    petStarSpine.transform.localPosition = new Vector3(0.5f, 0f, 0f);
                                    petStarSpine.transform.localScale = Vector3.one;
                                    petStarSpine.gameObject.SetActive(true);
                                    petStarSpine.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE, (x) => { }, "anim_1"));
                                    break;
                                default:
                                    break;
                            }
                            
                        };

                    // Plays anim_1 followed by anim_2, and binds tap-to-close once the callback
                    // reports anim_1.
                    petUpStarSpine.GetComponent<SpinePlugin>().play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST, (x) =>
                        {
                            if (x == "anim_1")
                            {
                                UIEventListener.Get(transform.gameObject).SetHande(close_Click);
                            }
                        }, "anim_1", "anim_2"));
                });
            
        }
	}
    //技能栏数
    private int SlotNum()
    {
        // Counts the current pet's skill slots. The active skill adds one unless it casts to -1,
        // and each dicSkill value whose short cast is zero or more adds one. For example, an
        // active skill of -1 with values 3, -1 and 7 gives 2.
        int num = 0;
        num = (short)data.curPetInfo.activeSkill == -1 ? 0 : 1;
        foreach (var temp in data.curPetInfo.dicSkill)
        {
            short a = (short)temp.Value;
            if (a >= 0)
            {
                num++;
            }
        }
        return num;
    }
	//资源初始化
	override public void initRes (Action<UnityEngine.Object> cb_finished){
		//神兽刷新进化动画
		Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin> ("Prefab/spine/ui/petEvolve/affination",null,(sp,s)=>{
			// The asset returned by the loader is replaced by an instantiated copy, so later
			// changes apply to the instance and not the loaded prefab.
			sp=GameObject.Instantiate(sp) as SpinePlugin;
			sp.transform.parent=spinePos;
			sp.gameObject.layer = 5;
			sp.transform.localPosition=Vector3.zero;
			// Scale 100 for the refresh and up-star spines; attachments hung on their bones use
			// 0.01 to cancel it.
			sp.transform.localScale=new Vector3(100f,100f,100f);
			petRefreshSpine=sp.transform;
			petRefreshSpine.gameObject.SetActive(false);

            //升星动画
            Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/petEvolve/star", null, (sp2, s2) =>
            {
                sp2 = GameObject.Instantiate(sp2) as SpinePlugin;
                sp2.transform.parent = spinePos;
                sp2.gameObject.layer = 5;
                sp2.transform.localPosition = Vector3.zero;
                sp2.transform.localScale = new Vector3(1f, 1f, 1f);
                petStarSpine = sp2.transform;
                // Kept hidden until the up-star spine's onAttackEvent moves it onto the star bone
                // and plays it.
                petStarSpine.gameObject.SetActive(false);
               
                //神兽升阶、升星动画
                Common.Singleton<resLoad>.Instance.loadResAsync<SpinePlugin>("Prefab/spine/ui/petEvolve/up_star", null, (sp3, s3) =>
                {
                    sp3 = GameObject.Instantiate(sp3) as SpinePlugin;
                    sp3.transform.parent = spinePos;
                    sp3.gameObject.layer = 5;
                    sp3.transform.localPosition = Vector3.zero;
                    sp3.transform.localScale = new Vector3(100f, 100f, 100f);
                    petUpStarSpine = sp3.transform;
                    petUpStarSpine.gameObject.SetActive(false);

                    // Reports this UI as ready; initData relies on all three spine fields being
                    // set by now.
                    cb_finished(this);
                });
            });
		});
	}

	//当界面显示按钮或关闭时事件绑定处理
	override public void onHide (){
		// Unbinds tap-to-close first, so a hidden popup cannot be closed by a click.
		UIEventListener.Get (transform.gameObject).SetHande (null);

        starPanel.gameObject.SetActive(false);
        // The pet model is created per show and destroyed here; the three loaded spines are only
        // hidden so the next show can reuse them.
        if (petSpine!=null)
        {
            GameObject.Destroy(petSpine.gameObject);
        }
        if (petRefreshSpine!=null)
        {
            petRefreshSpine.gameObject.SetActive(false);
        }
        if (petStarSpine!=null)
        {
            petStarSpine.gameObject.SetActive(false);

            // Stopped as well as hidden, so its star animation does not resume from the middle on
            // the next show.
            petStarSpine.GetComponent<SpinePlugin>().stop();
        }
        if (petUpStarSpine!=null)
        {
            petUpStarSpine.gameObject.SetActive(false);
        }
        // Clones made by initData for one show are destroyed here, since initData creates fresh
        // ones each time.
        if (clone_petRefreshSpine != null)
        {
            GameObject.Destroy(clone_petRefreshSpine.gameObject);
        }
        if (afterNamePanel != null)
        {
            GameObject.Destroy(afterNamePanel.gameObject);
        }
        if (starPanel2 != null)
        {
            GameObject.Destroy(starPanel2.gameObject);
        }
        if (starPanel3 != null)
        {
            GameObject.Destroy(starPanel3.gameObject);
        }

        //销毁克隆物
        for (int i = 0; i < lsObjs.Count;i++ )
        {
            GameObject.Destroy(lsObjs[i]);
        }
        lsObjs.Clear();

        // Cleared so the Add calls in the next star-up show do not throw on duplicate keys.
        attributeDic.Clear();
        frontAttrDic.Clear();
	}

	/// <summary>
	/// Left empty; all set-up for a show happens in initData.
	/// </summary>
	override public void onShow (){

	}
	#endregion
}
