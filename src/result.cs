/*
 * An empty component; Start and Main do nothing.
 */
using UnityEngine;

[System.Serializable]
public class result : MonoBehaviour
{
	public virtual void  Start (){}
	public virtual void  Main (){}
}
