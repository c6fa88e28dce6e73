// One test a job: each drives the game from the start program's scene with taps, pads and time.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void StartLoadsSavedProgressAndShowsTheMainMenuWithAdverts()
    {
        // The saved values are given in the key=value form of the PlayerPrefs file's lines; with
        // 300 saved, the game-mode screen reached by tapping play must show 300 as the experience.
        Player p = Play.Start("flightTime=300", "airlinerCompleted=2");
        string menu = Player.Show();
        Assert.Contains("advert (480,610): Harbour Pilot", menu);
        Assert.Contains("buttons: play, moreGames, toggleMusic, toggleSfx, capture", menu);
        // Play.Log holds printed output: the OpenURL check in a later test matches the line
        // Application.OpenURL writes to the console.
        Assert.Contains("AVAdMob started", Play.Log.ToString());
        Assert.True(AdColony.IsV4VCAvailable("zone-video"));
        Assert.Equal(2, Main.instance.airlinerCompleted);
        Assert.Contains("experience (480,570): 300 Experience", p.Run("tap play"));
    }

    [Fact]
    public void MenuTogglesMusicAndSoundEffects()
    {
        Player p = Play.Start();
        Assert.Contains("Music: OFF", p.Run("tap toggleMusic"));
        // Music off is checked on the music source and SFX off on the wind loop, so each toggle
        // must act on a different sound source.
        Assert.Equal(0, Main.instance.soundHandler.musicSource.volume);
        Assert.Contains("SFX: OFF", p.Run("tap toggleSfx"));
        Assert.Equal(0, Main.instance.soundHandler.lowWind.volume);
        // The training's first chat line plays no announcement with SFX off.
        Assert.DoesNotContain("announcement", p.Run("tap play;tap campaignTile;tap 1"));
        Assert.Contains("Music: ON", p.Run("tap backToMenu;tap back;tap toggleMusic"));
        Assert.Contains("SFX: ON", p.Run("tap toggleSfx"));
    }

    [Fact]
    public void MoreGamesListsTheInHouseGamesAndCloses()
    {
        Player p = Play.Start();
        Assert.Contains("games (480,370): Harbour Pilot / Desert Convoy / Rescue Chopper", p.Run("tap moreGames"));
        // Closing must remove the list element entirely, so no line of the dump may start with its
        // name.
        Assert.DoesNotContain("games (", p.Run("tap close"));
    }

    [Fact]
    public void GameModeTilesUnlockByExperience()
    {
        Player p = Play.Start("flightTime=250");
        string modes = p.Run("tap play");
        Assert.Contains("experience (480,570): 250 Experience", modes);
        Assert.Contains("freeFlightTileRequire (780,260): Require / 400 Experience", modes);
        // With 250 experience the random tile is open and so shows no require line, while free
        // flight still asks for 400.
        Assert.DoesNotContain("randomTileRequire", modes);
        // A locked tile ignores the tap.
        Assert.Equal(modes, p.Run("tap freeFlightTile"));
        // Opening a mode goes straight to its level list and logs an interstitial advert.
        string levels = p.Run("tap randomTile");
        Assert.Contains("mode (480,520): Random", levels);
        Assert.Contains("interstitial show", Play.Log.ToString());
    }

    [Fact]
    public void LevelSelectShowsCumulativeRequirementsCompletedMarksAndPages()
    {
        Player p = Play.Start("flightTime=250", "airlinerCompleted=2");
        string levels = p.Run("tap play;tap campaignTile");
        Assert.Contains("mode (480,520): Campaign", levels);
        Assert.Contains("destination (180,340): Mission: / Training", levels);
        Assert.Contains("required (1180,280): Required: / 450 Experience", levels);
        // Requirements add up: these two buttons ask 450 and 700, and both sit beyond x = 960, the
        // screen width, so they lie on later pages.
        Assert.Contains("required (1480,280): Required: / 700 Experience", levels);
        LevelSelectObject[] buttons = Object.FindObjectsOfType<LevelSelectObject>();
        // FindObjectsOfType lists components in the order their objects were created, which
        // Take(3) relies on; airlinerCompleted=2 shows the completed mark on the first two levels
        // only.
        Assert.Equal(new[] { true, true, false }, buttons.Take(3).Select(b => b.completed.activeSelf));
        // The locked fourth level ignores the tap.
        Assert.DoesNotContain("prevPage", levels);
        string page = p.Run("tap nextPage;wait 2;tap 4");
        Assert.Null(Play.Mission);
        Assert.Contains("mode (480,520): Campaign", page);
        Assert.Contains("prevPage", page);
        // After the two-second wait the page slide has come to rest with the holder at about -10
        // in x, within 0.1 either way.
        Assert.InRange(Main.instance.levelSelect.holder.position.x, -10.1f, -9.9f);
        // With 250 experience, below the tile's 400, the freeFlight button on the level screen
        // still starts the Free Flight mission.
        p.Run("tap freeFlight");
        Assert.Equal("Free Flight", Play.Mission.missionDesc);
    }

    [Fact]
    public void RandomLevelsAreSortedByRewardWithTheAddedRequirement()
    {
        Player p = Play.Start("flightTime=250");
        p.Run("tap play;tap randomTile");
        // Sorting by local x puts the buttons in their on-screen order, left to right.
        LevelSelectObject[] buttons = Object.FindObjectsOfType<LevelSelectObject>().OrderBy(b => b.transform.localPosition.x).ToArray();
        Assert.Equal(15, buttons.Length);
        int[] rewards = buttons.Select(b => b.mission.flightReward).ToArray();
        Assert.Equal(rewards.OrderBy(r => r), rewards);
        // All but the first one or two need the tile's 200 more than two and a half times the reward.
        Assert.All(buttons.Skip(2), b => Assert.Equal((int)(b.mission.flightReward * 2.5f) + 200, b.mission.flightRequirement));
        p.Run("tap moreFlights");
        // moreFlights must deal a new set, so the list of rewards changes.
        Assert.NotEqual(rewards, Object.FindObjectsOfType<LevelSelectObject>().Select(b => b.mission.flightReward).ToArray());
    }

    [Fact]
    public void MissionStartsOnTheRunwayAndTakesOffWithThePads()
    {
        Player p = Play.Start("flightTime=100");
        string runway = p.Run("tap play;tap campaignTile;tap 2;wait 0.1");
        Assert.Contains("altitude (230,570): 80", runway);
        Assert.Contains("speed (130,570): 0", runway);
        Assert.Contains("gear (60,370): ON", runway);
        // Right after the start the jet stands on the runway at altitude 80, at rest, with gear
        // down and the back camera.
        Assert.Contains("camera (730,570): Back", runway);
        Assert.True(Play.Jet.isLanded);
        // Play.TakeOff is a command string spliced into the script; two seconds after it the jet
        // is airborne above 85.
        p.Run(Play.TakeOff + ";wait 2");
        Assert.False(Play.Jet.isLanded);
        Assert.True(Play.Jet.transform.position.y > 85);
        Assert.Contains("camera (730,570): Cockpit", p.Run("tap changeCamera"));
        Assert.Contains("gear (60,370): OFF", p.Run("tap landingGear;wait 1"));
        // The right pad turns the jet.
        p.Run("pad right 1 0;wait 2;pad right off");
        // Full right pad for two seconds must bring the heading to between 20 and 120 degrees.
        Assert.InRange(Play.Jet.transform.eulerAngles.y, 20, 120);
    }

    [Fact]
    public void EnemiesComeUpToEightAtOnceWithRankAndDistance()
    {
        Player p = Play.Start("flightTime=2700");
        // 2700 experience opens level 10, reached three pages on.
        string s = p.Run("tap play;tap campaignTile;tap nextPage;tap nextPage;tap nextPage;tap 10;wait 0.1");
        Assert.Equal(10, Play.Mission.enemyAIList.Count);
        // Of the mission's 10 enemies, only 8 are spawned at once.
        Assert.Equal(8, Object.FindObjectsOfType<enemyJet>().Length);
        Assert.Equal(8, s.Split('\n').Count(l => l.StartsWith("rank (") && l.EndsWith(": ELITE")));
        Assert.Equal(8, s.Split('\n').Count(l => l.StartsWith("distance (")));
        // Each elite keeps the 80 to 100 speed its rank gives.
        enemyJet[] enemies = Object.FindObjectsOfType<enemyJet>();
        Vector3[] from = enemies.Select(e => e.transform.position).ToArray();
        p.Run("wait 1");
        // The lower bound of 79.9 leaves 0.1 of slack under 80 for float error over the one-second
        // step.
        Assert.All(enemies.Select((e, i) => Vector3.Distance(from[i], e.transform.position)), d => Assert.InRange(d, 79.9f, 100));
    }

    [Fact]
    public void MissileLocksOnKillsWithAChatLineAndReloads()
    {
        Player p = Play.Start();
        p.Run("tap play;tap campaignTile;tap 1;" + Play.TakeOff + ";tap landingGear;wait 8");
        // Eight seconds after the gear goes up, the training's single enemy is locked on.
        Assert.True(Object.FindObjectsOfType<enemyJet>().Single().isLocked);
        Assert.Contains("missile (900,370): READY", p.Run("tap fireMissile"));
        // The second tap finds the missile already spent.
        Assert.Contains("missile (900,370): EMPTY", p.Run("tap fireMissile"));
        string chats = "";
        // Dumps of every half-second wait are joined, so a chat line shown at any point in those
        // four seconds counts.
        for (int i = 0; i < 8; i++) chats += p.Run("wait 0.5");
        // Any one line of enemyDownChat may be the one shown.
        Assert.Contains(Main.instance.enemyDownChat, line => chats.Contains("chat (480,540): " + line));
        string s = Player.Show();
        Assert.Contains("missile (900,370): READY", s);
        // Victory: back to the base, with its guidance.
        Assert.False(Play.Mission.freeFlight);
        Assert.Contains("returnBase (", s);
        Assert.Contains("skipLanding", s);
        Assert.Contains("airportAltitude (", s);
    }

    [Fact]
    public void LandingOpensTheSuccessScreenSavesTheRewardAndGoesOn()
    {
        Player p = Play.Start();
        string s = p.Run(Play.TrainingWon);
        Assert.Contains("successTitle (480,520): Mission complete", s);
        Assert.Contains("earned (480,380): You earned: 100 Experience", s);
        Assert.Contains("total (480,440): Total: 100 Experience", s);
        Assert.Contains("flightTime=100", Play.Saved);
        // The training rewards 100: from no experience the earned amount, the total and the saved
        // flightTime are all 100, and airlinerCompleted becomes 1.
        Assert.Contains("airlinerCompleted=1", Play.Saved);
        p.Run("tap tryAgain");
        Assert.Equal("Training", Play.Mission.missionDesc);
        Assert.True(Play.Jet.isLanded);
        // Precision 1 means the height must round to 80.0 at one decimal place.
        Assert.Equal(80, Play.Jet.transform.position.y, 1);
    }

    [Fact]
    public void AdvertBonusAddsAQuarterOnce()
    {
        Player p = Play.Start();
        string s = p.Run(Play.TrainingWon + ";tap watchAdvert;wait 0.1");
        // The bonus is a quarter of 100, so 25, and the saved total becomes 100 + 25 = 125.
        Assert.Contains("You earned: 100 Experience / 25% Extra +25", s);
        Assert.DoesNotContain("watchAdvert", s);
        Assert.Contains("flightTime=125", Play.Saved);
        Assert.Contains("V4VC SUCCESS", Play.Log.ToString());
    }

    [Fact]
    public void AdvertBonusPromptsWhenNoVideoComes()
    {
        Player p = Play.Start();
        p.Run(Play.TrainingWon);
        // Pointing the first zone at one with no video makes the advert request fail.
        AVAdColony.instance.zoneID[0] = "zone-without-video";
        string s = p.Run("tap watchAdvert");
        // Passing s as the message prints the whole screen when the check fails.
        Assert.True(s.Contains("Requesting advert..."), s);
        Assert.DoesNotContain("tryAgain", s);
        s = p.Run("wait 3.1");
        // After 3.1 seconds the request gives up with a prompt, and the try-again button only
        // comes back once it is dismissed.
        Assert.Contains("promptText (480,240): No advert available right now", s);
        s = p.Run("tap dismissPrompt");
        Assert.Contains("tryAgain", s);
        Assert.Contains("watchAdvert (480,300): Watch Advert for extra 25%?", s);
        // No bonus was paid, so the saved total stays at 100.
        Assert.Contains("flightTime=100", Play.Saved);
    }

    [Fact]
    public void UnlockAndRateScreens()
    {
        Player p = Play.Start("flightTime=150");
        string s = p.Run(Play.TrainingWon);
        Assert.Contains("unlockTitle (480,420): New mode unlocked!", s);
        // 150 saved plus the training's 100 makes 250, the experience at which earlier tests find
        // Random open.
        Assert.Contains("unlockedMode (480,370): Random", s);
        Assert.Contains("Enjoying the game?", p.Run("tap ok"));
        Assert.Contains("Please rate the game", p.Run("tap yes"));
        Assert.Contains("Thank you!", p.Run("tap rateNow"));
        Assert.Contains("OpenURL market://details?id=com.example.flightgame", Play.Log.ToString());
        // Rating now stores rated=1 in PlayerPrefs.
        Assert.Equal(1, PlayerPrefs.GetInt("rated", 0));
        Assert.DoesNotContain("Thank you!", p.Run("tap close"));
    }

    [Fact]
    public void CrashOnTheRunwayWithTheGearUpFailsAndRestarts()
    {
        Player p = Play.Start("flightTime=100");
        p.Run("tap play;tap campaignTile;tap 2;" + Play.TakeOff + ";tap landingGear;wait 1;pad right 0 -1;wait 3");
        // With the gear up, the right pad held at 0, -1 for three seconds brings the jet down to
        // FALLING over land rather than water.
        Assert.Equal(Aircraft.FALLING, Play.Jet.state);
        Assert.False(Play.Jet.inWater);
        string s = p.Run("pad right off;wait 2.5");
        // Two and a half seconds after the pad is released, the fail screen shows with an advert
        // for another game.
        Assert.Contains("failTitle (480,470): Mission failed", s);
        Assert.Contains("advert (480,610): Desert Convoy", s);
        s = p.Run("tap restart");
        Assert.True(s.Contains("altitude (230,570): 80"), s);
        // Restart puts the jet back at altitude 80 in the NORMAL state.
        Assert.Equal(Aircraft.NORMAL, Play.Jet.state);
    }

    [Fact]
    public void FreeFlightHasNoLimitsAndGoesBackToGameModes()
    {
        Player p = Play.Start("flightTime=400");
        // 400 experience meets free flight's requirement exactly, so its tile opens from the mode
        // screen.
        p.Run("tap play;tap freeFlightTile;wait 0.1");
        Assert.Equal("Free Flight", Play.Mission.missionDesc);
        Assert.Null(Play.Mission.targetAirport);
        // Free flight has no target airport and a fuel time of int.MaxValue, yet enemies still
        // appear.
        Assert.Equal(int.MaxValue, Play.Jet.fuelTimeMax);
        Assert.NotEmpty(Object.FindObjectsOfType<enemyJet>());
        string modes = p.Run("tap backToMenu");
        Assert.Contains("campaignTile", modes);
        // Leaving goes back to the mode tiles, and the mission's pads are gone from the screen.
        Assert.DoesNotContain("leftPad", modes);
    }

    [Fact]
    public void TrainingTakesOffClosesTheGearClimbsShootsTheDroneAndLands()
    {
        Player p = Play.Start();
        Assert.Contains("hintTakeOff", p.Run("tap play;tap campaignTile;tap 1"));
        // While only the takeoff hint is up, no fire button is on screen.
        Assert.DoesNotContain("fireMissile", p.Run("wait 0.1"));
        Assert.Contains("hintGear", p.Run(Play.TakeOff));
        string climb = p.Run("tap landingGear;wait 1");
        Assert.True(climb.Contains("hintClimb"), climb);
        string s = p.Run("wait 7");
        Assert.Contains("hintFire", s);
        // In the training the target's rank line reads DUMMY.
        Assert.Contains("): DUMMY", s);
        string landing = p.Run("tap fireMissile;wait 5");
        Assert.True(landing.Contains("hintLanding"), landing);
        // Landed: training over, no more hints.
        Assert.DoesNotContain("hint", p.Run("tap skipLanding;wait 0.5"));
        Assert.True(Play.Jet.isLanded);
    }

    [Fact]
    public void WeatherOfTheMissionAndWeatherPoints()
    {
        Player p = Play.Start("flightTime=250");
        p.Run("tap play;tap campaignTile;tap 3;wait 0.1");
        Assert.True(Main.instance.weather.sand.enableEmission);
        Assert.False(Main.instance.weather.rain.emit);
        // Mission 3 starts in sand with no rain and with a shaking force above zero.
        Assert.True(Play.Mission.forceShake > 0);
        // The rain point lies 3000 ahead of the runway.
        p.Run(Play.TakeOff + ";pad left 0 1;wait 1;pad left off;wait 40");
        // A second of nose-up on the left pad and then 40 seconds of flight carry the jet past
        // that point, where rain takes over from sand.
        Assert.True(Main.instance.weather.rain.emit);
        Assert.False(Main.instance.weather.sand.enableEmission);
    }

    [Fact]
    public void AutopilotFliesLevelAndTheCameraDrags()
    {
        Player p = Play.Start("flightTime=100");
        Assert.DoesNotContain("autoPilot", p.Run("tap play;tap campaignTile;tap 2;" + Play.TakeOff));
        // MissionObject.init hides the autopilot button; shown here to reach it.
        Play.HUD.autoPilotBut.SetActive(true);
        Assert.Contains("): ON", p.Run("tap autoPilot"));
        float heading = Play.Jet.transform.eulerAngles.y;
        Camera cam = Main.instance.gameCam;
        // A vertical drag pitches the view up, with no roll.
        p.Run("tap landingGear;wait 1;drag 0 200;wait 1");
        // A right vector with y near zero means the camera's horizon stays level.
        Assert.InRange(cam.transform.right.y, -0.01f, 0.01f);
        // The camera's forward y must sit at least 0.2 above that of the line to the jet's look
        // anchor.
        Assert.True(cam.transform.forward.y > (Play.Jet.lookAnchor.position - cam.transform.position).normalized.y + 0.2f);
        p.Run("pad right 1 1;wait 1;drag 200 0;wait 1");
        // With the autopilot on, a second of full right pad leaves the heading as it was, to one
        // decimal place.
        Assert.Equal(heading, Play.Jet.transform.eulerAngles.y, 1);
        Vector3 look = Play.Jet.lookAnchor.position - cam.transform.position;
        // A sideways drag turns the camera off the anchor: a dot product below 0.999 means more
        // than about 2.6 degrees apart.
        Assert.True(Vector3.Dot(cam.transform.forward, look.normalized) < 0.999f);
    }

    [Fact]
    public void EngineFailsByTheEmergencyTimer()
    {
        Player p = Play.Start();
        // Lowering the first mission's emergency timer to 5 brings the failure within the test's
        // time.
        Main.instance.jetplaneMissions[0].emergencyTimer = 5;
        // The emergency counts down once the sky is clear.
        p.Run(Play.Training);
        string s = p.Run("wait 4");
        // Four seconds later the warning shows and the danger music plays.
        Assert.True(s.Contains("warning (480,470): ENGINE FAILURE"), s);
        Assert.Contains("music: gameDangerMusic", s);
        // No thrust: it glides down.
        float height = Play.Jet.transform.position.y;
        p.Run("pad left 0 1;wait 3");
        // Even with a nose-up pad for three seconds, the jet loses height.
        Assert.True(Play.Jet.transform.position.y < height);
        // The forward force sits at the jet's minimum speed.
        Assert.Equal(Play.Jet.minFowardSpeed, Play.Jet.forceFoward, 1);
    }

    [Fact]
    public void BonusRingGateAndSpeedLimitOfTheTraining()
    {
        Player p = Play.Start();
        p.Run("tap play;tap campaignTile;tap 1;wait 0.1");
        // The training caps forward speed at 60.
        Assert.Equal(60, Play.Jet.maxFowardSpeed);
        p.Run(Play.TakeOff + ";wait 4");
        Assert.Equal(1, Play.Mission.flightBonus);
        Assert.True(Main.instance.boostEffect.enableEmission);
        // Four seconds after takeoff the jet has passed the bonus ring: one bonus, the boost
        // effect emitting and speed above the cap of 60.
        Assert.True(Play.Jet.forceFoward > 60);
        p.Run("wait 6");
        // Six seconds later the LevelEndHide objects have been destroyed.
        Assert.Empty(Object.FindObjectsOfType<LevelEndHide>());
        p.Run("tap landingGear;wait 8;tap fireMissile;wait 4;tap skipLanding;wait 5;tap tryAgain");
        // After winning and retrying, the mission must bring back exactly one LevelEndHide and one
        // bonus ring, not duplicates.
        Assert.Single(Object.FindObjectsOfType<LevelEndHide>());
        Assert.Single(Object.FindObjectsOfType<bonusRing>());
    }

    [Fact]
    public void ScreenshotHidesTheListedObjectsForItsFrame()
    {
        Player p = Play.Start("flightTime=100");
        p.Run("tap play;tap campaignTile;tap 2");
        string s = p.Run("tap capture");
        Assert.DoesNotContain("backToMenu", s);
        Assert.Contains("watermark", s);
        // One jpg named screen_shoot_* is written to the data path.
        Assert.Single(Directory.GetFiles(Play.DataPath, "screen_shoot_*.jpg"));
        s = p.Run("wait 0.02");
        // 0.02 seconds is one step, since Time.fixedDeltaTime is 0.02, and after it the hidden
        // objects are back and the watermark is gone.
        Assert.Contains("backToMenu", s);
        Assert.DoesNotContain("watermark", s);
    }

    [Fact]
    public void MusicFollowsTheScreenAndSoundsPlayOnce()
    {
        Player p = Play.Start("flightTime=100");
        Assert.Contains("music: menuMusic", Player.Show());
        string s = p.Run("tap play;tap campaignTile;tap 2;" + Play.TakeOff);
        Assert.Contains("music: gameNormalMusic", s);
        Assert.Contains("missileLaunch", p.Run("tap fireMissile"));
        // A sound shows only in the dump of the run that plays it, not 1.1 seconds later.
        Assert.DoesNotContain("missileLaunch", p.Run("wait 1.1"));
        Assert.Contains("music: menuMusic", p.Run("tap backToMenu"));
        // Music stopped by no clip plays again when its clip is asked for.
        Main.instance.soundHandler.playMusic(null);
        Main.instance.soundHandler.playMusic(Main.instance.soundHandler.menuMusic);
        Assert.True(Main.instance.soundHandler.musicSource.isPlaying);
    }

    [Fact]
    public void SeaFollowsTheCameraAndNightLightsUp()
    {
        Player p = Play.Start("flightTime=450");
        p.Run("tap play;tap campaignTile;tap 4;wait 0.1");
        Assert.Equal(0.2f, Main.instance.gameScreen.sun.intensity);
        Assert.Equal(Color.black, RenderSettings.fogColor);
        Assert.Same(Main.instance.gameScreen.nightSky, RenderSettings.skybox);
        // Level 4 is a night mission: sun at 0.2, black fog, the night skybox and the night lights
        // on.
        Assert.True(Main.instance.nightLightsOrigin.activeSelf);
        Paralax[] sea = Object.FindObjectsOfType<Paralax>();
        Assert.Equal(9, sea.Length);
        p.Run(Play.TakeOff + ";pad left 0 1;wait 1;pad left off;wait 60");
        Vector3 cam = Main.instance.gameCam.transform.position;
        Assert.True(cam.z > 4000);
        // After 60 seconds the camera is past z 4000, and every one of the nine sea tiles stays
        // within 3000 of it in z.
        Assert.All(sea, tile => Assert.InRange(tile.transform.position.z - cam.z, -3000, 3000));
        p.Run("tap backToMenu;tap campaignTile;tap 1;wait 0.1");
        Assert.Equal(0.31f, Main.instance.gameScreen.sun.intensity);
        // Back in the training by day: sun at 0.31 and the night lights off.
        Assert.False(Main.instance.nightLightsOrigin.activeSelf);
    }

    [Fact]
    public void PadsGivePositionsWithDeadZoneStraighteningAndReset()
    {
        Player p = Play.Start("flightTime=100");
        p.Run("tap play;tap campaignTile;tap 2");
        VPad pad = Main.instance.gamePad.rightPad;
        p.Run("pad right 0.2 0;wait 0.5");
        Assert.Equal(0.2f, pad.GetPosition().x, 2);
        // A push of 0.2 is reported as it is, but does not count as right.
        Assert.False(pad.GetRight());
        p.Run("pad right 0.5 -0.95;wait 1");
        Assert.Equal(0.05f, pad.GetPosition().x, 2);
        Assert.Equal(-0.95f, pad.GetPosition().y, 2);
        // At a y of -0.95 the x of 0.5 is cut to 0.05, pulling a near-vertical push toward the
        // axis, and the push counts as down.
        Assert.True(pad.GetDown());
        p.Run("pad right off");
        Assert.Equal(Vector2.zero.x, pad.GetPosition().x);
        // Letting go resets the position to zero and ends the touch.
        Assert.False(pad.IsTouching());
    }
}
