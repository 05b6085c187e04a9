/*
 * A sliding purchase panel for one product, described by PlayerPrefs keys such as sale_product,
 * sale_price, sale_type, sale_nos and single. showMsg resets the quantity and slides the panel
 * left to x 0, and clearMsg slides it back to the x recorded in Start. Every OnGUI frame places
 * invisible buttons over the child objects ok, buy, add and delete by projecting their world
 * positions to the screen. These buttons are skipped while the root store component reports
 * loading. A purchase takes credit and writes the bought stock back to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class msg : MonoBehaviour
{
	public AudioClip soundCancel;
	public AudioClip soundBuy;
	public float speed = 2;
	public GUIStyle myStyle;
	/// <summary>
	/// Recomputed every OnGUI frame: it is reset to false and set true only when the Ammo or Smoke
	/// Grenade cap blocks buying. displayAddDel then hides the quantity controls.
	/// </summary>
	public bool max;
	/// <summary>
	/// Resting x taken in Start, which clearMsg slides back towards.
	/// </summary>
	private float posx;
	/// <summary>
	/// Quantity multiplier for price and amount, kept from 1 to 100 by the add and delete buttons
	/// and reset to 1 by showMsg.
	/// </summary>
	private float nos = 1;
	public virtual void  Start (){
		posx = transform.position.x;
		((TextMesh)transform.Find("nos").GetComponent(typeof(TextMesh))).text = ""+nos;
	}
	
	public virtual void  OnGUI (){
		GameObject gcamera = GameObject.FindWithTag("MainCamera");
		var screenPos = gcamera.camera.WorldToScreenPoint(transform.Find("ok").position);
		// WorldToScreenPoint counts y from the bottom while GUI rects count from the top, so y is
		// flipped.
		screenPos.y = Screen.height - screenPos.y;
		max=false;
		if (!((store)transform.root.GetComponent(typeof(store))).loading){
			// Integer size scaled to screen width; at width 1000 ok_size is 100, giving a 150 by
			// 50 rect starting about 67 left and 25 above the projected point.
			var ok_size = Screen.width*10/100;
			if (GUI.Button(new Rect(screenPos.x-ok_size/1.5f,screenPos.y-ok_size/4,ok_size*1.5f,ok_size/2),"",myStyle))			
				StartCoroutine(clearMsg ());
		}
		screenPos = gcamera.camera.WorldToScreenPoint(transform.Find("buy").position);
		screenPos.y = Screen.height - screenPos.y;
		if (!((store)transform.root.GetComponent(typeof(store))).loading)
		if (PlayerPrefs.GetFloat("single")==1 && PlayerPrefs.GetFloat(PlayerPrefs.GetString("sale_product"))>0){
			transform.Find("buy").renderer.enabled = false;	//bug in browser
		}else{
			transform.Find("buy").renderer.enabled = true;	//bug in browser
			var buy_size = Screen.width*10/100;
			// Because && binds tighter than ||, this reads as three cases: Ammo passes while ammo
			// plus nos*10 stays within inventory+100, Smoke Grenade passes while smokebomb plus
			// nos stays within inventory/20+5, and any other product always passes. For example,
			// with inventory 100 and ammo 190, nos 1 gives 200 and passes, but nos 2 gives 210 and
			// fails.
			if (((PlayerPrefs.GetFloat("ammo")+(nos*10)) <= (PlayerPrefs.GetFloat ("inventory")+100)) && PlayerPrefs.GetString("sale_product")=="Ammo" ||	//lock ammo when full
				((PlayerPrefs.GetFloat("smokebomb")+(nos)) <= (PlayerPrefs.GetFloat ("inventory")/20+5)) && PlayerPrefs.GetString("sale_product")=="Smoke Grenade" || 	//lock smoke bomb when full
				(PlayerPrefs.GetString("sale_product")!="Ammo" && PlayerPrefs.GetString("sale_product")!="Smoke Grenade")) {	//lock when not full
				if (GUI.Button(new Rect(screenPos.x-buy_size/1.5f,screenPos.y-buy_size/4,buy_size*1.5f,buy_size/2),"",myStyle)) 
				if (PlayerPrefs.GetFloat("credit")>=PlayerPrefs.GetFloat("sale_price")*nos){
					audio.clip = soundBuy;
					audio.Play();
					// The product name itself is used as a key and set to 1.
					PlayerPrefs.SetFloat(PlayerPrefs.GetString("sale_product"),1);
					
					
					PlayerPrefs.SetFloat("credit",PlayerPrefs.GetFloat("credit")-(PlayerPrefs.GetFloat("sale_price")*nos));
					
					// In single mode the sale_type key is only raised to sale_nos and never
					// lowered. Otherwise sale_nos*nos is added to it; with sale_nos 10, nos 3 and
					// a stored 20, the result is 50.
					if (PlayerPrefs.GetFloat("single")==1){	//store
						if (PlayerPrefs.GetFloat (PlayerPrefs.GetString ("sale_type"))<PlayerPrefs.GetFloat("sale_nos"))
						PlayerPrefs.SetFloat(PlayerPrefs.GetString("sale_type"),PlayerPrefs.GetFloat("sale_nos"));	// locker
					}else{	//inventory
						PlayerPrefs.SetFloat(PlayerPrefs.GetString("sale_type"),PlayerPrefs.GetFloat(PlayerPrefs.GetString("sale_type"))+(PlayerPrefs.GetFloat("sale_nos")*nos));	//store
					}
					StartCoroutine(clearMsg ());
				}else{
					((TextMesh)transform.Find("text").GetComponent(typeof(TextMesh))).text = "LOW CASH\n\n"+"1\tPlay to earn cash\n"+"2\tBuy cash online";
					audio.clip = soundCancel;
					audio.Play();
				}
			}else{
				transform.Find("buy").renderer.enabled = false;	//bug in browser
				max = true;
			}//lock
			
			//numpad lock
			if (PlayerPrefs.GetFloat("single")==0 ){
				screenPos = gcamera.camera.WorldToScreenPoint(transform.Find("add").position);
				screenPos.y = Screen.height - screenPos.y;
				var add_size = Screen.width*5/100;
				if (GUI.Button(new Rect(screenPos.x-add_size/2,screenPos.y-add_size/2,add_size,add_size),"",myStyle)){
					Debug.Log("hit");
					// nos is raised first and then stepped back if the new total breaks a cap. For
					// example, with inventory 0 the smoke cap is 5, so with smokebomb 4, nos 2
					// would give 6 and falls back to 1.
					if (nos<100){
						nos++;
						if (PlayerPrefs.GetFloat("ammo")+(nos*10) > PlayerPrefs.GetFloat ("inventory")+100 && PlayerPrefs.GetString("sale_product")=="Ammo")
							nos--;	//lock ammo when overload	
						if (PlayerPrefs.GetFloat("smokebomb")+nos > PlayerPrefs.GetFloat ("inventory")/20+5 && PlayerPrefs.GetString("sale_product")=="Smoke Grenade")
							nos--;	//lock smoke when overload	
						((TextMesh)transform.Find("nos").GetComponent(typeof(TextMesh))).text = ""+nos;
						transform.Find("add").audio.Play();
					}
				}
				
				screenPos = gcamera.camera.WorldToScreenPoint(transform.Find("delete").position);
				screenPos.y = Screen.height - screenPos.y;
				var delete_size = Screen.width*5/100;
				// GUI.Button is evaluated before nos>1, so the button is still drawn at nos 1 but
				// does nothing there.
				if (GUI.Button(new Rect(screenPos.x-delete_size/2,screenPos.y-delete_size/2,delete_size,delete_size),"",myStyle)&& nos>1){
					nos--;
					((TextMesh)transform.Find("nos").GetComponent(typeof(TextMesh))).text = ""+nos;
					transform.Find("delete").audio.Play();
				}
				
				// Visibility is refreshed after add or delete may have changed nos or max.
				displayAddDel();
				// Outside single mode this text is rebuilt every frame, so it replaces what
				// showMsg and the buy branch wrote.
				if (PlayerPrefs.GetFloat("credit")>=PlayerPrefs.GetFloat("sale_price")*nos){
					((TextMesh)transform.Find("text").GetComponent(typeof(TextMesh))).text = "//"+PlayerPrefs.GetString("sale_product")+"\n"+"\n"+PlayerPrefs.GetString("sale_desc")+"\n"+"PRICE : $"+(nos*PlayerPrefs.GetFloat("sale_price"));	//store
					if (PlayerPrefs.GetString("sale_product")=="Ammo"){
						((TextMesh)transform.Find("text").GetComponent(typeof(TextMesh))).text += "\n"+Mathf.Clamp(nos*10+PlayerPrefs.GetFloat ("ammo"),0,PlayerPrefs.GetFloat ("inventory")+100)+"/"+(PlayerPrefs.GetFloat ("inventory")+100);	//ammo
						if (nos*10+PlayerPrefs.GetFloat ("ammo")>=PlayerPrefs.GetFloat ("inventory")+100)	((TextMesh)transform.Find("text").GetComponent(typeof(TextMesh))).text += " Storage Full";
					}	//ammo
					if (PlayerPrefs.GetString("sale_product")=="Smoke Grenade"){
						((TextMesh)transform.Find("text").GetComponent(typeof(TextMesh))).text += "\n"+Mathf.Clamp(nos+PlayerPrefs.GetFloat ("smokebomb"),0,PlayerPrefs.GetFloat ("inventory")/20+5)+"/"+(PlayerPrefs.GetFloat ("inventory")/20+5);	//smoke
						if (nos+PlayerPrefs.GetFloat("smokebomb")>=PlayerPrefs.GetFloat ("inventory")/20+5)	((TextMesh)transform.Find("text").GetComponent(typeof(TextMesh))).text += " Storage Full";
					}	//smoke
				}else{
					((TextMesh)transform.Find("text").GetComponent(typeof(TextMesh))).text = "LOW CASH\n\n"+"1\tPlay to earn cash\n"+"2\tBuy cash online";
				}
			}
		}
	}
	
	
	public IEnumerator showMsg (string text){
		nos=1;
		((TextMesh)transform.Find("text").GetComponent(typeof(TextMesh))).text = "//"+PlayerPrefs.GetString("sale_product")+"\n"+"\n"+PlayerPrefs.GetString("sale_desc")+"\n"+"PRICE : $"+(nos*PlayerPrefs.GetFloat("sale_price"));	//store
		((TextMesh)transform.Find("nos").GetComponent(typeof(TextMesh))).text = ""+nos;
		displayAddDel();
		// Moves by speed each physics step without clamping, so it can stop below 0. From x 7 with
		// speed 2 it goes 5, 3, 1, -1.
		while (transform.position.x>0){
			Vector3 pos = transform.position;
			pos.x = transform.position.x-speed;	
			transform.position = pos;
			yield return new WaitForFixedUpdate();
		}
	}
	
	public IEnumerator clearMsg (){
		// Same stepping as showMsg in the other direction, so it can stop past posx.
		while (transform.position.x<posx){
			Vector3 pos = transform.position;
			pos.x = transform.position.x+speed;	
			transform.position = pos;
			yield return new WaitForFixedUpdate();
		}
	}
	
	/// <summary>
	/// Delete is hidden at nos 1 and add at nos 100. Single mode or max then hides all quantity
	/// controls. Otherwise only nos and dark are forced visible, and add and delete keep the state
	/// set above.
	/// </summary>
	public virtual void  displayAddDel (){
		if (nos==1)	transform.Find("delete").renderer.enabled = false;
		else	transform.Find("delete").renderer.enabled = true;
		
		if (nos==100)	transform.Find("add").renderer.enabled = false;
		else	transform.Find("add").renderer.enabled = true;
		
		if (PlayerPrefs.GetFloat("single")==1 || max){
			transform.Find("add").renderer.enabled = false;
			transform.Find("nos").renderer.enabled = false;
			transform.Find("dark").renderer.enabled = false;
			transform.Find("delete").renderer.enabled = false;
		}else{
			transform.Find("nos").renderer.enabled = true;
			transform.Find("dark").renderer.enabled = true;
		}
	}
	
	public virtual void  Main (){}
}
