// One test for each job of shared/JOBS.md, through Scene1 as the start builds it, then the rules the jobs rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static, as Unity's is: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts with Load, which resets prefs, screen size, tilt, timeScale and the random
/// seed, because the engine and GameController keep static state from test to test.
/// </summary>
public class JobTests
{
    const float frame = 1 / 60f;

    /// <summary>
    /// Records one clone seen by Watch. at and boat are positions read in the frame the clone first
    /// appeared, and gone stays -1 while the clone is alive.
    /// </summary>
    sealed class Spawn
    {
        public GameObject obj;
        public Vector3 at;
        public Vector3 boat;
        public float born;
        public float gone = -1;
    }

    static GameController Load(int mode, int ridePref = 1, int control = 1, int soundOff = 0)
    {
        PlayerPrefs.SetInt("ridePref", ridePref);
        PlayerPrefs.SetInt("mode", mode);
        PlayerPrefs.SetInt("control", control);
        PlayerPrefs.SetInt("soundOff", soundOff);
        Screen.width = 1280;
        Screen.height = 800;
        Input.acceleration = new Vector3(0, 0, -1);
        Time.timeScale = 1;
        EngineLoop.sceneAsked = null;
        // A fixed seed makes UnityEngine.Random give the same draws in every run of a test.
        UnityEngine.Random.InitState(10);
        return Scene1.Load();
    }

    /// <summary>
    /// length is the frame's length before timeScale, so Frames(65, 1) advances 65 s of game time
    /// when timeScale is 1.
    /// </summary>
    static void Frames(int count, float length = frame)
    {
        for (int i = 0; i < count; i++)
            EngineLoop.Frame(length);
    }

    static void Touch(TouchPhase phase, float x, float y)
    {
        // Every call uses fingerId 3, so a Began and the later Moved and Ended touches all belong
        // to one finger.
        EngineLoop.Frame(frame, null, null, new Touch { fingerId = 3, phase = phase, position = new Vector2(x, y) });
    }

    static GuiItem Drawn(string content)
    {
        // Gives null when nothing with that content was drawn, and drawn holds only the last
        // frame's GUI calls.
        return EngineLoop.drawn.FirstOrDefault(item => item.content == content);
    }

    static int AdRequests()
    {
        return GameObject.Find("Ads").GetComponent<Ads>().requests;
    }

    /// <summary>Runs the frames and records each spawned object: where, when, and when it was removed.</summary>
    static List<Spawn> Watch(float seconds)
    {
        var spawns = new List<Spawn>();
        var seen = new HashSet<GameObject>();
        // Runs seconds * 60 frames of 1/60 s each, so Watch(60) runs 3600 frames.
        for (int i = 0; i < seconds * 60; i++)
        {
            EngineLoop.Frame(frame);
            // seen.Add is true only the first time, so each clone is recorded once, in its first
            // frame.
            foreach (var o in EngineLoop.objects.Where(o => o.name.EndsWith("(Clone)") && seen.Add(o)))
                spawns.Add(new Spawn { obj = o, at = o.transform.position, boat = GameController.curBoat.transform.position, born = Time.time });
            // obj == null uses Object's operator, so it turns true once the object is destroyed
            // even though the reference is kept. gone gets the time of the first frame that reads
            // it destroyed.
            foreach (var spawn in spawns.Where(s => s.gone < 0 && s.obj == null))
                spawn.gone = Time.time;
        }
        return spawns;
    }

    static List<Spawn> Named(List<Spawn> spawns, string name)
    {
        // Matches by prefix, so "Coin" would also match CoinGroup clones; callers pass
        // "Coin(Clone)" for plain coins.
        return spawns.Where(s => s.obj.name.StartsWith(name)).ToList();
    }

