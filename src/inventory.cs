/*
 * Every physics step, shows the stored PlayerPrefs value for the key in type on child "nos", or 0
 * if the key is unset.
 */
using UnityEngine;

[System.Serializable]
public class inventory : MonoBehaviour {
	public string type;
	
	void FixedUpdate () {
		Transform nos = transform.Find("nos");
		((TextMesh)nos.GetComponent(typeof(TextMesh))).text = ""+ PlayerPrefs.GetFloat(type);
	}
}
