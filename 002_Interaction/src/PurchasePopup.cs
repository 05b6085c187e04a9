using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public partial class PurchasePopup : MonoBehaviour {

	public AudioClip soundCancel;
	public AudioClip soundBuy;

	public bool max;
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
				if(PlayerPrefs.GetFloat(PlayerPrefs.GetString("sale_type")) < PlayerPrefs.GetFloat("sale_nos"))
					PlayerPrefs.SetFloat(PlayerPrefs.GetString("sale_type"),PlayerPrefs.GetFloat("sale_nos"));
			}else{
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
}
