/*
 * tests game through the stub engine: each test builds a scene with a car, an optional trailer and
 * a level manager, runs its Update in one-second frames, then checks the labels OnGUI drew, the
 * car's enabled flag and the level indexes it asked to load. Application.load only records indexes
 * in loaded, so a restart or next level shows as a number there rather than a new scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameTests
{
    game level;
    Car car;
    /// <summary>
    /// indexes handed to Application.load, in order; empty means no load was asked for yet
    /// </summary>
    List<int> loaded = new List<int>();

    //builds level 1 of 3 as a host would
    void Build(float timeLeft, bool trailer)
    {
        GameObject.scene.Clear();
        car = new GameObject("car").AddComponent<Car>();
        if (trailer)
            new GameObject("trailer");
        level = new GameObject(null).AddComponent<game>();
        level.skin = GUISkin.Load("skin.txt");
        level.timeLeft = timeLeft;
        level.timerDelay = 2;
        Application.levelCount = 3;
        Application.loadedLevel = 1;
        // loads are recorded, not built, so level and car stay the test's own objects afterwards
        Application.load = loaded.Add;
        level.Awake();
        level.Start();
    }

    //runs frames of a second each and returns what OnGUI drew
    string Frames(int count)
    {
        // deltaTime 1 makes a count of frames a count of seconds
        Time.deltaTime = 1;
        for (int i = 0; i < count; i++)
            level.Update();
        GUI.drawn.Clear();
        level.OnGUI();
        return string.Join(", ", GUI.drawn);
    }

    [Fact]
    public void ClockCountsDownInMinutesAndSeconds()
    {
        Build(125.7f, false);
        Assert.Contains("time 02:05 @640,50", Frames(1));
        // the level is kept between calls, so these six frames follow the first: seven seconds in
        // all
        Assert.Contains("time 01:59 @640,50", Frames(6));
    }

    [Fact]
    public void RunningOutOfTimeStopsTheCarAndRestartsAfterTheDelay()
    {
        Build(1, false);
        // one second left with a two-second delay: the load only comes on the fourth frame
        Assert.Contains("outoftime @194,313", Frames(3));
        Assert.False(car.enabled);
        Assert.Empty(loaded);
        Frames(1);
        Assert.Equal(new[] { 1 }, loaded);
    }

    [Theory]
    [InlineData("Crashed", "crashed @327,313")]
    [InlineData("CargoLost", "cargolost @228,313")]
    public void FailingRestartsAfterTheDelay(string failure, string shown)
    {
        Build(60, false);
        // the stub finds Crashed or CargoLost by name through reflection and calls it with no
        // arguments
        level.gameObject.SendMessage(failure, null);
        Assert.Contains(shown, Frames(2));
        Assert.Empty(loaded);
        Frames(1);
        Assert.Equal(new[] { 1 }, loaded);
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(2, 0)]
    public void ParkingTheCarClearsTheLevelAndLoadsTheNext(int current, int next)
    {
        Build(60, false);
        // set after Build, so it picks the current level; from 2, the last of three, the next load
        // is 0
        Application.loadedLevel = current;
        level.carParked = true;
        Assert.EndsWith("cpark @10,240, clear @413,313", Frames(3));
        Assert.False(car.enabled);
        Assert.Empty(loaded);
        Frames(1);
        Assert.Equal(new[] { next }, loaded);
    }

    [Fact]
    public void TrailerLevelClearsOnlyWithBothParked()
    {
        Build(60, true);
        level.carParked = true;
        // car parked but not hitched: no clear label yet
        Assert.Equal("time 01:00 @640,50, cpark @10,240, tnpark @220,690", Frames(1));
        level.connected = true;
        Assert.Contains("tnpark @178,690", Frames(1));
        level.trailerParked = true;
        Assert.EndsWith("tpark @178,690, clear @413,313", Frames(4));
        Assert.False(car.enabled);
        Assert.Equal(new[] { 2 }, loaded);
    }

    [Fact]
    public void RRestartsAtOnce()
    {
        Build(60, false);
        // keysDown is static, so the key is cleared after the frame to keep it out of later frames
        // and tests
        Input.keysDown.Add(KeyCode.R);
        Frames(1);
        Input.keysDown.Clear();
        Assert.Equal(new[] { 1 }, loaded);
    }

    [Fact]
    public void FailureWinsOverClear()
    {
        Build(60, false);
        level.Crashed();
        // parked after a crash, yet the only load is the restart of level 1
        level.carParked = true;
        Frames(3);
        Assert.Equal(new[] { 1 }, loaded);
    }
}
