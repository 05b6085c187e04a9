/*
 * A wandering rat moved by a CharacterController. While its animation is enabled, Update steers it
 * at random and moves it forward at speed. Within 5.2 units of the Player it also drains health
 * every frame and shows a bite message. Hit stops the animation, which halts that loop, blinks the
 * objRat1 skin ten times 0.2 s apart and then destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class mouse : MonoBehaviour {
    public float speed = 3.0F;
    public float rotateSpeed = 3.0F;
    public float leftRight;
    public float move;
    public float dist;
    private GameObject gc;
    private GameObject gp;
    private GameObject gcamera;
    private Transform myTransform;
    private CharacterController controller;
    private Transform cPos;
    private Transform pPos;
    private Texture texTagMouse;

    public void Start() {
        animation["idle"].speed = 1.2F;
        controller = (CharacterController)GetComponent(typeof(CharacterController));
        myTransform = transform;
        gc = GameObject.FindWithTag("GameController");
        gp = GameObject.FindWithTag("Player");
        gcamera = GameObject.FindWithTag("MainCamera");
        texTagMouse = ((GameState)gc.GetComponent(typeof(GameState))).texTagMouse;
        cPos = transform;
        pPos = gp.transform;
    }

    public void Update() {
        if (animation.enabled) {
            dist = Vector3.Distance(gp.transform.position, transform.position);
            if (dist < 5.2F)	{
                // Each frame takes 0.02, reduced by the defend key capped at 99. Defend 50 gives
                // 0.02 - 0.01 = 0.01, and defend 99 or more leaves 0.0002.
                player.health -= 0.02F - 0.02F 
                    * Mathf.Min(
                        PlayerPrefs.GetFloat("defend"),99) / 100;
                StartCoroutine(((info)GameObject.FindWithTag("info")
                .GetComponent(typeof(info))).show("Rat Bite!"));
            }
            // A new random target between -5 and 5 is picked each frame. move eases toward it at
            // 10 per second, and the turn each frame is move times rotateSpeed degrees.
            leftRight = Random.value*10-5;
            if (move < leftRight) move += 10 * Time.deltaTime;
                else move -= 10 * Time.deltaTime;
            myTransform.Rotate(0, move*rotateSpeed, 0);
            var forward = myTransform.TransformDirection(Vector3.forward);
            var curSpeed = speed;
            controller.SimpleMove(forward * curSpeed);
        }
    }

    public IEnumerator Hit() {
        float count=0;
        Transform skin = transform.Find("objRat1");
        animation.enabled = false;
        while (count<10) {
            // The animation is disabled again on each pass, so the rat stays frozen even if
            // something enables it during the blinks.
            animation.enabled = false;    
            if (skin.renderer.enabled) skin.renderer.enabled=false;
                else skin.renderer.enabled=true;
            count++;
            yield return new WaitForSeconds(0.2F);
        }
        Destroy (gameObject);
    }
}
