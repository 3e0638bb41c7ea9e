using UnityEngine;

/// <summary>
/// Turns the camera by single-finger drags inside the aim zones, while tracking a separate joystick
/// finger so the two touches never steer each other.
/// </summary>
public class RotateCamera : MonoBehaviour
{
    Vector3 firstpoint;         // Initializing first point of the swipe
    Vector3 secondpoint;        // Initializing second point of the swipe
    float xAngle;               // Initializing angle in X axis       
    float yAngle;               // Initializing angle in Y axis
    float xAngTemp;             // Initializing temp angle in X axis
    float yAngTemp;             // Initializing temp angle in Y axis
    public GUITexture touchZone;    // Attaching GUI texture for touch zone
    public GUITexture fireZone;     // Attaching GUI texture for Fire Zone
    public GUITexture aimZone;      // Attaching GUI texture for forward zone
    public GUITexture aimZone1;     // Attaching GUI texture for left zone
    public GUITexture aimZone2;     // Attaching GUI texture for rightzone
    public GUITexture aimZone3;     // Attaching GUI texture for rightzone
    public GUITexture aimZone4;     // Attaching GUI texture for left zone
    public GUITexture aimZone5;     // Attaching GUI texture for rightzone
    GameObject playRot;         // Initialize character

    /// <summary>
    /// Declared but never read here; camera drags are tracked through currentIndex instead.
    /// </summary>
    private int lastFingerId = -1; // touch id for camera control
    private int controllerId = -1; // touch id for controller touch
    int currentIndex;   // current id for touch
    int totTouch;       // total touch number
    public Joystick_Script stick;   // reference to the joystick script

    // Use this for initialization
    void Start()
    {
        firstpoint = new Vector3(0, 0, 0);      // setting default point
        secondpoint = new Vector3(0, 0, 0);     // setting default point
        playRot = GameObject.Find("Player");    // linking character with its gameobject
        xAngle = 90;                            // setting default x angle
        // 361 is inside the 320..400 clamp used while dragging; as -361 it wraps to 359, 1 degree up.
        yAngle = 361;                           // setting default y angle
        transform.rotation = Quaternion.Euler(-yAngle, xAngle, 0);   // setting drfault position
    }

