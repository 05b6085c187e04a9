using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class item : MonoBehaviour {

    public string type;
    public bool isTextMesh;	
    private Transform myTransform;
    private GameObject gcamera;

    public IEnumerator Start() {
        
        gcamera = GameObject.FindWithTag("MainCamera") 
            as GameObject;
        
        
        // The count is read again every 0.3 s, so the label follows pref changes made anywhere
        // without needing a callback.
        while (true)
        {
            if (isTextMesh) ((TextMesh)transform.Find("nos")
            .GetComponent(typeof(TextMesh))).text = 
               PlayerPrefs.GetFloat(type).ToString();
            else ((Text)transform.Find("nos")
            .GetComponent(typeof(Text))).text = 
               PlayerPrefs.GetFloat(type).ToString();
            yield return new WaitForSeconds(0.3F);
        }
    }

    public void OnClick() {
        var playerObject = GameObject.FindWithTag("Player") 
            as GameObject;
        // The "No ..." messages are only shown when the stock is 0 or below. The use branches
        // further down need a count above 0, so for each type only one of the two branches ever
        // runs.
        if (type == "smokebomb" &&
            !(PlayerPrefs.GetFloat(type) > 0))
            StartCoroutine(((info)GameObject.FindWithTag("info")
            .GetComponent(typeof(info))).show("No Grenade"));
        if (type == "health" &&
            !(PlayerPrefs.GetFloat(type) > 0))
            StartCoroutine(((info)GameObject.FindWithTag("info")
            .GetComponent(typeof(info))).show("No Health Pack"));
        if (type == "clover") 
            StartCoroutine(((info)GameObject.FindWithTag("info")
            .GetComponent(typeof(info))).show("Auto Revive"));
        if (type == "kill") 
            StartCoroutine(((info)GameObject.FindWithTag("info")
            .GetComponent(typeof(info))).show("Auto License"));
        if (type == "health" && 
            PlayerPrefs.GetFloat(type) > 0) {
            // Health is capped at 100. A pack used at 85 gives only 15, but the pack is still used
            // up.
            player.health += 30;
            if (player.health > 100) player.health = 100;
            PlayerPrefs.SetFloat(type, PlayerPrefs.GetFloat(type) - 1);
            StartCoroutine(((info)GameObject.FindWithTag("info")
            .GetComponent(typeof(info))).show("+30% to Health"));
        }
        if (type == "smokebomb" && 
            PlayerPrefs.GetFloat(type) > 0) {
            var x = transform.position.x;
            var y = transform.position.y;
            var z = transform.position.z;
            var objectPosition = new Vector3(x, y, z);
            var shot = Instantiate(Resources.Load ("SmokeBomb"), 
                objectPosition, 
                transform.rotation) as GameObject;
            StartCoroutine(AnimateHand());
            // The grenade spawns at this item's position, so it is set to ignore the player's
            // collider. Otherwise it could hit the thrower right away.
            Physics.IgnoreCollision(shot.collider, playerObject.collider);
            // The force is relative to the spawn rotation: 500 forward and 100 up, giving a
            // forward arc.
            shot.rigidbody.AddRelativeForce(0, 100, 500);
            PlayerPrefs.SetFloat(type, PlayerPrefs.GetFloat(type) - 1);
            StartCoroutine(((info)GameObject.FindWithTag("info")
                .GetComponent(typeof(info))).show("Grenade -1"));
        }
    }

    public IEnumerator AnimateHand() {
        // This hides the weapon plane for one second while the throw happens, then turns it back
        // on.
        transform.root.Find("Weapon/m4a1/Plane01")
            .renderer.enabled=false;
        yield return new WaitForSeconds(1);
        transform.root.Find("Weapon/m4a1/Plane01")
            .renderer.enabled=true;
    }
    public IEnumerator gotoLevel(int level) {
        ((select)transform.root
        .GetComponent(typeof(select))).loading = true;
        yield return new WaitForSeconds(1);
        PlayerPrefs.SetFloat("stage",level);
        // Scene indices are offset by 4 from the stage number. For example, stage 1 loads build
        // index 5.
        Application.LoadLevel(level+4);
    }

}

[System.Serializable]
public class itemTake : MonoBehaviour {
    public float amount;
    public bool taken;

    public itemTake
    () {
        amount = 1;
    }

