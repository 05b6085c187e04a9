/*
 * Fills an Image toward a weighted sum of two PlayerPrefs values, with rate climbing one unit per
 * physics step and never falling.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ResourcePie : MonoBehaviour {
	public string type1;
	[Range(0.0f, 1.0f)]
	public float allocatedPercent1;
	public string type2;
	[Range(0.0f, 1.0f)]
	public float allocatedPercent2;
	private float rate;
	private float val;
	public ResourcePie(){
		allocatedPercent1=1;
		allocatedPercent2=1;
	}

	public void Start () {
		PlayerPrefs.SetFloat("life",player.health);
	}

	public void FixedUpdate () {
		val = (PlayerPrefs.GetFloat(type1)*allocatedPercent1) +(PlayerPrefs.GetFloat(type2)*allocatedPercent2);
		// A zero sum falls back to 5, so the fill still reaches 5 percent.
		if(val ==0) val = 5;
		if(rate < val) rate += 1;
		((Image)GetComponent(typeof(Image))).fillAmount = rate/100;
	}
} 
