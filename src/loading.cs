using UnityEngine;

/// <summary>
/// The loading scene: opens the level that the screen before it stored under "scene".
/// </summary>
[System.Serializable]
public class loading : MonoBehaviour {

	public void Start () {
		Application.LoadLevel(PlayerPrefs.GetString("scene"));
	}
}
