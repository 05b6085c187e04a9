/*
 * Shows the stored credit prefixed by a dollar sign, refreshing it every half second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
[System.Serializable]
public class displayCredit : MonoBehaviour {

	public displayCredit(){}

	public IEnumerator Start(){
		while (true) {
			((Text)GetComponent(typeof(Text))).text = "$"+PlayerPrefs.GetFloat("credit");
			yield return new WaitForSeconds(0.5f);
		}
	}

	public void Update(){}
}
