/*
 * Play-mode tests for the Driving and Sniper scenes. Each one feeds Do a list of text commands
 * (set a saved pref, load a scene, click a button, wait, or make two objects hit). It then checks
 * which objects are shown, label text, PlayerPrefs, time scale, the log and the current scene. The
 * prefs are always set before "load", so the scene reads them when it starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class ModeTests : Game
{
    [Fact]
    public void DrivingHudSetsUpTheLevelAndItsButtonsWork()
    {
        Do("pref Vehicle 1", "pref soundOn 1", "pref TotalEarning 40", "pref level 4", "load Driving", "wait 1");
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Shows("Vehicle"));
        Assert.Equal("$ 40", Label("totalearningtext"));
        // A saved level of 4 starts the timer at 199, the same value the case table below gives
        // for level 6.
        Assert.Equal("199", Label("timerText"));

        Do("click OnGamePause", "wait 1");
        Assert.True(Shows("pauseDial"));
        Assert.Equal(0f, Time.timeScale);
        // The timer text is read while time scale is zero, so two seconds of waiting must not
        // change it; after resuming it must move again.
        var frozen = Label("timerText");
        Do("wait 2");
        Assert.Equal(frozen, Label("timerText"));
        Do("click OnGameResume", "wait 1");
        Assert.False(Shows("pauseDial"));
        Assert.NotEqual(frozen, Label("timerText"));
        // Pausing and resuming back to back must leave time scale at 1 and audio unpaused.
        Do("click OnGamePause", "click OnGameResume", "wait 1.5");
        Assert.Equal((1f, false), (Time.timeScale, AudioListener.pause));

        // Each click passes a bool after the button name, and the static direction flags must
        // match those bools.
        Do("click UP true", "click LEFT true", "click RIGHT false", "click DOWN false");
        Assert.True(GamePlayCanvasManager.up && GamePlayCanvasManager.left);
        Assert.False(GamePlayCanvasManager.right || GamePlayCanvasManager.down);

        Do("click OnLevelComplete");
        Assert.True(Shows("levelCompleteDial") && Shows("nxtBtn"));
        Do("click OnNextLevel");
        // Going on from level 4 saves level 5 and sets ulevels to 1, then opens the Loading scene.
        Assert.Equal((5, 1), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("ulevels")));
        Assert.Equal("Loading", Scene);
        Do("load LevelSelection", "click Level1");
        Assert.Equal("GamePlay", Scene);
        Do("load Driving", "click OnGameReplay");
        Assert.Equal("Loading", Scene);
        Do("load Driving", "click MainMenu");
        Assert.Equal("MainManu", Scene);
    }

    [Fact]
    public void DrivingLevelTimeAndTheLastLevelFollowTheSavedLevel()
    {
        (int level, string time)[] cases = { (0, "99"), (1, "249"), (6, "199"), (7, "279"), (15, "279"), (16, "99") };
        foreach (var (level, time) in cases)
        {
            Do("pref Vehicle 1", $"pref level {level}", "load Driving", "wait 1");
            Assert.Equal(time, Label("timerText"));
        }
        // Level 15 completes without a next button, so it acts as the last level.
        Do("pref level 15", "load Driving", "click OnLevelComplete");
        Assert.False(Shows("nxtBtn"));
    }

    [Fact]
    public void DrivingTimeRunsOutToGameOver()
    {
        // With no level pref the timer is 99, so it has not run out at 99.5 seconds but reads 0
        // one second later.
        Do("pref Vehicle 1", "load Driving", "wait 99.5");
        Assert.False(Shows("TimeUp"));
        Do("wait 1");
        Assert.Equal("0", Label("timerText"));
        Assert.True(Shows("TimeUp") && Shows("gameOverDial"));
        Do("wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("0", Label("timerText"));
    }

    [Fact]
    public void DrivingTargetsPayStopTheVehicleAndEndAtTheCheckpoint()
    {
        // The first BigCube hit pays 250, giving $ 350 with the saved 100. It swaps target and
        // marker 0 for 1 and holds the body kinematic for under two seconds.
        Do("pref Vehicle 1", "pref TotalEarning 100", "load Driving", "hit Vehicle BigCube");
        Assert.Equal(250, PlayerPrefs.GetInt("Earning"));
        Assert.Equal("$ 350", Label("totalearningtext"));
        Assert.False(Shows("Target0") || Shows("Marker0"));
        Assert.True(Shows("Target1") && Shows("Marker1"));
        var body = Get("Vehicle").GetComponent<Rigidbody>();
        Assert.True(body.isKinematic);
        Do("wait 2");
        Assert.False(body.isKinematic);

        // A second hit brings Earning to 500, and LevelComplete appears only after a delay.
        Do("hit Vehicle BigCube");
        Assert.Equal(500, PlayerPrefs.GetInt("Earning"));
        Assert.True(Shows("Target1"));
        Assert.False(Shows("LevelComplete"));
        Do("wait 1");
        Assert.True(Shows("LevelComplete"));
        Assert.True(body.isKinematic);

        Do("hit FailZone Enemy");
        Assert.True(Shows("MisisonFailed"));
        // A fail-zone hit sends the traffic agent toward TrafficTarget.
        Assert.Equal(Get("TrafficTarget").transform.position, Get("Traffic").GetComponent<NavMeshAgent>().destination);
    }

    [Fact]
    public void SniperModePlacesThePlayerAndItsButtonsWork()
    {
        Do("pref level 4", "load Sniper");
        Assert.Equal(Get("SpawnPoint4").transform.position, Get("Player").transform.position);
        Assert.Equal(Get("SpawnPoint4").transform.rotation * Vector3.forward, Get("Player").transform.rotation * Vector3.forward);
        // Of Level0 to Level14, only the saved level's object is shown.
        Assert.Equal(new[] { "Level4" }, Enumerable.Range(0, 15).Select(i => "Level" + i).Where(Shows));
        Assert.Equal(1, Script<GameManagerScriptForSniper>().CheckPoint);

        Do("click Pause");
        Assert.True(Shows("PauseDail"));
        Assert.Equal(0f, Time.timeScale);
        Do("click Resume");
        Assert.False(Shows("PauseDail"));
        Assert.Equal(1f, Time.timeScale);

        Do("click Rate", "click MoreGames");
        // Rate and MoreGames each log one OpenURL call to the store address.
        Assert.Equal(2, log.Count(l => l.StartsWith("OpenURL https://appstore.example/")));
        Do("click OnNext");
        Assert.Equal((5, 1), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("ulevels")));
        Assert.Equal("Loading", Scene);
        Do("load Sniper", "click OnRestart");
        Assert.Equal("Loading", Scene);
        Do("load Sniper", "click Home");
        Assert.Equal("MainManu", Scene);
    }
}
