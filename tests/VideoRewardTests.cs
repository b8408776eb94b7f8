/*
 * Drives the VideoReward scene for player 42 through Engine frames and checks what is drawn and
 * what is printed. The constructor sends output to a buffer and opens the scene afresh for each
 * test. Opening the scene loads a level, which ends the behaviours from the previous test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class VideoRewardTests
{
    /// <summary>
    /// The message OK button spans x 590 to 690 and y 360 to 390 on a 1280 by 800 screen, which
    /// (600, 370) falls in.
    /// </summary>
    static readonly Vector2 MessageOK = new Vector2(600, 370), SceneOK = new Vector2(640, 610);
    const string Reward = "Good fortune! You've earned 5 shadow crystals!";
    readonly StringWriter output = new StringWriter();
    readonly Action firepit;

    public VideoRewardTests()
    {
        Console.SetOut(output);
        firepit = Scenes.Open("VideoReward", "42")["firepit"];
    }

    void AssertLeftForWorldMap(DateTime before)
    {
        Assert.True(GameManager.lastVideoReward >= before);
        Assert.Contains("player 42 logged in", output.ToString());
        Assert.Equal("WorldMap", Application.loadedLevelName);
    }

    [Fact]
    public void StartHidesHeaderAndShowsHelpAndPrompt()
    {
        List<Drawn> screen = Engine.Frame();
        Assert.DoesNotContain(screen, drawn => drawn.Kind == "Box" && drawn.Text == "");
        Assert.Contains(screen, drawn => drawn.Kind == "Box" && drawn.Text.StartsWith("Touch the firepit"));
        Assert.Contains(screen, drawn => drawn.Kind == "Label" && drawn.Text == "gaze into the glowing embers");
    }

    [Fact]
    public void FirepitRequestsOneAdForThePlayer()
    {
        Engine.Frame(null, firepit);
        Engine.Frame(null, firepit);
        // Two touches on the firepit must start only one ad.
        Assert.Single(Regex.Matches(output.ToString(), "Vungle onAdStartedEvent"));
        Assert.Contains("to user 42", output.ToString());
    }

    [Fact]
    public void RewardMessageOKLeavesForWorldMap()
    {
        DateTime before = DateTime.Now;
        // Vungle raises its events inside the touch handler, so the reward shows in that same
        // frame's OnGUI.
        Assert.Contains(Engine.Frame(null, firepit), drawn => drawn.Text == Reward);
        Engine.Frame(MessageOK);
        AssertLeftForWorldMap(before);
    }

    [Fact]
    public void SceneOKShowsThreeSecondsAfterTheRequest()
    {
        DateTime before = DateTime.Now;
        Engine.Frame(null, firepit);
        // Each frame is one second, so these touches come one and two seconds after the request
        // and do not leave the scene.
        Engine.Frame(SceneOK);
        Engine.Frame(SceneOK);
        Assert.Equal("VideoReward", Application.loadedLevelName);
        Engine.Frame(SceneOK);
        AssertLeftForWorldMap(before);
    }

    [Fact]
    public void EndedSceneHearsNoMoreAds()
    {
        // This first frame runs Start; after the scene ends, ad events raised directly must draw
        // no reward.
        Engine.Frame();
        Application.LoadLevel("WorldMap");
        Vungle.displayIncentivizedAdvert(false, "42");
        Assert.DoesNotContain(Engine.Frame(), drawn => drawn.Text == Reward);
    }
}
