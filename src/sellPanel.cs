/*
 * Drives a dialog for listing coins for sale. The player picks a quantity on a slider and a unit
 * price in a text input, sees the total cost and the earnings, and confirms. Quantity changes go
 * through slider.value, whose onChange handler recomputes curCount and refreshes the labels; price
 * changes go through input.value. Plus and minus buttons act once on click and, while held, repeat
 * from Update at a shrinking interval. OnEnable adds the change handlers and OnDisable removes
 * them and resets the controls, so handlers do not pile up across openings.
 */
using UnityEngine;

public class sellPanel : MonoBehaviour {
	public UIPanel mainPanel;
	public UISprite icon;
	public UILabel name;
	public UILabel count;
	public UISlider slider;
	public UILabel selectCount;
	public UISprite countSubtract;
	public UISprite countPlus;
	public UISprite countSliderBg;
	public UISprite countSliderFBg;
	public UISprite countSliderThumb;
	public UISprite sellIcon;
	public UISprite getIcon;
	public UILabel sell;
	public UILabel get;
	public UISprite priceSubtract;
	public UISprite pricePlus;
	public UIInput input;
	public Transform btn_ok;
	public Transform btn_close;

	/// <summary>
	/// Called on confirm with the price from the input and the chosen quantity; if it is unset,
	/// confirming just closes the panel.
	/// </summary>
	public System.Action<int , ushort > sellCoins;

	/// <summary>
	/// Upper bound of the quantity, read once when the component is created.
	/// </summary>
	ushort totalCount = Common.Singleton<GameData>.Instance.getMaxCoinSellCount();
	ushort curCount = 1;
	bool b_countPlus;
	bool b_countSubtract;
	bool b_pricePlus;
	bool b_priceSubtract;
	/// <summary>
	/// Repeat interval for held buttons, shared by all four; time accumulates toward it.
	/// </summary>
	float cd = 0.4f;
	float time = 0;
	/// <summary>
	/// Whether price times quantity fits within the player's coins; the change handlers set it and
	/// okClick checks it.
	/// </summary>
	bool enough;
	void Awake(){
		Common.Singleton<resLoad>.Instance.loadResAsync<UIAtlas>(
			"Share/Atlas/ui_shared",null,
			(UIAtlas atlas ,object _o) => {
				icon.atlas = atlas;
				countSubtract.atlas = atlas;
				countPlus.atlas = atlas;
				countSliderBg.atlas = atlas;
				countSliderFBg.atlas = atlas;
				countSliderThumb.atlas = atlas;
				sellIcon.atlas = atlas;
				getIcon.atlas = atlas;
				priceSubtract.atlas = atlas;
				pricePlus.atlas = atlas;
				btn_ok.GetComponent<UISprite>().atlas = atlas;
				btn_close.GetComponent<UISprite>().atlas = atlas;
			});
		
		setLabelFont(transform,Common.Singleton<GameData>.Instance._font2);
		UIEventListener.Get(countSubtract.transform).onPress = countSubtractPress;
		UIEventListener.Get(countPlus.transform).onPress = countPlusPress;
		UIEventListener.Get(priceSubtract.transform).onPress = priceSubtractPress;
		UIEventListener.Get(pricePlus.transform).onPress = pricePlusPress;

		UIEventListener.Get(countSubtract.transform).SetHande(countSubtractClick);
		UIEventListener.Get(countPlus.transform).SetHande(countPlusClick);
		UIEventListener.Get(priceSubtract.transform).SetHande(priceSubtractClick);
		UIEventListener.Get(pricePlus.transform).SetHande(pricePlusClick);
		UIEventListener.Get(btn_ok).SetHande(okClick);
		UIEventListener.Get(btn_close).SetHande(closeClick);
	}

