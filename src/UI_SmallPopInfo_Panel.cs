/*
 * Fills a small item info popup from an item type id. Awake loads the background and frame
 * textures and caches the labels. initData loads the item icon and copies the name, type,
 * description and source from the item table, with a different text layout for equipment. onHide
 * clears the icon, name and type value.
 */
using dataDefine;
using System;
using UnityEngine;

	public class UI_SmallPopInfo_Panel : _baseUi
	{
		private UITexture item;
		private UILabel lbName;
		private UILabel typeValue;

		public struct SmallPopInfoStruct
		{
			public UInt16 typeId;
		}

		void Awake()
		{
			resLoad instance = Common.Singleton<resLoad>.Instance;
			string path = "BigBg/ui/popTick/tck_k10";
			Action<Texture, object> action = delegate(Texture t, object go)
			{
                base.transform.Find("BG").GetComponent<UITexture>().mainTexture = t;
			};
			instance.loadResAsync<Texture>(path, null, action);
			resLoad instance2 = Common.Singleton<resLoad>.Instance;
			string path2 = "Icon/item/itemkuang2";
			Action<Texture, object> action2 = delegate(Texture t, object go)
			{
                base.transform.Find("Fram").GetComponent<UITexture>().mainTexture = t;
			};
			instance2.loadResAsync<Texture>(path2, null, action2);
			item = base.transform.Find("Item").GetComponent<UITexture>();
			lbName = base.transform.Find("Name").GetComponent<UILabel>();
			typeValue = base.transform.Find("TypeValue").GetComponent<UILabel>();
		}

		public override void initData(object data)
		{
			UI_SmallPopInfo_Panel.SmallPopInfoStruct smallPopInfoStruct = (UI_SmallPopInfo_Panel.SmallPopInfoStruct)data;
			// A typeId of 0 leaves the content as it was and only applies fonts.
			if (smallPopInfoStruct.typeId != 0)
			{
				resLoad instance = Common.Singleton<resLoad>.Instance;
                // The icon path is the id appended as text, so 1001 gives Icon/item/1001.
                string path = "Icon/item/" + smallPopInfoStruct.typeId;
				Action<Texture, object> action = delegate(Texture t, object go)
				{
					base.transform.Find("Item").GetComponent<UITexture>().mainTexture = t;
				};
				instance.loadResAsync<Texture>(path, null, action);
				ldbDefine.ITEM_DES itemDes = Common.Singleton<GameData>.Instance._ldb.getItemDes(smallPopInfoStruct.typeId);
				this.lbName.text = itemDes.itemName;
                base.transform.Find("Type").GetComponent<UILabel>().text = "类型：";
				this.typeValue.text = itemDes.typeName;
                // Equipment hides the Func line and moves From and Des up into its space. Other
                // items show Func and push From and Des further down.
                if (Common.Singleton<GameData>.Instance.IsEquip(itemDes.typeId))
				{
					base.transform.Find("Func").gameObject.SetActive(false);
					Vector3 localPosition = base.transform.Find("Des").transform.localPosition;
					base.transform.Find("From").transform.localPosition = new Vector3(-135f, -6.9f, 0f);
					base.transform.Find("Des").transform.localPosition = new Vector3(localPosition.x, -30f, localPosition.z);
				}
				else
				{
                    base.transform.Find("Func").gameObject.SetActive(true);
                    base.transform.Find("Func").GetComponent<UILabel>().text = itemDes.func;
					base.transform.Find("From").transform.localPosition = new Vector3(-135f, -35f, 0f);
					Vector3 localPosition2 = base.transform.Find("Des").transform.localPosition;
					base.transform.Find("Des").transform.localPosition = new Vector3(localPosition2.x, -55f, localPosition2.z);
				}
                base.transform.Find("Des").GetComponent<UILabel>().text = itemDes.des;
                base.transform.Find("From").GetComponent<UILabel>().text = itemDes.getAdd;
			}
			// setFont runs whether or not an id was given.
			setFont(base.transform);
		}

		public override void initRes(Action<UnityEngine.Object> cb_finished)
		{
			// There is nothing to preload, so readiness is reported at once.
			cb_finished(this);
		}

		public override void onHide()
		{
            // Clears the fields so that a reused popup does not show the previous item before
            // initData fills it.
            item.mainTexture = null;
            this.lbName.text = string.Empty;
            this.typeValue.text = string.Empty;
		}

		public override void onShow()
		{
		}

		public override void setSortOrder(int sortOrder)
		{
			UIPanel component = base.transform.GetComponent<UIPanel>();
			component.sortingOrder = sortOrder;
            // sortingOrder and depth both take the given value.
            component.depth = sortOrder;
		}
	}
