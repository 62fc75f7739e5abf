/*
 * Sets up one board cell from its grid info. A base sprite is chosen by reward level. For levels
 * below 8, a reward Spine is shown: its bone_bw/pic sprite loads asynchronously, and its loop
 * animation comes from the bubble-color table or a default.
 */
using UnityEngine;
using System.Collections.Generic;

public class RichManGridItem : MonoBehaviour {
	public SpriteRenderer diPic;
	public SpinePlugin rewardSp;
	public ldbDefine.RichManGridInfo info;

	// 初始化数据
	public void InitData(ldbDefine.RichManGridInfo _info, Dictionary<string, Sprite> diPicDic) {
		info = _info;
		// Level 1 takes key "1", any other level up to 5 (zero and negatives included) takes "5",
		// and anything above 5 takes "8"; a missing key makes the indexer throw.
		if (info.rewardLv == 1) {
			diPic.sprite = diPicDic["1"];
		}else if (info.rewardLv <= 5) {
			diPic.sprite = diPicDic["5"];
		}else {
			diPic.sprite = diPicDic["8"];
		}
		if (info.rewardLv < 8) {
			rewardSp.gameObject.SetActive(true);
			rewardSp.transform.localPosition = new Vector3(0, 0.85f, 0);
			// Cell index 42 gets a fixed picture, scaled to 0.9, lowered by 0.1 and drawn at
			// sorting order 3, instead of the reward's item icon.
			if (info.index == 42) {
				resLoad.Instance.loadResAsync<Sprite>("BigBg/ui/chapterDes/jl_bx3", null, delegate(Sprite t, object go) {
					rewardSp.getBone("bone_bw").transform.Find("pic").GetComponent<SpriteRenderer>().sprite = t;
					rewardSp.getBone("bone_bw").transform.Find("pic").localScale = Vector3.one * 0.9f;
					rewardSp.getBone("bone_bw").transform.Find("pic").localPosition = new Vector3(0, -0.1f, 0);
					rewardSp.getBone("bone_bw").transform.Find("pic").GetComponent<SpriteRenderer>().sortingOrder = 3;
					rewardSp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (s) => {

					}, "anim_5"));
				});
			} else {
				resLoad.Instance.loadResAsync<Sprite>("Icon/item/" + info.reward.typeId, null, delegate(Sprite t, object go) {
					rewardSp.getBone("bone_bw").transform.Find("pic").GetComponent<SpriteRenderer>().sprite = t;
				});
				// Looks up the reward typeId as a string to get an animation name; unlisted types
				// fall back to anim_1.
				if (GameData.Instance._ldb.getRichManBubbleColor().ContainsKey(info.reward.typeId.ToString()))
				{
					rewardSp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (s) => {
						
					}, GameData.Instance._ldb.getRichManBubbleColor()[info.reward.typeId.ToString()]));
				}
				else
				{
					rewardSp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, (s) => {
						
					}, "anim_1"));
				}
			}
		
		}else {
			rewardSp.gameObject.SetActive(false);
		}
	}
}
