/*
 * Caches its transform, stores its starting local x and y in breath, and looks up the weapon
 * component at Weapon/m4a1/Bullet under the root.
 */
using System;
using UnityEngine;

[Serializable]
public class camera : MonoBehaviour
{
    private Transform myTransform;
    private Vector3 breath;
    private weapon sWeapon;
    public virtual void Start()
    {
        myTransform = transform;
        breath.x = myTransform.localPosition.x;
        breath.y = myTransform.localPosition.y;
        sWeapon = ((weapon)myTransform.root.Find("Weapon/m4a1/Bullet").GetComponent(typeof(weapon)));
    }
}
