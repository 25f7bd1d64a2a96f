// The game's jobs, driven through the example's scenes and typed lines as a player drives them.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // The engine's state is static: every test starts a new run at the start menu.
    public GameTests() => Scenes.Start();

    [Fact]
    public void PlayLoadsTheGameAndExitEndsTheRun()
    {
        Time.timeScale = 0;
        Scenes.Run("button Play");
        Assert.Equal(1, Scenes.index);
        Assert.Equal(1, Time.timeScale);
        Scenes.Start();
        Scenes.Run("button Exit");
        Assert.False(Application.isPlaying);
    }
}
