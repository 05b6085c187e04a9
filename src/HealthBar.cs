/*
 * Each frame reads a PlayerPrefs value, blended as 40% of type plus 60% of armor when type2 is
 * "armor", and picks one of five bar textures by 20-point bands.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthBar : MonoBehaviour
{
    public string type;
    public string type2;
    public Texture texBar1;
    public Texture texBar2;
    public Texture texBar3;
    public Texture texBar4;
    public Texture texBar5;
    private float val;
    public virtual void Update()
    {
        val = PlayerPrefs.GetFloat(type);
        if (type2 == "armor")
            val = PlayerPrefs.GetFloat(type) * 40 / 100 + PlayerPrefs.GetFloat(type2) * 60 / 100;
        // Later checks override earlier ones: a value of 55 first gets texBar4, then texBar3,
        // while 80 or more keeps texBar5.
        if (!(val < 80))
            renderer.material.mainTexture = texBar5;
        if (!(val >= 80))
            renderer.material.mainTexture = texBar4;
        if (!(val >= 60))
            renderer.material.mainTexture = texBar3;
        if (!(val >= 40))
            renderer.material.mainTexture = texBar2;
        if (!(val >= 20))
            renderer.material.mainTexture = texBar1;
    }
}