    public void Update() {
        var player = GameObject.FindWithTag("Player")
            as GameObject;
        var dist = Vector3.Distance(player.transform.position, 
            transform.position);
        // taken makes sure the pickup pays out once, even though Update keeps running for the
        // second before the parent is destroyed.
        if (dist < 5 && !taken) {
            taken = true;
            StartCoroutine(Hit());
        }
        // The pickup stays pinned 1.2 units above the sibling "Cube", so it follows the cube
        // wherever the cube moves.
        var appos = transform.position;
        var trpos = transform.parent.transform.Find("Cube").transform.position;
        appos.y = trpos.y + 1.2F;
        transform.position = appos;
        appos.x = trpos.x;
        transform.position = appos;
        appos.z = trpos.z;
        transform.position = appos;
    }

    public IEnumerator Hit() {
        StartCoroutine(((info)GameObject.FindWithTag("info")
        .GetComponent(typeof(info))).show("Receive $" + amount));
        // Credit is added both to the saved pref and to the live game component, so the two stay
        // in step for this pickup.
        PlayerPrefs.SetFloat("credit", PlayerPrefs.GetFloat("credit")+amount);
        var gc = GameObject.FindWithTag("GameController") as GameObject;
        ((GameState)gc.GetComponent(typeof(GameState))).credit = ((GameState)gc
        .GetComponent(typeof(GameState))).credit + amount;
        audio.Play();
        renderer.enabled = false;
        transform.parent.Find("Cube").renderer.enabled = false;
        yield return new WaitForSeconds(1);
        // Destroying the parent also removes the sibling cube. The one-second wait lets the pickup
        // sound play before the object goes.
        Destroy(transform.parent.gameObject);
    }

}

[System.Serializable]
public class laser : MonoBehaviour {
    public bool moving;    
    public Color c1;
    public Color c2;
    public int lengthOfLineRenderer = 2;
    public bool hv;
    public bool rot;
    public float speed = 1;
    public float distance = 5;
    private bool flip;
    private Transform pos1;
    private Transform pos2;
    private Transform mov1;
    private Transform mov2;
    private LineRenderer lineRenderer;
    private float skip;
    private float oriRot;

    public laser
    () {
        c1 = Color.yellow;
        c2 = Color.red;
        lengthOfLineRenderer = 2;
        speed = 1;
        distance = 5;
    }

    public void Start() {
        LineRenderer lr = gameObject.AddComponent(
            typeof(LineRenderer)) as LineRenderer;
        lr.material =  new Material(Shader.Find("Particles/Additive"));
        lr.SetColors(c1, c2);
        lr.SetWidth(0.3F, 0.1F);
        lr.SetVertexCount(lengthOfLineRenderer);

        pos1 = transform.Find("Sphere1");
        pos2 = transform.Find("Sphere2"); 
        mov1 = transform.parent.transform.Find("position1");
        mov2 = transform.parent.transform.Find("position2");	
        // The original z roll is saved so that LookAt while patrolling does not change the beam's
        // tilt.
        oriRot = transform.eulerAngles.z;    

        ((SphereCollider)pos1.GetComponent(typeof(
        SphereCollider))).radius *= 3;
        ((SphereCollider)pos2.GetComponent(typeof(
        SphereCollider))).radius *= 3;

    }
    public void Update()	{
        // Because skip resets at 10, its values cycle 0..9. The damage check only sees 0, so the
        // first frame after Start does fire a ray.
        if (skip == 0) {
            RaycastHit hit = new RaycastHit();
            var direction = pos1.TransformDirection(Vector3.forward);
            if(Physics.Raycast(pos1.position, direction, out hit)){
                if (hit.transform.gameObject.tag == "Player") {
                    player.health -= 50;
                    if (!
                    (((AudioSource)hit.transform.gameObject.transform.Find(
                    "SoundHurt").audio).isPlaying)) 
                    ((AudioSource)hit.transform.gameObject.transform.Find(
                    "SoundHurt").audio).Play();
                }
            }
        }
        skip++;
        // The hit test runs only when skip is 0, so the ray fires on one frame out of every ten
        // and each hit removes 50 health. At 60 fps that is about six hits a second while the
        // player stays in the beam.
        if (skip == 10) skip = 0;
        lineRenderer = (LineRenderer)gameObject.GetComponent(
        typeof(LineRenderer));
        var pos = new Vector3();
        // x runs from -distance to (count-1)*distance/2 - distance. With the defaults of 2
        // vertices and distance 5, that is -5 and -2.5, offset along the chosen axis. The other
        // axes get sine wobble plus random jitter.
        for(var z=0; z < lengthOfLineRenderer; z++)	{
            if (!rot) {
                // rot picks whether the beam lies in x/y or along z. hv swaps which axis carries
                // the length and which carries the wobble.
                if (!hv) 
                    pos = new Vector3(
                    transform.position.x + z * distance/2-distance,
                    Mathf.Sin(z * 3 + Time.time*10)/6 + Random.value / 2
                        + transform.position.y - 0.2F,
                    transform.position.z + Random.value - 0.5F);
                else 
                    pos = new Vector3(
                    Mathf.Sin(z * 3 + Time.time * 10)/6 + Random.value / 2
                        + transform.position.x - 0.2F,
                    transform.position.y + z * distance/2-distance,		
                    transform.position.z + Random.value - 0.5F);
            } else {
                if (!hv)  
                    pos = new Vector3(
                    transform.position.x + Random.value - 0.5F,
                    Mathf.Sin(z * 3 + Time.time * 10)/6 + Random.value / 2
                        + transform.position.y - 0.2F,
                    transform.position.z + z * distance/2-distance);
                else	
                    pos = new Vector3(
                    transform.position.x + Random.value - 0.5F,
                    transform.position.y + z * distance/2-distance,
                    Mathf.Sin(z * 3 + Time.time * 10)/6 + Random.value / 2
                        + transform.position.z - 0.2F);
            }
            lineRenderer.SetPosition(z,pos); 
        }
        if (moving) { 
            if (flip) {
                transform.LookAt(mov1);
                var e = transform.eulerAngles;
                e.z = oriRot; transform.eulerAngles = e;
                transform.Translate(Vector3.forward 
                    * Time.deltaTime * speed);
                // Each end point counts as reached within 1 unit, after which the beam heads to
                // the other one. If speed*deltaTime goes past 1 unit in a frame, it can overshoot
                // before turning.
                if (Vector3.Distance(transform.position, 
                    mov1.position) < 1) flip = false;
            } else {
                transform.LookAt(mov2);
                var e = transform.eulerAngles;
                e.z = oriRot; transform.eulerAngles = e;
                transform.Translate(Vector3.forward
                    * Time.deltaTime * speed);
                if (Vector3.Distance(transform.position,
                    mov2.position) < 1) flip = true;
            }
        }
    }
}