	void Update () {
		if(b_countPlus){
			// Each repeat shortens the interval by 0.05 s until it hits 0, after which the step
			// repeats every frame: 0.4, 0.35, and so on down to 0.
			if((time += Time.deltaTime) >= cd){
				time = 0;
				cd = cd > 0.05f ? cd - 0.05f : 0;
				// The quantity changes by moving the slider, not curCount; the onChange handler
				// turns the position back into a whole count.
				slider.value = (float)(curCount + 1)/(float)totalCount;
			}
		}
		if(b_countSubtract){
			if((time += Time.deltaTime) >= cd){
				time = 0;
				cd = cd > 0.05f ? cd - 0.05f : 0;
				// A held minus stops at 1, like countSubtractClick but without the message.
				if(curCount - 1 == 0){
					return;
				}
				slider.value = (float)(curCount - 1)/(float)totalCount;
			}

		}
		if(b_priceSubtract){
			if((time += Time.deltaTime) >= cd){
				time = 0;
				cd = cd > 0.05f ? cd - 0.05f : 0;
				int i = int.Parse(input.value);
				// Price moves in steps of 1000, and a step that would go below 10000 is refused
				// and ends the hold; 10500 would become 9500, so it is refused.
				if(i - 1000 < 10000){
					Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("比例最低为10000");
					b_priceSubtract = false;
					return;
				}
				i -= 1000;
				if(i <= 0){
					i = 0;
				}
				input.value = i.ToString();
			}
		}
		if(b_pricePlus){
			if((time += Time.deltaTime) >= cd){
				time = 0;
				cd = cd > 0.05f ? cd - 0.05f : 0;
				int i = int.Parse(input.value);

				i += 1000;

				input.value = i.ToString();
			}
		}
	}

	void OnEnable(){
		initData();
	}

	void initData(){
		// One step for each count from 0 to totalCount, so every slider position is a whole
		// quantity.
		slider.numberOfSteps = totalCount + 1;
		count.text = Common.Singleton<GameData>.Instance._roleInfo.coins.ToString();

		slider.onChange.Add(new EventDelegate(delegate(){
			// Slider position 0 is treated as quantity 1.
			if(slider.value == 0){
				curCount = 1;
			}else{
				float value = slider.value * totalCount;
				// Rounds half away from zero: with totalCount 10, a value of 0.35 gives 3.5 and a
				// quantity of 4, and the slider is snapped to 0.4.
				curCount = System.Convert.ToUInt16(System.Math.Round (value,0,System.MidpointRounding.AwayFromZero));
			}
			slider.value = (float)curCount/(float)totalCount;

			selectCount.text = curCount + "/" + totalCount;
			//检测挂售金币
			if(input.value != string.Empty){
				// Total cost is price times quantity; it shows red when it exceeds the player's
				// coins and yellow otherwise.
				enough = ((int.Parse(input.value) * curCount) <= Common.Singleton<GameData>.Instance._roleInfo.coins);
				string colorCode = enough == false ? "[FF0000]" : "[FFFC00]";
				sell.text = colorCode + ((int.Parse(input.value) * curCount).ToString())+"[-]";
			}
			// Earnings per unit come from GameData and scale with the quantity.
			get.text = (Common.Singleton<GameData>.Instance.getEarningsOfCoins() * curCount).ToString();
		}));
		// Price edits recheck the cost against the coins but leave the earnings label unchanged.
		input.onChange.Add(new EventDelegate(delegate(){
			if(input.value != string.Empty){
				enough = ((int.Parse(input.value) * curCount)  <= Common.Singleton<GameData>.Instance._roleInfo.coins);
				string colorCode = enough == false ? "[FF0000]" : "[FFFC00]";
				sell.text = colorCode + ((int.Parse(input.value) * curCount).ToString())+"[-]";
			}
		
		}));
		// Puts the slider back at the quantity kept from the last opening, since OnDisable reset
		// the slider only after its handler was removed.
		slider.value = (float)curCount/(float)totalCount;
	}

