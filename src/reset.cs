/*
 * On start, restores player.health to 100 and raises stored ammo to at least 50.
 */
using UnityEngine;
[System.Serializable]
public class reset : MonoBehaviour {

	public reset(){}

	public void Start () {
		player.health = 100;
		if(PlayerPrefs.GetFloat("ammo") <= 50)
			PlayerPrefs.SetFloat("ammo",50);
	}

	public void Update () {
	
	}
}
