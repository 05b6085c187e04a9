using System;
using UnityEngine;

[Serializable]
public class attribute : MonoBehaviour
{
    private bool slide;
    public virtual void Start()
    {
        // Starts 6 units right and slides to 0 at 0.2 per physics step. That takes 30 steps, 0.6 s
        // at the default 0.02 s step.
        var level = 6;
        Vector3 pos = transform.localPosition;
        pos.x = level;
        transform.localPosition = pos;
        slide = true;
    }

    public virtual void FixedUpdate()
    {
        bool aw = true;
        if (slide == aw)
        {
            if (!(transform.localPosition.x <= 0))
            {
                float a = transform.localPosition.x - 0.2f;
                Vector3 b = transform.localPosition;
                b.x = a;
                transform.localPosition = b;
            }
            else
            {
                // Snaps to exactly 0 so float residue never leaves an offset.
                int g = 0;
                Vector3 r = transform.localPosition;
                r.x = g;
                transform.localPosition = r;
            }
        }
    }

    public virtual void OnLevelWasLoaded(int level)
    {
        slide = true;
    }
}
