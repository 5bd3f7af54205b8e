/*
 * Draws an on-screen steering wheel and turns drags around it into the van's steering value. In
 * the editor Update reads the mouse and the Horizontal axis; elsewhere it reads touches. That
 * input goes through OnDown, OnDrag and OnUp, which change total, the wheel angle in degrees
 * clamped to ±270. Each change writes total / carScript.divider to CarController.steer. After
 * release, total is stepped back toward 0 each frame. OnGUI draws the wheel texture rotated by
 * total unless TimeController reports time over or a pause.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {
    bool flag;
    bool isMouseUp;
    private Rect steeringRect;
    private Rect steeringTouchRect;
    public Texture2D texture_steering;
    /// <summary>
    /// Read only by OnGUI: while false the wheel is not drawn, but input still steers.
    /// </summary>
    public static bool stopsteer = true;
    float stx, sty;
    CarController carScript;

    Vector2 p1 = new Vector2();
    Vector2 p2 = new Vector2();
    float angle2;
    float angle1;
    /// <summary>
    /// Accumulated wheel angle in degrees, rising for clockwise drags; prevtotal keeps the value
    /// from the last counted move.
    /// </summary>
    float total;
    float prevtotal;
    bool isClockwise;
    bool isPaused;
    RuntimePlatform platform;

    RaycastHit hit;
    RaycastHit hit2;


    void Pause(bool val)
    {
        isPaused = val;
    }
    void Start()
    {
        texture_steering = (Texture2D)Resources.Load("steering", typeof(Texture2D));
        sty = Utils.getY(250);
        stx = Utils.getX(20);
        flag = false;
        carScript = (CarController)transform.GetComponent("CarController");
        // The rects are in GUI coordinates with y pointing down. The touch area starts at the left
        // screen edge, 30 units above the wheel, and both sizes come from the texture through
        // Utils.
        steeringRect = new Rect(stx, sty, Utils.getX(texture_steering.width-50), Utils.getX(texture_steering.height-50));
        steeringTouchRect = new Rect(0,sty-30, Utils.getX(texture_steering.width-90), Utils.getY(texture_steering.height-50));
        platform = Application.platform;
    }
    int steeringFingerId;
    void Update()
    {
        
        // While Pause(true) is in effect, no input is read and total is not recentred.
        if (!isPaused)
        {
            if (platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor)
            {
                if (Input.GetAxis("Horizontal") > 0)
                {
                    isMouseUp = false;


                    // At full axis this adds 8 degrees per frame, so holding right for 10 frames
                    // gives a total of 80.
                    total += Input.GetAxis("Horizontal") * 8;

                    carScript.steer = total / carScript.divider;
                }
                if (Input.GetAxis("Horizontal") < 0)
                {
                    isMouseUp = false;


                    total += Input.GetAxis("Horizontal") * 8;

                    carScript.steer = total / carScript.divider;
                }
                else if (Input.GetAxis("Horizontal") == 0 && !Input.GetMouseButton(0))
                {
                    isMouseUp = true;
                }


                if (Input.GetMouseButtonDown(0))
                {
                    OnDown(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                }
                if (Input.GetMouseButton(0))
                {
                    OnDrag(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    OnUp();
                }
              
            }
            else
            {
                // With no touches at all, the wheel is released every frame.
                if (Input.touchCount == 0)
                {
                    OnUp();
                }
                
                for (int i = 0; i < Input.touchCount; i++) // go through all the touches
                {
                    Touch touch = Input.GetTouch(i);
                    // Only a touch that begins inside the wheel area sets steeringFingerId, and
                    // only that finger ends steering.
                    if(touch.phase==TouchPhase.Began && isInBounds(touch.position)){
                       OnDown(touch.position);
                       steeringFingerId = touch.fingerId;
                    }

                    // Any finger moving inside the wheel area drags the wheel, not only the one
                    // stored in steeringFingerId.
                    if (touch.phase == TouchPhase.Moved && isInBounds(touch.position))
                    {
                        OnDrag(touch.position);
                    }
                    else if(touch.phase==TouchPhase.Ended){
                        if (touch.fingerId == steeringFingerId)
                        {
                            OnUp();
                        }
                    }
                    else if (touch.phase == TouchPhase.Canceled)
                    {
                        if (touch.fingerId == steeringFingerId)
                        {
                            OnUp();
                        }
                    }
                }
            }
            // Recentring moves total toward 0 by Utils.getX(14f) each frame and stops at exactly
            // 0, then clears isMouseUp. If that step were 14, a total of 20 would go to 6 and then
            // to 0.
            if (isMouseUp)
            {
                if (total > 0f)
                {
                    total -= Utils.getX(14f);
                    if (total < 0f)
                    {
                        total = 0f;
                        isMouseUp = false;
                    }
                    carScript.steer = total / carScript.divider;
                }
                else if (total < 0)
                {
                    total += Utils.getX(14f);
                    if (total > 0)
                    {
                        total = 0;
                        isMouseUp = false;
                    }
                    carScript.steer = total / carScript.divider;
                }
            }

            
        }

    }

    bool isInBounds(Vector2 position)
    {
        // Touch and mouse positions measure y from the bottom, while steeringTouchRect measures it
        // from the top, so y is flipped before testing.
        Vector2 steeringPosition = new Vector2(position.x, Screen.height - position.y);
        return steeringTouchRect.Contains(steeringPosition);
    }
    void OnDown(Vector2 touch)
    {
        
        isMouseUp = false;
        p1 = touch;
        // The wheel centre is converted from GUI coordinates, where sty counts from the top, into
        // screen coordinates; angle1 is the direction from that centre to the press point.
        angle1 = GetAngleOfLineBetweenTwoPoints(new Vector2(stx+(steeringRect.width/2), (Screen.height - sty) - (steeringRect.height / 2)), p1);


    }
    void OnDrag(Vector2 touch)
    {
        // angle2 is measured to p1, the point saved by the previous OnDown or OnDrag, and p1 moves
        // on to this touch at the end, so each call applies movement up to the previous point.
        angle2 = GetAngleOfLineBetweenTwoPoints(new Vector2(stx + (steeringRect.width / 2), (Screen.height - sty) - (steeringRect.height / 2)), p1);
        if (total > 270f)
        {
            total = 270f;
        }
        if (total < -270f)
        {
            total = -270f;
        }

        // Angles are truncated to whole degrees; when both truncate to the same value, nothing is
        // added.
        int ang_1 = (int)angle1;
        int ang_2 = (int)angle2;
        // Only moves with both angles on the same side of the horizontal axis count, so crossing
        // 0° or ±180° adds nothing. Clockwise motion raises total: going from 60° to 30° adds 30,
        // and going from -30° to -60° adds 60 - 30 = 30.
        if (ang_1 != ang_2)
        {
            if (ang_1 < 0 && ang_2 < 0)
            {
                total += (Mathf.Abs(ang_2) - Mathf.Abs(ang_1));
                carScript.steer = total / carScript.divider;
            }
            if (ang_1 > 0 && ang_2 > 0)
            {
                total += (Mathf.Abs(ang_1) - Mathf.Abs(ang_2));
                carScript.steer = total / carScript.divider;
            }
            if (total >= prevtotal)
            {
                isClockwise = true;
            }
            else if (total <= prevtotal)
            {
                isClockwise = false;
            }
            prevtotal = total;
        }
        angle1 = angle2;
        p1 = touch;

    }

    void OnUp()
    {
        angle1 = angle2;
        isMouseUp = true;
    }

    void OnGUI()
    {
        if (transform != null)
        {
            
            if (total > 270f)
            {
                total = 270f;
            }
            if (total < -270f)
            {
                total = -270f;
            }
           

            // The second colour replaces the first, so the wheel is drawn fully opaque.
            // RotateAroundPivot turns the GUI matrix by total degrees about the wheel centre.
            GUI.color = new Color32(255, 255, 255, 150);
            GUI.depth = 2;
            GUI.color = new Color32(255, 255, 255, 255);
            GUIUtility.RotateAroundPivot(total, new Vector2(stx + steeringRect.width / 2, sty + steeringRect.height / 2));
            
            if (stopsteer && !TimeController.isTimeOver && !TimeController.isGamePaused)
            {
               
                GUI.DrawTexture(steeringRect, texture_steering);
             
            }
        }
    }

    float GetAngleOfLineBetweenTwoPoints(Vector2 p1, Vector2 p2)
    {
        float xDiff = p2.x - p1.x;
        float yDiff = p2.y - p1.y;
        // Atan2 gives radians, converted here to degrees from -180 to 180, measured
        // counterclockwise from the +x axis in y-up screen coordinates.
        return Mathf.Atan2(yDiff, xDiff) * (180 / Mathf.PI);
    }
}
