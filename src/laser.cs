/*
 * Draws a flickering beam with a LineRenderer that Start adds, and hurts the Player when the
 * beam's ray hits. On one frame in ten, Update casts a ray forward from the child Sphere1; on a
 * hit it takes 50 from player's health and plays the hit object's SoundHurt unless that sound is
 * already playing. Each frame it lays lengthOfLineRenderer points spaced distance/2 apart along x,
 * y or z, chosen by rot and hv, with a sine wobble and random jitter. With moving set, it shuttles
 * between the parent's position1 and position2 at speed.
 */
using UnityEngine;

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

    public laser() {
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
        mov1 = transform.parent.Find("position1");
        mov2 = transform.parent.Find("position2");	
        // LookAt recomputes the whole rotation, so Update writes this z angle back after each turn
        // to keep the starting roll.
        oriRot = transform.eulerAngles.z;    

        ((SphereCollider)pos1.GetComponent(typeof(SphereCollider))).radius *= 3;
        ((SphereCollider)pos2.GetComponent(typeof(SphereCollider))).radius *= 3;

    }
    public void Update()	{
        // skip counts 0 to 9 and is reset at 10, so damage is dealt on one frame in ten rather
        // than every frame.
        if (skip == 0) {
            RaycastHit hit;
            // The direction comes from Sphere1's own rotation, not from the axis the beam is drawn
            // along.
            var direction = pos1.TransformDirection(Vector3.forward);
            if(Physics.Raycast(pos1.position, direction, out hit)){
                if (hit.transform.gameObject.tag == "Player") {
                    player.health -= 50;
                    if (!hit.transform.Find("SoundHurt").audio.isPlaying)
                        hit.transform.Find("SoundHurt").audio.Play();
                }
            }
        }
        skip++;
        if (skip == 10) skip = 0;
        // Fetched again every frame, because Start keeps the renderer it adds only in a local
        // variable and never sets this field.
        lineRenderer = (LineRenderer)gameObject.GetComponent(typeof(LineRenderer));
        var pos = new Vector3();
        // Offsets along the beam's axis are z*distance/2 - distance. With distance 5 and two
        // points they are -5 and -2.5, so the beam spans 2.5 units on one side of the object.
        for(var z=0; z < lengthOfLineRenderer; z++)	{
            if (!rot) {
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
        // flip starts false, so the object heads to position2 first and turns toward the other
        // point once it is within 1 unit.
        if (moving) { 
            if (flip) {
                transform.LookAt(mov1);
                var e = transform.eulerAngles;
                e.z = oriRot; transform.eulerAngles = e;
                transform.Translate(Vector3.forward 
                    * Time.deltaTime * speed);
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
