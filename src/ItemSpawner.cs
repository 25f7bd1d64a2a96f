/*
 * Drops random obstacles and props at the top of the road. Each physics step calls Spawner for
 * three groups. The groups share one countdown and one spawn flag, so the timer drops three times
 * per step. Whichever call sees it expire spawns its own group and redraws the delay from that
 * group's range. A spawn places between one and the group's maximum of random prefabs at random x
 * positions between the two points, each with a random y rotation and a uniform scale.
 */
using UnityEngine;

public class ItemSpawner : MonoBehaviour
{
    [Header("Spawning Points")]
    [SerializeField] private Transform upRightPoint;

    [Header("Spawning Points")]
    [SerializeField] private Transform upLeftPoint;

    [Header("All Objects")] [Tooltip("Make sure those objects contatin navmeshobstacle component,collider and rigidbody")]
    [SerializeField] private GameObject[] softObjects;

    [Header("All Objects")] [Tooltip("Make sure those objects contatin navmeshobstacle component,collider and rigidbody")]
    [SerializeField] private GameObject[] hardObjects;

    [Header("All Objects")] [Tooltip("Make sure those objects contatin navmeshobstacle component,collider and rigidbody")]
    [SerializeField] private GameObject[] smallProps;

    [Header("Max objects")]
    [SerializeField] private int maxSoftObjects;

    [Header("Max objects")]
    [SerializeField] private int maxHardObjects;

    [Header("Max objects")]
    [SerializeField] private int maxSmallProps;

    [Header("Min & Max time")]
    [SerializeField] private Vector2 timeSoftObject;

    [Header("Min & Max time")]
    [SerializeField] private Vector2 timeHardObject;

    [Header("Min & Max time")]
    [SerializeField] private Vector2 timeSmallProps;

    [Header("Min & Max time")]
    [SerializeField] private Vector2 bigObjectSize;

    [Header("Min & Max time")]
    [SerializeField] private Vector2 smallObjectSize;
    /// <summary>
    /// Shared by all three Spawner calls rather than kept per group.
    /// </summary>
    private float nextTimeLimit;
    private float size;
    private float maxObjectLimit;
    private bool spawn;

    private void FixedUpdate()
    {
        Spawner(softObjects, upLeftPoint, upRightPoint, maxSoftObjects, timeSoftObject.x, timeSoftObject.y);

        Spawner(hardObjects, upLeftPoint, upRightPoint, maxHardObjects, timeHardObject.x, timeHardObject.y);

        Spawner(smallProps, upLeftPoint, upRightPoint, maxSmallProps, timeSmallProps.x, timeSmallProps.y);
    }

    private void Spawner(GameObject[] _object, Transform _leftPoint, Transform _rightPoint, int _maxObjects, float _minTime, float _maxTime)
    {
        Vector3 leftPoint = _leftPoint.position;
        Vector3 rightPoint = _rightPoint.position;

        nextTimeLimit -= Time.deltaTime;
        // Example: with 0.03 left and a 0.02 step, the soft call leaves 0.01 and the hard call
        // takes the timer to -0.01. Hard objects then spawn, and the next delay comes from
        // timeHardObject.
        if (nextTimeLimit <= 0)
        {
            spawn = true;
        }

        if (spawn == true)
        {
            nextTimeLimit = Random.Range(_minTime, _maxTime);
            // The int overload excludes its maximum, so 1 is added: with max 5 between 1 and 5 objects spawn.
            maxObjectLimit = Random.Range(1, _maxObjects + 1);
            for (int i = 0; i <= maxObjectLimit -1; i++)
            {
                // Array identity picks the size range: only the smallProps array gets
                // smallObjectSize, and the other groups get bigObjectSize.
                if(_object == smallProps)
                {
                    size = Random.Range(smallObjectSize.x, smallObjectSize.y);
                }

                else
                {
                    size = Random.Range(bigObjectSize.x, bigObjectSize.y);
                }
                // Only x varies; y and z come from the right point. The int Random.Range excludes
                // _object.Length, so every drawn index is valid.
                GameObject spawnedObject = Instantiate(_object[Random.Range(0, _object.Length)], new Vector3(Random.Range(leftPoint.x, rightPoint.x), rightPoint.y, rightPoint.z), Quaternion.Euler(new Vector3(0, Random.Range(0.0f, 360.0f) * Mathf.Rad2Deg, 0)));
                spawnedObject.transform.localScale = new Vector3(size, size, size);
            } // create max objects in random locations and time
            spawn = false; // do not spawn same time more than 1
        }

    }
}
