using UnityEngine;

public class soundshoot : MonoBehaviour {
	// Use this for initialization
	public virtual void Start() {
		// Plays once on spawn. This object exists only to carry the sound.
		audio.Play();
	}
	
	// Update is called once per frame
	public virtual void Update() {
		// Destroys itself as soon as the clip is no longer playing.
		if(audio.isPlaying==false){
			Destroy(gameObject);
		}
	}
	
	// Required by UnityScript
	public virtual void Main() { }
}
