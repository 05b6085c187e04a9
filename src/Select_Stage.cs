/*
 * Saves the chosen map and stage to PlayerPrefs, then loads the loading scene with storev2 as the
 * next scene.
 */
using UnityEngine;

public class Select_Stage : MonoBehaviour {

	public float stage;
	public string map;

	void Update () {
	
	}

	public void Open () {
		PlayerPrefs.SetString("map",map);
		PlayerPrefs.SetFloat("stage",this.stage);
		PlayerPrefs.SetString("scene","storev2");
		Application.LoadLevel("loading");
	}
}
