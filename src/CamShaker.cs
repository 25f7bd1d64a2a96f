/*
 * Shakes an object for a short burst, then turns itself off until something reactivates it. Each
 * physics step adds random x and y offsets of up to shakeMultiplier, and these add up; when time
 * runs out, the position captured in Awake is restored.
 */
using UnityEngine;

public class CamShaker : MonoBehaviour
{
    [SerializeField] private float time;
    [SerializeField] private float shakeMultiplier;
    [SerializeField] private GameObject shakerObject;

    private Vector3 startPosition;
    private void Awake()
    {
        startPosition = shakerObject.transform.position;
    }
    private void FixedUpdate()
    {
        ShakeCam();
    }


    private void ShakeCam()
    {

        float x = Random.Range(-1f, 1f) * shakeMultiplier;
        float y = Random.Range(-1f, 1f) * shakeMultiplier;

        shakerObject.transform.position = new Vector3(shakerObject.transform.position.x + x, shakerObject.transform.position.y + y, shakerObject.transform.position.z);

        time -= Time.deltaTime;
        if(time <= 0)
        {
            shakerObject.transform.position = startPosition;
            // After the first burst, every later burst lasts 0.3 seconds, whatever the inspector
            // set.
            time = 0.3f;
            gameObject.SetActive(false);

        }
    }
}
