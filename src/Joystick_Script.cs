using UnityEngine;

/// <summary>
/// The on-screen stick: it follows a finger inside its zone (the GUITexture on its object) and goes
/// back where it started on Restart.
/// </summary>
public class Joystick_Script : MonoBehaviour
{
    Vector3 startPosition;

    void Start()
    {
        startPosition = transform.position;
    }

    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && GetComponent<GUITexture>().HitTest(touch.position))
                transform.position = touch.position;
        }
    }

    // Called by RotateCamera when the stick's finger lifts.
    public void Restart()
    {
        transform.position = startPosition;
    }
}