	void countSubtractClick(GameObject go ,params object[] _params){
		if(curCount - 1 == 0){
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("数量不能为0");
			return;
		}
		slider.value = (float)(curCount - 1)/(float)totalCount;
	}
	void countPlusClick(GameObject go ,params object[] _params){
		slider.value = (float)(curCount + 1)/(float)totalCount;
	}
	void priceSubtractClick(GameObject go ,params object[] _params){
		int i = int.Parse(input.value);
		if(i - 1000 < 10000){
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("比例最低为10000");
			return;
		}
		i -= 1000;
		if(i <= 0){
			i = 0;
		}
		input.value = i.ToString();
	}
	void pricePlusClick(GameObject go ,params object[] _params){
		int i = int.Parse(input.value);
		
		i += 1000;
		
		input.value = i.ToString();
	}
	/// <summary>
	/// Pressing starts the held repeat; releasing resets the interval to 0.4 s and clears the
	/// timer, so the next hold starts slow.
	/// </summary>
	void countSubtractPress(GameObject go ,bool state){
		if(state){
			b_countSubtract = true;
		}else{
			b_countSubtract = false;
			cd = 0.4f;
			time = 0;
		}
	}
	void countPlusPress(GameObject go ,bool state){
		if(state){
			b_countPlus = true;
		}else{
			b_countPlus = false;
			cd = 0.4f;
			time = 0;
		}
	}
	void priceSubtractPress(GameObject go ,bool state){
		if(state){
			b_priceSubtract = true;
		}else{
			b_priceSubtract = false;
			cd = 0.4f;
			time = 0;
		}
	}
	void pricePlusPress(GameObject go ,bool state){
		if(state){
			b_pricePlus = true;
		}else{
			b_pricePlus = false;
			cd = 0.4f;
			time = 0;
		}
	}
	void okClick(GameObject go ,object[] obj){
		// The allowed number of groups comes from a per-VIP config list indexed by level minus 1;
		// the quantity plus all existing orders must not exceed it.
		if((curCount + getSelfOrderCount()) > Common.Singleton<GameData>.Instance._ldb.getConfigInfo().lsCoinsOrderCount[Common.Singleton<GameData>.Instance.getVipLv() - 1]){
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("当前VIP等级可寄卖"+Common.Singleton<GameData>.Instance._ldb.getConfigInfo().lsCoinsOrderCount[Common.Singleton<GameData>.Instance.getVipLv() - 1]+"组");
			return;
		}
		
		
		// enough is updated only by the change handlers, so it reflects the last price and
		// quantity shown.
		if(!enough) {
			Common.DDOLSingleton<UI_MsgBox>.Instance.NewBox("金币不足");
			return;
		}
		
		if(null != sellCoins){
			sellCoins(int.Parse(input.value),curCount);
		}
		closeClick(null,null);
	}

	void closeClick(GameObject go ,object[] obj){
		transform.gameObject.SetActive(false);
	}

	/// <summary>
	/// Adds up the counts of all the player's current coin orders.
	/// </summary>
	int getSelfOrderCount(){
		int result = 0;
		foreach (var item in Common.Singleton<GameData>.Instance._roleInfo.coinOrderInfo.dCoinOrders) {
			result += item.Value.count;
		}
		return result;
	}

	void OnDisable(){
		// Handlers are removed first so that resetting the slider and input does not run them;
		// initData adds them again on the next enable.
		slider.onChange.Clear();
		slider.value = 0;
		input.onChange.Clear();
		// Price restarts at the minimum of 10000.
		input.value = "10000";
	}

	/// <summary>
	/// Walks every descendant depth first; the label on t itself is left unchanged.
	/// </summary>
	void setLabelFont(Transform t,Font font){
		for (int i = 0; i < t.childCount; i++) {
			UILabel label = t.GetChild(i).GetComponent<UILabel>();
			if(label != null){
				label.trueTypeFont = font;
			}
			setLabelFont(t.GetChild(i),font);
		}

	}

}
