// Does the engine's part for a player: builds the game's scene in code, as the editor's scene would
// hold it, and runs frames on typed commands: "jump N" holds Jump for N frames, "wait N" releases it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each command line must be exactly one of the two forms. "jump 0" and "wait 0" run no frames and
/// only print the state.
/// </summary>
static class Program
{
    /// <summary>
    /// Adds a collider only when width is positive, sized width by height. So 1 by 8 at scale 1
    /// spans half a unit sideways and four units up and down from the position.
    /// </summary>
    static GameObject Thing(string name, string tag = "Untagged", float width = 0, float height = 0)
    {
        var thing = new GameObject(name) { tag = tag };
        thing.AddComponent<SpriteRenderer>();
        if (width > 0) thing.AddComponent<Collider2D>().size = new Vector3(width, height, 0);
        return thing;
    }

    /// <summary>An object that is not in the scene, only copied into it.</summary>
    static GameObject Prefab(string name, string tag = "Untagged", float width = 0, float height = 0)
    {
        // The object is taken back out of Engine.objects, so frames never start or update its
        // scripts and its collider meets nothing. Components added afterwards, such as Splash and
        // Plankton below, stay inert in the prefab.
        var prefab = Thing(name, tag, width, height);
        Engine.objects.Remove(prefab);
        return prefab;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Main()
    {
        // Water spans y -17 to 3 and Sky spans 3 to 23, so their boxes meet at y 3.
        Thing("Water", "Water", 100, 20).transform.position = new Vector3(0, -7);
        Thing("Sky", "Sky", 100, 20).transform.position = new Vector3(0, 13);

        // The Rigidbody2D added below is what makes the engine send OnTriggerEnter2D to the fish's
        // scripts when its 1 by 0.1 box begins to meet another collider.
        var fish = Thing("Fish", "Player", 1, 0.1f);
        fish.transform.position = new Vector3(0, 1);
        // This is the first AudioSource on the fish; the ambience query further down leaves this
        // one out by reference.
        var speaker = fish.AddComponent<AudioSource>();
        fish.AddComponent<Animator>();
        fish.AddComponent<Rigidbody2D>();
        var player = fish.AddComponent<Player>();
        player.inWater = true;
        player.gravity = 0.4f;
        player.jumpHeight = 12;
        player.waterVelocity = 6;
        player.splashPrefab = Prefab("Splash");
        player.splashPrefab.AddComponent<Splash>();
        player.scoreText = new GameObject("Score").AddComponent<Text>();
        player.gameOverText = new GameObject("Game over").AddComponent<Text>();
        var audio = fish.AddComponent<PlayAudio>();
        audio.overWaterAmbience = Clip("over-water");
        audio.underWaterAmbience = Clip("under-water");
        audio.seagullAmbience = Clip("seagulls");
        audio.intoWaterSounds = new List<AudioClip> { Clip("splash-in") };
        audio.outOfWaterSounds = new List<AudioClip> { Clip("splash-out") };
        audio.bubbleSounds = new List<AudioClip> { Clip("bubble-1"), Clip("bubble-2") };
        audio.bubbleSpawnProbability = 0.02f;
        audio.seagullAmbienceVolume = 0.5f;

        var camera = new GameObject("Camera").AddComponent<CameraController>();
        camera.transform.position = new Vector3(5, 0, -10);
        camera.player = fish;
        camera.yMin = -4;
        camera.yMax = 4;

        var sea = new GameObject("Sea").AddComponent<WaterContainer>();
        sea.transform.position = new Vector3(-15, 3);
        sea.waterTile = Prefab("Water tile");

        var sky = new GameObject("Clouds").AddComponent<CloudController>();
        // PolygonCollider2D derives from Collider2D, so GetComponent<Collider2D> finds each
        // cloud's 4 by 2 box.
        sky.clouds = new[] { "Cloud 1", "Cloud 2" }.Select(name => Prefab(name)).ToList();
        foreach (var cloud in sky.clouds) cloud.AddComponent<PolygonCollider2D>().size = new Vector3(4, 2, 0);
        sky.canOverlap = false;
        sky.probabilityOfSpawning = 97;
        sky.rangeUpwards = 4;
        sky.minScale = 0.8f;
        sky.maxScale = 1.5f;
        sky.yHeight = 8;
        sky.xPos = 20;
        sky.cloudDistribution = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        sky.speed = 8;

        var plankton = Prefab("Plankton", "Pickup", 1, 6);
        plankton.AddComponent<Plankton>();
        var obstacles = new GameObject("Obstacles").AddComponent<ObstacleController>();
        obstacles.obstacles = new List<GameObject> { Prefab("Rock", "Obstacle", 1, 8), plankton, Prefab("Seagull", "Seagull", 1, 2) };
        obstacles.speed = 6;
        obstacles.xPos = 4;
        obstacles.yPos = 3;
        obstacles.nextObjectSpawn = 45;

        var spawner = new GameObject("Spawner").AddComponent<SpawnController>();
        spawner.obstacles = new List<GameObject> { plankton };
        spawner.yMin = -6;
        spawner.yMax = 0;
        spawner.nextMin = 30;
        spawner.nextMax = 90;

        var master = new GameObject("Master");
        master.AddComponent<MasterController>();
        master.AddComponent<SpawnObject>();
        master.AddComponent<NewBehaviourScript>();
        master.AddComponent<OpacityController>();
        master.AddComponent<PlanktonContainer>();

        // The query is deferred, so each report runs it again and sees audio sources added to the
        // fish after frames have run.
        var ambience = fish.components.OfType<AudioSource>().Where(source => source != speaker);
        int frame = 0;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // && binds tighter than ||, so a line is refused unless it has two words, the first
            // "jump" or "wait" and the second a non-negative integer. The length check comes
            // first, so words[0] is never read on a short line.
            if (words.Length != 2 || words[0] != "jump" && words[0] != "wait" || !int.TryParse(words[1], out int frames) || frames < 0)
            {
                Console.WriteLine($"? \"{line}\": type \"jump N\" or \"wait N\"");
                continue;
            }
            // The value holds for every frame of this command and stays until the next accepted
            // line.
            Input.jumpHeld = words[0] == "jump";
            // frame totals all frames run so far, so "jump 3" then "wait 2" reports frame 3 and
            // then frame 5.
            for (int i = 0; i < frames; i++, frame++) Engine.Frame();
            // Clouds are counted as scene objects parented to the Clouds transform. The obstacle
            // and spawned counts come from each controller's own list.
            Console.WriteLine(
                $"frame {frame}: fish {fish.transform.position} {(player.inWater ? "in water" : "in air")}, " +
                $"{player.scoreText.text}, game over text \"{player.gameOverText.text}\", camera y {camera.transform.position.y:F2}, " +
                $"clouds {Engine.objects.Count(o => o.transform.parent == sky.transform)}, obstacles {obstacles.activeObstacles.Count}, " +
                $"spawned {spawner.activeObstacles.Count}, ambience over/seagulls/under " +
                string.Join("/", ambience.Select(source => source.volume.ToString("F2"))));
        }
    }
}
