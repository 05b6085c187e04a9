/*
 * Stage exit: shows FINISH once no zombies remain. After that, entering the trigger saves stars
 * and unlock progress, then loads "score".
 */
using UnityEngine;

[System.Serializable]
public class finish : MonoBehaviour {
	public float stage;
	public GameObject gameControllerObject;
	
	 public void Start(){
		gameControllerObject = GameObject.FindGameObjectWithTag ("GameController");
		
	}
	public void Update (){
		Transform msg = transform.Find("Msg");

		if(((GameState)gameControllerObject.GetComponent(typeof(GameState))).zombieNum <= 0)((TextMesh)msg.GetComponent(typeof(TextMesh))).text = "FINISH";	
	}
	public void  OnTriggerEnter ( Collider  other   ){
		if(((GameState)gameControllerObject.GetComponent(typeof(GameState))).zombieNum <= 0){
			float star = 5;
			// Stars equal 5 minus zombieDie clamped to 0..5, so a zombieDie of 2 gives 3 stars.
			// Only the best score per stage is stored, but scoreStar always gets this run's value.
			star -= Mathf.Clamp(((GameState)gameControllerObject.GetComponent(typeof(GameState))).zombieDie,0,5);
			if(PlayerPrefs.GetFloat( "stage"+stage+"star") < star)PlayerPrefs.SetFloat( "stage"+stage+"star", star);
			
			PlayerPrefs.SetFloat("scoreStar", star);
			// unlock is raised to this stage whenever it is lower, for example from 2 to 3.
			if(PlayerPrefs.GetFloat( "unlock")+1 <= stage )PlayerPrefs.SetFloat( "unlock", stage);
			Application.LoadLevel("score");
		}
	}
}
