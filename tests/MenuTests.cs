/*
 * Covers the intro and main menu scenes: the intro fading into the menu, the buttons, Play Games
 * sign-in timing, achievement reports and the fps label. Each test loads a scene with Start,
 * advances frames with Do or Tap, and reads the console Log or PlayerPrefs. Both keep their
 * contents across Starts within one test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void IntroFadesEachImageInToHalfThenLoadsTheMenuUnderLoading()
    {
        Start("intro");
        Do("run 50");
        Assert.Equal("logo", Shows("intro"));
        Assert.InRange(Find("intro").guiTexture.color.a, 0.45f, 0.5f);
        // Steps one frame at a time for at most 400 frames, so a stuck intro fails the assertion
        // below instead of looping forever.
        for (var n = 0; n < 400 && Application.loadedLevelName == "intro"; n++)
            Do("run 1");
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Contains(GUI.drawn, d => d.Contains("LOADING..."));
    }

    [Fact]
    public void PlayPulsesTheButtonAndOpensTheMap()
    {
        Start("menu");
        // The press is held for 5 frames so the pulse shows before release. The map loads only
        // after the release and 20 more frames.
        Do("down 1 500 350; run 5");
        Assert.True(Find("play").transform.localScale.x > 1);
        Do("up 1; run 20");
        Assert.Equal("levels", Application.loadedLevelName);
    }

    [Fact]
    public void ExitOrEscapeQuits()
    {
        Start("menu");
        // Exit acts on the press itself: one frame without a release already sets quit.
        Do("down 1 500 110; run 1");
        Assert.True(Application.quit);
        Start("menu");
        Do("hold Escape; run 1");
        Assert.True(Application.quit);
    }

    [Fact]
    public void MenuTapsAreIgnoredWhileTheControlsMenuIsOpen()
    {
        Start("menu");
        Tap(500, 230);
        Assert.NotNull(Find("controlsmenu(Clone)"));
        // A full press and release on play while the overlay is open must leave the menu loaded.
        Do("down 1 500 350; run 30; up 1; run 1");
        Assert.Equal("menu", Application.loadedLevelName);
        Tap(750, 380);
        Assert.Null(Find("controlsmenu(Clone)"));
        Tap(500, 350);
        Do("run 25");
        Assert.Equal("levels", Application.loadedLevelName);
    }

    [Fact]
    public void ControlsButtonSwitchesTheSchemeAndItsIcon()
    {
        Start("menu");
        Tap(500, 230);
        Assert.Equal("buttons", Find("controlsmenu(Clone)").transform.FindChild("controls").guiTexture.texture.name);
        Tap(750, 500);
        // Each tap flips the saved "cont" value between 0 and 1 and swaps the icon between
        // "buttons" and "tilt".
        Assert.Equal(1, PlayerPrefs.GetInt("cont"));
        Assert.Equal("tilt", Find("controlsmenu(Clone)").transform.FindChild("controls").guiTexture.texture.name);
        Tap(750, 500);
        Assert.Equal(0, PlayerPrefs.GetInt("cont"));
    }

    [Fact]
    public void FirstLaunchSavesButtonsAndSignsInTwiceLaterLaunchesOnce()
    {
        Start("menu");
        Do("run 30");
        Assert.Equal(2, Count("Play Games: sign-in request"));
        Assert.True(PlayerPrefs.HasKey("cont"));
        Assert.Equal(0, PlayerPrefs.GetInt("cont"));
        Start("menu");
        Do("run 30");
        // Start does not clear the log, so 3 means the second launch, with "cont" already saved,
        // added one request.
        Assert.Equal(3, Count("Play Games: sign-in request"));
    }

    [Fact]
    public void SignInWaitsHalfASecondAndBoardButtonsAskForThePlatformsUi()
    {
        Start("menu");
        // At the 50 fps the counter test reads, half a second is 25 frames. So there is no request
        // by frame 20, and one appears by frame 30.
        Assert.DoesNotContain("sign-in", Said("run 20"));
        Assert.Contains("Play Games: sign-in request", Said("run 10"));
        Tap(900, 450);
        Assert.Contains("Play Games: leaderboard UI", Log);
        Tap(900, 330);
        Assert.Contains("Play Games: achievements UI", Log);
    }

    [Fact]
    public void AchievementsReportTheirIdsOnLoadAndForAllLevelsAtThreeStars()
    {
        Start("menu");
        Assert.Contains("progress 100 on ACH_WELCOME", Log);
        // Levels 1 to 39 at three stars are not enough. The report appears only once key "40" also
        // holds 3.
        for (var i = 1; i < 40; i++)
            PlayerPrefs.SetInt(i.ToString(), 3);
        Start("levels");
        Assert.DoesNotContain("ACH_ALL_STARS", Log);
        PlayerPrefs.SetInt("40", 3);
        Start("levels");
        Assert.Contains("progress 100 on ACH_ALL_STARS", Log);
    }

    [Fact]
    public void FpsCounterShowsTheAverageEachHalfSecond()
    {
        Start("menu");
        Do("run 30");
        Assert.Equal("50.00", Find("fps").GetComponent<GUIText>().text);
    }
}
