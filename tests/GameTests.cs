/*
 * xUnit tests build small scenes from bare objects, run whole engine frames, and check the game's
 * scripts only through positions, fields, texts, animator parameters and played clips. xUnit makes
 * a new instance for each test, so the constructor empties the shared scene before each one.
 * Helpers give each tagged thing a square collider and make prefabs by removing objects from the
 * scene. Since Time.deltaTime is 1/60, a speed of 60 here means one unit per frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene is shared by all tests: they run one at a time, each on an emptied scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests() => Engine.Reset();

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    /// <summary>
    /// The collider is size by size around (x, y). Two default things meet when they are within one
    /// unit of each other on both axes.
    /// </summary>
    static GameObject Thing(string tag, float x = 0, float y = 0, float size = 1)
    {
        var thing = new GameObject(tag) { tag = tag };
        thing.AddComponent<Collider2D>().size = new Vector3(size, size, 0);
        thing.transform.position = new Vector3(x, y);
        return thing;
    }

    static GameObject Prefab(string tag, float size = 1)
    {
        var prefab = Thing(tag, 0, 0, size);
        Engine.objects.Remove(prefab);
        return prefab;
    }

    static Player Fish(float x, float y, float gravity = 0)
    {
        var fish = Thing("Player", x, y);
        fish.AddComponent<AudioSource>();
        fish.AddComponent<Animator>();
        fish.AddComponent<Rigidbody2D>();
        var player = fish.AddComponent<Player>();
        player.gravity = gravity;
        player.scoreText = new GameObject().AddComponent<Text>();
        player.gameOverText = new GameObject().AddComponent<Text>();
        player.splashPrefab = Prefab("Untagged");
        player.splashPrefab.AddComponent<Splash>();
        return player;
    }

    /// <summary>Water below y = 3, sky above it.</summary>
    static void Sea()
    {
        // Both boxes are 20 wide, so the surface between them runs from x -10 to 10.
        Thing("Water", 0, -7, 20);
        Thing("Sky", 0, 13, 20);
    }

    static void AssertAt(float x, float y, GameObject thing)
    {
        Assert.Equal(x, thing.transform.position.x, 3);
        Assert.Equal(y, thing.transform.position.y, 3);
    }

    [Fact]
    public void FishJumpsOncePerPressFallsAndMoves()
    {
        // With vx 60 and jumpHeight 10, one frame moves x by 1 and y by 10/60. vy then drops by
        // gravity 1 per frame: 10, 9, 8. Holding Jump on the second frame does not jump again;
        // pressing it after a release brings vy back to 10.
        var fish = Fish(0, 0, gravity: 1);
        fish.jumpHeight = 10;
        fish.vx = 60;
        Input.jumpHeld = true;
        Run(1);
        Assert.Equal(10, fish.vy);
        AssertAt(1, 10f / 60, fish.gameObject);
        Assert.Equal(5, fish.transform.eulerAngles.z);
        Run(1);
        Assert.Equal(9, fish.vy);
        Input.jumpHeld = false;
        Run(1);
        Assert.Equal(8, fish.vy);
        Input.jumpHeld = true;
        Run(1);
        Assert.Equal(10, fish.vy);
    }

    [Fact]
    public void FishInWaterRisesOrSinksAndTiltsBySignOfVy()
    {
        // Held Jump is expected to lift the fish from 0 to 1. Two released frames take it to -1,
        // one unit down each, with a tilt of -5. Out of water with vy 0, the tilt is expected back
        // at 0.
        var fish = Fish(0, 0);
        fish.inWater = true;
        fish.waterVelocity = 60;
        Input.jumpHeld = true;
        Run(1);
        AssertAt(0, 1, fish.gameObject);
        Input.jumpHeld = false;
        Run(2);
        AssertAt(0, -1, fish.gameObject);
        Assert.Equal(-5, fish.transform.eulerAngles.z);
        fish.inWater = false;
        fish.vy = 0;
        Run(1);
        Assert.Equal(0, fish.transform.eulerAngles.z);
    }

    [Fact]
    public void FishStopsAtFloorAndCannotStartJumpAboveTwelve()
    {
        var fish = Fish(0, 0, gravity: 1);
        // Starting at y -9 with z 4, one frame should leave the fish at (0, -8, 0) with vy 0.
        fish.transform.position = new Vector3(0, -9, 4);
        Run(1);
        Assert.Equal(0, fish.vy);
        Assert.Equal(new Vector3(0, -8, 0).ToString(), fish.transform.position.ToString());

        // This fish has no gravity and holds Jump after one idle frame, yet its vy is expected to
        // stay 0.
        var high = Fish(5, 13);
        high.jumpHeight = 10;
        Run(1);
        Input.jumpHeld = true;
        Run(1);
        Assert.Equal(0, high.vy);
    }

    [Fact]
    public void FishCrossingSurfaceSplashesAndSwitchesWater()
    {
        Sea();
        // Falling under gravity 60 from y 5, the fish should still be out of water after one frame
        // and in it after the second. One splash copy is expected at the fish's x of 2 on the
        // surface at y 3.
        var fish = Fish(2, 5, gravity: 60);
        Run(1);
        Assert.False(fish.inWater);
        Assert.False(fish.GetComponent<Animator>().parameters["inWater"]);
        Assert.DoesNotContain(Engine.objects, o => o.GetComponent<Splash>() != null);
        Run(1);
        Assert.True(fish.inWater);
        Assert.True(fish.GetComponent<Animator>().parameters["inWater"]);
        AssertAt(2, 3, Engine.objects.Single(o => o.GetComponent<Splash>() != null));
    }

    [Fact]
    public void FishIsHurtScoresOnceAndIsCarriedBySeagull()
    {
        var fish = Fish(0, 0);
        // The obstacle and the pickup sit on the fish at the origin. The score is expected to stay
        // at 1 over two frames, because the engine reports a meeting only when it begins.
        Thing("Obstacle");
        var plankton = Thing("Pickup");
        var seagull = Thing("Seagull", 10, 10);
        Run(2);
        Assert.True(fish.GetComponent<Animator>().parameters["isHurt"]);
        Assert.False(plankton.activeSelf);
        Assert.Equal(1, fish.score);
        Assert.Equal("Score: 1", fish.scoreText.text);

        // The seagull covers the fish for one frame and then moves away, and the fish is expected
        // to follow it to (-7, 7).
        seagull.transform.position = new Vector3(0, 0);
        Run(1);
        seagull.transform.position = new Vector3(-7, 7);
        Run(1);
        AssertAt(-7, 7, fish.gameObject);
    }

    [Fact]
    public void GameOverOnlyLeftOfMinusTwelve()
    {
        // vx -120 moves the fish two units left per frame, so it is past -12 after the first
        // frame. Even so, the text is expected only after the second frame.
        var fish = Fish(-11, 0);
        fish.vx = -120;
        Run(1);
        Assert.Null(fish.gameOverText.text);
        Run(1);
        Assert.Equal("Game over!", fish.gameOverText.text);
    }

    [Fact]
    public void CameraKeepsStartXAndClampsY()
    {
        var player = new GameObject();
        player.transform.position = new Vector3(1, 2);
        var camera = new GameObject().AddComponent<CameraController>();
        // The camera starts at x 5 but should take x 1, the player's x at the first frame, and
        // keep it. y follows the player clamped to [-4, 4]. When yMin 5 exceeds yMax 2, the camera
        // is expected at 5.
        camera.transform.position = new Vector3(5, 0, -10);
        camera.player = player;
        camera.yMin = -4;
        camera.yMax = 4;
        Run(1);
        Assert.Equal(new Vector3(1, 2, -10).ToString(), camera.transform.position.ToString());
        player.transform.position = new Vector3(9, 10);
        Run(1);
        Assert.Equal(new Vector3(1, 4, -10).ToString(), camera.transform.position.ToString());
        player.transform.position = new Vector3(9, -10);
        Run(1);
        Assert.Equal(-4, camera.transform.position.y);

        camera.yMin = 5;
        camera.yMax = 2;
        player.transform.position = new Vector3(0, 10);
        Run(1);
        Assert.Equal(5, camera.transform.position.y);
    }

    static CloudController Clouds(bool canOverlap, float xPos)
    {
        var controller = new GameObject().AddComponent<CloudController>();
        controller.clouds = new() { Prefab("Untagged") };
        controller.clouds[0].AddComponent<PolygonCollider2D>().size = new Vector3(4, 2, 0);
        controller.canOverlap = canOverlap;
        // With probability -1, the overlap test expects a cloud on every frame. The flat 0.5 curve
        // puts each cloud at y 8 + 0.5 × 4 = 10.
        controller.probabilityOfSpawning = -1;
        controller.yHeight = 8;
        controller.rangeUpwards = 4;
        controller.cloudDistribution = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(1, 0.5f));
        controller.xPos = xPos;
        controller.speed = 60;
        controller.minScale = 2;
        controller.maxScale = 3;
        return controller;
    }

    static GameObject[] Children(Component parent) =>
        Engine.objects.Where(o => o.transform.parent == parent.transform).ToArray();

    [Fact]
    public void CloudSpawnsScaledDriftsAndOverlappingOneIsDestroyed()
    {
        // The cloud spawns at x 20 and drifts one unit, so it should be at (19, 10) with a scale
        // in [2, 3]. The next frame's cloud would overlap it, so only this one remains, now at 18.
        var controller = Clouds(canOverlap: false, xPos: 20);
        Run(1);
        var cloud = Assert.Single(Children(controller));
        AssertAt(19, 10, cloud);
        Assert.InRange(cloud.transform.localScale.x, 2, 3);
        Run(1);
        Assert.Same(cloud, Assert.Single(Children(controller)));
        AssertAt(18, 10, cloud);
    }

    [Fact]
    public void CloudsMayOverlapAndAreDestroyedPastMinusTwenty()
    {
        var overlapping = Clouds(canOverlap: true, xPos: 20);
        Run(2);
        Assert.Equal(2, Children(overlapping).Length);

        Engine.Reset();
        // One unit of drift takes this cloud from -19.5 to -20.5, past -20, so it is gone within
        // the first frame.
        var leaving = Clouds(canOverlap: true, xPos: -19.5f);
        Run(1);
        Assert.Empty(Children(leaving));
    }

    [Fact]
    public void ObstaclesSpawnEveryNthFrameAndMoveInTheirOwnSpace()
    {
        var controller = new GameObject().AddComponent<ObstacleController>();
        var rock = Prefab("Obstacle");
        // Turned 90 degrees about z, a move of (-1, 0) in the rock's own space becomes (0, -1)
        // through Translate. The copy spawned on frame three at (10, 2) is therefore expected at
        // (10, 1), and three frames later at -2, alongside a second copy.
        rock.transform.eulerAngles = new Vector3(0, 0, 90);
        controller.obstacles = new() { rock };
        controller.nextObjectSpawn = 3;
        controller.xPos = 10;
        controller.yPos = 2;
        controller.speed = 60;
        Run(2);
        Assert.Empty(controller.activeObstacles);
        Run(1);
        var first = Assert.Single(controller.activeObstacles);
        Assert.Same(controller.transform, first.transform.parent);
        AssertAt(10, 1, first);
        Run(3);
        Assert.Equal(2, controller.activeObstacles.Count);
        AssertAt(10, -2, first);

        Engine.Reset();
        var leaving = new GameObject().AddComponent<ObstacleController>();
        leaving.obstacles = new() { Prefab("Obstacle") };
        leaving.nextObjectSpawn = 1;
        // The copy is spawned at -19.5 and leaves in the same frame, so only the controller stays
        // in the scene.
        leaving.xPos = -19.5f;
        leaving.speed = 60;
        Run(1);
        Assert.Empty(leaving.activeObstacles);
        Assert.Single(Engine.objects);
    }

    [Fact]
    public void SpawnerPlacesAtThirtyAndRerollsGap()
    {
        var spawner = new GameObject().AddComponent<SpawnController>();
        spawner.obstacles = new() { Prefab("Pickup") };
        // The first copy is expected on the second frame at x 30. With nextMin 5 and nextMax 6,
        // the gap is expected to be exactly 5, so the next copy comes five frames later, not four.
        spawner.nextObjectSpawn = 2;
        spawner.nextMin = 5;
        spawner.nextMax = 6;
        spawner.yMin = 1;
        spawner.yMax = 3;
        Run(1);
        Assert.Empty(spawner.activeObstacles);
        Run(1);
        var spawned = Assert.Single(spawner.activeObstacles);
        Assert.Equal(30, spawned.transform.position.x);
        Assert.InRange(spawned.transform.position.y, 1, 3);
        Assert.Equal(5, spawner.nextObjectSpawn);
        Run(4);
        Assert.Single(spawner.activeObstacles);
        Run(1);
        Assert.Equal(2, spawner.activeObstacles.Count);
    }

    [Fact]
    public void SeaIsTiledTenByFourThreeApart()
    {
        var sea = new GameObject().AddComponent<WaterContainer>();
        sea.transform.position = new Vector3(1, 2);
        sea.waterTile = Prefab("Untagged");
        // Tiles are expected on a 10 by 4 grid, 3 apart. x runs from 1 to 1 + 9 × 3 = 28 and y
        // from 2 down to 2 − 3 × 3 = -7, which gives 40 positions.
        Run(1);
        var tiles = Children(sea).Select(t => t.transform.position.ToString()).Distinct().ToList();
        Assert.Equal(40, tiles.Count);
        Assert.Contains(new Vector3(1, 2).ToString(), tiles);
        Assert.Contains(new Vector3(28, -7).ToString(), tiles);
        Assert.DoesNotContain(new Vector3(31, 2).ToString(), tiles);
    }

    [Fact]
    public void PlanktonTurnsHundredDegreesASecond()
    {
        var plankton = new GameObject().AddComponent<Plankton>();
        // Six frames of 1/60 s make 0.1 s, so 100 degrees a second gives 10 degrees.
        Run(6);
        Assert.Equal(10, plankton.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void SoundsFollowTheSurfaceAndBubblesPlayInWater()
    {
        Sea();
        var fish = Fish(0, 5, gravity: 60);
        var audio = fish.gameObject.AddComponent<PlayAudio>();
        AudioClip into = new AudioClip(), outOf = new AudioClip(), bubble = new AudioClip();
        audio.intoWaterSounds = new() { into };
        audio.outOfWaterSounds = new() { outOf };
        audio.bubbleSounds = new() { bubble };
        audio.overWaterAmbience = audio.seagullAmbience = audio.underWaterAmbience = new AudioClip();
        audio.seagullAmbienceVolume = 0.5f;
        audio.bubbleSpawnProbability = 1;
        var speaker = fish.GetComponent<AudioSource>();
        Run(1);
        // The fish's own speaker comes first, hence Skip(1). In the air, the over-water, seagull
        // and under-water volumes should be 1, 0.5 and 0, and 0, 0 and 1 once the fish is in the
        // water.
        var ambience = fish.gameObject.components.OfType<AudioSource>().Skip(1).ToArray();
        Assert.Equal(3, ambience.Length);
        Assert.All(ambience, source => Assert.True(source.isPlaying && source.loop));
        Assert.Equal(new[] { 1, 0.5f, 0 }, ambience.Select(source => source.volume));
        Run(1);
        Assert.Equal(new[] { 0f, 0, 1 }, ambience.Select(source => source.volume));
        Run(1);
        Assert.Equal(new[] { outOf, into, bubble }, speaker.played);
    }
}
