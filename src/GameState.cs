/*
 * Tracks stage counters and shared HUD textures, and checks every frame for game over. When player
 * health is at or below zero, it spends one stored "clover" to revive; with no clover left, it
 * loads the "failed" scene.
 */
using UnityEngine;

[System.Serializable]
public class GameState : MonoBehaviour {
	public float zombieNum,zombieDie;
	public Texture texPanel,texPerson,texArrow;
	public float credit;
	public GUIStyle myStyle;
	public float zombieMax;
	public Texture texDark,texDetect;
	public Texture texTagInfected,texTagObject,texTagMouse,texTagSmokeBomb;
	private GameObject gp;
	private GameObject gs;
	public bool pause;
	public Texture texHealth;
	public float menuSlide =200;
	private void  Start (){
		gp = GameObject.FindWithTag("Player");
	}
	
	public float setZombieScan = 15;
	public float setZombieSpeed = 1;
	public float setZombieStrength = -20;
	
	
	public void  Update (){
		// zombieMax keeps the highest zombieNum seen so far and is never lowered here.
		if(zombieMax < zombieNum)zombieMax=zombieNum;

		if(player.health <= 0){
		if(PlayerPrefs.GetFloat("clover")>0){
			PlayerPrefs.SetFloat("clover",PlayerPrefs.GetFloat("clover")-1);
			player.health = 100;
			StartCoroutine(((info)GameObject.FindWithTag ("info").GetComponent(typeof(info))).show ("Auto Revive"));
		}else{
			Application.LoadLevel("failed");
			
		}
		}

		// A zombieDie value above five also ends the stage, even while the player still has
		// health.
		if(zombieDie>5)Application.LoadLevel("failed");
	}
}
