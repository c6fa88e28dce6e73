// The rules the jobs rest on: flight, landing and crashes, waves and targets, rewards, level select.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Ends in ';' so further commands can be appended straight after it.
    /// </summary>
    const string SecondMission = "tap play;tap campaignTile;tap 2;";

    /// <summary>Flies back to the runway by hand: slows down, turns to it, glides down the slope and puts the gear down.</summary>
    static void LandByHand(Player p)
    {
        Vector3 runway = Main.instance.homeBase.anchor.position;
        // The left pad is held down for two seconds before steering starts.
        p.Run("pad left 0 -1;wait 2;pad left off");
        bool gear = false;
        // At most 900 steps of 0.1 s, about 90 seconds of game time; the loop stops once the jet
        // is landed or its state leaves NORMAL, for example when it falls.
        for (int i = 0; i < 900 && !Play.Jet.isLanded && Play.Jet.state == Aircraft.NORMAL; i++)
        {
            Vector3 to = runway - Play.Jet.transform.position;
            float distance = new Vector2(to.x, to.z).magnitude;
            // Angle from the heading to the runway, wrapped into -180..180; adding 540 keeps the
            // sum non-negative, so % gives no negative result. Example: runway at 10°, heading
            // 350°: 10 - 350 + 540 = 200, 200 % 360 = 200, 200 - 180 = 20, a 20° turn to the
            // right.
            float bearing = (Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg - Play.Jet.transform.eulerAngles.y + 540) % 360 - 180;
            float height = Play.Jet.wheelPos.position.y - runway.y;
            // Descends only while above a 15% slope. Example: 1000 units out, it pushes down at
            // -0.4 while the wheels are more than 150 units above the runway, and flies level
            // below that.
            float y = height > distance * 0.15f ? -0.4f : 0;
            // The gear is tapped once, the first time the jet is within 600 units; the flag stops
            // a second tap from toggling it back.
            if (distance < 600 && !gear)
            {
                p.Run("tap landingGear");
                gear = true;
            }
            // Steering is proportional and capped: 15° off gives 0.5, and 24° or more gives the
            // 0.8 limit.
            p.Run("pad right " + Mathf.Clamp(bearing / 30, -0.8f, 0.8f) + " " + y + ";wait 0.1");
        }
        p.Run("pad right off");
    }

    [Fact]
    public void LandingByHandOnTheBaseAfterVictoryOpensTheSuccessScreen()
    {
        Player p = Play.Start();
        p.Run(Play.Training);
        LandByHand(p);
        Assert.True(Play.Jet.isLanded);
        // The landing must be on the home base itself, not on some other airport.
        Assert.Same(Main.instance.homeBase, Play.Jet.arrivingAirport);
        Assert.Contains("Mission complete", p.Run("wait 5"));
        Assert.Equal(Aircraft.COMPLETE, Play.Jet.state);
    }

    [Fact]
    public void NoLiftOffBelowTheLeastFlyingSpeed()
    {
        Player p = Play.Start("flightTime=100");
        // Half input on the left pad for 0.6 s, then full right pad for 3 s; the jet must stay on
        // the ground, with its forward force at least 1 and no more than the least flying speed.
        p.Run(SecondMission + "pad left 0 0.5;wait 0.6;pad left off;pad right 0 1;wait 3");
        Assert.True(Play.Jet.isLanded);
        Assert.InRange(Play.Jet.forceFoward, 1, Play.Jet.minFowardSpeed);
    }

    [Fact]
    public void TouchdownWithTheGearDownBeforeVictoryLandsWithoutSuccess()
    {
        Player p = Play.Start("flightTime=100");
        // After takeoff the left pad is pulled fully down and the right pad slightly down for 4 s,
        // bringing the jet to the ground before any enemy is shot.
        p.Run(SecondMission + Play.TakeOff + ";pad left 0 -1;pad right 0 -0.3;wait 4;pad left off;pad right off");
        Assert.True(Play.Jet.isLanded);
        Assert.Equal(Aircraft.NORMAL, Play.Jet.state);
        // The touchDown marker may show in the console log or on the screen, so both are searched.
        Assert.Contains("touchDown", Play.Log.ToString() + Player.Show());
        p.Run("wait 5");
        // Five seconds later the jet has stopped and is still NORMAL, so landing before victory
        // neither completes the mission nor crashes.
        Assert.Equal(0, Play.Jet.forceFoward);
        Assert.Equal(Aircraft.NORMAL, Play.Jet.state);
    }

    [Fact]
    public void TooSteepATouchdownCrashesOnTheGround()
    {
        Player p = Play.Start("flightTime=100");
        // No landingGear tap follows TakeOff here, so the gear is still down, and the full dive
        // must end as a fall on land rather than in the water.
        p.Run(SecondMission + Play.TakeOff + ";pad right 0 -1;wait 3");
        Assert.True(Play.Jet.wheelDown);
        Assert.Equal(Aircraft.FALLING, Play.Jet.state);
        Assert.False(Play.Jet.inWater);
    }

    [Fact]
    public void CrashAlertWhenLowAndSinkingFast()
    {
        Player p = Play.Start("flightTime=100");
        string s = p.Run(SecondMission + Play.TakeOff + ";tap landingGear;pad right 0 1;wait 2;pad right 0 -1");
        // Polls in 0.1 s steps, up to 50 times (5 s), until the warning shows; the next asserts
        // check that it came while the jet was still flying.
        for (int i = 0; i < 50 && !s.Contains("crashWarning (480,420): PULL UP"); i++) s = p.Run("wait 0.1");
        Assert.Contains("crashWarning (480,420): PULL UP", s);
        Assert.Equal(Aircraft.NORMAL, Play.Jet.state);
        Assert.True(Play.Jet.inDanger > 0);
    }

    [Fact]
    public void RollingOffTheRunwayEndsInTheSeaAndTheFailScreen()
    {
        Player p = Play.Start("flightTime=100");
        // Full left pad with no steering for 8 s carries the jet off the runway and into the
        // water.
        p.Run(SecondMission + "pad left 0 1;wait 8");
        Assert.True(Play.Jet.inWater);
        // The fail screen is expected 2.5 s after the jet lands in the water, and its menu button
        // leads back to the level list.
        Assert.Contains("Mission failed", p.Run("pad left off;wait 2.5"));
        Assert.Contains("campaignTile", p.Run("tap menu"));
    }

    [Fact]
    public void EnemyMissileWarnsThenHitsAndFails()
    {
        Player p = Play.Start("flightTime=3250");
        // Level 11 is reached by paging three times; a full right pad input is then held.
        p.Run("tap play;tap campaignTile;tap nextPage;tap nextPage;tap nextPage;tap 11;" + Play.TakeOff + ";pad right 1 0");
        bool warned = false;
        // Waits in one-second steps, up to 120 s, while the jet still flies; a warning on any of
        // these screens counts.
        for (int i = 0; i < 120 && Play.Jet.state == Aircraft.NORMAL; i++) warned |= p.Run("wait 1").Contains("warning (480,470): MISSILE WARNING");
        Assert.True(warned);
        Assert.Equal(Aircraft.FALLING, Play.Jet.state);
        Assert.Contains("Mission failed", p.Run("wait 2.5"));
    }

    [Fact]
    public void EmptyFuelFailsTheEngineOnlyInTheAir()
    {
        Player p = Play.Start("flightTime=100");
        // The second mission's timer is set to 4 before it starts, so its jet should get a fuel
        // time of 4.
        Main.instance.jetplaneMissions[1].timer = 4;
        // The ternary only makes the commands run before fuelTimeMax is read.
        Assert.Equal(4, p.Run(SecondMission + "wait 5").Length > 0 ? Play.Jet.fuelTimeMax : 0);
        // Five seconds on the ground outlast the 4 s of fuel, yet no engine failure is shown while
        // the jet is not flying.
        Assert.DoesNotContain("ENGINE FAILURE", Player.Show());
        string s = p.Run(Play.TakeOff + ";wait 5");
        Assert.True(s.Contains("warning (480,470): ENGINE FAILURE"), s);
        Assert.Contains("engineExplode", s);
    }

    [Fact]
    public void GearDownTurnsAtHalfTheRate()
    {
        Player p = Play.Start("flightTime=100");
        // Holds a steady turn for a second first, so both rates are measured mid-turn.
        p.Run(SecondMission + Play.TakeOff + ";pad right 0.8 0;wait 1");
        float start = Play.Jet.transform.eulerAngles.y;
        p.Run("wait 1");
        float gearDown = Play.Jet.transform.eulerAngles.y - start;
        p.Run("tap landingGear;wait 1");
        start = Play.Jet.transform.eulerAngles.y;
        p.Run("wait 1");
        // The turn with the gear tapped up must be twice the earlier one, to one decimal place.
        Assert.Equal(2 * gearDown, Play.Jet.transform.eulerAngles.y - start, 1);
    }

    /// <summary>
    /// The 0.02 s step lets the game run between removing the jet and telling the mission, so
    /// counts taken afterwards see it gone.
    /// </summary>
    static void Kill(Player p, enemyJet enemy)
    {
        enemy.destroy();
        p.Run("wait 0.02");
        Play.Mission.enemyDestroyed();
    }

    [Fact]
    public void WavesRefillToEightUntilTheQueueEndsThenTheSkyIsClear()
    {
        Player p = Play.Start("flightTime=2700");
        p.Run("tap play;tap campaignTile;tap nextPage;tap nextPage;tap nextPage;tap 10;wait 0.1");
        // After each of the first two kills the count is back at eight; the next eight kills then
        // empty the sky, ten kills in all.
        Kill(p, Object.FindObjectsOfType<enemyJet>()[0]);
        Assert.Equal(8, Object.FindObjectsOfType<enemyJet>().Length);
        Kill(p, Object.FindObjectsOfType<enemyJet>()[0]);
        Assert.Equal(8, Object.FindObjectsOfType<enemyJet>().Length);
        for (int left = 7; left >= 0; left--)
        {
            Assert.True(Play.Mission.freeFlight);
            Kill(p, Object.FindObjectsOfType<enemyJet>()[0]);
            Assert.Equal(left, Object.FindObjectsOfType<enemyJet>().Length);
        }
        // Once the queue is used up the mission leaves free flight and sends the jet back to the
        // airport it started from.
        Assert.False(Play.Mission.freeFlight);
        Assert.Same(Play.Mission.spawnAirport, Play.Mission.targetAirport);
    }

    [Fact]
    public void FreeFlightWavesNeverEnd()
    {
        Player p = Play.Start("flightTime=400");
        p.Run("tap play;tap freeFlightTile;wait 0.1");
        int count = Object.FindObjectsOfType<enemyJet>().Length;
        // Twenty kills, and the sky must still have enemies.
        for (int i = 0; i < 20; i++) Kill(p, Object.FindObjectsOfType<enemyJet>()[0]);
        Assert.NotEmpty(Object.FindObjectsOfType<enemyJet>());
        Assert.True(Play.Mission.freeFlight);
    }

    [Fact]
    public void LockedTargetsAreTakenInTurn()
    {
        Player p = Play.Start("flightTime=2700");
        p.Run("tap play;tap campaignTile;tap nextPage;tap nextPage;tap nextPage;tap 10;wait 0.1");
        enemyJet[] enemies = Object.FindObjectsOfType<enemyJet>();
        // With no enemy locked there is no target.
        Assert.Null(Play.Mission.getTarget());
        enemies[1].isLocked = enemies[4].isLocked = true;
        // Six requests must return only the two locked jets, and each of them at least once.
        Transform[] shots = Enumerable.Range(0, 6).Select(i => Play.Mission.getTarget()).ToArray();
        Assert.All(shots, t => Assert.True(t == enemies[1].transform || t == enemies[4].transform));
        Assert.Contains(enemies[4].transform, shots);
        Assert.Contains(enemies[1].transform, shots);
        // Touching enemy jets don't collide; two player missiles bring an elite down.
        enemies[2].transform.position = enemies[3].transform.position;
        for (int i = 0; i < 2; i++)
        {
            // Each missile starts at enemy 1's position, with a 0.1 s step between the two, so
            // each one hits.
            missileHandler missile = (missileHandler)Object.Instantiate(Main.instance.missile, enemies[1].transform.position, Quaternion.identity);
            missile.init(enemies[1].transform, 100, 300, true);
            p.Run("wait 0.1");
        }
        // Enemies 2 and 3 share a position and still keep health 2, while enemy 1 is brought down
        // to 0.
        Assert.Equal(2, enemies[2].health);
        Assert.Equal(2, enemies[3].health);
        Assert.Equal(0, enemies[1].health);
        // A wreck explodes after its fall, and the explosion stays to be seen.
        enemies[5].health = 0;
        // After 2.1 s a BigExplosion clone must still exist within one unit of the wreck.
        p.Run("wait 2.1");
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "BigExplosion(Clone)" && (t.position - enemies[5].transform.position).magnitude < 1);
    }

    [Fact]
    public void RandomMissionRewardGrowsWithTheSquareOfEachEnemyType()
    {
        Player p = Play.Start();
        for (int i = 0; i < 20; i++)
        {
            MissionObject mission = Main.instance.gameScreen.generateRandomMission(Main.AIRLINER_TYPE);
            // Each enemy adds 50 plus ten times its type squared; types 0 and 2 give 50 + 90 =
            // 140, and a requirement of (int)(140 * 2.5) = 350.
            int reward = mission.enemyAIList.Sum(type => 50 + type * type * 10);
            Assert.Equal(reward, mission.flightReward);
            Assert.Equal((int)(reward * 2.5f), mission.flightRequirement);
            Assert.InRange(mission.enemyAIList.Count, 1, 14);
            Assert.Equal(Weather.SAND, mission.weather);
            Assert.Same(Main.instance.homeBase, mission.targetAirport);
            // Each generated mission is destroyed so the twenty of them don't pile up in the
            // scene.
            Object.Destroy(mission.gameObject);
        }
    }

    [Fact]
    public void ReplayingAnEarlierLevelKeepsTheCampaignProgress()
    {
        // Progress already past the first level; replaying training must leave it at 1 and add the
        // reward, taking flightTime from 100 to 200.
        Player p = Play.Start("flightTime=100", "airlinerCompleted=1");
        p.Run(Play.TrainingWon);
        Assert.Equal(1, Main.instance.airlinerCompleted);
        Assert.Contains("flightTime=200", Play.Saved);
    }

    [Fact]
    public void AdvertChangesOnALaterReturnToTheMenu()
    {
        Player p = Play.Start();
        // The advert changes on each return from play to the menu, and after three returns the
        // first one shows again.
        Assert.Contains("advert (480,610): Harbour Pilot", Player.Show());
        Assert.Contains("advert (480,610): Desert Convoy", p.Run("tap play;tap back"));
        Assert.Contains("advert (480,610): Rescue Chopper", p.Run("tap play;tap back"));
        Assert.Contains("advert (480,610): Harbour Pilot", p.Run("tap play;tap back"));
    }

    [Fact]
    public void UnreadableAdvertAddressLeavesTheAdvertBlankAndTheGameRunning()
    {
        // A path that cannot be read must leave the menu without an advert and without a games
        // list, while play still opens the level list.
        Player p = Play.StartWith("/nonexistent/adverts.xml");
        Assert.DoesNotContain("advert (", Player.Show());
        Assert.Contains("In-house adverts not read", Play.Log.ToString());
        Assert.DoesNotContain("games (", p.Run("tap moreGames"));
        Assert.Contains("campaignTile", p.Run("tap close;tap play"));
    }

    [Fact]
    public void WonRandomMissionGetsItsCompletedMark()
    {
        Player p = Play.Start("flightTime=100000");
        // A large flightTime is set before random level 2 is started.
        p.Run("tap play;tap randomTile;tap 2;wait 0.1");
        // Every enemy is shot before takeoff, so skipping the landing wins the mission.
        foreach (enemyJet enemy in Object.FindObjectsOfType<enemyJet>()) Kill(p, enemy);
        p.Run(Play.TakeOff + ";tap skipLanding;wait 5");
        string s = p.Run("tap menu");
        Assert.Contains("mode (480,520): Random", s);
        LevelSelectObject[] levels = Object.FindObjectsOfType<LevelSelectObject>();
        // Only tile "2" may show its completed mark.
        Assert.Equal(new[] { "2" }, levels.Where(l => l.completed.activeSelf).Select(l => l.numText.text));
    }

    [Fact]
    public void ChangeModeAndAircraftRebuildTheListAndItsTitle()
    {
        Player p = Play.Start("flightTime=250", "airlinerCompleted=1");
        p.Run("tap play;tap campaignTile");
        // changeMode toggles between Random and Campaign; the Random list has moreFlights and no
        // Training tile.
        string s = p.Run("tap changeMode");
        Assert.Contains("mode (480,520): Random", s);
        Assert.DoesNotContain("Training", s);
        Assert.Contains("moreFlights", s);
        s = p.Run("tap changeMode");
        Assert.Contains("mode (480,520): Campaign", s);
        Assert.Contains("Training", s);
        s = p.Run("tap changeAircraft");
        // Switching aircraft shows the first mission's description, and no tile is marked
        // completed.
        Assert.Contains("destination (180,340): Mission: / Destroy 1 enemy planes", s);
        Assert.DoesNotContain(Object.FindObjectsOfType<LevelSelectObject>(), l => l.completed.activeSelf);
    }

    [Fact]
    public void NextLevelAfterTheFirstCampaignWinStartsLevelTwo()
    {
        Player p = Play.Start();
        // Winning training and tapping nextLevel must load level 2 with the jet on the ground.
        p.Run(Play.TrainingWon + ";tap nextLevel");
        Assert.Equal("Destroy 2 enemy planes", Play.Mission.missionDesc);
        Assert.True(Play.Jet.isLanded);
    }

    [Fact]
    public void LockedRandomMissionIgnoresATap()
    {
        // One that only the tile's added 200 locks, shown open before that was added.
        Player p = Play.Start("flightTime=1000");
        p.Run("tap play;tap randomTile");
        LevelSelectObject locked = null;
        for (int i = 0; i < 50 && locked == null; i++)
        {
            // Pages through up to 50 sets of random flights for a tile shown locked whose
            // requirement is no more than 1200.
            locked = Object.FindObjectsOfType<LevelSelectObject>().FirstOrDefault(l => l.locked.activeSelf && l.mission.flightRequirement <= 1200);
            if (locked == null) p.Run("tap moreFlights");
        }
        // Tapping a locked tile must start no mission.
        p.Run("tap " + locked.numText.text);
        Assert.Null(Play.Mission);
    }
}
