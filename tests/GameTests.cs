// The game's jobs, driven through the example's scenes and typed lines as a player drives them.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance per test, so the constructor runs before each one, and the assembly
/// attribute stops tests from running side by side.
/// </summary>
public class GameTests
{
    // The engine's state is static: every test starts a new run at the start menu.
    public GameTests()
    {
        Scenes.Start();
        // PlayerPrefs outlive Scenes.Start, so the high score from an earlier test is cleared;
        // AudioValue is not.
        PlayerPrefs.SetInt("HighScore", 0);
    }

    /// <summary>
    /// Runs every line in order but answers only with the last status.
    /// </summary>
    static string Run(params string[] lines) => lines.Select(Scenes.Run).ToArray().Last();

    // The car's x, lean and engine pitch from a status line.
    static float[] Car(string status) => Regex.Match(status, @"car x (\S+) lean (\S+) pitch (\S+)").Groups.Values.Skip(1).Select(g => float.Parse(g.Value)).ToArray();

    static string[] Named<T>() where T : Component => Object.FindObjectsOfType<T>().Select(c => c.gameObject.name).ToArray();

    static GameObject Place(GameObject thing, float x, float z)
    {
        thing.SetActive(true);
        thing.transform.position = new Vector3(x, 0, z);
        return thing;
    }

