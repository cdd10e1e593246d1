/*
 * Exercises the level map scene through the Play helpers. Each test seeds saved stars in
 * PlayerPrefs, loads "levels", then drives taps, swipes or keys. It checks button and island
 * textures, the camera position and which scene is loaded afterwards.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : Play
{
    /// <summary>
    /// Looked up on every access, so after each Start it reads the levels component of the newly
    /// loaded scene.
    /// </summary>
    private static levels Map => Find("Main Camera").GetComponent<levels>();

    [Fact]
    public void LevelsWithoutAKeyShowTheLockAndDoNotOpenOthersShowNumberAndStars()
    {
        // Two stars saved under key "2" make the second button show "stars 2" and its number. The
        // third button has nothing saved, so it is named "lock".
        PlayerPrefs.SetInt("2", 2);
        Start("levels");
        var open = Map.buttons[1].renderer.materials;
        Assert.Equal("2", Map.buttons[1].name);
        Assert.Equal(new[] { "stars 2", "number 2" }, open.Select(m => m.mainTexture.name));
        Assert.Equal("lock", Map.buttons[2].name);
        Assert.Equal(new[] { "stars 0", "lock" }, Map.buttons[2].renderer.materials.Select(m => m.mainTexture.name));
        // After this tap and 30 frames, the map must still be loaded.
        Tap(812, 300);
        Do("run 30");
        Assert.Equal("levels", Application.loadedLevelName);
        Tap(500, 550);
        Assert.DoesNotContain("Exception", Log);
        Tap(45, 60);
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void TapOnAnOpenLevelPulsesAndLoadsIt()
    {
        Start("levels");
        Tap(500, 300);
        Assert.True(Map.buttons[0].transform.localScale.x > 2);
        Do("run 25");
        // 25 frames after the tap, the scene named "1" is loaded, and it sits at build index 2.
        Assert.Equal("1", Application.loadedLevelName);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void SwipeScrollsTheCameraWithinItsRangeAndTheArrowPointsToTheNearerEnd()
    {
        Start("levels");
        var camera = Find("Main Camera").transform;
        Do("down 1 600 300; move 1 -100 0; run 1");
        // Compared to two decimal places. Two more moves of -100 bring the camera to 105.
        Assert.Equal(51, camera.position.x, 2);
        Assert.Equal("arrow right", Shows("arrow"));
        Do("move 1 -100 0; run 1; move 1 -100 0; run 1");
        Assert.Equal(105, camera.position.x, 2);
        Assert.Equal("arrow left", Shows("arrow"));
        Do("up 1; run 5");
        Assert.Equal("levels", Application.loadedLevelName);
    }

    [Fact]
    public void BackButtonOrEscapeReturnsToTheMenu()
    {
        Start("levels");
        Tap(45, 60);
        Assert.Equal("menu", Application.loadedLevelName);
        Start("levels");
        Do("hold Escape; run 1");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void IslandsShowTheLockOrTheirSavedStars()
    {
        PlayerPrefs.SetInt("1", 2);
        Start("levels");
        var islands = Engine.objects.Where(g => g.GetComponent<levelman>() != null).Select(g => g.transform).ToArray();
        // With 2 stars saved under "1", the first island's star1 and star2 show "star" and star3
        // keeps "star3". The second island has no save and shows the lock.
        Assert.Equal(new[] { "star", "star", "star3" }, new[] { "star1", "star2", "star3" }.Select(s => islands[0].FindChild(s).guiTexture.texture.name));
        Assert.Equal("num", islands[0].FindChild("num").guiTexture.texture.name);
        Assert.Equal("lock", islands[1].FindChild("num").guiTexture.texture.name);
    }
}
