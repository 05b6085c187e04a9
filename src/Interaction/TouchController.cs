using System;
using UnityEngine;

namespace Interaction
{
    /// <summary>
    /// Two virtual sticks. The left half of the screen moves and the right half looks. Touches in
    /// the top and bottom 20% bands are ignored.
    /// </summary>
    [Serializable]
    public class TouchController : MonoBehaviour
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
        public virtual void OnGUI()
        {
            var Touch11 = true;
            // Integer arithmetic, so it truncates. For example, width 1000 gives a 200 px ring,
            // offset by 100 to centre it.
            var t = Screen.width * 20 / 100;
            // While isTouch is set, the large ring is drawn at Touch1 and the small one at
            // Touch2. Otherwise a resting ring is drawn at 20% width, 60% height.
            if (isTouch == Touch11)
            {
                GUI.DrawTexture(new Rect(Touch1.x - t / 2, Touch1.y - t / 2, t, t), texTouch1, ScaleMode.StretchToFill, true, 0f);
                t = Screen.width * 10 / 100;
                GUI.DrawTexture(new Rect(Touch2.x - t / 2, Touch2.y - t / 2, t, t), texTouch2, ScaleMode.StretchToFill, true, 0f);
            }
            else
                GUI.DrawTexture(new Rect(((float)Screen.width) * 0.2f - t / 2, ((float)Screen.height) * 0.6f - t / 2, t, t), texTouch1, ScaleMode.StretchToFill, true, 0f);
            t = Screen.width * 20 / 100;
            if (isTouch2 == Touch11)
            {
                GUI.DrawTexture(new Rect(TouchB1.x - t / 2, TouchB1.y - t / 2, t, t), texTouch1, ScaleMode.StretchToFill, true, 0f);
                t = Screen.width * 10 / 100;
                GUI.DrawTexture(new Rect(TouchB2.x - t / 2, TouchB2.y - t / 2, t, t), texTouch2, ScaleMode.StretchToFill, true, 0f);
            }
            else
                GUI.DrawTexture(new Rect(((float)Screen.width) * 0.8f - t / 2, ((float)Screen.height) * 0.6f - t / 2, t, t), texTouch1, ScaleMode.StretchToFill, true, 0f);
        }

        public virtual void Update()
        {
            // Outputs are cleared every frame, so lifting all fingers stops movement and rotation.
            tMove = Vector3.zero;
            ((player)GetComponent(typeof(player))).tRotH = 0;
            ((player)GetComponent(typeof(player))).tRotV = 0;
            float g = new float();
            float r = new float();
            foreach (Touch ua2 in Input.touches)
            {
                if (ua2.position.x <= Screen.width / 2)
                {
                    // Touch y counts from the bottom while GUI y counts from the top, hence
                    // Screen.height - y here and in the stored points.
                    if (Screen.height - ua2.position.y <= Screen.height * 0.2f) { }
                    else if (Screen.height - ua2.position.y >= Screen.height * 0.8f) { }
                    else
                    {
                        // Began fixes the stick origin. Later phases only move the current point.
                        if (ua2.phase == TouchPhase.Began)
                        {
                            isTouch = true;
                            Touch1 = (Vector3)ua2.position;
                            Touch1.y = Screen.height - Touch1.y;
                        }
                        Touch2 = (Vector3)ua2.position;
                        Touch2.y = Screen.height - Touch2.y;
                        // Angle in degrees (-180 to 180) of origin minus current. Dragging right
                        // gives 180, so x = 1. Dragging up on screen gives 90, so z = 1. Dragging
                        // down gives -90, so z = -1.
                        g = Mathf.Atan2(Touch1.y - Touch2.y, Touch1.x - Touch2.x) * 180 / Mathf.PI;
                        r = Vector3.Distance(Touch1, Touch2);
                        // 10 px dead zone. The sectors do not overlap, so each touch sets at most
                        // one axis. An exact 45 or 135 counts as forward.
                        if (!(r <= 10))
                        {
                            if (!(Mathf.Abs(g) >= 45))
                                tMove.x = -1;
                            if (!(Mathf.Abs(g) <= 135))
                                tMove.x = 1;
                            if (!(g < 45) && !(g > 135))
                                tMove.z = 1;
                            if (!(g > -45) && !(g < -135))
                                tMove.z = -1;
                        }
                        if (ua2.phase == TouchPhase.Ended)
                            isTouch = false;
                    }
                }
                if (ua2.position.x > Screen.width / 2)
                {
                    if (Screen.height - ua2.position.y <= Screen.height * 0.2f) { }
                    else if (Screen.height - ua2.position.y >= Screen.height * 0.8f) { }
                    else
                    {
                        if (ua2.phase == TouchPhase.Began)
                        {
                            isTouch2 = true;
                            TouchB1 = (Vector3)ua2.position;
                            TouchB1.y = Screen.height - TouchB1.y;
                        }
                        TouchB2 = (Vector3)ua2.position;
                        TouchB2.y = Screen.height - TouchB2.y;
                        ((player)GetComponent(typeof(player))).tRotH = TouchB2.x - TouchB1.x;
                        ((player)GetComponent(typeof(player))).tRotV = TouchB1.y - TouchB2.y;
                        if (ua2.phase == TouchPhase.Ended)
                            isTouch2 = false;
                    }
                }
            }
            ((player)GetComponent(typeof(player))).tMove = tMove;
        }

        public virtual bool ButtonTouch(Vector3 pos, float x1, float y1, float x2, float y2)
        {
            // True only when pos is strictly inside the box. Bounds are corner coordinates in
            // top-left GUI space, with y flipped.
            return (!(!(pos.x <= x1) && !(pos.x >= x2)) ? false : !(!(Screen.height - pos.y <= y1) && !(Screen.height - pos.y >= y2)) ? false : true);
        }
    }
}
