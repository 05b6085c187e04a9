/*
 * One credit pack driven through PlayerPrefs under its type key. A button press sets the key to 1
 * and nudges the item left, and FixedUpdate slides it back at 4 units per second. FixedUpdate also
 * polls the key: 1 or 2 shows the load child and sets buying to 1, 3 adds price to credit and
 * clears both keys, and -1 clears them without credit.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class purchaseItem : MonoBehaviour
{
	public string type;
	public float price;
	public GUIStyle myStyle;
	private float posx;
	
	public virtual void  Start (){
		posx = transform.position.x;
		// Clears buying at scene start so the purchase buttons are enabled.
		PlayerPrefs.SetFloat("buying",0);
	}
	
	public virtual void  OnGUI (){
		GameObject gcamera = GameObject.FindWithTag("MainCamera");
		var screenPos = gcamera.camera.WorldToScreenPoint(transform.position);
		screenPos.y = Screen.height - screenPos.y;
		// Hidden while any pack has buying set to 1.
		if (!((purchase)transform.root.GetComponent(typeof(purchase))).loading && PlayerPrefs.GetFloat ("buying")==0){
			var sizegui = Screen.width*10/100;
			// The hit area is five sizes wide but only one high.
			if (GUI.Button(new Rect(screenPos.x-sizegui/2,screenPos.y-sizegui/2,sizegui*5,sizegui),"",myStyle)){
				PlayerPrefs.SetFloat(type,1);
				
				Vector3 pos = transform.position;
				pos.x = transform.position.x-0.5f;
				transform.position = pos;
			}
		}
	}
	
	public virtual void  FixedUpdate (){
		if (PlayerPrefs.GetFloat(type)==3){
			PlayerPrefs.SetFloat("credit",PlayerPrefs.GetFloat("credit")+price);
			PlayerPrefs.SetFloat(type,0);
			PlayerPrefs.SetFloat("buying",0);
		}
		
		if (PlayerPrefs.GetFloat(type)==-1){
			PlayerPrefs.SetFloat(type,0);
			PlayerPrefs.SetFloat("buying",0);
		}
		
		if (PlayerPrefs.GetFloat(type)==1 || PlayerPrefs.GetFloat(type)==2){
			transform.Find("load").renderer.enabled = true;	//bug browser
			PlayerPrefs.SetFloat("buying",1);
		}else{
			transform.Find("load").renderer.enabled = false;	//bug browser
		}
		
		if (transform.position.x < posx)	transform.Translate(Vector3.right * Time.deltaTime*4);
		else{
			Vector3 pos = transform.position;
			pos.x = posx;
			transform.position = pos;
		}
	}
	
	/// <summary>
	/// Sets loading on the root select component, waits one second, saves the stage and loads the
	/// build index level+4.
	/// </summary>
	public virtual IEnumerator  gotoLevel ( int level  ){
		((select)transform.root.GetComponent(typeof(select))).loading = true;
		yield return new WaitForSeconds(1);
		PlayerPrefs.SetFloat("stage",level);
		Application.LoadLevel (level+4);
	}
	
	public virtual void  Main (){}
}
