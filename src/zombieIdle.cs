/*
 * Starts the idle animation at a random offset seeded from the object's x + z, then sets every
 * animation state to ping-pong at half speed.
 */
using UnityEngine;

public class zombieIdle : MonoBehaviour {

	public zombieIdle() {
	}

	public virtual void Start() {
		Random.seed = (int)(transform.position.x + transform.position.z);
		animation["idle"].time = Random.value;
		animation.wrapMode = WrapMode.PingPong;
		
		AnimationState state;
		var stateEnum = animation.GetEnumerator();
		
		while(stateEnum.MoveNext()) {
			state = (AnimationState)stateEnum.Current;
			state.speed = 0.5f;
		}
	}
	public virtual void FixedUpdate() {
	}
}