    [Theory]
    [InlineData(1, "Boat1", 6f, 0)]
    [InlineData(2, "Boat2", 7f, 1)]
    [InlineData(3, "Boat3", 7.5f, 0)]
    [InlineData(4, "Boat4", 8.5f, 0)]
    public void RaceStartActivatesTheChosenBoat(int ridePref, string boat, float accFac, int soundOff)
    {
        // loading is 1 before the load and must still be 1 after 26 frames (about 0.43 s) and 0
        // after 36 frames (0.6 s).
        PlayerPrefs.SetInt("loading", 1);
        // Nonzero counters show that the race start resets score, coinCount and finishNo to 0.
        GameController.score = GameController.coinCount = GameController.finishNo = 5;
        var controller = Load(1, ridePref, 1, soundOff);
        Frames(1);
        Assert.Equal(boat, GameController.curBoat.name);
        Assert.True(GameController.curBoat.activeSelf);
        Assert.Equal(accFac, GameController.accFac);
        // The chosen boat is moved to x 0 wherever it was placed, which was between -9 and 9.
        Assert.Equal(0, GameController.curBoat.transform.position.x);
        Assert.Equal(soundOff == 0, controller.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(new[] { 0, 0, 0 }, new[] { GameController.score, GameController.coinCount, GameController.finishNo });
        Frames(25);
        Assert.Equal(1, PlayerPrefs.GetInt("loading"));
        Frames(10);
        Assert.Equal(0, PlayerPrefs.GetInt("loading"));
    }

    [Theory]
    [InlineData(1, false, RigidbodyConstraints.FreezeRotation)]
    [InlineData(2, true, RigidbodyConstraints.None)]
    public void ControlChoosesTiltOrWheel(int control, bool wheel, RigidbodyConstraints constraints)
    {
        Load(1, 1, control);
        Frames(1);
        // Control 1 is tilt, with the wheel script off and rotation frozen. Control 2 is the
        // on-screen wheel with no constraints.
        Assert.Equal(wheel, GameController.curBoat.GetComponent<onscreen_steer>().enabled);
        Assert.Equal(constraints, GameController.curBoat.GetComponent<Rigidbody>().constraints);
    }

    [Fact]
    public void ChallengerStartShowsTheDockAndAlternatesCoinWindows()
    {
        var controller = Load(2, 3);
        float start = Time.time;
        Frames(1);
        Assert.NotNull(GameObject.Find("Dock"));
        Assert.All(new[] { "Rival1", "Rival2", "FinishLine" }, name => Assert.Null(GameObject.Find(name)));
        // In challenger mode all four boats are centred, not only the chosen one.
        Assert.All(new[] { controller.boat, controller.boat2, controller.boat3, controller.boat4 },
            boat => Assert.Equal(0, boat.transform.position.x));
        Assert.Equal(RigidbodyConstraints.FreezeRotationY, GameController.curBoat.GetComponent<Rigidbody>().constraints);
        var changes = new List<float>();
        // changes first gets the time coinTrig turns true, then the time it turns false again. The
        // loop gives up after 15 s.
        for (int i = 0; i < 60 * 15 && changes.Count < 2; i++)
        {
            Frames(1);
            if (controller.coinTrig != (changes.Count == 1))
                changes.Add(Time.time - start);
        }
        // The coin window opens 4 to 7 s after load, with three frames of margin, and stays open 3
        // to 4 s.
        Assert.InRange(changes[0], 4, 7.05f);
        Assert.InRange(controller.coinLane, 1, 3);
        Assert.InRange(changes[1] - changes[0], 3, 4.05f);
    }

    [Fact]
    public void TiltMovesTheBoatUpToTheEdge()
    {
        Load(1);
        Frames(1);
        // x -0.5 with z -0.8 is a left turn, and 300 frames (5 s) are enough to reach the left
        // edge near x -22.
        Input.acceleration = new Vector3(-0.5f, 0, -0.8f);
        Frames(300);
        Assert.True(GameController.turnLeft);
        float x = GameController.curBoat.transform.position.x;
        Assert.InRange(x, -23, -21.5f);
        Frames(10);
        Assert.Equal(x, GameController.curBoat.transform.position.x);
        // (0.03, 0, -1) normalizes to an x of about 0.03, inside the dead zone, so turning stops
        // and the boat stays where it is.
        Input.acceleration = new Vector3(0.03f, 0, -1);
        Frames(1);
        Assert.False(GameController.turnLeft || GameController.turnRight);
        Assert.Equal(x, GameController.curBoat.transform.position.x);

        // In challenger mode the same tilt leaves the boat at x 0 for 115 frames (about 1.9 s) and
        // moves it only after that.
        Load(2);
        Input.acceleration = new Vector3(0.5f, 0, -0.8f);
        Frames(115);
        Assert.Equal(0, GameController.curBoat.transform.position.x);
        Frames(10);
        Assert.True(GameController.curBoat.transform.position.x > 0);
    }

    [Fact]
    public void TiltDeadZoneBoundsTestTheNormalizedReading()
    {
        Load(1);
        Frames(1);
        // Raw x inside +-0.04, normalized 0.29: a turn.
        Input.acceleration = new Vector3(0.03f, 0, -0.1f);
        Frames(1);
        Assert.True(GameController.turnRight);
        Assert.True(GameController.curBoat.transform.position.x > 0);
        // Normalized x of exactly +-0.04 is inside the dead zone, whatever turn was under way.
        foreach (float side in new[] { 1f, -1f })
        {
            // Turning the other way first shows that the bound stops a turn already under way, in
            // either direction.
            Input.acceleration = new Vector3(-side * 0.5f, 0, -0.8f);
            Frames(1);
            float x = GameController.curBoat.transform.position.x;
            // z is chosen so that the vector's length is about 1, which leaves the normalized x at
            // 0.04.
            Input.acceleration = new Vector3(side * 0.04f, 0, -0.9991997f);
            Frames(1);
            Assert.False(GameController.turnLeft || GameController.turnRight);
            Assert.Equal(x, GameController.curBoat.transform.position.x);
        }
    }

    [Fact]
    public void CameraFollowsAndTheChosenBoatStraightens()
    {
        var controller = Load(1, 2);
        Frames(1);
        var boat = GameController.curBoat;
        boat.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 30);
        // A 30-degree yaw for the script to undo; this quaternion's y is sin 15°, about 0.26.
        boat.transform.rotation = Quaternion.Euler(0, 30, 0);
        Frames(60);
        // 60 frames at 30 units/s move the boat about 30 along z.
        Assert.InRange(boat.transform.position.z, 29.9f, 30.1f);
        // The camera keeps exactly 20 behind the boat, the same gap as its start at z -20.
        Assert.Equal(boat.transform.position.z - 20, GameObject.FindWithTag("MainCamera").transform.position.z);
        Assert.InRange(boat.transform.rotation.y, -0.001f, 0.001f);
        // Straightened to a unit quaternion, not one with a shortened y.
        Assert.Equal(1, boat.transform.rotation.w, 3);
        // ridePref 2 picks Boat2, so Boat1 is never chosen and keeps its identity rotation.
        Assert.Equal(0, controller.boat.transform.rotation.y);
    }

