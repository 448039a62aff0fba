// Builds each scene the way its scene file would hold it, from blank placeholders: the scripts on
// their objects, what a scene must set (buttons, tags, prefabs, positions, Inspector values), and a
// blank placeholder for every engine-typed public reference left empty.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Each builder only creates objects. Engine.Step runs it at the end of a frame, after the old root
/// objects are destroyed, and the new behaviours get Awake and Start in the following Step.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before any load, because SceneManager.LoadScene accepts only names registered here
    /// and otherwise logs an error; Program.Main registers before its first load.
    /// </summary>
    public static void Register()
    {
        Add("MainManu", MainManu);
        Add("LevelSelection", LevelSelection);
        Add("Loading", Loading);
        Add("GamePlay", GamePlay);
        Add("Driving", Driving);
        Add("Sniper", Sniper);
    }

    /// <summary>
    /// Fill runs after the builder, so only references the builder left empty get placeholders.
    /// </summary>
    static void Add(string name, Action build) => Engine.RegisterScene(name, () =>
    {
        Debug.Log("scene " + name);
        build();
        Fill();
    });

    /// <summary>
    /// The tag is set before SetActive and before any component is added. A null parent makes a
    /// root object, which the next scene load destroys.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// A marker at ground height turned yaw degrees about the vertical axis; Point(n, 10, 20, 0)
    /// sits at (10, 0, 20) facing +z.
    /// </summary>
    static GameObject Point(string name, float x, float z, float yaw)
    {
        var o = Obj(name);
        o.transform.position = new Vector3(x, 0f, z);
        o.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
        return o;
    }

    /// <summary>
    /// Inactive children named with an index suffix, so Hidden("Cards", t, 7) gives Cards0 to
    /// Cards6.
    /// </summary>
    static GameObject[] Hidden(string name, Transform parent, int count) =>
        Enumerable.Range(0, count).Select(i => Obj(name + i, parent, active: false)).ToArray();

    /// <summary>
    /// Gives every engine-typed public reference of the game's scripts that is still empty a blank
    /// placeholder child named after the field (arrays: 30 entries). Placeholder objects start inactive.
    /// </summary>
    static void Fill()
    {
        // Collected with ToList first, because Placeholder adds objects to Engine.Objects during
        // the loop. The new placeholders are engine components, so they are never filled in turn.
        var scripts = Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>())
            .Where(s => s.GetType().Assembly != typeof(Object).Assembly).ToList();
        foreach (var script in scripts)
        {
            // Public instance fields only, inherited ones included; non-public fields are never
            // filled.
            foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // For an array the element type decides, so GameObject[] is handled like
                // GameObject.
                var type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
                // Fill runs while the scene is built, before any Awake, so a field a script
                // assigns in Awake or Start still gets a placeholder first. A field already
                // holding an array counts as set even when its entries are null.
                if (type.Assembly != typeof(Object).Assembly || !typeof(Object).IsAssignableFrom(type) || field.GetValue(script) != null) continue;
                if (!field.FieldType.IsArray)
                {
                    // A child of the script's own object named after the field, such as an
                    // inactive enemybulletspawnpoint child on each EnemyController prefab.
                    field.SetValue(script, Placeholder(field.Name, type, script.transform));
                    continue;
                }
                // Thirty separate placeholders named field plus index, so EnemyController.gos gets
                // gos0 to gos29.
                var array = Array.CreateInstance(type, 30);
                for (int i = 0; i < array.Length; i++) array.SetValue(Placeholder(field.Name + i, type, script.transform), i);
                field.SetValue(script, array);
            }
        }
    }

    /// <summary>
    /// A GameObject becomes an inactive child. Any other non-component engine type, such as
    /// AudioClip, is constructed with no parent. A component type gets an active child holding it,
    /// and the component is returned rather than its object.
    /// </summary>
    static Object Placeholder(string name, Type type, Transform parent)
    {
        if (type == typeof(GameObject)) return Obj(name, parent, active: false);
        if (!typeof(Component).IsAssignableFrom(type)) return (Object)Activator.CreateInstance(type);
        // The child itself is active, but under an inactive parent, such as a prefab, it is still
        // not active in the hierarchy.
        return Obj(name, parent).AddComponent(type);
    }

    static void MainManu()
    {
        var menu = Obj("ManuManager");
        menu.AddComponent<AudioSource>();
        var manager = menu.AddComponent<ManuManager>();
        manager.Cards = Hidden("Cards", menu.transform, 7);
        manager.bg = Obj("bg", menu.transform);
        Obj("AdManager").AddComponent<AdManager>();
    }

    static void LevelSelection()
    {
        var manager = Obj("LevelManager");
        manager.AddComponent<AudioSource>();
        var levels = manager.AddComponent<LevelManager>();
        // Thirty root buttons, Level0 to Level29, each with a Level script whose LeveLId is its
        // index and an xLock child.
        for (int i = 0; i < 30; i++)
        {
            // The for loop shares one i across iterations, so without this copy every listener
            // would see 30 when clicked.
            int id = i;
            var button = Obj("Level" + i);
            var level = button.AddComponent<Level>();
            level.LeveLId = i;
            level.xLock = Obj("xLock", button.transform);
            var press = button.AddComponent<Button>();
            // Program's click command refuses a disabled button, so a level stays unclickable
            // until some script enables its button.
            press.enabled = false;
            press.onClick.AddListener(() => levels.LevelToLoad(id));
        }
    }

    static void Loading()
    {
        var manager = Obj("LoadingManager");
        manager.AddComponent<AudioSource>();
        manager.AddComponent<LoadingManagerScript>();
        var story = Obj("Story");
        story.AddComponent<Text>().text = "Hold the base until the clock runs out.";
        story.AddComponent<UiTextAnimatorScript>();
    }

    static void GamePlay()
    {
        // The prefab root is inactive, so no prefab under it runs Awake, Start or Update: Step
        // only takes behaviours that are active in the hierarchy.
        var prefabs = Obj("Prefabs", active: false);
        Func<string, string, GameObject> prefab = (name, tag) => Obj(name, prefabs.transform, tag);
        var gm = Obj("GameManager").AddComponent<GameManager>();
        gm.elixerrate = gm.c1elixerrate = gm.c2elixerrate = gm.c3elixerrate = gm.c4elixerrate = 0.02f;
        gm.c5elixerrate = gm.c6elixerrate = gm.c7elixerrate = 0.02f;
        gm.firerate = 1f;
        gm.Hazardcount = 3;
        gm.tstartwait = 10f;
        for (int i = 1; i <= 7; i++)
        {
            var button = Obj("button" + i).AddComponent<Button>();
            // CreateDelegate binds gm's method Button1 to Button7 and throws if no matching method
            // exists.
            button.onClick.AddListener((Action)Delegate.CreateDelegate(typeof(Action), gm, "Button" + i));
            // GetField returns only public fields and gives null for a missing name, which would
            // throw here. The field receives the button's GameObject, not the Button.
            typeof(GameManager).GetField("button" + i).SetValue(gm, button.gameObject);
        }
        // Tagged Player, so enemies searching for that tag also aim at the home.
        var home = Obj("PlayerHome", tag: "Player").AddComponent<PlayerHome>();
        home.phomehealth = 100f;
        home.firerate = 1f;
        gm.maincam = Obj("MainCamera");
        gm.maincam.transform.position = new Vector3(0f, 30f, -50f);
        Point("Billboard", 0f, 100f, 0f).AddComponent<looker>();
        var lamp = Obj("Lamp");
        lamp.AddComponent<Light>();
        lamp.AddComponent<LightControl>();
        // Nine player points from x -40 to 40 in steps of 10 at z 20. Four enemy points at x -30,
        // -10, 10 and 30 at z 400, turned 180 degrees toward the player side.
        gm.playerspawnpoints = Enumerable.Range(0, 9).Select(i => Point("playerspawnpoint" + i, 10f * i - 40f, 20f, 0f)).ToArray();
        gm.enemyspawnpoints = Enumerable.Range(0, 4).Select(i => Point("enemyspawnpoint" + i, 20f * i - 30f, 400f, 180f)).ToArray();

        string[] cards = { "Paratrooper", "A1", "H1", "T 90", "ArmouredTruck", "Clean Heavy Tank", "War Tank" };
        // The index sets the flags: tank for 0 and 3 to 6, soldier only for 0 (Paratrooper). A1
        // and H1 (1 and 2) are neither.
        gm.playerCards = cards.Select((name, i) =>
        {
            var unit = prefab(name, "Player").AddComponent<PlayerController>();
            unit.health = 100f;
            unit.firerate = 1f;
            unit.tank = i > 2 || i == 0;
            unit.soldier = i == 0;
            return unit.gameObject;
        }).ToArray();
        var trooper = gm.playerCards[0];
        trooper.AddComponent<Animator>().enabled = false;
        trooper.GetComponent<PlayerController>().parachute = Obj("parachute", trooper.transform);

        Func<string, bool, GameObject> enemy = (name, soldier) =>
        {
            // Every enemy prefab carries the EnemyHeli tag, including the tank and the trooper.
            var unit = prefab(name, "EnemyHeli").AddComponent<EnemyController>();
            unit.firerate = 2f;
            unit.soldier = soldier;
            return unit.gameObject;
        };
        // The lists share prefab objects: tHazards holds the same EnemyTank as Hazards, and
        // enemyCards starts with the same EnemyHeli, so a change to one prefab shows in each list.
        gm.Hazards = new[] { enemy("EnemyHeli", false), enemy("EnemyTank", false) };
        gm.tHazards = new[] { gm.Hazards[1] };
        gm.enemyCards = new[] { gm.Hazards[0], enemy("EnemyTrooper", true) };

        gm.playerbullet = prefab("Bullet", "Bullet");
        gm.soldierbullets = prefab("SoldierBullet", "Bullet");
        gm.enemybullet = prefab("EnemyBullet", "EBullet");
        gm.esoldierbullets = prefab("EnemySoldierBullet", "SEBullet");
        gm.tankspark = prefab("Spark", "Untagged");
        gm.soldierspark = prefab("Flash", "Untagged");
        gm.tanksmoke = prefab("Smoke", "Untagged");

        // All three explosion prefabs reference this one light and this one effects container.
        var light = prefab("ExplosionLight", "Untagged").AddComponent<Light>();
        light.intensity = 8f;
        var effects = prefab("ExplosionEffects", "Untagged");
        Obj("Fire", effects.transform).AddComponent<ParticleSystem>();
        Obj("Debris", effects.transform).AddComponent<ParticleSystem>();
        Func<string, float, GameObject> explosion = (name, radius) =>
        {
            var blast = prefab(name, "Untagged");
            var exploder = blast.AddComponent<Exploder>();
            exploder.radius = radius;
            blast.AddComponent<LightComponent>().lightning = light;
            var particles = blast.AddComponent<ParticleComponent>();
            particles.explosionEffectsContainer = effects;
            particles.scale = 2f;
            particles.playbackSpeed = 1.5f;
            return blast;
        };
        // Radii 5, 10 and 20; scale and playback speed are the same for all three.
        gm.explosion = explosion("Explosion", 5f);
        gm.bigexplosion = explosion("BigExplosion", 10f);
        gm.bigerexplosion = explosion("BigerExplosion", 20f);

        // Both planes need their bullets built first. A null bullet here would later be given an
        // empty placeholder by Fill.
        Func<string, GameObject, GameObject> plane = (name, bullet) =>
        {
            var flier = prefab(name, "Untagged").AddComponent<planecontoller>();
            flier.speed = 64f;
            flier.bullet = bullet;
            return flier.gameObject;
        };
        gm.plane = plane("Plane", gm.playerbullet);
        gm.eplane = plane("EnemyPlane", gm.enemybullet);
    }

    static void Driving()
    {
        var canvas = Obj("Canvas");
        var hud = canvas.AddComponent<GamePlayCanvasManager>();
        hud.CheckPoint = 1;
        hud.TimeUp = Obj("TimeUp", canvas.transform, active: false).AddComponent<Text>();
        hud.TimeUp.text = "Time Up";
        hud.nxtBtn = Obj("nxtBtn", canvas.transform);
        // The vehicle starts inactive and is reached through hud.Ambulances; its PlayerTasks
        // points back at the canvas.
        var vehicle = Obj("Vehicle", active: false);
        vehicle.AddComponent<Rigidbody>();
        vehicle.AddComponent<PlayerTasks>().GameObj = canvas;
        hud.Ambulances = new[] { vehicle };
        var targets = Obj("Targets", tag: "targetobj");
        var markers = Obj("Markers", tag: "noob");
        for (int i = 0; i < 3; i++)
        {
            // Target children are tagged BigCube under a root tagged targetobj, while the markers
            // are untagged under a root tagged noob.
            Obj("Target" + i, targets.transform, "BigCube");
            Obj("Marker" + i, markers.transform);
        }
        Obj("FailZone").AddComponent<LevelFailEnemy>();
        var traffic = Obj("Traffic").AddComponent<TrafficKilled>();
        traffic.EnemyNavController = traffic.gameObject.AddComponent<NavMeshAgent>();
        // The agent's target stands at (50, 0, 300).
        traffic.EnemyNMObject = Point("TrafficTarget", 50f, 300f, 0f);
    }

    static void Sniper()
    {
        var sniper = Obj("SniperManager").AddComponent<GameManagerScriptForSniper>();
        // Point i sits at (10i, 0, 25i) turned 24i degrees; point 3 is at (30, 0, 75) facing 72
        // degrees.
        sniper.SpwanPlayer = Enumerable.Range(0, 15).Select(i => Point("SpawnPoint" + i, 10f * i, 25f * i, 24f * i)).ToArray();
        sniper.Player = Obj("Player");
        // Fifteen inactive children, Level0 to Level14, as many as the spawn points.
        sniper.Levels = Hidden("Level", sniper.transform, 15);
    }
}
