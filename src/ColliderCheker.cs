/*
 * Tracks whether an object tagged Player is inside this trigger and whether it has ever entered.
 * Nothing resets enteredOneTime once it is set.
 */
using UnityEngine;

public class ColliderCheker : MonoBehaviour
{
    public bool entered;
    public bool exited;
    public bool enteredOneTime;
    private void Start()
   {
        // Starts as outside, so readers see the player as not near before any contact.
        exited = true;   
   }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            entered = true;
            exited = false;
            enteredOneTime = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            entered = false;
            exited = true;
        }
    }
}
