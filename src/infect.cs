/*
 * A marker placed under a zombie. On waking, it climbs the parent chain to find the zombie and
 * raises its infect count. Release either uses up one of the marker's extra hits or removes the
 * marker and lowers that count.
 */
using UnityEngine;

[System.Serializable]
public class infect : MonoBehaviour {
	public float hit;
	public bool found;
	public string nameit;
	public Transform obj;
	private Texture texDetect;
	private GameObject gc,gp,gcamera;
	private zombie myZombie;
	private Transform myTransform;
	
	void Awake (){
		gcamera = GameObject.FindWithTag ("MainCamera");
		gc = GameObject.FindWithTag ("GameController");
		gp = GameObject.FindWithTag("Player");
		texDetect = ((GameState)gc.GetComponent(typeof(GameState))).texDetect;

		
		
		float i = 0;

		// The collider radius is tripled. The walk checks parents up to 20 levels up for the tag
		// "zombie", and nameit holds the last tag it visited.
		obj = transform.parent;
		
		((SphereCollider)GetComponent(typeof(SphereCollider))).radius = ((SphereCollider)GetComponent(typeof(SphereCollider))).radius * 3;
		
		while (obj.gameObject.tag != "zombie" && i < 20) {
			obj = obj.parent;
			nameit = obj.gameObject.tag;
			i++;
		}
		
		found = true;
		((zombie)obj.GetComponent(typeof(zombie))).infect = ((zombie)obj.GetComponent(typeof(zombie))).infect + 1;
		myZombie = (zombie)obj.GetComponent(typeof(zombie));
		myTransform = transform;
	}
	
	void Update () {
		Color col= new Color();
		// hit 0 gives reddish, 1 gives green and 2 gives purple; any other value leaves the
		// default all-zero colour.
		if(hit==0)col = new Color(1,0.3f,0.2f); if(hit==1)col = new Color(0,0.5f,0,1); if(hit==2)col = new Color(0.2f,0,0.5f,1);
		renderer.material.SetColor("_TintColor",col);

		if(((zombie)obj.GetComponent(typeof(zombie))).health < 0)collider.enabled = false;
	}

	public void  Release (){
		// hit counts extra Release calls the marker absorbs: with hit 2, it shrinks by 0.002 per
		// axis twice, and the third call destroys it.
		if(hit>0){
			hit = hit -1;
			((zombie)obj.GetComponent(typeof(zombie))).hit = true;
			((zombie)obj.GetComponent(typeof(zombie))).angry = true;
			transform.localScale = transform.localScale - new Vector3(0.002f,0.002f,0.002f);
		}else{
			((zombie)obj.GetComponent(typeof(zombie))).hit = true;
			((zombie)obj.GetComponent(typeof(zombie))).infect = ((zombie)obj.GetComponent(typeof(zombie))).infect - 1;
			// infect is kept from going below 0.
			if(((zombie)obj.GetComponent(typeof(zombie))).infect < 0)((zombie)obj.GetComponent(typeof(zombie))).infect = 0;
			((zombie)obj.GetComponent(typeof(zombie))).angry = true;
			Destroy(gameObject);
		}
	}
}