[System.Serializable]
public class light : MonoBehaviour {
    private bool toggle;
    private float count;

    public void FixedUpdate() {
        if (!toggle) {
            transform.Rotate(Vector3.up);
            count++;
            // A count above 50 means 51 one-degree steps each way, so the light sways back and
            // forth about 51 degrees.
            if (count > 50) {
                toggle = true;
                count = 0;
            }
        } else {
            transform.Rotate(Vector3.down);
            count++;
            if (count > 50) {
                toggle = false;
                count = 0;
            }
        }
    }
}

[System.Serializable]
public class main : MonoBehaviour {
    public GUIStyle myStyle;
    public Texture texButtStart;
    public Texture texButtContinue;
    public Texture texSoundOn;	
    public Texture texSoundOff;	
    public Texture texFacebook;
    public Texture texMoreGames;
    private bool loading;
    private float rank;
    private bool blink;

    public void FixedUpdate() {
    }

    public void Start() {
        // The last played stage is copied into "rank" each time the menu opens.
        rank = PlayerPrefs.GetFloat("stage");
        PlayerPrefs.SetFloat("rank", rank);
        // The saved sound setting is applied at start. A volume_off of 0, which is also the value
        // when the key is unset, means sound on.
        if (PlayerPrefs.GetInt("volume_off") == 0) {
            AudioListener.pause = false;
            AudioListener.volume = 1;
        } else {
            AudioListener.pause = true;
            AudioListener.volume = 0;
        }
        StartCoroutine(Blink());
    }

    public IEnumerator Blink() {
        while (true) {
            blink = true;
            yield return new WaitForSeconds(0.5F);
            blink = false;
            yield return new WaitForSeconds(0.2F);
        }
    }