    [Fact]
    public void StartMenuShowsTheHighScoreKeepsTheVolumeAndStartsOrExits()
    {
        PlayerPrefs.SetInt("HighScore", 7);
        Assert.Contains("HIGHSCORE : 7", Run("slider 0.3", "wait 1"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("AudioValue"));
        AudioSource sound = Scenes.menuAudio;
        // The time scale is zeroed first so the test shows Play bringing it back to 1.
        Time.timeScale = 0;
        Run("button Play");
        Assert.Equal(1, Scenes.index);
        Assert.Equal(1, Time.timeScale);
        Assert.True(sound.isPlaying);
        Assert.InRange(sound.pitch, 0.9f, 1.1f);
        Scenes.Start();
        Run("button Exit");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void EscapePausesOnlyTheGameAndPlayOrEscapeResumesItAtTheStartMenuVolume()
    {
        // Escape on the start menu changes nothing: time stays 1.
        Assert.Contains("menu on play on | time 1", Run("press Escape", "slider 0.4", "wait 1"));
        Assert.False(Scenes.menuAudio.isPlaying);
        Run("button Play", "wait 1");
        Assert.Equal(0.4f, Scenes.slider.value);
        Assert.Contains("menu on play on | time 0", Run("press Escape"));
        Assert.Equal("Pause", Scenes.menuAudio.clip.name);
        Assert.Contains("menu off play off | time 1", Run("button Play"));
        Assert.Contains("menu off play off | time 1", Run("press Escape", "press Escape"));
    }

    [Fact]
    public void ACrashShowsTheFailMenuAndRestartStartsAfresh()
    {
        Run("button Play", "wait 60");
        // At z -9 the car's 4-long box reaches the Destroyer at z -10: the gap of 1, doubled, is
        // under 4 plus 1.
        Place(Scenes.player, 0, -9);
        Assert.Contains("score 11 M | HIGHSCORE : 11 | menu on play off | time 0 | car destroyed", Run("wait 2", "press Escape"));
        Assert.True(GameManager.destroyed);
        Assert.Same(Scenes.temporaryPlayer, GameManager.Player);
        Assert.Contains("score 0 M | HIGHSCORE : 11 | menu off play off | time 1", Run("button Restart", "wait 1"));
    }

    [Fact]
    public void TheScoreRisesWhileRunningHoldsWhilePausedAndOnlyABetterOneIsSaved()
    {
        Assert.Contains("score 59 M | HIGHSCORE : 59 |", Run("button Play", "wait 110"));
        string paused = Run("press Escape");
        Assert.Equal(paused, Run("wait 10"));
        // A saved high score above anything the run reaches stays in place after the restart.
        PlayerPrefs.SetInt("HighScore", 1000);
        Assert.Contains("HIGHSCORE : 1000", Run("button Restart", "wait 60"));
    }

    [Fact]
    public void SteeringMovesByItsSpeedLeansBothWaysEasesThePitchAndStopsAtTheBounds()
    {
        // The car moves 0.2 a step: 10 steps of D give x 2, then 20 of LeftArrow take it to -2;
        // holding on past a bound must leave it between 4 and 4.21 from the middle.
        float[] car = Car(Run("button Play", "hold D 10"));
        Assert.Equal(2, car[0], 2);
        Assert.InRange(car[1], 25, 30);
        Assert.InRange(car[2], 0.8f, 1.5f);
        Assert.NotEqual(1, Scenes.engine.pitch);
        car = Car(Run("hold LeftArrow 20"));
        Assert.Equal(-2, car[0], 2);
        Assert.InRange(car[1], -30, -25);
        Assert.InRange(Car(Run("wait 50"))[1], -0.5f, 0.5f);
        Assert.InRange(Car(Run("hold A 20"))[0], -4.21f, -4);
        Assert.InRange(Car(Run("hold RightArrow 50"))[0], 4, 4.21f);
    }

    [Fact]
    public void ACarTouchingThePlayerBlowsItUpAndTheEnemiesTurnToTheTemporaryPlayer()
    {
        Run("button Play", "wait 1");
        // At z 3 the enemy's 4-long box overlaps the player's: the gap of 3, doubled, is under 4
        // plus 4.
        Place(Scenes.enemies[0], 0, 3);
        NavMeshAgent chaser = Place(Scenes.enemies[1], 3, 25).GetComponent<NavMeshAgent>();
        // The chaser touches nothing from here; the test expects it to turn toward the temporary
        // player once the car is gone.
        Place(Scenes.temporaryPlayer, -10, 20);
        Assert.Contains("car destroyed", Run("wait 2"));
        Assert.Equal(new Vector3(0, 0, 0), Object.FindObjectsOfType<ObjectDeactivator>().Single(d => d.gameObject.name == "Boom").transform.position);
        Assert.Equal(new Vector3(-10, 0, 20), chaser.destination);
    }

    [Fact]
    public void AClickDropsTheBombAtTheNextStepForOneStepAndReloadsForASecond()
    {
        // Screen 520, 420 is 120 pixels right of and above the middle, 4 units each way at 1/30 a
        // pixel, set on the ground from the camera's z 8.
        Assert.Contains("crosshair 4.00 12.00", Run("button Play", "mouse 520 420"));
        Assert.Contains("bomb off", Run("click 520 420", "wait 1"));
        // After the click's step and one more, bomb and flash are out; one step later both are
        // gone.
        Assert.True(Scenes.bomb.activeSelf && Scenes.muzzleFlash.activeSelf);
        Run("wait 1");
        Assert.False(Scenes.bomb.activeSelf || Scenes.muzzleFlash.activeSelf);
        // The second click comes 47 steps after the first, under the 50 steps, 1 s at 0.02 s a
        // step, of the reload; five steps later the icon is back.
        Run("wait 44", "click 520 420", "wait 1");
        Assert.False(Scenes.bomb.activeSelf);
        Assert.Contains("bomb on", Run("wait 5"));
        // A click in a frame with no physics step is kept for the next one.
        Input.down.Add(KeyCode.Mouse0);
        Engine.Step(false);
        Assert.Contains("bomb off", Run("wait 1"));
    }

    [Fact]
    public void TheBombBlowsUpACarShakesTheCameraAndParksTheCar()
    {
        Run("button Play", "wait 1");
        // Screen 400, 300 is the middle, so the crosshair and bomb sit at x 0, z 8, on the car.
        GameObject car = Place(Scenes.enemies[0], 0, 8);
        Assert.Contains("booms 1", Run("click 400 300", "wait 1"));
        Assert.True(Scenes.shaker.activeSelf);
        Assert.False(car.activeSelf);
        Assert.Equal(GameManager.spawnPoints[1].position, car.transform.position);
    }

    [Fact]
    public void TheBombLeavesTheWreckOfASoftItemAndASmallBoom()
    {
        Run("button Play", "wait 1");
        GameObject crate = Object.Instantiate(Scenes.items[0], new Vector3(0, 0, 8), Quaternion.identity);
        Run("click 400 300", "wait 1");
        // Object's == makes a destroyed copy equal null.
        Assert.True(crate == null);
        Assert.Contains("Wreck", Named<PropsManager>());
        Assert.Equal(new[] { "SmallBoom" }, Named<ObjectDeactivator>().Where(name => name.Contains("Boom")));
    }

    [Fact]
    public void TheShakeMovesTheCameraForItsTimeThenPutsItBackAndStops()
    {
        Run("button Play", "wait 1");
        Scenes.shaker.SetActive(true);
        // The shaker's time of 0.5 s is 25 steps: after 20 the camera is still moved, and by 30 it
        // is back at 0, 20, 8.
        Assert.DoesNotContain("camera (0.00, 20.00, 8.00)", Run("wait 20"));
        Assert.Contains("camera (0.00, 20.00, 8.00)", Run("wait 10"));
        Assert.False(Scenes.shaker.activeSelf);
    }

    [Fact]
    public void EnemiesComeBackBetweenTheSpawnPointsChaseTurnAwayAndEndAtTheDestroyer()
    {
        Run("button Play");
        HashSet<GameObject> seen = new HashSet<GameObject>();
        // The window of steps 99 to 202 takes in 100 and 200 steps, which is 2 and 4 seconds at
        // 0.02 s a step.
        for (int step = 1; step <= 202; step++)
        {
            Run("wait 1");
            foreach (GameObject car in Scenes.enemies.Where(car => car.activeSelf && seen.Add(car)))
            {
                Assert.InRange(step, 99, 202);
                Assert.InRange(car.transform.position.x, -3, 3);
                Assert.Equal(30, car.transform.position.z);
            }
        }
        Assert.Equal(3, seen.Count);
        // At 4.5, 6.5 only the 8 by 10 Range reaches the player's 2 by 4 box at the origin (x: 9
        // under 10, z: 13 under 14), and the test expects the player's spot 0, 0, 0 as
        // destination.
        GameObject chaser = Place(Scenes.enemies[0], 4.5f, 6.5f);
        NavMeshAgent agent = chaser.GetComponent<NavMeshAgent>();
        Run("wait 1");
        Assert.Equal(new Vector3(0, 0, 0), agent.destination);
        // Moving the player away ends the trigger contact, and the car is expected to aim behind
        // and to the left of itself.
        Place(Scenes.player, 20, 0);
        Run("wait 2");
        Assert.True(agent.destination.x < chaser.transform.position.x && agent.destination.z < chaser.transform.position.z);
        Place(chaser, 0, -9);
        Assert.Contains("booms 1", Run("wait 1"));
        Assert.False(chaser.activeSelf);
        Assert.Equal(GameManager.spawnPoints[1].position, chaser.transform.position);
    }

    [Fact]
    public void ItemsAppearBetweenThePointsAtTheirSizesMoveBackAndGoAtTheDestroyer()
    {
        Run("button Play");
        for (int step = 0; step < 100; step++)
        {
            Run("wait 1");
            // Items just made sit at z 40, the line between UpLeft and UpRight.
            PropsManager[] fresh = Object.FindObjectsOfType<PropsManager>().Where(item => item.transform.position.z == 40).ToArray();
            Assert.True(fresh.Count(item => item.gameObject.name != "Cone") <= 3 && fresh.Length <= 5);
            foreach (PropsManager item in fresh)
            {
                Assert.InRange(item.transform.position.x, -4, 4);
                Assert.InRange(item.transform.localScale.x, item.gameObject.name == "Cone" ? 0.3f : 1, item.gameObject.name == "Cone" ? 0.6f : 2);
            }
        }
        PropsManager moving = Object.FindObjectsOfType<PropsManager>()[0];
        float z = moving.transform.position.z;
        Run("wait 1");
        // 0.3 a step matches the getGameSpeed given to GameManager.
        Assert.Equal(z - 0.3f, moving.transform.position.z, 3);
        Place(moving.gameObject, 0, -9.5f);
        Run("wait 1");
        Assert.True(moving == null);
    }

    [Fact]
    public void ItemsAndBoomsPlayAClipSpawnAndEndThemselvesOrTheirParent()
    {
        Run("button Play", "wait 1");
        GameObject stand = Scenes.Make("Stand", 0, 20);
        GameObject cone = Object.Instantiate(Scenes.items[2], new Vector3(0, 0, 20), Quaternion.identity);
        GameObject boom = Object.Instantiate(Scenes.boom, new Vector3(0, 0, 20), Quaternion.identity);
        cone.transform.parent = stand.transform;
        // The cone becomes a child with a 0.5 s, 25-step life; after 51 steps its parent is
        // expected off while the cone stays on, and the one-second boom is gone.
        Scenes.Set(cone.GetComponent<ObjectDeactivator>(), "child", true, "timeToEnd", 0.5f);
        AudioSource sound = cone.GetComponent<AudioSource>();
        Run("wait 1");
        Assert.True(sound.isPlaying);
        Assert.Equal("Cone", sound.clip.name);
        Assert.InRange(sound.pitch, 0.9f, 1.1f);
        Assert.InRange(sound.volume, 0.2f, 0.4f);
        Assert.Contains("Debris", Named<PropsManager>());
        Run("wait 50");
        Assert.False(stand.activeSelf);
        Assert.True(cone.activeSelf);
        Assert.True(boom == null);
    }
}