    [Fact]
    public void ChallengerSpawnsAheadOfTheBoat()
    {
        Load(2);
        float start = Time.time;
        Frames(1);
        // A forward speed of 20 units/s shows that spawn positions follow the moving boat.
        GameController.curBoat.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
        var spawns = Watch(60);
        var placed = spawns.Where(s => s.obj.name != "Coin(Clone)").ToList();
        // Nothing but coins appears in the first 5 s.
        Assert.All(placed, s => Assert.True(s.born - start >= 5));
        // Every placed kind except slopes appears 200 ahead of the boat's z, as read in the
        // spawn's first frame.
        Assert.All(placed.Where(s => s.obj.name != "Slope(Clone)"), s => Assert.Equal(s.boat.z + 200, s.at.z));
        Assert.All(placed, s => Assert.InRange(s.at.x, -20, 19));
        Assert.All(Named(spawns, "Boost"), s => Assert.Equal(s.boat.y + 7, s.at.y));
        Assert.All(Named(spawns, "Barrel"), s => Assert.Equal(3.3f, s.at.y));
        Assert.All(Named(spawns, "Rock").Concat(Named(spawns, "CoinGroup")), s => Assert.Equal(4, s.at.y));
        // A slope sits 3 below the boat and 250 ahead, and its rotation y of -1 is a half turn
        // about y.
        Assert.All(Named(spawns, "Slope"), s => Assert.Equal((s.boat.y - 3, s.boat.z + 250, -1f), (s.at.y, s.at.z, s.obj.transform.rotation.y)));
        var waits = Named(spawns, "Rock").Concat(Named(spawns, "Slope")).Select(s => s.born).OrderBy(t => t).ToList();
        // Rocks and slopes, taken together in spawn order, are at least 3 s apart.
        Assert.All(waits.Skip(1).Zip(waits, (next, last) => next - last), gap => Assert.True(gap >= 3));
        var groups = Named(spawns, "CoinGroup");
        foreach (var coin in Named(spawns, "Coin(Clone)"))
        {
            Assert.Contains(coin.at.x, new[] { -15f, 0f, 15f });
            Assert.Equal(coin.boat.z + 200, coin.at.z);
            // A coin never appears while a coin group spawned before it is still alive.
            Assert.DoesNotContain(groups, g => g.born < coin.born && (coin.born < g.gone || g.gone < 0));
        }
        Assert.Equal(new[] { "Barrel", "Boost", "Coin", "CoinGroup", "Rock", "Slope" },
            spawns.Select(s => s.obj.name.Substring(0, s.obj.name.IndexOfAny("123(".ToCharArray()))).Distinct().OrderBy(n => n));
    }

