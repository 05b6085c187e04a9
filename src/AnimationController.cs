/*
 * Cross-fades the legacy Animation component to named clips and records the current one in state,
 * which is static and so shared by every instance. Start begins with activate, and Update marks
 * idle once no clip plays, which lets stateWalk run.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationController : MonoBehaviour
{
    public string idle;
    public string activate;
    public string shoot;
    public string reload;
    public string walk;
    [NonSerialized]
    public static STATE state;
    public virtual void Start()
    {
        stateActivate();
    }

    public virtual void Update()
    {
        if (!animation.isPlaying)
            state = STATE.idle;
    }

    public virtual void stateIdle()
    {
        animation.CrossFade(this.idle);
        state = STATE.idle;
    }

    public virtual void stateActivate()
    {
        animation.CrossFade(activate);
        state = STATE.activate;
    }

    public virtual void stateShoot()
    {
        // Stopping first makes the shoot clip restart on repeated calls, since cross-fading to a
        // clip that is already playing does not rewind it.
        animation.Stop();
        animation.CrossFade(shoot);
        state = STATE.shoot;
    }

    public virtual void stateWalk()
    {
        if (state == STATE.idle)
        {
            animation.CrossFade(walk);
            state = STATE.walk;
        }
    }

    public virtual void stateReload()
    {
        animation.CrossFade(reload);
        state = STATE.reload;
    }
}
