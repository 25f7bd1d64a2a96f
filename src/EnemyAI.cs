/*
 * Drives an enemy car's NavMeshAgent from a ColliderCheker's flags. The car heads for
 * GameManager.Player while the player is near or has never been near. Once the player has entered
 * and left, the car steers one unit back on x and z from itself each step. Hits park it at
 * spawnPoints[1] and deactivate it.
 */
using UnityEngine;
using UnityEngine.AI;


public class EnemyAI : MonoBehaviour
{
    [SerializeField] private ColliderCheker colliderCheker;
    [SerializeField] private GameObject boom;
    private NavMeshAgent nma;
    private void Start()
    {
        nma = GetComponent<NavMeshAgent>();
    }
    private void FixedUpdate()
    {
        SetDestinations();
    }
    private void SetDestinations()
    {
        if (colliderCheker.entered == false && colliderCheker.exited == true)
        {
            nma.SetDestination(GameManager.Player.transform.position);
        }

        if (colliderCheker.entered == true && colliderCheker.exited == false)
        {
            nma.SetDestination(GameManager.Player.transform.position);
        } // Eğer yakınlarda ise çalışacak

        // The first check also passes in this case, but this later SetDestination replaces that
        // target within the same step.
        if (colliderCheker.enteredOneTime == true && colliderCheker.exited == true && colliderCheker.entered == false)
        {
            nma.SetDestination(new Vector3(transform.position.x - 1, transform.position.y, transform.position.z - 1));
        } // Eğer girmiş çıkmış ise çalışacak
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("MobileDestroyer"))
        {
            transform.position = GameManager.spawnPoints[1].position;
            gameObject.SetActive(false);
        }

        if (collision.gameObject.CompareTag("Destroyer"))
        {
            Instantiate(boom, transform.position, Quaternion.identity);
            transform.position = GameManager.spawnPoints[1].position;
            gameObject.SetActive(false);
        }
    }
}