    [Fact]
    public void SpawnSlotsFreeAfterSevenSeconds()
    {
        Load(2);
        var spawns = Watch(60);
        // Every clone that gets removed lived 7 s, give or take about a frame.
        Assert.All(spawns.Where(s => s.gone >= 0), s => Assert.InRange(s.gone - s.born, 6.98f, 7.02f));
        var slots = spawns.Where(s => new[] { "Boost", "Barrel", "Slope", "CoinGroup" }.Any(n => s.obj.name.StartsWith(n))).ToList();
        Assert.True(slots.Count >= 6);
        // In spawn order, each boost, barrel, slope or coin group appears 0.01 to 2 s after the
        // previous one was removed. A previous one still alive has gone -1, which makes the gap
        // fail, so only one is alive at a time.
        Assert.All(slots.Skip(1).Zip(slots, (next, last) => next.born - last.gone), gap => Assert.InRange(gap, 0.01f, 2));
    }

    [Fact]
    public void RaceSpawnsBoostsAfterFiveSecondsAndSlopes()
    {
        Load(1);
        float start = Time.time;
        var spawns = Watch(40);
        // Over 40 s, race mode spawns only boosts and slopes.
        Assert.Equal(new[] { "Boost(Clone)", "Slope(Clone)" }, spawns.Select(s => s.obj.name).Distinct().OrderBy(n => n));
        Assert.All(Named(spawns, "Boost"), s => Assert.True(s.born - start >= 5));
    }

    [Fact]
    public void ChallengerScoreFollowsFramesAndTheBoatStaysInBounds()
    {
        PlayerPrefs.SetInt("HScore", 10);
        Load(2);
        // After 100 frames the score is 20, and the stored high score of 10 is raised to match.
        Frames(100);
        Assert.Equal(20, GameController.score);
        Assert.Equal(20, PlayerPrefs.GetInt("HScore"));
        var boat = GameController.curBoat.transform;
        boat.position = new Vector3(50, 3, -100);
        Frames(1);
        // Out-of-bounds positions are clamped: x to ±22, and z to no less than -30 and no more
        // than 400000.
        Assert.Equal((22f, -30f), (boat.position.x, boat.position.z));
        boat.position = new Vector3(-50, 3, 500000);
        Frames(1);
        Assert.Equal((-22f, 400000f), (boat.position.x, boat.position.z));

        PlayerPrefs.SetInt("HScore", 1000);
        Load(2);
        Frames(100);
        // A stored high score above the run's score is left as it is.
        Assert.Equal(1000, PlayerPrefs.GetInt("HScore"));
    }

    [Fact]
    public void HudShowsEachModesBoxesScaledToTheScreen()
    {
        Load(1);
        Frames(1);
        GameController.curBoat.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 12.5f);
        // 65 frames of 1 s give the clock "01 : 05", and the speed box shows 12 for a velocity of
        // 12.5.
        Frames(65, 1);
        Assert.Equal(new[] { "pauseBtn", "timeBox", "01 : 05", "speedBox", "12" }, EngineLoop.drawn.Select(item => item.content));

