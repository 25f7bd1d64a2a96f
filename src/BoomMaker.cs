using UnityEngine;
public class BoomMaker : MonoBehaviour
{
    [SerializeField] private GameObject boom;
    [SerializeField] private GameObject smallBoom;
    [SerializeField] private GameObject camShaker;
    [SerializeField] private float shakeMultiplier;
    private void OnCollisionEnter(Collision collision)
    {
        // Contact counts only in the same frame as a click, read from inside a physics callback.
        if(Input.GetMouseButtonDown(0))
        {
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
}
