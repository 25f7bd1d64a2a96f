/*
 * Steers the player sideways between two bounds, tilts the body toward the turn and bends the
 * engine pitch while turning. Movement runs in FixedUpdate and pitch in Update. A collision with a
 * car, bomb or destroyer spawns an explosion and destroys the object, which GameManager then sees
 * as a null player.
 */
using UnityEngine;

    public class PlayerController : MonoBehaviour
    {
        [SerializeField] private float speed;
        [SerializeField] private float rotSpeed;
        [SerializeField] private Transform LeftBound;
        [SerializeField] private Transform RightBound;
        [SerializeField] private Transform Body;
        [SerializeField] private AudioSource audioSource;
        [SerializeField] private Vector2 minmMaxPitch;
        [SerializeField] private GameObject boom;

        private float nowPitch;
        private void FixedUpdate()
        {
            Accelarate();
        }
        // Key presses are read every frame.
        private void Update()
        {
            SoundAjustment();
        }
        //walking
        private void Accelarate()
        {
            // Left is checked first, so when both directions are held and there is room, left
            // wins. At the left bound, the right branch still gets its turn.
            if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
            {
                // The bound is checked before moving, so the player can end up as much as one step
                // past it.
                if (transform.position.x >= LeftBound.position.x)
                {
                    // Speed is a distance per physics step in local space, not scaled by time. For
                    // example, speed 0.1 at a 0.02 step moves 5 units a second.
                    transform.Translate(Vector3.left * speed);
                    Body.rotation = Quaternion.Lerp(Body.rotation, Quaternion.Euler(new Vector3(0, -30, 0)), Time.deltaTime * rotSpeed);
                    return;
                }
            }

            if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
            {

                if (transform.position.x <= RightBound.position.x)
                {
                    transform.Translate(Vector3.right * speed);
                    Body.rotation = Quaternion.Lerp(Body.rotation, Quaternion.Euler(new Vector3(0, 30, 0)), Time.deltaTime * rotSpeed);
                    // Returning skips the recentering below.
                    return;
                }
            }

            Body.rotation = Quaternion.Lerp(Body.rotation, Quaternion.Euler(new Vector3(0, 0, 0)), Time.deltaTime * rotSpeed);
        }

        // adjustment of turning sound
        private void SoundAjustment()
        {
            // A new target pitch is drawn only when the key is pressed. While it is held, the
            // pitch closes deltaTime of the remaining gap each frame, for example from 1 toward
            // 1.5 at 0.02 gives 1.01. Releasing the key leaves the pitch where it got to.
            if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
            {
                 nowPitch = Random.Range(minmMaxPitch.x, minmMaxPitch.y);
            }
            if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
            {
                audioSource.pitch = Mathf.Lerp(audioSource.pitch, nowPitch, Time.deltaTime);
            }

            if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
            {
                nowPitch = Random.Range(minmMaxPitch.x, minmMaxPitch.y);
            }
            if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
            {
                
                audioSource.pitch = Mathf.Lerp(audioSource.pitch, nowPitch, Time.deltaTime);
            }
        }

        // Boom and Destroy
        private void OnCollisionEnter(Collision collision)
        {
            if(collision.gameObject.CompareTag("Car") || collision.gameObject.CompareTag("MobileDestroyer") || collision.gameObject.CompareTag("Destroyer"))
            {
                Instantiate(boom, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
        
        }


    }
