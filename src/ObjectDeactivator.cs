/*
 * Gives a spawned object a limited life, with an optional sound and an optional spawn on start.
 * Start plays a random clip at random pitch and volume if there is an AudioSource. When
 * objectSpawner is set, it also spawns one random entry of objects. FixedUpdate counts timeToEnd
 * down, and bombs (soft objects only) or destroyers end the object early. Ending either destroys
 * or deactivates this object, or its parent when child is set.
 */
using UnityEngine;

public class ObjectDeactivator : MonoBehaviour
{
    [SerializeField] private Vector2 minMaxPitch;
    [SerializeField] private Vector2 minMaxVolume;
    [SerializeField] private float timeToEnd;
    [SerializeField] private AudioClip[] clips;

    [SerializeField] private GameObject[] objects;
    [SerializeField] private bool objectSpawner;
    [SerializeField] private bool child;
    [SerializeField] private bool softObject;

    [Header("Deactivate or Destroy")]
    [SerializeField] private bool destroy;


    private void Start()
    {
        if (GetComponent<AudioSource>()!= null)
        {
            GetComponent<AudioSource>().pitch = Random.Range(minMaxPitch.x, minMaxPitch.y);
            GetComponent<AudioSource>().volume = Random.Range(minMaxVolume.x, minMaxVolume.y);
            GetComponent<AudioSource>().clip = clips[Random.Range(0, clips.Length)];
            GetComponent<AudioSource>().Play();
        }

        if (objects != null && objectSpawner == true)
        {
            Instantiate(objects[Random.Range(0, objects.Length)], transform.position, Quaternion.identity);
        }
    }
    private void FixedUpdate()
    {
        timeToEnd -= Time.deltaTime;
        if(timeToEnd <= 0)
        {
            Destroy();
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("MobileDestroyer") && softObject)
        {
            // A soft object hit by a bomb leaves objects[0] behind, so the array needs at least
            // one entry here.
            Instantiate(objects[0], transform.position, Quaternion.identity);
            Destroy();
        }

        if(collision.gameObject.CompareTag("Destroyer"))
        {
            Destroy();
        }
    }

    /// <summary>
    /// Calls to Destroy with an argument inside this method resolve to Unity's Object.Destroy, not
    /// back to this method.
    /// </summary>
    private void Destroy()
    {
        if (child)
        {
            if(destroy == true)
            {
                Destroy(gameObject.transform.parent.gameObject);
            }
    
            else
            {
                gameObject.transform.parent.gameObject.SetActive(false);
            }
        }

        else
        {
            if (destroy == true)
            {
                Destroy(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
