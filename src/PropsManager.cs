/*
 * Scrolls an object backward by GameManager.gameSpeed each physics step and destroys it when it
 * meets a destroyer, by collision or trigger.
 */
using UnityEngine;

public class PropsManager : MonoBehaviour
{
    private void Start()
    {
        // Makes local back equal world back for Translate.
        transform.forward = Vector3.forward;
    }
    private void FixedUpdate()
    {
        transform.Translate(Vector3.back * GameManager.gameSpeed);  
    }
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("Destroyer"))
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Destroyer"))
        {
            Destroy(gameObject);
        }
    }
}
