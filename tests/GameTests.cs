/*
 * Checks the three scenes end to end. Each test resets the static state, builds a scene with
 * Host.Load and advances it with Host.Wait. It acts through Host.Do, static fields or messages,
 * then reads scene objects, Controller, GUI.drawn and the audio and animation components. Time
 * moves in whole 0.02 s frames, so bounds on moving values allow one frame's change past the
 * target, as in 40 to 40 + 30 × Step. Waits are timed to land just before or just after an event.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's own scenes and drives them through the stand-in's frame loop, as the
// example does.
public class GameTests
{
    // The static state of the scripts and the engine as the program starts, put back before each test.
    static readonly (FieldInfo field, object value)[] start = new[] { typeof(Controller).Assembly, typeof(GameObject).Assembly }
        .SelectMany(assembly => assembly.GetTypes()).Where(type => !type.ContainsGenericParameters)
        .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(field => !field.IsInitOnly && !field.IsLiteral).Select(field => (field, field.GetValue(null))).ToArray();

    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every test. Readonly
    /// collections such as Engine.objects and Host.prefabs are left out of start; Host.Load empties
    /// them instead.
    /// </summary>
    public GameTests()
    {
        foreach (var (field, value) in start)
            field.SetValue(null, value);
    }

    static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>
    /// Throws NullReferenceException when no scene object has the name, which fails the test at
    /// that point.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Templates are not in Engine.objects, so they are never counted.
    /// </summary>
    static int Count(string name) => Engine.objects.Count(o => o.name == name);

    [Fact]
    public void LoadingShowsAdsThenLoadsTheMainMenuAfterFourSeconds()
    {
        // Lowered first, so the test can see that it stays 0 while the ads show and is back at 1
        // once the menu is loaded.
        AudioListener.volume = 0;
        Host.Load("Loading");
        // 195 frames is just short of four seconds; the next 10 frames cross it.
        Host.Wait(3.9f);
        Assert.NotNull(Find("Ads(Clone)"));
        Assert.Equal(0, AudioListener.volume);
        Host.Wait(0.2f);
        Assert.Equal("MainMenu", Host.scene);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void ThePickedBikeReplacesThePreviewUnderTheHolder()
    {
        Host.Load("MainMenu");
        // Each pick gets 0.1 s for the copy's scripts to run; afterwards only one renamed preview
        // remains under the holder.
        Host.Do("bike 2");
        Host.Wait(0.1f);
        Host.Do("bike 5");
        Host.Wait(0.1f);
        var preview = Assert.Single(Find("Player_Object_Holder").transform.children);
        Assert.Equal("Player_Object_Selection", preview.name);
        Assert.NotNull(preview.GetComponent<Player_Moto_Selection>());
        Assert.Equal(5, Controller.Player);
    }

    [Fact]
    public void TheChosenBikeIsSpawnedUnderTheEmitterWithItsTopSpeed()
    {
        Controller.Player = 8;
        Host.Load("Level");
        // The bike copy is made during the first frame's Start calls. A copy made during Start is
        // only started in the following frame, hence the second wait.
        Host.Wait(Host.Step);
        var bike = Find("Moto_8(Clone)");
        Assert.Same(Find("Player_Emitter").transform, bike.transform.parent);
        Host.Wait(Host.Step);
        Assert.Equal("Player_Object", bike.name);
        Assert.Same(Find("Player"), bike.GetComponent<Player_Object>().player);
        Assert.Equal("Ride", bike.GetComponent<Animation>().playing);
        Assert.Equal(44, Get<Player>("Player").maxSpeed);
        Assert.True(Find("Player").audio.isPlaying);
    }

    [Fact]
    public void TheIntroSlidesInShowsTheLevelStartsPlayAndGoes()
    {
        Host.Load("Level");
        Host.Wait(Host.Step);
        var level = Get<LevelShow_Info_Level>("LevelShow_Info_Level");
        // One frame moves the text 700 × 0.02 = 14 from -500, to -486.
        Assert.Equal(-500 + 700 * Host.Step, level.yPositionLandScape, 2);
        Host.Wait(2);
        Assert.InRange(level.yPositionLandScape, level.startY, level.startY + 700 * Host.Step);
        Assert.Equal(new[] { "1", "60", "3" }, new[] { level.text, Get<LevelShow_Info_Time>("LevelShow_Info_Time").text,
            Get<LevelShow_Info_Criminals>("LevelShow_Info_Criminals").text });
        // Play is still off at 2.02 s and on by 3.12 s.
        Assert.False(Controller.canPlay);
        Host.Wait(1.1f);
        Assert.True(Controller.canPlay);
        Assert.True(level.yPositionLandScape < level.startY);
        Host.Wait(2);
        Assert.Null(Find("LevelShow_Info"));
    }

    [Fact]
    public void ReadyMakesWayForGoWhichStartsPlayAndReleasesTheBrake()
    {
        Host.Load("Level");
        // Destroy acts at the end of the next frame, so the intro scripts still run for that one
        // frame.
        Object.Destroy(Find("LevelShow_Info"));
        Host.Wait(0.1f);
        Player.braking = true;
        Host.Wait(3.8f);
        // At 3.9 s Ready is still up and play is off; by 4.1 s Go has taken over.
        Assert.NotNull(Find("Message_Ready"));
        Assert.False(Controller.canPlay);
        Host.Wait(0.2f);
        Assert.Null(Find("Message_Ready"));
        Assert.NotNull(Find("Message_Go(Clone)"));
        Assert.True(Controller.canPlay);
        Assert.False(Player.braking);
        Host.Wait(2);
        Assert.Null(Find("Message_Go(Clone)"));
    }

    [Fact]
    public void ReadyAloneStartsPlayAfterTwoSecondsAndGoesAfterFour()
    {
        Host.Load("Level");
        Object.Destroy(Find("LevelShow_Info"));
        // With the scene's Ready message gone, only the spawned Ready copy can start play.
        Object.Destroy(Find("Message_Ready"));
        Host.Do("spawn Ready");
        Host.Wait(1.9f);
        Assert.False(Controller.canPlay);
        Host.Wait(0.2f);
        Assert.True(Controller.canPlay);
        Assert.NotNull(Find("Ready(Clone)"));
        Host.Wait(2);
        Assert.Null(Find("Ready(Clone)"));
    }

    [Fact]
    public void ThePedalsSetSpeedPitchFieldOfViewLeanAndBrakeLight()
    {
        Host.Load("Level");
        Host.Wait(0.1f);
        var player = Find("Player");
        var camera = Get<Player>("Player").cameraObject;
        var body = Get<Player_Object>("Player_Object").body.transform;
        var brakeLight = Get<Renderer>("Brake_Light");
        float z = player.transform.position.z;
        Host.Do("accelerate");
        Host.Wait(1.1f);
        // Pitch follows speed / 40, so 40 gives 1.
        Assert.InRange(Controller.speed, 40, 40 + 30 * Host.Step);
        Assert.InRange(player.transform.position.z - z, 25, 33);
        Assert.Equal(Controller.speed / 40, player.audio.pitch, 3);
        Assert.InRange(camera.fieldOfView, 70, 70 + 20 * Host.Step);
        Assert.Equal(-1, body.eulerAngles.x);
        Assert.False(brakeLight.enabled);
        Host.Do("release");
        Host.Wait(1);
        // After 1 s with no pedal, speed falls to between 38 and 38.7 and the view widens back
        // toward 60.
        Assert.InRange(Controller.speed, 38, 38.7);
        Assert.InRange(camera.fieldOfView, 60, 60 + 10 * Host.Step);
        Assert.Equal(0, body.eulerAngles.x);
        Host.Do("brake");
        Host.Wait(1);
        // One second of braking brings speed within 60 × Step = 1.2 of 2, leans the body the other
        // way and lights the brake light.
        Assert.InRange(Controller.speed, 2 - 60 * Host.Step, 2);
        Assert.True(player.audio.pitch < 0.06);
        Assert.Equal(1, body.eulerAngles.x);
        Assert.True(brakeLight.enabled);
    }

    [Fact]
    public void TimesUpBrakesTheBike()
    {
        Host.Load("Level");
        Host.Wait(0.1f);
        // No brake command is given; half a second reaches the same floor of 2.
        Controller.timesUp = true;
        Host.Wait(0.5f);
        Assert.InRange(Controller.speed, 2 - 60 * Host.Step, 2);
    }

    [Fact]
    public void TiltSteersWithinTheLanesWhileShadowAndLockedPartsStayLevel()
    {
        Host.Load("Level");
        Host.Wait(3.1f);
        var player = Find("Player").transform;
        Host.Do("tilt 0.1");
        Host.Wait(0.5f);
        // A tilt of 0.1 held for 0.5 s moves 0.1 × 15 × 0.5 = 0.75 sideways, so sideways speed is
        // tilt × 15 per second.
        Assert.Equal(0.1 * 15 * 0.5, player.position.x, 2);
        Assert.True(player.eulerAngles.y > 0);
        Assert.Equal(0, Find("PlayerShadow").transform.eulerAngles.y);
        Assert.Equal(0, Find("LockAngles").transform.eulerAngles.y);
        Host.Do("tilt 1");
        Host.Wait(1);
        // Full tilt stops near 1.87 to the right and near -3.31 to the left, each within one
        // frame's 15 × Step = 0.3.
        Assert.InRange(player.position.x, 1.86, 1.87 + 15 * Host.Step);
        Host.Do("tilt -1");
        Host.Wait(1);
        Assert.InRange(player.position.x, -3.31 - 15 * Host.Step, -3.30);
    }

    [Fact]
    public void OnlyAFourLaneRoadHoldsTheBike()
    {
        Host.Load("Level");
        // Set after Load, which sets 4. With 2 lanes, full tilt for 1 s moves about 15 unchecked.
        Controller.lanes = 2;
        Host.Wait(3.1f);
        Host.Do("tilt 1");
        Host.Wait(1);
        Assert.InRange(Find("Player").transform.position.x, 14, 16);
    }

    [Fact]
    public void PickupsScoreTimesTheMultiplierWithSoundsMessagesAndStars()
    {
        Host.Load("Level");
        Host.Wait(0.1f);
        Controller.times = 2;
        foreach (var message in new[] { "Coins", "Coins_G", "OverTake", "CriminalKilled", "Magnet", "TimeAdd" })
            Host.Do("send Player " + message);
        // Together the six messages add 2 × 1210 = 2420.
        Assert.Equal(2 * (10 + 100 + 100 + 1000), Controller.score);
        Assert.Equal(2, Controller.criminals);
        Assert.Equal(1, Timer.time);
        Assert.Equal("score time overtake yeah time time ", Find("Player").audio.played);
        // Engine.objects keeps creation order, so this also checks the order in which the copies
        // were made.
        Assert.Equal(new[] { "Message_Score_S(Clone)", "Message_Score_G(Clone)", "Message_Score_S(Clone)", "Message_Score_G(Clone)",
            "MagnetGUI(Clone)", "Message_Time_Add(Clone)" }, Engine.objects.Select(o => o.name).Where(n => n.StartsWith("M") && n.EndsWith("(Clone)")));
        Assert.Equal(4, Find("Player").transform.children.Count(child => child.name == "StarEffect(Clone)"));
        Host.Do("spawn Yeah_1000_Ok");
        Host.Wait(0.1f);
        // 3420 = 2420 + 1000, so the Yeah_1000_Ok copy adds 1000 without the × 2 multiplier.
        Assert.Equal(3420, Controller.score);
        Host.Wait(1.6f);
        Assert.Equal(0, Count("Yeah_1000_Ok(Clone)"));
    }

    [Fact]
    public void TheHudShowsTheScoresAndDistancesScaledFromFullHd()
    {
        Host.Load("Level");
        Controller.score = 1234;
        Controller.times = 3;
        Host.Wait(3.1f);
        Host.Do("accelerate");
        var player = Find("Player").transform;
        float z = player.position.z, distance = Controller.distance;
        Host.Wait(1);
        Assert.Equal(player.position.z - z, Controller.distance - distance, 1);
        Assert.True(Controller.highSpeed > 0);
        Assert.Equal(new[] { "1234", "3", "3", $"{Controller.distance:F0}m", $"{Controller.highSpeed:F0}", "1" },
            GUI.drawn.Take(6).Select(d => d.text));
        // The landscape box (40, 40, 600, 100) times 1280/1920 = 720/1080 = 2/3, rounded, is (27,
        // 27, 400, 67).
        Assert.Equal("(27, 27, 400, 67)", GUI.drawn[0].rect.ToString());
    }

    [Fact]
    public void PortraitLayoutUnlessTheScreenIs800Wide()
    {
        Host.Load("Level");
        Host.Do("portrait");
        Host.Wait(Host.Step);
        // The portrait box (40, 40, 280, 100) scaled by 720/1920 across and 1280/1080 down gives
        // 15, 47, 105 and 119.
        Assert.Equal("(15, 47, 105, 119)", GUI.drawn[0].rect.ToString());
        Screen.width = 800;
        Host.Wait(Host.Step);
        // At width 800 the box is 600 × 800/1920 = 250 wide and starts at 17, so the landscape
        // sizes are used with the portrait height.
        Assert.Equal("(17, 47, 250, 119)", GUI.drawn[0].rect.ToString());
    }

    [Fact]
    public void DistanceOnlyInPlayHighSpeedOnlyAbove20AndNeitherOnceCrashed()
    {
        Host.Load("Level");
        Host.Wait(1);
        Assert.Equal(0, Controller.highSpeed);
        Host.Do("accelerate");
        Host.Wait(0.5f);
        Assert.True(Controller.highSpeed > 0);
        // Speed counts at 1.5 s, but distance does not, because play has not started.
        Assert.Equal(0, Controller.distance);
        Controller.crashed = true;
        float highSpeed = Controller.highSpeed;
        Host.Wait(0.5f);
        Assert.Equal(highSpeed, Controller.highSpeed);
    }

    [Fact]
    public void ACrashStopsTheBikeAndShowsTheScoreTable()
    {
        Host.Load("Level");
        Host.Wait(3.1f);
        Host.Do("accelerate");
        Host.Wait(0.5f);
        var player = Find("Player");
        var bike = Find("Player_Object");
        // SendMessage runs Crash at once, so its effects are checked with no wait.
        Host.Do("send Player_Object Crash");
        Assert.True(Controller.crashed);
        Assert.False(player.audio.isPlaying);
        Assert.Equal("crash ", bike.audio.played);
        Assert.Equal(player.transform.position.z + 1, Find("CrashEffect(Clone)").transform.position.z, 3);
        Assert.Equal("Fall", bike.GetComponent<Animation>().playing);
        // The score table appears between 0.9 and 1.1 s after the crash.
        Host.Wait(0.9f);
        Assert.Equal(0, Count("ScoreTable(Clone)"));
        Host.Wait(0.2f);
        Assert.Equal(1, Count("ScoreTable(Clone)"));
        float z = player.transform.position.z, distance = Controller.distance;
        Host.Wait(1);
        Assert.Equal(z, player.transform.position.z);
        Assert.Equal(distance, Controller.distance);
        // The view narrows toward 30, within one frame's 200 × Step = 4.
        Assert.InRange(Get<Player>("Player").cameraObject.fieldOfView, 30 - 200 * Host.Step, 30);
    }

    [Fact]
    public void CrashIsIgnoredBeforePlayWhenTimesUpAfterCompleteAndASecondTime()
    {
        Host.Load("Level");
        Host.Wait(0.1f);
        Host.Do("send Player_Object Crash");
        Assert.False(Controller.crashed);
        Controller.canPlay = true;
        Controller.timesUp = true;
        // This crash is ignored while timesUp is set, and the next one while complete is set.
        Host.Do("send Player_Object Crash");
        Controller.timesUp = false;
        Controller.complete = true;
        Host.Do("send Player_Object Crash");
        Assert.False(Controller.crashed);
        Controller.complete = false;
        Host.Do("send Player_Object Crash");
        // A second crash makes no second crash effect.
        Host.Do("send Player_Object Crash");
        Assert.True(Controller.crashed);
        Assert.Equal(1, Count("CrashEffect(Clone)"));
    }

    [Fact]
    public void CatchingEveryCriminalCompletesTheMission()
    {
        Host.Load("Level");
        Host.Wait(3.1f);
        Host.Do("accelerate");
        for (int left = 2; left >= 0; left--)
        {
            Assert.False(Controller.complete);
            // Each kill gets 0.1 s for the HUD to show the new count, from 2 down to 0.
            Host.Do("send Player CriminalKilled");
            Host.Wait(0.1f);
            Assert.Equal(left.ToString(), Get<GamePlay_Info_Criminals>("GamePlay_Info_Criminals").text);
        }
        Assert.True(Controller.complete);
        // The message copy appears between 0.85 and 1.0 s after the last kill's wait.
        Host.Wait(0.85f);
        Assert.Equal(0, Count("Mission Complete(Clone)"));
        Host.Wait(0.15f);
        var message = Get<MissionComplete>("MissionComplete");
        Assert.InRange(message.xPositionLandScape, -500, -400);
        Host.Wait(1);
        Assert.InRange(message.xPositionLandScape, message.startX, message.startX + 1000 * Host.Step);
        Assert.True(Controller.canPlay);
        // About 4 s after completion, play stops, the pedal is released, one score table shows and
        // the message is gone.
        Host.Wait(3.1f);
        Assert.False(Controller.canPlay);
        Assert.False(Player.accelerating);
        Assert.Equal(1, Count("ScoreTable(Clone)"));
        Assert.Equal(0, Count("Mission Complete(Clone)"));
    }

    [Fact]
    public void AfterACrashTheMissionShowsNoMessageNorScoreTable()
    {
        Host.Load("Level");
        Host.Wait(3.1f);
        Host.Do("send Player_Object Crash");
        // Zeroing criminals after a crash completes the mission, yet no message appears and the
        // crash's table stays the only one.
        Controller.criminals = 0;
        Host.Wait(1.2f);
        Assert.True(Controller.complete);
        Assert.Equal(0, Count("Mission Complete(Clone)"));
        Host.Wait(4);
        Assert.False(Controller.canPlay);
        Assert.Equal(1, Count("ScoreTable(Clone)"));
    }

    [Fact]
    public void ASkidMarkIsLeftAtTheEmitterAndMovesBack()
    {
        Host.Load("Level");
        Host.Wait(0.1f);
        var emitter = Find("SkidEmitter").transform;
        Host.Do("send SkidEmitter SkidMark");
        var mark = Find("SkidMark(Clone)").transform;
        Assert.Same(emitter, mark.parent);
        Assert.Equal(emitter.position.z, mark.position.z);
        Host.Wait(1);
        // After 1 s the mark is 10 behind the emitter.
        Assert.Equal(-10, mark.position.z - emitter.position.z, 1);
    }
}
