/*
 * Slides the object in from local x 6 to 0 by 0.2 per physics step, about 30 steps, and then
 * clamps x at 0. A level load sets slide again but leaves x where it is.
 */
using System;
using UnityEngine;

[Serializable]
public class attribute : MonoBehaviour
{
    private bool slide;
    public virtual void Start()
    {
        Vector3 pos = transform.localPosition;
        pos.x = 6;
        transform.localPosition = pos;
        slide = true;
    }

    public virtual void FixedUpdate()
    {
        if (slide)
        {
            if (!(transform.localPosition.x <= 0))
            {
                Vector3 pos = transform.localPosition;
                pos.x = transform.localPosition.x - 0.2f;
                transform.localPosition = pos;
            }
            else
            {
                Vector3 pos = transform.localPosition;
                pos.x = 0;
                transform.localPosition = pos;
            }
        }
    }

    public virtual void OnLevelWasLoaded(int level)
    {
        slide = true;
    }
}
