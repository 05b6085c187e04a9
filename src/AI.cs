/*
 * Drives an enemy toward a target found by tag in Start, choosing each frame between idle, walk
 * and attack by distance. Each choice plays a named clip, either as an Animator trigger or through
 * legacy animation CrossFade. Walking turns the body toward the target around the vertical axis
 * and moves it with CharacterController.SimpleMove. Die runs a coroutine that plays an optional
 * sound, disables the controller, sets isDie so Update stops, and plays the die clip. After two
 * seconds it calls Release on a splineStopper, if one is attached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AI is a custom a.i.controller for enemy charactres to attack player
/// </summary>
public class AI : MonoBehaviour
{
    // public var
    public bool isCamera = false;
    public bool isPlayer = false;

    public bool isMecanim = false;

    public  float attackDistance = 5f;

    public float detectDistance = 50f;

    public float speed = 3f;

    public float rotateSpeed = 3f;

    /// <summary>
    /// With isMecanim, each name is used both as a trigger to set and as a state name checked with
    /// IsName.
    /// </summary>
    public string idle, walk, attack, die;

    // private vars
    private GameObject target;
    public bool isDie = false;

    public Transform culling;


    // 캐릭터가 죽을 때 재생될 사운드
    public AudioClip dieSound;

    // Use this for initialization
    void Start()
    {
        if (culling != null)
            transform.parent = culling.transform;

        if (isCamera)
            target = GameObject.FindGameObjectWithTag("MainCamera");

        // If isCamera is also set, this later assignment wins, so the Player tag takes priority.
        if (isPlayer)
            target = GameObject.FindGameObjectWithTag("Player");

        if (isMecanim)
            GetComponent<Animator>().SetTrigger(idle);
        else
            animation.CrossFade(idle);
    }

    // Update is called once per frame
    void Update()
    {
        if (isDie) return;

        // reset
        if (isMecanim)
        {
            // Clears an idle trigger left unconsumed from an earlier frame, so it cannot fire
            // after walking or attacking starts.
            GetComponent<Animator>().ResetTrigger(idle);
        }

        // With the defaults 50 and 5, a target 30 units away makes the enemy walk, 3 units makes
        // it attack, and 60 leaves it idle. Distance includes height.
        if (Vector3.Distance(transform.position, target.transform.position) < detectDistance)
        {
            // Attack
            if (Vector3.Distance(transform.position, target.transform.position) < attackDistance)
            {
                if (isMecanim)
                {
                    // Setting the trigger only when layer 0 is not already in that state keeps it
                    // from being re-queued every frame.
                    if (!GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(attack))
                    {
                        GetComponent<Animator>().SetTrigger(attack);
                    }
                }
                else
                    animation.CrossFade(attack);
            }

            //Walk
            else
            {
                if (isMecanim)
                {
                    if (!GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(walk))
                    {
                        GetComponent<Animator>().SetTrigger(walk);
                    }
                }
                else
                    animation.CrossFade(walk);

                CharacterController controller = GetComponent<CharacterController>();

                // rotate
                transform.LookAt(target.transform);
                // Zeroing pitch keeps the enemy upright when the target is above or below it.
                transform.eulerAngles = new Vector3(0.0f, transform.eulerAngles.y, transform.eulerAngles.z);

                // move
                Vector3 forward = transform.TransformDirection(Vector3.forward);
                float curSpeed = speed;
                // SimpleMove takes a per-second velocity and applies gravity itself, so there is
                // no deltaTime factor.
                controller.SimpleMove(forward * curSpeed);

            }
        }
        
        //Idle
        else
        {
            if (isMecanim)
            {
                if (!GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(idle))
                {
                    GetComponent<Animator>().SetTrigger(idle);
                }
            }
            else
                animation.CrossFade(idle);
        }
    }

    void Die()
    {
        StartCoroutine(_Die());
    }

    IEnumerator _Die()
    {
        if (dieSound != null && audio)
        {
            audio.clip = dieSound;
            audio.Play();
        }

        CharacterController controller = GetComponent<CharacterController>();
        controller.enabled = false;
        // From the next frame, Update returns at once, so movement and animation changes stop.
        isDie = true;
        if (isMecanim)
        {
            if (!GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(die))
            {
                GetComponent<Animator>().SetTrigger(die);
            }
        }
        else
            animation.CrossFade(die);

        // This gives the die clip time to play before Release.
        yield return new WaitForSeconds(2f);

        if (GetComponent<splineStopper>())
        {
            GetComponent<splineStopper>().Release();
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1, 0, 0, 0.1f);
        // The translucent red sphere shows the attack radius in the editor while the object is
        // selected.
        Gizmos.DrawSphere(transform.position, attackDistance);
    }
}
