using UnityEngine;
public class BoomMaker : MonoBehaviour
{
    [SerializeField] private GameObject boom;
    [SerializeField] private GameObject smallBoom;
    [SerializeField] private GameObject camShaker;
    [SerializeField] private float shakeMultiplier;
    private void OnCollisionEnter(Collision collision)
    {
        // The bomb is active, and so meets anything, only in the physics step that drops it.
        if (collision.gameObject.CompareTag("Car"))
        {
            Instantiate(boom, transform.position, Quaternion.identity);
            // Activating the shaker starts a shake that turns itself off.
            camShaker.SetActive(true);
        }

        else if (collision.gameObject.CompareTag("Destroyer"))
        {
            Instantiate(smallBoom, transform.position, Quaternion.identity);

        }
        else
        {
            Instantiate(smallBoom, transform.position, Quaternion.identity);

        }
    }
}
