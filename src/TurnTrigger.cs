using UnityEngine;

/// <summary>
/// This script is called when a player goes past the turn tile, it picks the direction the track turns in
/// </summary>
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class TurnTrigger : MonoBehaviour {
    //Reference to the platform object that the script is attached to
    private PlatformObject platform;
    //Reference to the global turn flag
    public static bool turnFlag = false;

    //Flag to control whether the script reacts to a player entering the trigger or not - avoids turning the track around more than once if teh player wiggles
    public static bool hasTurned = false;

    // Use this for initialization
    public void Start()
    {
        //Get the platform this trigger belongs to
        platform = transform.parent.GetComponent<PlatformObject>();

    }

    /// <summary>
    /// Clears the shared flag whenever any turn trigger is enabled, so a reused platform can pick a
    /// direction again.
    /// </summary>
    public void OnEnable()
    {
        hasTurned = false;
    }

    //Fires when the player hits the collider
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            PlayerAnimation.instance.setReadyForSlide(true);
        }

        //IF the player has entered the trigger and has not previously completed a turn
        if (other.gameObject.layer == LayerMask.NameToLayer("Player") && !hasTurned)
        {
            //Check which available directions the track can turn in
            bool right = Random.value > 0.5f;

            // If the random pick is not allowed on this platform, take the other side; if neither
            // side is allowed the result is just flipped.
            if (right && !platform.rightTurn || !right && !platform.leftTurn)
            {
                right = !right;
            }

            // Static, so whichever turn trigger the player entered last decides the direction read
            // elsewhere.
            turnFlag = right;
        }
    }

    public void OnTriggerExit(Collider other)
    {

    }
}
