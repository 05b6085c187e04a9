/*
 * Runs two on-screen virtual sticks from touch input and feeds the results to the player component
 * each frame. Touches in the left half, below the top fifth and above the bottom fifth, drive
 * tMove from the drag direction, while those in the right half set tRotH and tRotV from the drag
 * offset. Start and current points stay in fields between frames, and OnGUI draws a large ring at
 * each start point and a small one at the finger, or a resting ring when a stick is not held.
 */
using System;
using UnityEngine;

namespace Interaction
{
    [Serializable]
    public class TouchController : MonoBehaviour
    {
        public bool shoot;
        public Vector3 tMove;
        public string tRotate;
        public Texture texTouch1;
        public Texture texTouch2;
        /// <summary>
        /// Touch1/Touch2 and TouchB1/TouchB2 hold start and current points in GUI space, with y
        /// measured from the top of the screen.
        /// </summary>
        private Vector3 Touch1;
        private Vector3 Touch2;
        private Vector3 TouchB1;
        private Vector3 TouchB2;
        private bool isTouch;
        private bool isTouch2;
        public virtual void OnGUI()
        {
            var size = Screen.width * 20 / 100;
            // While isTouch is set, the large ring is drawn at Touch1 and the small one at
            // Touch2. Otherwise a resting ring is drawn at 20% width, 60% height.
            if (isTouch)
            {
                GUI.DrawTexture(new Rect(Touch1.x - size / 2, Touch1.y - size / 2, size, size), texTouch1, ScaleMode.StretchToFill, true, 0f);
                size = Screen.width * 10 / 100;
                GUI.DrawTexture(new Rect(Touch2.x - size / 2, Touch2.y - size / 2, size, size), texTouch2, ScaleMode.StretchToFill, true, 0f);
            }
            else
                GUI.DrawTexture(new Rect(Screen.width * 0.2f - size / 2, Screen.height * 0.6f - size / 2, size, size), texTouch1, ScaleMode.StretchToFill, true, 0f);
            size = Screen.width * 20 / 100;
            if (isTouch2)
            {
                GUI.DrawTexture(new Rect(TouchB1.x - size / 2, TouchB1.y - size / 2, size, size), texTouch1, ScaleMode.StretchToFill, true, 0f);
                size = Screen.width * 10 / 100;
                GUI.DrawTexture(new Rect(TouchB2.x - size / 2, TouchB2.y - size / 2, size, size), texTouch2, ScaleMode.StretchToFill, true, 0f);
            }
            else
                GUI.DrawTexture(new Rect(Screen.width * 0.8f - size / 2, Screen.height * 0.6f - size / 2, size, size), texTouch1, ScaleMode.StretchToFill, true, 0f);
        }

        public virtual void Update()
        {
            // Outputs are cleared every frame, so lifting all fingers stops movement and rotation.
            tMove = Vector3.zero;
            ((player)GetComponent(typeof(player))).tRotH = 0;
            ((player)GetComponent(typeof(player))).tRotV = 0;
            float angle = 0;
            float distance = 0;
            foreach (Touch touch in Input.touches)
            {
                if (touch.position.x <= Screen.width / 2)
                {
                    // Screen.height - y turns the bottom-up touch y into a distance from the top,
                    // so touches in the top or bottom 20% are ignored by both sticks.
                    if (Screen.height - touch.position.y <= Screen.height * 0.2f) { }
                    else if (Screen.height - touch.position.y >= Screen.height * 0.8f) { }
                    else
                    {
                        if (touch.phase == TouchPhase.Began)
                        {
                            // The start point is taken only on Began, so a drag keeps measuring
                            // against where the finger first landed.
                            isTouch = true;
                            Touch1 = touch.position;
                            Touch1.y = Screen.height - Touch1.y;
                        }
                        Touch2 = touch.position;
                        Touch2.y = Screen.height - Touch2.y;
                        // This is the angle of the vector from the current point back to the
                        // start, in degrees. Dragging right gives about 180 and sets x to 1, left
                        // gives 0 and x -1, up gives 90 and z 1, and down gives -90 and z -1. At
                        // exactly ±45 or ±135, only z is set.
                        angle = Mathf.Atan2(Touch1.y - Touch2.y, Touch1.x - Touch2.x) * 180 / Mathf.PI;
                        distance = Vector3.Distance(Touch1, Touch2);
                        // Drags of 10 pixels or less leave tMove at zero, which acts as a dead
                        // zone.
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
                        // Only Ended clears isTouch, which sends the ring drawing back to its
                        // resting place.
                        if (touch.phase == TouchPhase.Ended)
                            isTouch = false;
                    }
                }
                if (touch.position.x > Screen.width / 2)
                {
                    if (Screen.height - touch.position.y <= Screen.height * 0.2f) { }
                    else if (Screen.height - touch.position.y >= Screen.height * 0.8f) { }
                    else
                    {
                        if (touch.phase == TouchPhase.Began)
                        {
                            isTouch2 = true;
                            TouchB1 = touch.position;
                            TouchB1.y = Screen.height - TouchB1.y;
                        }
                        // Rotation is the offset from the start point: dragging 50 pixels right
                        // and 20 up gives tRotH 50 and tRotV 20, since y grows downward in GUI
                        // space.
                        TouchB2 = touch.position;
                        TouchB2.y = Screen.height - TouchB2.y;
                        ((player)GetComponent(typeof(player))).tRotH = TouchB2.x - TouchB1.x;
                        ((player)GetComponent(typeof(player))).tRotV = TouchB1.y - TouchB2.y;
                        if (touch.phase == TouchPhase.Ended)
                            isTouch2 = false;
                    }
                }
            }
            ((player)GetComponent(typeof(player))).tMove = tMove;
        }

        /// <summary>
        /// Tests pos against a box given by corners x1,y1 and x2,y2, with y measured from the top.
        /// The strict comparisons exclude the edges.
        /// </summary>
        public virtual bool ButtonTouch(Vector3 pos, float x1, float y1, float x2, float y2)
        {
            return !(pos.x <= x1) && !(pos.x >= x2) && !(Screen.height - pos.y <= y1) && !(Screen.height - pos.y >= y2);
        }
    }
}
