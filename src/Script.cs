using UnityEngine;

/// <summary>
/// Stops path movement and makes the exiting object fire when it leaves this trigger.
/// </summary>
public class Script : MonoBehaviour
{
    // When Collider with any object this method is called
    private void OnTriggerExit(Collider other)
    {
        Debug.Log(other.gameObject.name);
        Global.isMove = false;  // stop path movement
        // The exiting object must carry an Animation with a "Fire_standing" clip.
        other.gameObject.GetComponent<Animation>().Play("Fire_standing");   // play firing animation
    }
}
