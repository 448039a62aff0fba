/*
 * Drives the GamePlay scene through text commands and checks what a round does. Each test sets
 * prefs, loads the scene, advances time with waits, and clicks or hits named objects. It then
 * reads labels, bar fills, counts of active clones and log lines. The cases cover the set-up taken
 * from the saved level, card locks and cooldowns, unit deployment, enemy waves and planes, the
 * round clock, the pause menu, damage to units and the base, explosions and scenery.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : Game
{
    /// <summary>
    /// A card counts as usable when its Button component is enabled, whether or not the button is
    /// shown.
    /// </summary>
    static bool Enabled(string button) => Get(button).GetComponent<UnityEngine.UI.Button>().enabled;

    [Fact]
    public void BattleSetUpFollowsTheSavedLevel()
    {
        // Level 0 shows only the Levels0 group and a 120-second clock, and the label carries the
        // saved soldier level 3.
        Do("pref SCLevel 3.0", "pref level 0", "load GamePlay");
        Assert.True(Shows("Levels0"));
        Assert.False(Shows("Levels1"));
        Assert.Equal("120", Label("timetext"));
        Assert.Equal("3", Label("scleveltext"));
        // The label reads "Score: N", and Substring(7) skips the seven characters of "Score: ".
        int score = int.Parse(Label("scoreText").Substring(7));
        Assert.Equal(score, PlayerPrefs.GetFloat("HighScore"));
        // Loading the scene a second time adds 10 to the score, and the high score label follows
        // it.
        Do("load GamePlay");
        Assert.Equal("Score: " + (score + 10), Label("scoreText"));
        Assert.Equal("HighScore: " + (score + 10), Label("highscoretext"));
    }

    [Fact]
    public void CardsLockAndRoundTimeFollowTheLevel()
    {
        (int level, string locked, string time)[] cases =
        {
            (2, "1567", "120"), (3, "67", "120"), (4, "67", "120"), (5, "7", "120"), (6, "7", "180"), (8, "7", "180"), (9, "", "180"),
        };
        // Each case pairs a level with the cards it locks and the starting clock. Level 2 locks
        // cards 1, 5, 6 and 7, level 9 locks none, and from level 6 the clock starts at 180.
        foreach (var (level, locked, time) in cases)
        {
            Do($"pref level {level}", "load GamePlay");
            foreach (var card in "1234567")
            {
                Assert.Equal(!locked.Contains(card), Shows("button" + card));
                // Lock objects count from 0: card '1' minus '1' gives cardlocks0, and card '7'
                // gives cardlocks6.
                Assert.Equal(locked.Contains(card), Shows("cardlocks" + (card - '1')));
            }
            Assert.Equal(time, Label("timetext"));
        }
    }

    [Fact]
    public void AFullCardDeploysItsUnitAndAnEmptyOneDoesNothing()
    {
        Do("load GamePlay", "wait 4");
        // After 4 seconds card 2's bar is about half full, so the click below is refused.
        Assert.InRange(Fill("c2elixerbar"), 0.4f, 0.6f);
        Do("click button2");
        Assert.Contains("button2 is not enabled", log);
        Do("wait 4.5");
        // By 8.5 seconds in all the card is usable, and its button stands at y 80.
        Assert.Equal(80f, Get("button2").transform.position.y);
        Do("click button2");
        Assert.Equal(1, Count("A1(Clone)"));
        // The new unit appears at the x of one of the player spawn points.
        Assert.Contains(Engine.Objects.Where(o => o.name.StartsWith("playerspawnpoint")).Select(o => o.transform.position.x),
            x => x == Get("A1(Clone)").transform.position.x);
        // Deploying drains the bar to between a fifth and a quarter and turns the button off.
        Assert.InRange(Fill("c2elixerbar"), 0.2f, 0.25f);
        Assert.False(Enabled("button2"));
    }

    [Fact]
    public void CardsShareOneCooldownStopAtFourUnitsAndCardFourOpensAboveNinety()
    {
        // At level 9 no card is locked, yet after 9.8 seconds card 4 is usable and card 5 is not.
        Do("pref level 9", "load GamePlay", "wait 9.8");
        Assert.True(Enabled("button4"));
        Assert.False(Enabled("button5"));
        // The second card, clicked at the same moment as the first, deploys nothing.
        Do("wait 7", "click button1", "click button2");
        Assert.Equal(1, Count("Paratrooper(Clone)"));
        Assert.Equal(0, Count("A1(Clone)"));
        Do("wait 1", "click button2", "wait 1", "click button3", "wait 1", "click button4", "wait 8");
        // With four units out, card 1 stays off and a click on it adds no paratrooper.
        Assert.Equal(4, Script<GameManager>().counter);
        Assert.False(Enabled("button1"));
        Do("click button1");
        Assert.Equal(1, Count("Paratrooper(Clone)"));
    }

    [Fact]
    public void EnemyWavesCardsAndPlanesArriveOnTime()
    {
        // Planes come at 5 seconds: none at 4.9, and one of each by 5.1.
        Do("pref level 3", "load GamePlay", "wait 4.9");
        Assert.Equal(0, Count("Plane(Clone)") + Count("EnemyPlane(Clone)"));
        Do("wait 0.2");
        Assert.Equal(1, Count("Plane(Clone)"));
        Assert.Equal(1, Count("EnemyPlane(Clone)"));
        Do("wait 4.5");
        Assert.Equal(0, Count("EnemyHeli(Clone)") + Count("EnemyTank(Clone)"));
        Do("wait 20.5");
        var enemies = Engine.Objects.Where(o => o.name == "EnemyHeli(Clone)" || o.name == "EnemyTank(Clone)").ToList();
        Assert.NotEmpty(enemies);
        // Every enemy heli or tank faces down the z axis, so its forward z is below -0.99.
        Assert.All(enemies, e => Assert.True((e.transform.rotation * Vector3.forward).z < -0.99f));
        Assert.Equal(1, Count("EnemyTrooper(Clone)"));
        // Level 3 has sent one enemy trooper by 30 seconds, while level 8 sends none by 31.
        Do("pref level 8", "load GamePlay", "wait 31");
        Assert.Equal(0, Count("EnemyTrooper(Clone)"));
    }

    [Fact]
    public void TheClockRunsDownToADrawAndGameOverStopsIt()
    {
        Do("load GamePlay", "wait 3");
        Assert.Equal("117", Label("timetext"));
        // From 117, another 118 seconds passes the 120-second limit, and the clock holds at 0.
        Do("wait 118");
        Assert.Equal("0", Label("timetext"));
        Assert.True(Shows("drawpanel"));
        float frozen = Time.time;
        Do("wait 1");
        Assert.Equal(frozen, Time.time);

        // GameOver at 118 stops the clock there; no enemy trooper comes in the next 35 seconds,
        // and the high score, emptied first, is saved above 0.
        Do("pref level 3", "click Restart", "wait 2", "pref HighScore 0", "click GameOver", "wait 35");
        Assert.Equal("118", Label("timetext"));
        Assert.Equal(0, Count("EnemyTrooper(Clone)"));
        Assert.True(PlayerPrefs.GetFloat("HighScore") > 0f);
    }

    [Fact]
    public void BattleMenuPausesRestartsAndLeaves()
    {
        Do("load GamePlay", "click Paused");
        Assert.True(Shows("pausepanel"));
        // While paused, Time.time stays where it was; Resume lets it run again.
        float frozen = Time.time;
        Do("wait 1");
        Assert.Equal(frozen, Time.time);
        Do("click Resume", "wait 1");
        Assert.False(Shows("pausepanel"));
        Assert.True(Time.time > frozen);
        Do("click RateUs", "click MoreGames");
        Assert.Equal(2, log.Count(l => l.StartsWith("OpenURL https://play.google.com/")));
        Do("click Restart");
        Assert.Equal(2, Logged("scene GamePlay"));
        // OnNext saves level 1 and loads GamePlay a third time.
        Do("click OnNext");
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Assert.Equal(3, Logged("scene GamePlay"));
        Do("click Home");
        Assert.Equal("MainManu", Scene);
        // By the time Home is clicked, two video ads have been shown.
        Assert.Equal(2, Logged("Ad shown: video"));
    }

    [Fact]
    public void APlayerUnitAdvancesFiresTakesHitsAndFalls()
    {
        Do("pref H1Level 3.0", "pref level 9", "load GamePlay", "wait 8", "click button2", "wait 30");
        var unit = Get("A1(Clone)");
        var pc = unit.GetComponent<PlayerController>();
        // Fire rate is 1 minus level over 30, so H1 level 3 gives 0.9.
        Assert.Equal(1f - 3f / 30f, pc.firerate, 4);
        Assert.Equal("3", pc.mytext.text);
        Assert.True(unit.transform.position.z > 20f);
        Assert.InRange(pc.dist, 150f, 160f);
        Assert.NotEqual(0, Count("Spark(Clone)"));
        Do("hit A1(Clone) EBullet", "hit A1(Clone) SEBullet");
        // The bar shows health over 100, so 83 gives 0.83.
        Assert.Equal(83f, pc.health);
        Assert.Equal(0.83f, pc.playerhealthbar.fillAmount, 3);
        for (int i = 0; i < 6; i++) Do("hit A1(Clone) EBullet");
        // Six more hits, then the same EBullet-tagged collider twice in one frame. The test
        // expects a single death: one big explosion, the counter back to 0 and no log line from
        // Update.
        var bullet = new GameObject("EBullet") { tag = "EBullet" }.AddComponent<Collider>();
        unit.SendMessage("OnTriggerEnter", bullet);
        unit.SendMessage("OnTriggerEnter", bullet);
        Engine.Step();
        Assert.Equal(0, Count("A1(Clone)"));
        Assert.Equal(1, Count("BigExplosion(Clone)"));
        Assert.Equal(0, Script<GameManager>().counter);
        Assert.DoesNotContain(log, l => l.Contains("(in PlayerController.Update)"));
    }

    [Fact]
    public void AParatrooperLosesItsParachuteAfterFiveSeconds()
    {
        // The paratrooper is deployed at 7 seconds. At 11.5 its parachute is still an active
        // child, and by 12.5 the parachute is off and the Animator is on.
        Do("pref level 9", "load GamePlay", "wait 7", "click button1", "wait 4.5");
        var trooper = Get("Paratrooper(Clone)");
        var parachute = trooper.GetComponent<PlayerController>().parachute;
        Assert.True(parachute.activeSelf && parachute.transform.parent == trooper.transform);
        Do("wait 1");
        Assert.False(parachute.activeSelf);
        Assert.True(trooper.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void TheHomeBaseFiresBurnsAndFallsEndingTheRound()
    {
        Do("load GamePlay", "wait 45");
        Assert.DoesNotContain(log, l => l.Contains("(in PlayerHome.Update)"));
        Assert.NotEqual(0, Count("Spark(Clone)"));
        Do("hit PlayerHome SEBullet");
        // One SEBullet takes the home bar from 1 to 0.96.
        Assert.Equal(0.96f, Fill("playerhomehealthbar"), 3);
        // Seven EBullets leave fire2 off, and the eighth lights both fire2 and fire4.
        for (int i = 0; i < 7; i++) Do("hit PlayerHome EBullet");
        Assert.False(Shows("fire2"));
        Do("hit PlayerHome EBullet");
        Assert.True(Shows("fire2") && Shows("fire4"));
        // Two more hits end the round and switch to cam2. The next hit brings the bigger
        // explosion, and the failed panel follows between 5.5 and 6 seconds later.
        Do("hit PlayerHome EBullet", "hit PlayerHome EBullet");
        Assert.True(Script<GameManager>().gamecomplete);
        Assert.True(Shows("cam2"));
        Do("hit PlayerHome EBullet");
        Assert.Equal(1, Count("BigerExplosion(Clone)"));
        Do("wait 5.5");
        Assert.False(Shows("failedpanel"));
        Do("wait 0.5");
        Assert.True(Shows("failedpanel"));
        Assert.False(Shows("cam2"));
        Assert.Equal(1, Logged("Ad shown: video"));
    }

    [Fact]
    public void EnemiesAdvanceOnThePlayerSideAndFireUntilTheRoundEnds()
    {
        Do("pref level 3", "load GamePlay", "wait 45");
        var enemy = Engine.Objects.First(o => o.name == "EnemyTank(Clone)" || o.name == "EnemyHeli(Clone)").GetComponent<EnemyController>();
        Assert.InRange(enemy.dist, 150f, 160f);
        // The enemy stands within 10 of z 160 and has fired both kinds of bullet.
        Assert.Equal(160f, enemy.transform.position.z, 10f);
        Assert.NotEqual(0, Count("EnemyBullet(Clone)"));
        Assert.NotEqual(0, Count("EnemySoldierBullet(Clone)"));
        Do("click GameOver");
        int fired = Count("EnemySoldierBullet(Clone)");
        Do("wait 5");
        // After GameOver no new soldier bullet appears in 5 seconds.
        Assert.Equal(fired, Count("EnemySoldierBullet(Clone)"));
    }

    [Fact]
    public void AnExplosionFadesItsLightAndScalesItsParticles()
    {
        Do("load GamePlay", "hit PlayerHome EBullet");
        var light = Get("ExplosionLight(Clone)").GetComponent<Light>();
        Assert.Equal(5f, light.range);
        // Halfway through its second the light has dimmed to between 3.5 and 4.5, and it is gone
        // after one second.
        Do("wait 0.5");
        Assert.InRange(light.intensity, 3.5f, 4.5f);
        Do("wait 0.5");
        Assert.Equal(0, Count("ExplosionLight(Clone)"));
        var fire = Get("ExplosionEffects(Clone)").transform.GetChild(0);
        var particles = fire.GetComponent<ParticleSystem>();
        // The tuple checks the fire child's start speed 10, start size 2, x scale 2 and playback
        // 1.5 at once.
        Assert.Equal((10f, 2f, 2f, 1.5f), (particles.startSpeed, particles.startSize, fire.localScale.x, particles.playbackSpeed));
    }

    [Fact]
    public void ThePlaneFliesLeftFiresOnceAndGoes()
    {
        Do("load GamePlay", "wait 5.1");
        var plane = Get("EnemyPlane(Clone)");
        float x = plane.transform.position.x;
        Do("wait 1");
        // The plane moves 64 units left per second and does not move while paused.
        Assert.Equal(x - 64f, plane.transform.position.x, 1);
        Do("click Paused", "wait 1");
        Assert.Equal(x - 64f, plane.transform.position.x, 1);
        Do("click Resume");
        Assert.Equal(0, Count("EnemyBullet(Clone)"));
        // At 7.6 seconds of game time one enemy bullet exists, and by 15.1 the plane is gone.
        Do("wait 1.5");
        Assert.Equal(1, Count("EnemyBullet(Clone)"));
        Do("wait 7.5");
        Assert.Equal(0, Count("EnemyPlane(Clone)"));
    }

    [Fact]
    public void TheBillboardFacesTheCameraAndTheLampFlickers()
    {
        Do("load GamePlay");
        var billboard = Get("Billboard").transform;
        var toCamera = (Get("MainCamera").transform.position - billboard.position).normalized;
        var facing = billboard.rotation * Vector3.forward;
        // The billboard's forward axis matches the direction to the camera within three decimals.
        Assert.Equal(0f, (facing - toCamera).magnitude, 3);
        var lamp = Get("Lamp").GetComponent<Light>();
        // Five frames give intensities between 4 and 5 that are not all equal.
        var seen = Enumerable.Range(0, 5).Select(_ => { Engine.Step(); return lamp.intensity; }).ToList();
        Assert.All(seen, i => Assert.InRange(i, 4f, 5f));
        Assert.True(seen.Distinct().Count() > 1);
    }
}