        PlayerPrefs.SetInt("HScore", 1000);
        Load(2);
        Screen.width = 1920;
        Screen.height = 1080;
        Frames(10);
        GameController.coinCount = 4;
        Frames(1);
        // Wheel textures are left out of the comparison. The list is in the last frame's draw
        // order.
        Assert.Equal(new[] { "pauseBtn", "timeBox", "00 : 00", "coinBox", "4", "scoreBox", "2", "speedBox", "0", "highScoreBox", "1000" },
            EngineLoop.drawn.Where(item => item.kind != "DrawTexture" || !item.content.StartsWith("wheel")).Select(item => item.content));
        var pause = Drawn("pauseBtn").rect;
        // The rect is the screen rect after GUI.matrix, so this checks scaling to 1920x1080, where
        // a width of 144 is 7.5% of the screen width.
        Assert.Equal((1747.5f, 0f, 144f), (pause.x, pause.y, pause.width));
        Assert.Equal(134.46f, pause.height, 2);
    }

    [Theory]
    [InlineData(9, "00 : 09")]
    [InlineData(10, "00 : 10")]
    [InlineData(59, "00 : 59")]
    [InlineData(60, "01 : 00")]
    [InlineData(70, "01 : 10")]
    [InlineData(120, "02 : 00")]
    [InlineData(540, "09 : 00")]
    public void ClockShowsMinutesAndSeconds(int seconds, string clock)
    {
        Load(1);
        // Each frame is 1 s, so the clock shows the seconds since load as two-digit minutes :
        // seconds; for example, 70 gives "01 : 10".
        Frames(seconds, 1);
        Assert.NotNull(Drawn(clock));
    }

    [Fact]
    public void PauseStopsTheGameUntilResumed()
    {
        Load(2);
        Frames(10);
        // Escape sets timeScale to 0, and the score then stays put for 30 frames while "PAUSED"
        // replaces the pause button.
        EngineLoop.Frame(frame, KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        int score = GameController.score;
        Frames(30);
        Assert.Equal(score, GameController.score);
        Assert.NotNull(Drawn("PAUSED"));
        Assert.Null(Drawn("pauseBtn"));
        // Clicks are in GUI coordinates with y from the top. The click at (800, 500) resumes.
        EngineLoop.Frame(frame, null, new Vector2(800, 500));
        Assert.Equal(1, Time.timeScale);
        Frames(5);
        Assert.Equal(score + 1, GameController.score);
        // (1200, 50) lands on the pause button near the top right.
        EngineLoop.Frame(frame, null, new Vector2(1200, 50));
        Assert.Equal(0, Time.timeScale);
        // From the pause screen, (400, 500) asks for Scene1 and sets timeScale back to 1; the next
        // click at (600, 500) asks for Menu.
        EngineLoop.Frame(frame, null, new Vector2(400, 500));
        Assert.Equal(("Scene1", 1f), (EngineLoop.sceneAsked, Time.timeScale));
        EngineLoop.Frame(frame, null, new Vector2(600, 500));
        Assert.Equal("Menu", EngineLoop.sceneAsked);
    }

    [Theory]
    [InlineData(1, "YOU WON", 1)]
    [InlineData(2, "2ND", 0)]
    [InlineData(4, "3RD", 0)]
    public void RaceResultShowsThePlace(int finishNo, string place, int adRequests)
    {
        Load(1);
        Frames(1);
        GameController.isRO = true;
        GameController.finishNo = finishNo;
        Frames(5);
        Assert.NotNull(Drawn(place));
        Assert.NotNull(Drawn("restartBtn"));
        Assert.NotNull(Drawn("menuBtn"));
        // Only a win requests an ad.
        Assert.Equal(adRequests, AdRequests());
        // On the result screen Escape does not pause, so timeScale stays 1.
        EngineLoop.Frame(frame, KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        EngineLoop.Frame(frame, null, new Vector2(700, 500));
        Assert.Equal("Menu", EngineLoop.sceneAsked);
    }

    [Fact]
    public void GameOverIsCountedOncePerScene()
    {
        // Count keeps game overs in PlayerPrefs. Five frames with isGO set still raise it only
        // from 0 to 1 and request no ad.
        PlayerPrefs.SetInt("Count", 0);
        Load(2);
        Frames(1);
        GameController.isGO = true;
        Frames(5);
        Assert.NotNull(Drawn("GAME OVER"));
        Assert.NotNull(Drawn("restartBtn"));
        Assert.Equal(1, PlayerPrefs.GetInt("Count"));
        Assert.Equal(0, AdRequests());
        EngineLoop.Frame(frame, null, new Vector2(500, 500));
        Assert.Equal("Scene1", EngineLoop.sceneAsked);
    }

    [Fact]
    public void ThirdGameOverRequestsAnAdAndResetsTheCount()
    {
        // Count 2 plus this game over makes three, which requests one ad and puts Count back to 0.
        PlayerPrefs.SetInt("Count", 2);
        Load(1);
        Frames(1);
        GameController.isGO = true;
        Frames(5);
        Assert.Equal(1, AdRequests());
        Assert.Equal(0, PlayerPrefs.GetInt("Count"));
    }

    [Fact]
    public void WheelTurnsWhileHeldAndReturnsWhenReleased()
    {
        Load(1, 1, 2);
        Frames(2);
        // The wheel's square is (960, 480, 320, 320) on the screen; its centre is (1120, 160) in touch coordinates.
        Touch(TouchPhase.Began, 1120, 300);
        Touch(TouchPhase.Moved, 1260, 160);
        // haxis is steer_angle / 500 here, so 90 gives 0.18 and 500 gives 1.
        Assert.Equal(90, onscreen_steer.steer_angle, 3);
        Assert.Equal(0.18, onscreen_steer.haxis, 5);
        Assert.Equal(90, Drawn("wheelTexture").rotation, 3);
        // A move to (1130, 165), close to the centre, leaves the angle unchanged.
        Touch(TouchPhase.Moved, 1130, 165);
        Assert.Equal(90, onscreen_steer.steer_angle, 3);
        // Two more clockwise circles would add 720 degrees to the 90, but the angle stops at 500.
        for (int turn = 0; turn < 2; turn++)
        {
            foreach (var (x, y) in new[] { (1260f, 160f), (1121f, 20f), (1119f, 20f), (980f, 160f), (1119f, 300f), (1121f, 300f) })
                Touch(TouchPhase.Moved, x, y);
        }
        Assert.Equal((500f, 1f), (onscreen_steer.steer_angle, onscreen_steer.haxis));
        Touch(TouchPhase.Ended, 1121, 300);
        // After release the wheel eases back, and 15 frames bring it from 500 to 450.
        Frames(15);
        Assert.Equal(450, onscreen_steer.steer_angle, 2);
        // Drawn rotated by 450 degrees, which is 90 on the screen.
        Assert.Equal(90, Drawn("wheelTexture2").rotation, 2);
        // While paused, the wheel is not drawn.
        Time.timeScale = 0;
        Frames(1);
        Assert.Null(Drawn("wheelTexture2"));
    }

    [Fact]
    public void TouchesBeganOutsideTheWheelDoNotGrabIt()
    {
        Load(1, 1, 2);
        Frames(2);
        // Finger 1 begins left of the square (x 950 < 960), and finger 2 begins above it (touch y
        // 500, while the square spans touch y 0 to 320), so neither grabs the wheel.
        EngineLoop.Frame(frame, null, null,
            new Touch { fingerId = 1, phase = TouchPhase.Began, position = new Vector2(950, 300) },
            new Touch { fingerId = 2, phase = TouchPhase.Began, position = new Vector2(1120, 500) });
        // Finger 3 then moves without ever having begun, and the wheel does not turn.
        Touch(TouchPhase.Moved, 1260, 160);
        Assert.Equal(0, onscreen_steer.steer_angle);
        Assert.NotNull(Drawn("wheelTexture2"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TimedObjectDestructorDestroysAfterItsTimeOut(bool detachChildren)
    {
        Load(1);
        var parent = new GameObject("Parent");
        var destructor = parent.AddComponent<TimedObjectDestructor>();
        destructor.timeOut = 0.5f;
        destructor.detachChildren = detachChildren;
        var child = new GameObject("Child");
        // The child is parented through transform.parent, and removing the parent also removes its
        // children unless they were detached.
        child.transform.parent = parent.transform;
        Frames(25);
        // With a 0.5 s timeout the parent is still there after 25 frames (0.42 s) and gone after
        // 35 (0.58 s).
        Assert.NotNull(GameObject.Find("Parent"));
        Frames(10);
        // parent == null relies on Object's equality, which treats destroyed objects as null.
        Assert.True(parent == null);
        Assert.Equal(detachChildren, child != null);
    }

    [Fact]
    public void SetTrigFreeReopensTrigAfterHalfASecond()
    {
        var controller = Load(2);
        Frames(1);
        // SetTrigFree is started directly, with trig closed and both turns set, so that it is
        // checked on its own.
        GameController.trig = false;
        GameController.turnLeft = GameController.turnRight = true;
        controller.StartCoroutine(controller.SetTrigFree());
        Frames(25);
        Assert.False(GameController.trig);
        Frames(10);
        // trig is still closed at 25 frames (0.42 s); by 35 frames (0.58 s) it has reopened and
        // both turns are cleared.
        Assert.True(GameController.trig);
        Assert.False(GameController.turnLeft || GameController.turnRight);
    }
}
