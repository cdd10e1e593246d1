/*
 * Plays level "1" through the host's scripted touches, tilt, buttons and contacts, and checks what
 * the game's scripts make of them. The areas covered are the GUI layout and joysticks, tilt and
 * button controls, hearts and impact sounds, and pausing. They also include the camera, the
 * enemies, coins, the prison, mine, crate, breaking floor, moving platform and kill zone, and the
 * win and lose menus. Each test begins with Start, drives the level with Do and Tap, and reads the
 * outcome from scene objects, rigidbody values, PlayerPrefs, GUI.drawn and the logged lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// The object is looked up by name on every call rather than kept, and some tests call Start
    /// more than once.
    /// </summary>
    private static Rigidbody Body(string name) => Find(name).rigidbody;

    private static control_ball Ball => Find("Player").GetComponent<control_ball>();

    private static WinDoor Door => Find("Door").GetComponent<WinDoor>();

    /// <summary>Frees the prisoner, then enters the opened door.</summary>
    private void Win() => Do("place Player 45 2.5 0; contact Player prison 0 -1 0 5; run 1; place Player 100 1 0; contact Player Door 1 0 0 1; run 2");

    /// <summary>A stomp from above that the physics engine reports with two contact points.</summary>
    private static void Stomp(string name) => Find(name).SendMessage("OnCollisionEnter", new Collision { gameObject = Find("Player"), rigidbody = Body("Player"), contacts = new[] { new ContactPoint { normal = Vector3.down }, new ContactPoint { normal = Vector3.down } } });

    [Fact]
    public void GuiCorrectionLaysOutInTenthsSoAJoystickFeelsOnlyItsOwnFinger()
    {
        Start("1");
        Do("run 1");
        // The joystick's inset spans x 50 to 140 and y 30 to 120, which is why the first press at
        // (95, 75) is used as a touch on it.
        Assert.Equal("(50, 30, 90, 90)", Find("left").guiTexture.pixelInset.ToString());
        Assert.Equal("(400, 240, 200, 120)", Find("loadimage").guiTexture.pixelInset.ToString());
        Do("down 1 95 75; run 1");
        Assert.True(Find("left").GetComponent<Joystick>().IsFingerDown());
        // With finger 1 lifted, finger 2 pressing at x 200, past the joystick's span, must leave
        // the joystick with no finger of its own.
        Do("up 1; run 1; down 2 200 75; run 1");
        Assert.False(Find("left").GetComponent<Joystick>().IsFingerDown());
    }

    [Fact]
    public void JoysticksRollTheBallAndTheJumpButtonJumpsOncePerPress()
    {
        Start("1");
        Do("run 1; down 1 95 75; run 2");
        // The left joystick rolls the ball toward -x with positive z spin, and its angular drag is
        // 0 only while a finger holds it.
        Assert.True(Body("Player").angularVelocity.z > 0 && Body("Player").velocity.x < 0);
        Assert.Equal(0, Body("Player").angularDrag);
        Do("up 1; run 2");
        Assert.Equal(10, Body("Player").angularDrag);
        // The touch at (895, 75) serves as the jump button: five frames of holding it must give
        // one jump of 10 upward and one jump sound, not one per held frame.
        Do("down 2 895 75; run 5");
        Assert.Equal(10, Body("Player").velocity.y, 3);
        Assert.Equal(1, Count("sound jump"));
    }

    [Fact]
    public void TiltHidesTheJoysticksRollsPastTheDeadZoneAndATapJumps()
    {
        PlayerPrefs.SetInt("cont", 1);
        Start("1");
        // A tilt of 0.1 lies inside the dead zone and leaves the spin at 0, while -0.5 passes it
        // and rolls the ball toward +x. With the "cont" pref set to 1 the joystick objects are
        // absent.
        Do("tilt 0 0.1 0; run 2");
        Assert.Null(Find("left"));
        Assert.Equal(10, Body("Player").angularDrag);
        Assert.Equal(0, Body("Player").angularVelocity.z);
        Do("tilt 0 -0.5 0; run 1");
        Assert.True(Body("Player").angularVelocity.z < 0 && Body("Player").velocity.x > 0);
        Do("down 1 500 300; run 1");
        Assert.Equal(10, Body("Player").velocity.y, 3);
    }

    [Fact]
    public void WithCompTheInputManagerButtonsDriveTheBall()
    {
        Start("1", comp: true);
        // Placed 10 up, two separate presses of jump give no upward velocity, yet placed at height
        // 1 the same button jumps at 10, so the height alone decides between the two cases.
        Do("place Player 0 10 0; hold jump; run 1; let jump; hold jump; run 1; let jump");
        Assert.Equal(0, Body("Player").velocity.y);
        Do("place Player 0 1 0; hold right; run 1");
        Assert.True(Body("Player").angularVelocity.z < 0 && Body("Player").velocity.x > 0);
        Do("hold jump; run 1");
        Assert.Equal(10, Body("Player").velocity.y, 3);
        // Holding the screen button makes a screenshot line with a numbered png name appear in
        // what the frame logged.
        Assert.Matches(@"screenshot screen\d+\.png", Said("hold screen; run 1"));
    }

    [Fact]
    public void EachHurtCostsAHeartWithTheHurtSoundAndTheLastDestroysTheBall()
    {
        Start("1");
        Do("run 1");
        // Hearts are counted from GUI.drawn, which holds what OnGUI drew in the last frame, so a
        // frame is run before each count.
        Assert.Equal(5, GUI.drawn.Count(d => d.EndsWith("heart")));
        Assert.Contains("sound hurt", Said("contact enemy Player 1 0 0 3; run 1"));
        Assert.Equal(4, GUI.drawn.Count(d => d.EndsWith("heart")));
        // After the first hurt, four more side contacts at relative speed 3 use up the other four
        // hearts, and the fifth hurt leaves no Player object.
        Do("contact enemy Player 1 0 0 3; contact enemy Player 1 0 0 3; contact enemy Player 1 0 0 3; contact enemy Player 1 0 0 3; run 1");
        Assert.Null(Find("Player"));
    }

    [Fact]
    public void ImpactSoundsFollowTheRelativeSpeed()
    {
        Start("1");
        // The sound threshold lies between relative speeds 10 and 12. The test accepts a band of
        // impact numbers for 12 and 17 and only number 8 for 25.
        Assert.DoesNotContain("impact", Said("contact Player ground 0 1 0 10"));
        Assert.Matches(@"sound impact [012]\s", Said("contact Player ground 0 1 0 12"));
        Assert.Matches(@"sound impact [456]\s", Said("contact Player ground 0 1 0 17"));
        Assert.Contains("sound impact 8", Said("contact Player ground 0 1 0 25"));
    }

    [Fact]
    public void PauseStopsTimeAndItsButtonsResumeSwitchControlsOrOpenTheMap()
    {
        Start("1");
        Do("run 1");
        // Taps name screen pixels: 940, 540 opens the pause menu, and in it 500, 290 switches to
        // tilt, 725, 290 resumes and 275, 290 loads the level map named levels.
        Tap(940, 540);
        Assert.NotNull(Find("pausemenu(Clone)"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("ad banner shown", Log);
        Tap(500, 290);
        // The pause menu's switch writes the pref and also changes the live ball at once, so tilt
        // takes effect without a reload.
        Assert.Equal(1, PlayerPrefs.GetInt("cont"));
        Assert.True(Ball.tilt);
        Tap(725, 290);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("pausemenu(Clone)"));
        Tap(940, 540);
        Assert.NotNull(Find("pausemenu(Clone)"));
        Tap(275, 290);
        Assert.Equal("levels", Application.loadedLevelName);
    }

    [Fact]
    public void CameraFollowsThePlayerAndOverviewZoomsOut()
    {
        Start("1");
        Do("place Player 20 5 0; run 1");
        // The camera takes the player's x and y and keeps z at -10.
        Assert.Equal("(20.0, 5.0, -10.0)", Find("Main Camera").transform.position.ToString());
        // Holding the touch at (895, 225) zooms the view out to size 30, and two frames after
        // release it is back at 10.5.
        Do("down 1 895 225; run 2");
        Assert.Equal(30, Find("Main Camera").GetComponent<Camera>().orthographicSize);
        Do("up 1; run 2");
        Assert.Equal(10.5f, Find("Main Camera").GetComponent<Camera>().orthographicSize);
    }

    [Fact]
    public void EnemyPatrolsStopsAtALedgeAndTurns()
    {
        Start("1");
        Do("run 30");
        Assert.True(Body("enemy").angularVelocity.z > 0);
        // Placed at (27, 9), the enemy logs Stop within a frame, and after 30 more frames its spin
        // is falling, so it has turned.
        Assert.Contains("Stop", Said("place enemy 27 9 0; run 1"));
        Do("run 30");
        var spin = Body("enemy").angularVelocity.z;
        Do("run 1");
        Assert.True(Body("enemy").angularVelocity.z < spin);
    }

    [Fact]
    public void EnemySideContactsHurtPushAndTurnItAndAStompKillsIt()
    {
        Start("1");
        Do("run 1; contact enemy Player 1 0 0 3");
        Assert.Equal(4, Ball.live);
        // A contact normal of +x sets the player's velocity to (-10, 10).
        Assert.Equal("(-10.0, 10.0, 0.0)", Body("Player").velocity.ToString());
        var spin = Body("enemy").angularVelocity.z;
        Do("run 1");
        Assert.True(Body("enemy").angularVelocity.z < spin);
        Do("contact enemy Player -1 0 0 3");
        Assert.Equal(3, Ball.live);
        // The velocity (0, 20) is the earlier (-10, 10) plus a mirrored push of (10, 10), since
        // the stub's Rigidbody only adds to velocity and the host has not moved it since.
        Assert.Equal("(0.0, 20.0, 0.0)", Body("Player").velocity.ToString());
        spin = Body("enemy").angularVelocity.z;
        Do("run 1");
        Assert.True(Body("enemy").angularVelocity.z > spin);
        // A stomp, with two downward contact points, kills the enemy without costing a heart,
        // counts it on the door and leaves an effect.
        Stomp("enemy");
        Do("run 1");
        Assert.Null(Find("enemy"));
        Assert.Equal(3, Ball.live);
        Assert.Equal(1, Door.enemys);
        Assert.NotNull(Find("effect(Clone)"));
    }

    [Fact]
    public void FlyingEnemyPatrolsInUpdateAndCannotBeKilled()
    {
        Start("1");
        // With time stopped the ground enemy's spin stays 0 while the flyer's still grows, the
        // difference the test's name puts down to patrolling in Update.
        Time.timeScale = 0;
        Do("run 30");
        Assert.True(Body("flyer").angularVelocity.z > 0);
        Assert.Equal(0, Body("enemy").angularVelocity.z);
        Time.timeScale = 1;
        Assert.Contains("Stop", Said("place flyer 37 11.5 0; run 1"));
        Time.timeScale = 1;
        // A contact from above does not kill the flyer and costs no heart, unlike the ground
        // enemy, but a side contact still costs one.
        Do("contact flyer Player 0 -1 0 3; run 1");
        Assert.NotNull(Find("flyer"));
        Assert.Equal(5, Ball.live);
        Do("contact flyer Player 1 0 0 3");
        Assert.Equal(4, Ball.live);
    }

    [Fact]
    public void BossRollsRightHurtsAnUprightStomperAndDiesToOnePastItsTilt()
    {
        Start("1");
        Do("run 40");
        var spin = Body("boss").angularVelocity.z;
        Do("run 1");
        Assert.True(Body("boss").angularVelocity.z < spin);
        // Stomping the upright boss costs the player a heart and leaves the boss alive.
        Stomp("boss");
        Assert.Equal(4, Ball.live);
        Assert.NotNull(Find("boss"));
        // Placed with a fourth value of 150, the boss counts as tilted past its limit, and the
        // same stomp then destroys it and finalwall, counts it once and reports the achievement's
        // full progress once.
        Do("place boss 85 1 0 150");
        Stomp("boss");
        Do("run 1");
        Assert.Null(Find("boss"));
        Assert.Null(Find("finalwall"));
        Assert.Equal(4, Ball.live);
        Assert.Equal(1, Door.enemys);
        Assert.Equal(1, Count("progress 100 on ACHIEVEMENT_ID"));
    }

    [Fact]
    public void BossMayHopWhileThePlayerHoldsJumpAndItTouchesSomething()
    {
        Start("1");
        Do("run 1; down 1 895 75; run 5");
        // Holding jump alone gives the boss no hop while it touches nothing.
        Assert.Equal(0, Body("boss").velocity.y);
        Do("contact boss ground 0 -1 0 1");
        // The loop allows up to 200 frames of staying on the ground because the hop is not taken
        // on every such frame.
        for (var n = 0; n < 200 && Body("boss").velocity.y == 0; n++)
            Do("stay boss ground; run 1");
        Assert.Equal(10, Body("boss").velocity.y);
    }

    [Fact]
    public void CoinsSpawnAbovePlatformsAndCountWhenThePlayerTouchesThem()
    {
        Start("1");
        // Coins are spawned at (10, 7) and (18, 7), and touching one removes it, counts it on the
        // door and leaves an effect.
        Assert.Equal(new[] { "(10.0, 7.0, 0.0)", "(18.0, 7.0, 0.0)" }, GameObject.FindGameObjectsWithTag("Coin").Select(c => c.transform.position.ToString()));
        Do("contact Player coin(Clone) 0 1 0 1; run 1");
        Assert.Single(GameObject.FindGameObjectsWithTag("Coin"));
        Assert.Equal(1, Door.coins);
        Assert.NotNull(Find("effect(Clone)"));
    }

    [Fact]
    public void LandingOnAPrisonFreesItsPrisonerWhoHopsAfterLandingsAndGoesOffScreen()
    {
        Start("1");
        // A side contact with normal +x leaves the prison standing.
        Do("run 1; place Player 44 1 0; contact Player prison 1 0 0 1; run 1");
        Assert.NotNull(Find("prison"));
        // A landing from above at relative speed 5 frees the prisoner, counts it and bounces the
        // player upward at 15.
        Do("end Player prison; place Player 45 2.5 0; contact Player prison 0 -1 0 5; run 1");
        Assert.Null(Find("prison"));
        Assert.Equal(1, Door.prisoners);
        Assert.Equal(15, Body("Player").velocity.y);
        Do("contact Player prisoner(Clone) 0 1 0 1; run 230");
        // The prisoner hops only after landings: 230 frames after the player's touch it is still
        // at rest.
        Assert.Equal(0, Body("prisoner(Clone)").velocity.y);
        Do("contact prisoner(Clone) ground 0 -1 0 1; run 149");
        // After its ground contact, 149 frames pass without a hop, and by 80 frames more it hops
        // at 5.
        Assert.Equal(0, Body("prisoner(Clone)").velocity.y);
        Do("run 80");
        Assert.Equal(5, Body("prisoner(Clone)").velocity.y);
        // 25 frames off screen followed by being seen again keep the prisoner, while 51 frames off
        // screen in a row remove it.
        Do("invisible prisoner(Clone); run 25; visible prisoner(Clone); run 30");
        Assert.NotNull(Find("prisoner(Clone)"));
        Do("invisible prisoner(Clone); run 51");
        Assert.Null(Find("prisoner(Clone)"));
    }

    [Fact]
    public void MineThrowsOnlyWhatLandsOnItFromAbove()
    {
        Start("1");
        // A side contact at (54, 0.75) leaves the mine, and the crate is first placed at 57 so the
        // blast has a second body to throw.
        Do("run 1; place crate 57 1 0; place Player 54 0.75 0; contact Player mine 1 0 0 1; run 1");
        Assert.NotNull(Find("mine"));
        Do("place Player 55 2 0; contact Player mine 0 -1 0 1; run 1");
        Assert.Null(Find("mine"));
        // Landing from above at (55, 2) destroys the mine and sets the player's velocity to
        // exactly (0, 15, 0) rather than adding to it.
        Assert.Equal("(0.0, 15.0, 0.0)", Body("Player").velocity.ToString());
        Assert.True(Body("crate").velocity.y > 0);
    }

    [Fact]
    public void CrateShowsItsDamageByThirdsAndExplodesWhenSpent()
    {
        Start("1");
        Do("run 1; contact crate Player 1 0 0 1");
        // The crate's texture follows the damage taken: relative speed 1 shows crate 1, 3 more
        // shows crate 2, and 7 more spends it.
        Assert.Equal("crate 1", Find("crate").renderer.material.mainTexture.name);
        Do("contact crate Player 1 0 0 3");
        Assert.Equal("crate 2", Find("crate").renderer.material.mainTexture.name);
        // The spent crate explodes, pushing the player placed at 62 toward +x and leaving an
        // effect.
        Do("place Player 62 1 0; contact crate Player 1 0 0 7; run 1");
        Assert.Null(Find("crate"));
        Assert.True(Body("Player").velocity.x > 0);
        Assert.NotNull(Find("effect(Clone)"));
    }

    [Fact]
    public void BreakingFloorCracksOnceThenFallsAfterItsDelay()
    {
        Start("1");
        // Two landings on the floor give only one crack sound. After 48 frames it is still
        // kinematic, and within 3 more frames it breaks and stops being kinematic.
        Do("contact Player badfloor 0 -1 0 1; contact Player badfloor 0 -1 0 1; run 48");
        Assert.Equal(1, Count("sound crack"));
        Assert.True(Body("badfloor").isKinematic);
        Do("run 3");
        Assert.Contains("sound break", Log);
        Assert.False(Body("badfloor").isKinematic);
        Assert.True(Body("badfloor").velocity.y > 0);
    }

    [Fact]
    public void MovingPlatformRunsToItsTargetAndBackOnlyWhileTimeRuns()
    {
        Start("1");
        Do("run 100");
        // After 100 frames the platform is near y 4 and stays there while timeScale is 0.
        Assert.Equal(4, Find("movedplatform").transform.position.y, 1);
        Time.timeScale = 0;
        Do("run 10");
        Assert.Equal(4, Find("movedplatform").transform.position.y, 1);
        Time.timeScale = 1;
        Do("run 160");
        var high = Find("movedplatform").transform.position.y;
        Do("run 10");
        // 160 frames later it is above 6.5 and then moving down again, so it turns at its target.
        Assert.True(high > 6.5 && Find("movedplatform").transform.position.y < high);
    }

    [Fact]
    public void KillZoneCountsEnemiesAndDestroysAllThatEnters()
    {
        Start("1");
        // The kill zone destroys both the enemy and the player, and only the enemy is counted on
        // the door.
        Do("contact enemy diezone 0 -1 0 1; contact Player diezone 0 -1 0 1; run 1");
        Assert.Null(Find("enemy"));
        Assert.Null(Find("Player"));
        Assert.Equal(1, Door.enemys);
    }

    [Fact]
    public void PropsHelpSlidesCloudsAndBallFaces()
    {
        Start("1");
        Do("run 1");
        // slide1 is gone after the first frame, and slide2 appears while the player stays on help
        // and goes when that contact ends.
        Assert.Null(Find("slide1"));
        Do("contact Player help 0 0 0 0; stay Player help");
        Assert.NotNull(Find("slide2"));
        Do("end Player help");
        Assert.Null(Find("slide2"));
        // The clouds were simulated 2000 seconds ahead, and the princess is set to ignore
        // collisions with both the player and the boss.
        Assert.Equal(2000, Find("clouds").GetComponent<ParticleEmitter>().simulated);
        Assert.True(Physics.Ignored(Find("princess").collider, Find("Player").collider));
        Assert.True(Physics.Ignored(Find("princess").collider, Find("boss").collider));
        Do("run 210");
        // After 210 frames the ball shows the face 3 texture.
        Assert.Equal("face 3", Find("Player").renderer.material.mainTexture.name);
    }

    [Fact]
    public void EnteringTheOpenedDoorOpensTheWinMenuAndItsPlayLoadsTheNextLevel()
    {
        Start("1");
        // Entering the door before the prisoner is freed opens no menu.
        Do("run 1; place Player 100 1 0; contact Player Door 1 0 0 1; run 1");
        Assert.Null(Find("winmenu(Clone)"));
        Win();
        var menu = Find("winmenu(Clone)").transform;
        Assert.Equal("door open", Find("Door").renderer.material.mainTexture.name);
        Assert.Equal(0, Time.timeScale);
        // With one prisoner freed the menu shows it as digits 0 and 1, level 1 is saved with
        // rating 1, key "2" is set and the score 10 is reported.
        Assert.Equal(new[] { "digit 0", "digit 1" }, new[] { "pr1", "pr2" }.Select(n => menu.FindChild(n).guiTexture.texture.name));
        Assert.Equal(1, PlayerPrefs.GetInt("1"));
        Assert.True(PlayerPrefs.HasKey("2"));
        Assert.Contains("score 10 to LEADERBOARD_SCORE_ID", Log);
        // The menu's button at (725, 140) loads level 2, which takes effect within the 60 frames
        // run after it.
        Tap(725, 140);
        Do("run 60");
        Assert.Equal("2", Application.loadedLevelName);
    }

    [Fact]
    public void WinMenuShowsCountsAsTwoDigitsAndRatesByTheShareCollected()
    {
        Start("1");
        // The door's counts can be set directly, so the menu shows 3 enemies as digits 0 and 3 and
        // 27 coins as 2 and 7, and level 1 is rated 2.
        Door.coins = 27;
        Door.enemys = 3;
        Win();
        var menu = Find("winmenu(Clone)").transform;
        Assert.Equal(new[] { "digit 0", "digit 3", "digit 2", "digit 7" }, new[] { "en1", "en2", "co1", "co2" }.Select(n => menu.FindChild(n).guiTexture.texture.name));
        Assert.Equal(2, PlayerPrefs.GetInt("1"));
        Assert.Equal("star3", menu.FindChild("star3").guiTexture.texture.name);
        // PlayerPrefs outlive Start, which is why Coins grows from 27 to 29 on the second win and
        // Score from 5 to 7 on the third.
        Assert.Equal(27, PlayerPrefs.GetInt("Coins"));
        Start("1");
        // Killing all three enemies and collecting both spawned coins gives rating 3 and the full
        // star texture.
        Do("contact enemy diezone 0 0 0 0; contact flyer diezone 0 0 0 0; contact boss diezone 0 0 0 0; run 1");
        Do("contact Player coin(Clone) 0 0 0 0; run 1; contact Player coin(Clone) 0 0 0 0; run 1");
        Win();
        Assert.Equal(3, PlayerPrefs.GetInt("1"));
        Assert.Equal("star", Find("winmenu(Clone)").transform.FindChild("star3").guiTexture.texture.name);
        Assert.Equal(29, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(5, PlayerPrefs.GetInt("Score"));
        Start("1");
        Door.coins = 1;
        Win();
        Assert.Equal(7, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void WinMenuReplaysOrOpensTheMap()
    {
        Start("1");
        Win();
        // On the win menu, (500, 140) replays level 1 and removes the menu, while (275, 140) opens
        // the level map.
        Tap(500, 140);
        Do("run 60");
        Assert.Equal("1", Application.loadedLevelName);
        Assert.Null(Find("winmenu(Clone)"));
        Win();
        Tap(275, 140);
        Do("run 60");
        Assert.Equal("levels", Application.loadedLevelName);
    }

    [Fact]
    public void WithThePlayerGoneTheLoseMenuOpensAfterHalfASecondToReplayOrOpenTheMap()
    {
        Start("1");
        // After the player falls into the kill zone, the lose menu is still absent 10 frames later
        // and present by 30, the half second of the test's name.
        Do("contact Player diezone 0 -1 0 1; run 10");
        Assert.Null(Find("losemenu(Clone)"));
        Do("run 20");
        Assert.NotNull(Find("losemenu(Clone)"));
        Assert.Contains("sound lose", Log);
        // On the lose menu, (625, 140) replays the level with a new Player, while (375, 140) opens
        // the level map.
        Tap(625, 140);
        Do("run 60");
        Assert.NotNull(Find("Player"));
        Do("run 1; contact Player diezone 0 -1 0 1; run 30");
        Tap(375, 140);
        Do("run 60");
        Assert.Equal("levels", Application.loadedLevelName);
    }
}
