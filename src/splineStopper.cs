using UnityEngine;

/// <summary>
/// Holds the path follower that the scene leaves stopped, until AI's death releases it.
/// </summary>
public class splineStopper : MonoBehaviour
{
    public Behaviour follower;

    public void Release()
    {
        follower.enabled = true;
    }
}
