/*
 * A purchase popup that reads the pending sale (product, type, price, unit amount, single flag)
 * and the player's credit and stock from PlayerPrefs. Show resets the quantity to 1, and Add and
 * Delete step it within 1 to 100; each of these ends with Check, which shows or hides the Add,
 * Delete and Buy buttons and rewrites the description. Buy either deducts the price and raises the
 * stock, or sends "buy" to fortumo when credit is short, then hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class PurchasePopup : MonoBehaviour {

	public AudioClip soundCancel;
	public AudioClip soundBuy;

	public bool max;
	/// <summary>
	/// Quantity being bought; a float so it multiplies the price directly.
	/// </summary>
	private float nos;

	public GameObject fortumo;

	public PurchasePopup(){
		nos = 1;
	}

	public void Start () {
		((Text)transform.Find("Nos").GetComponent(typeof(Text))).text = nos+string.Empty;
	}

	public void Hide(){
		((Animator)GetComponent(typeof(Animator))).SetTrigger("hide");
	}

	public void Show(){
		nos = 1;
		((Text)transform.Find("Nos").GetComponent(typeof(Text))).text = nos+string.Empty;
		((Animator)GetComponent(typeof(Animator))).SetTrigger("show");
		Check();
	}

	public void Buy () {
		//檢查是否有足夠的餘額
		if(PlayerPrefs.GetFloat("credit") >= PlayerPrefs.GetFloat("sale_price")*nos){
			audio.clip = soundBuy;
			audio.Play();
			//設定商品數量
			PlayerPrefs.SetFloat(PlayerPrefs.GetString("sale_product"),1);
			//扣錢
			PlayerPrefs.SetFloat("credit",PlayerPrefs.GetFloat("credit")-PlayerPrefs.GetFloat("sale_price")*nos);
			//依不同購買類型做動作
			if(PlayerPrefs.GetFloat("single") == 1){
				// A single purchase only raises stock to sale_nos and never adds: stock 2 with
				// sale_nos 5 becomes 5, while stock 7 stays 7.
				if(PlayerPrefs.GetFloat(PlayerPrefs.GetString("sale_type")) < PlayerPrefs.GetFloat("sale_nos"))
					PlayerPrefs.SetFloat(PlayerPrefs.GetString("sale_type"),PlayerPrefs.GetFloat("sale_nos"));
			}else{
				// Otherwise stock grows by sale_nos per unit: stock 3, sale_nos 10 and nos 2 gives
				// 23.
				PlayerPrefs.SetFloat(PlayerPrefs.GetString("sale_type"),PlayerPrefs.GetFloat(PlayerPrefs.GetString("sale_type"))+PlayerPrefs.GetFloat("sale_nos")*nos);
			}
		}else{
			audio.clip = soundCancel;
			audio.Play();
			fortumo.SendMessage("buy");
		}
		
		Hide();
	}

	public void Add(){
		if(nos < 100 ){
			// Increments first, then undoes the step if storage would overflow: with inventory 0
			// and ammo 85, nos 2 makes 105, which is over 100, so nos stays 1.
			nos +=1;

			//新增ammo數量判斷
			if(PlayerPrefs.GetFloat("ammo") + nos*10 > PlayerPrefs.GetFloat("inventory") + 100 && PlayerPrefs.GetString("sale_product") == "Ammo")
				nos -=1;
			//新增投擲技重量
			if(PlayerPrefs.GetFloat("smokebomb") + nos > PlayerPrefs.GetFloat("inventory")/20 + 5 && PlayerPrefs.GetString("sale_product") == "Smoke Grenade")
				nos -=1;
			((Text)transform.Find("Nos").GetComponent(typeof(Text))).text = nos+string.Empty;
			transform.Find("Add").audio.Play();
		}
		Check();
	}

	public void Delete(){
		if(nos > 1){
			nos -= 1;
			((Text)transform.Find("Nos").GetComponent(typeof(Text))).text = string.Empty+nos;
			transform.Find("Delete").audio.Play();
		}
		Check();
	}

	public void Update () {
	}

	//檢查儲存空間, 顯示加減按鈕與商品說明
	public void Check(){
		float ammoMax = PlayerPrefs.GetFloat("inventory") + 100;
		float smokeMax = PlayerPrefs.GetFloat("inventory")/20 + 5;
		string product = PlayerPrefs.GetString("sale_product");
		bool single = PlayerPrefs.GetFloat("single") == 1;
		// max turns true once the total reaches capacity, which hides Add.
		max = (PlayerPrefs.GetFloat("ammo") + nos*10 >= ammoMax && product == "Ammo") || (PlayerPrefs.GetFloat("smokebomb") + nos >= smokeMax && product == "Smoke Grenade");
		transform.Find("Add").gameObject.SetActive(!single && nos < 100 && !max);
		transform.Find("Delete").gameObject.SetActive(!single && nos > 1);
		// Buy stays visible at exactly full capacity.
		transform.Find("Buy").gameObject.SetActive(!(single && PlayerPrefs.GetFloat(product) > 0) && !(PlayerPrefs.GetFloat("ammo") + nos*10 > ammoMax && product == "Ammo") && !(PlayerPrefs.GetFloat("smokebomb") + nos > smokeMax && product == "Smoke Grenade"));
		Text text = (Text)transform.Find("Text").GetComponent(typeof(Text));
		if(PlayerPrefs.GetFloat("credit") >= PlayerPrefs.GetFloat("sale_price")*nos){
			text.text = "//"+product+"\n"+"\n"+PlayerPrefs.GetString("sale_desc")+"\n"+"PRICE : $"+(nos*PlayerPrefs.GetFloat("sale_price"));
			if(product == "Ammo")
				text.text += "\n"+Mathf.Clamp(nos*10+PlayerPrefs.GetFloat("ammo"),0,ammoMax)+"/"+ammoMax+(max ? " Storage Full" : "");
			if(product == "Smoke Grenade")
				text.text += "\n"+Mathf.Clamp(nos+PlayerPrefs.GetFloat("smokebomb"),0,smokeMax)+"/"+smokeMax+(max ? " Storage Full" : "");
		}else{
			// Shown whenever credit is below price times quantity.
			text.text = "LOW CASH\n\n"+"1\tPlay to earn cash\n"+"2\tBuy cash online";
		}
	}
}
