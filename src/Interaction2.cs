/*
 * Drives the player from touch input with finger tracking. A finger that lands in the left
 * movement box keeps steering tMove wherever it goes until it lifts, one other finger steers
 * rotation, and a touch on the fire button publishes "shoot" through PlayerPrefs. The finger ids
 * claimed in id and id2 persist across frames, with -100 meaning free, and both are released once
 * no touches remain.
 */
using System;
using UnityEngine;

[Serializable]
public class Interaction2 : MonoBehaviour
{
    public bool shoot;
    public Vector3 tMove;
    public string tRotate;
    public Texture texTouch1;
    public Texture texTouch2;
    private Vector3 Touch1;
    private Vector3 Touch2;
    private Vector3 TouchB1;
    private Vector3 TouchB2;
    private bool isTouch;
    private bool isTouch2;
    private int id;
    private int id2;
    /// <summary>
    /// -100 marks that no finger is claimed, so the first touch on each control can take it.
    /// </summary>
    public Interaction2()
    {
        this.id = -100;
        this.id2 = -100;
    }

    public virtual void OnGUI()
    {
    }

    public virtual void Update()
    {
        tMove = Vector3.zero;
        ((player)GetComponent(typeof(player))).tRotH = 0;
        ((player)GetComponent(typeof(player))).tRotV = 0;
        float angle = 0;
        float distance = 0;
        float size = 0;
        isTouch = false;
        // "shoot" is cleared every frame and set to 1 only while a touch is on the fire button, so
        // it reads 1 only during the press.
        PlayerPrefs.SetFloat("shoot", 0f);
        if (Input.touchCount == 0)
        {
            id = -100;
            id2 = -100;
        }
        foreach (Touch touch in Input.touches)
        {
            size = Screen.width * 20 / 100;
            // The box matches the resting left ring: a square 20% of the width wide, centred at
            // 0.2 of the width and 0.6 of the height from the top. For a 1000 by 500 screen that
            // is x 100 to 300 and y 200 to 400.
            if (ButtonTouch(touch.position, Screen.width * 0.2f - size / 2, Screen.height * 0.6f - size / 2, size, size) || id == touch.fingerId)
            {
                id = touch.fingerId;
                isTouch = true;
                // Touch1 is reset only on Began, so a claimed finger measures from where it
                // landed. The direction rules and the 10-pixel dead zone below are the same as in
                // TouchController.Update.
                if (touch.phase == TouchPhase.Began)
                {
                    Touch1 = touch.position;
                    Touch1.y = Screen.height - Touch1.y;
                }
                Touch2 = touch.position;
                Touch2.y = Screen.height - Touch2.y;
                angle = Mathf.Atan2(Touch1.y - Touch2.y, Touch1.x - Touch2.x) * 180 / Mathf.PI;
                distance = Vector3.Distance(Touch1, Touch2);
                if (!(distance <= 10))
                {
                    if (!(Mathf.Abs(angle) >= 45))
                        tMove.x = -1;
                    if (!(Mathf.Abs(angle) <= 135))
                        tMove.x = 1;
                    if (!(angle < 45) && !(angle > 135))
                        tMove.z = 1;
                    if (!(angle > -45) && !(angle < -135))
                        tMove.z = -1;
                }
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    id = -100;
            }
            else
            {
                size = Screen.width * 15 / 100;
                // Fire button: 15% of width square, left edge at 0.9 * width - size / 2, top at
                // 0.75 * height. For width 1000 that is x 825 to 975.
                if (!ButtonTouch(touch.position, Screen.width * 0.9f - size / 2, Screen.height * 0.75f, size, size))
                {
                    // Rotation is claimed only by a finger that begins while id2 is free. Other
                    // fingers still update TouchB2 but apply no rotation.
                    if (touch.phase == TouchPhase.Began && id2 == -100)
                    {
                        id2 = touch.fingerId;
                        TouchB1 = touch.position;
                        TouchB1.y = Screen.height - TouchB1.y;
                    }
                    TouchB2 = touch.position;
                    TouchB2.y = Screen.height - TouchB2.y;
                    if (id2 == touch.fingerId)
                    {
                        ((player)GetComponent(typeof(player))).tRotH = TouchB2.x - TouchB1.x;
                        ((player)GetComponent(typeof(player))).tRotV = TouchB1.y - TouchB2.y;
                    }
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                        id2 = -100;
                }
                else
                    PlayerPrefs.SetFloat("shoot", 1f);
            }
        }
        ((player)GetComponent(typeof(player))).tMove = tMove;
    }

    /// <summary>
    /// Unlike the corner form in TouchController, this takes a top-left corner plus a width and
    /// height, with y measured from the top and the edges excluded.
    /// </summary>
    public virtual bool ButtonTouch(Vector3 pos, float x, float y, float width, float height)
    {
        return !(pos.x <= x) && !(pos.x >= x + width) && !(Screen.height - pos.y <= y) && !(Screen.height - pos.y >= y + height);
    }
}