    // Update is called once per frame
    void Update()
    {
        // if level complited or failed then not allow user to move camera
        if (Global.levelComp || Global.isFailed)
            return;

        // Iterate all touch available in the screen
        for (int i = 0; i < Input.touchCount; ++i)
        {
            // if touch in the aim zone then allow player to move camera else pass
            if ((aimZone.HitTest(Input.GetTouch(i).position)) ||
                (aimZone1.HitTest(Input.GetTouch(i).position)) ||
                (aimZone2.HitTest(Input.GetTouch(i).position)) ||
                (aimZone3.HitTest(Input.GetTouch(i).position)) ||
                (aimZone4.HitTest(Input.GetTouch(i).position)) ||
                (aimZone5.HitTest(Input.GetTouch(i).position)))
            {

                // Global.isTouch gates all aim-zone handling; when false, an aim-zone touch falls
                // through to the joystick checks below.
                if (Global.isTouch)
                {
                    // if current touch and controller touch id is not equal (if they are not same)
                    // then user can control the camera, else can not control the camera
                    if (controllerId != Input.GetTouch(i).fingerId)
                    {
                        // If touch start then take the touch position to the first point
                        // and only one touch is taking
                        if (Input.GetTouch(i).phase == TouchPhase.Began)
                        {
                            totTouch++;
                            // Global.isAllow latches the first finger of a drag, so a second
                            // finger landing in an aim zone cannot restart it mid-drag.
                            if (!Global.isAllow)
                            {
                                currentIndex = Input.GetTouch(i).fingerId;
                                firstpoint = Input.GetTouch(i).position;
                                // The drag is measured from the angles held at touch-down, not
                                // added frame by frame, so the result depends only on the total
                                // finger travel.
                                xAngTemp = xAngle;
                                yAngTemp = yAngle;
                                Global.isAllow = true;
                            }
                        }

                        // If touch is moved from the first point to some nother point
                        // Then calculating distance between the first and current point
                        if (Input.GetTouch(i).phase == TouchPhase.Moved && Global.isAllow == true)
                        {
                            // Only the finger that started the drag may move the camera.
                            if (currentIndex == Input.GetTouch(i).fingerId)
                            {
                                // Taking temp touch position to the second point
                                secondpoint = Input.GetTouch(i).position;

                                // Calculating Y angle by calculating both point position 
                                // and then adjusting Y angle with the current position
                                yAngle = yAngTemp - (secondpoint.y - firstpoint.y) * 90 / Screen.height;

                                // range checking for the Y angle
                                if (yAngle < 320)
                                {
                                    // The clamp keeps pitch within 40 degrees either side of 360,
                                    // e.g. a value of 300 becomes 320.
                                    yAngle = 320;
                                }
                                else if (yAngle > 400)
                                {
                                    yAngle = 400;
                                }

                                // Adding 360 degree with the Y angle to keep 
                                // it always positive value
                                yAngle = yAngle + 360;
                                // After adding 360 the value lies in 680..760, so one subtraction
                                // gives 320..400 again; the wrap never brings it below 360.
                                if (yAngle > 360)
                                {
                                    yAngle = yAngle - 360;
                                }

                                // Checking the Y angle, is it Backward (-Z axis)
                                if (yAngle > 90 && yAngle < 270)
                                {
                                    // If its for backward direction then
                                    // subtracting X angle and adjusting it with first
                                    // and current touched point
                                    xAngle = xAngTemp - (secondpoint.x - firstpoint.x) * 180 / Screen.width;
                                }
                                else
                                {
                                    // If its for forward (+Z axis) direction then
                                    // Calculating X angle and adjusting it with first
                                    // and current touched point
                                    xAngle = xAngTemp + (secondpoint.x - firstpoint.x) * 180 / Screen.width;
                                }

                                // Only positive value of X angle is allowed, adding 360 degree,
                                // if angle is undefind (-) or going more then 360 degree (+)
                                if (xAngle < 0)
                                {
                                    // Yaw wraps into 0..360, e.g. -30 becomes 330 and 390 becomes
                                    // 30.
                                    xAngle = xAngle + 360;
                                }
                                if (xAngle > 360)
                                {
                                    xAngle = xAngle - 360;
                                }

                                // Pitch is negated here as in Start, so the first drag frame
                                // does not jump from the starting pose.
                                transform.rotation = Quaternion.Euler(-yAngle, xAngle, 0);
                            }
                        }

                        // if touch is release or cancelled then touch id will be back to normal or 
                        // will be equal to zero
                        if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
                        {
                            // Only the drag finger's release ends the drag, and it clears the
                            // latch so a new touch can take over; currentIndex falls back to 0,
                            // which is also a valid finger id.
                            if (currentIndex == Input.GetTouch(i).fingerId)
                            {
                                Global.isAllow = false;
                                Global.isTouch = true;
                                currentIndex = 0;
                                totTouch = 0;
                            }
                        }

                    }

                    // Lets a joystick finger that slides into an aim zone be released there, so
                    // controllerId does not stay stuck and the joystick goes back to rest.
                    if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
                    {
                        if (controllerId == Input.GetTouch(i).fingerId)
                        {
                            // when controller touch is released then id is reset
                            controllerId = -1;
                            stick.Restart();
                        }

                    }

                    // An aim-zone touch never reaches the joystick checks below.
                    continue;
                }
            }

            // Otherwise then controller touch will be the current touch id
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                
                // A joystick touch is claimed only when it begins inside the touch zone.
                if (touchZone.HitTest(Input.GetTouch(i).position))
                {
                    controllerId = Input.GetTouch(i).fingerId;
                }
            }
            if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
            {
                if (controllerId == Input.GetTouch(i).fingerId)
                {
                    // If touch is released in the joystick then id is reset
                    // and joystick key is back to normal
                    controllerId = -1;
                    // Returns the joystick to rest once its finger lifts.
                    stick.Restart();
                }
                // A drag finger released outside the aim zones ends the drag too.
                else if (Global.isAllow && currentIndex == Input.GetTouch(i).fingerId)
                {
                    Global.isAllow = false;
                    currentIndex = 0;
                    totTouch = 0;
                }
            }
        }

    }
}
