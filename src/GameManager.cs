/*
 * Holds game-wide state in static fields and counts the score. Awake clears the statics and then
 * copies in the inspector values, so each scene load starts fresh even though statics outlive
 * scenes.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameManager : MonoBehaviour
{
    [Header("Common variables")]
    [SerializeField] private float getGameSpeed;
    [SerializeField] private GameObject getPlayer;
    [SerializeField] private GameObject temporaryPlayer;
    [SerializeField] private Transform[] getSpawnPoints;


    [Header("UI management")]
    [SerializeField] private float scoreMultiplier;
    [SerializeField] private Text scoreText;

    // Static Variables 
    [SerializeField]public static float gameSpeed; // constant and static
    [SerializeField]public static GameObject backwardIndentifier; // changable and static
    [SerializeField]public static GameObject Player; // changable and static
    [SerializeField]public static Transform[] spawnPoints; // changable and static
    [SerializeField]public static bool destroyed; // changable and static

    private int score;
    private int highScore;
    private void Awake()
    {
        ResetStatics();
        StaticVariables();
    }
    private void FixedUpdate()
    {
        ScoreManager();
        // Unity's == treats a destroyed object as null, so this fires once PlayerController
        // destroys itself. Switching to temporaryPlayer keeps EnemyAI's target valid, and
        // destroyed tells MenuManager to show the fail menu.
        if (getPlayer == null)
        {
            destroyed = true;
            Player = temporaryPlayer;
        }
    }



    public void StaticVariables()
    {
       gameSpeed = getGameSpeed;
       Player = getPlayer;
       spawnPoints = getSpawnPoints;
    }
    public void ResetStatics()
    {
        gameSpeed = 0;
        Player = null;
        spawnPoints = null;
        destroyed = false;
    }

    public void ScoreManager()
    {
        // Each physics step schedules one increment a second later. After the first second, the
        // score therefore grows by one per step, for example 50 per second at a 0.02 fixed step.
        Invoke("ScoreCount", 1);
        scoreText.text = score.ToString() + " M";

        if (PlayerPrefs.GetInt("HighScore") <= score)
        {
            PlayerPrefs.SetInt("HighScore", score);
        }
    }

    private void ScoreCount()
    {
        score++;
    }
}
