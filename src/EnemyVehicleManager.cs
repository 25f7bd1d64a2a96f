/*
 * Respawns three enemy cars after random delays. For an inactive car, a delay between minTime and
 * maxTime is drawn once and counted down. When it expires, the car is activated and placed on the
 * spawn line. Then it waits until the car is deactivated again, as EnemyAI does on hits.
 */
using UnityEngine;

public class EnemyVehicleManager : MonoBehaviour
{
    [SerializeField] private GameObject[] enemyCars;
    [SerializeField] private float minTime, maxTime;
    /// <summary>
    /// Sized for five cars, though only slots 0 to 2 are used.
    /// </summary>
    private float[] spawnTime = new float[5];
    private bool[] startCounting = new bool[5];
    [Tooltip("put it neatly")] [SerializeField] private Transform[] SpawnPoint;
    private void FixedUpdate()
    {
      ManageCars(0);
      ManageCars(1);
      ManageCars(2);
    }

    private void ManageCars(int enemyNumber)
    {
        if (enemyCars[enemyNumber].activeSelf == false && startCounting[enemyNumber] == false)
        {
            spawnTime[enemyNumber] = Random.Range(minTime, maxTime);
            startCounting[enemyNumber] = true;
        }

        spawnTime[enemyNumber] -= Time.deltaTime;


        if (spawnTime[enemyNumber] <= 0 && startCounting[enemyNumber] == true)
        {
            enemyCars[enemyNumber].SetActive(true);
            // The respawned car gets an x between the two spawn points.
            enemyCars[enemyNumber].transform.position = new Vector3(Random.Range(SpawnPoint[0].transform.position.x, SpawnPoint[1].transform.position.x), enemyCars[enemyNumber].transform.position.y, SpawnPoint[0].transform.position.z);
            startCounting[enemyNumber] = false;
        }
    }
}