    public void OnGUI()	{
        var width = Screen.width*7/100;
        // The start texture is drawn only during the 0.5 s "on" phase. The button under it stays
        // clickable the whole time, so the blink does not block input.
        if (blink) 
            GUI.DrawTexture(new Rect(Screen.width*0.5F-width*1.5F,
                Screen.height*0.85F,width*3,width), 
                texButtStart, ScaleMode.StretchToFill, true, 10);
        if (GUI.Button(new Rect(Screen.width*0.5F-width*1.5F,
            Screen.height*0.85F,width*3,width),string.Empty,myStyle)) {
            // Starting a game resets the player type and sets 3 lives before the loading scene is
            // shown.
            PlayerPrefs.SetFloat("Player_Type",0);
            PlayerPrefs.SetFloat("Player_Life",3);
            PlayerPrefs.SetString("scene","intro");
            Application.LoadLevel("loading");
        }
        width = Screen.width*10/100;
        if (!AudioListener.pause) {
            if
                (GUI.Button(
                    new Rect(Screen.width-width*2.2F,Screen.height-width,
                        width,width), texSoundOn, myStyle)) {
                // Muting both pauses the listener and zeroes the volume, and saves the choice so
                // the next Start applies it again.
                AudioListener.pause = true;
                AudioListener.volume = 0;
                PlayerPrefs.SetInt("volume_off", 1);	
            }
        } else 
            if (GUI.Button(new Rect(Screen.width-width*2.2F,
                Screen.height-width,width,width), texSoundOff, myStyle)) {
                AudioListener.pause = false;
                AudioListener.volume = 1;
                PlayerPrefs.SetInt("volume_off", 0);
            }
        width = Screen.width*10/100;
        if (GUI.Button(new Rect(Screen.width*0.893F,Screen.height-width,
            width,width), texFacebook, myStyle)) Application.OpenURL(
            					"http://www.facebook.com/SampleMaker");
        width = Screen.width*12/100;
        GUI.DrawTexture(new Rect(Screen.width - width*2,0,width*2.2F,width),
            texMoreGames, ScaleMode.StretchToFill, true, 10);
        if (GUI.Button(new Rect(Screen.width - width*2, 0, width*2.2F, width),
            string.Empty, myStyle)) Application.OpenURL(
                "http://www.moregames.example");
    }

}

[System.Serializable]
public class mark : MonoBehaviour {
    public void Start() {
    }

    public void FixedUpdate() {
        var player = GameObject.FindWithTag("Player") 
            as GameObject;
            transform.rotation = Quaternion.identity;
            // The marker faces the player, then its x angle is forced to 90 so it stays tilted
            // flat whatever the player's height.
            transform.LookAt(player.transform);
            var e = transform.eulerAngles;
            var rn = 90;
            e.x = rn; transform.eulerAngles = e;
    }
}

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
        // The idle animation plays 20% faster than it was authored.
        animation["idle"].speed = 1.2F;
        controller = 
            (CharacterController)GetComponent(typeof(
                CharacterController));
        myTransform = transform;
        gc = GameObject.FindWithTag("GameController") as GameObject;
        gp = GameObject.FindWithTag("Player") as GameObject;
        gcamera = GameObject.FindWithTag("MainCamera") as GameObject;
        texTagMouse = 
            ((GameState)gc.GetComponent(typeof(GameState))).texTagMouse;
        cPos = transform;
        pPos = gp.transform;
    }

    public void Update() {
        var v = true;
        // Hit turns the animation off. This guard then freezes movement and biting while the rat
        // blinks out.
        if (animation.enabled == v) {
            dist = 
                Vector3.Distance(gp.transform.position, 
                    transform.position);
            if (dist < 5.2F)	{
                // Damage per frame falls off with the "defend" pref, which is capped at 99. For
                // example, defend 50 gives 0.02 - 0.02*50/100 = 0.01 per frame, and defend 99 or
                // more leaves 0.0002. The loss also scales with frame rate, since there is no
                // deltaTime.
                player.health -= 0.02F - 0.02F 
                    * Mathf.Min(
                        PlayerPrefs.GetFloat("defend"),99) / 100;
                StartCoroutine(((info)GameObject.FindWithTag("info")
                .GetComponent(typeof(info))).show("Rat Bite!"));
            }
            // A new random target in [-5, 5) is drawn each frame, and move drifts toward it at 10
            // per second. This gives a smooth wander instead of sudden turns.
            leftRight = Random.value*10-5;
            if (move < leftRight) move += 10 * Time.deltaTime;
                else move -= 10 * Time.deltaTime;
            myTransform.Rotate(
                0, move*rotateSpeed, 0);
            var forward = myTransform.TransformDirection(
                Vector3.forward);
            var curSpeed = speed;
            controller.SimpleMove(forward * curSpeed);
        }
    }

    public IEnumerator Hit() {
        var i = true;
        float count=0;
        Transform skin = transform.Find("objRat1");
        animation.enabled = false;
        // Ten toggles at 0.2 s each make the rat blink for about two seconds before it is
        // destroyed.
        while (count<10) {
            animation.enabled = false;    
            if (skin.renderer.enabled==i) skin.renderer.enabled=false;
                else skin.renderer.enabled=true;
            count++;
            yield return new WaitForSeconds(0.2F);
        }
        Destroy (gameObject);
    }
}
