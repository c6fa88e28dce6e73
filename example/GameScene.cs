// The game's scene, built in code: what Unity would load from the scene file and its prefabs.
// No art: sprites and models are empty objects, sounds are named clips with a length.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds every object the game needs in code. Small static helpers each create one GameObject with
/// its components. BuildObjects and the builders below it then store those parts in Main's fields
/// and in the fields of the screens, so the game code can reach them through Main.instance.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// These are the experience levels that unlock each tile on the game mode screen. Tile stores
    /// them as flightTimeRequired, so the campaign tile needs 0, the random tile 200 and the free
    /// flight tile 400.
    /// </summary>
    public const int CampaignRequired = 0, RandomRequired = 200, FreeFlightRequired = 400;

    /// <summary>
    /// Every helper below ends here. An object built without a parent sits at the scene root, where
    /// localPosition is the same as its world position.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the position so that x, y and z are read relative to the
        // parent. Unity's parent setter keeps the world position, so setting the position first
        // would shift the local offset by the parent's position.
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Returns the new component, not the object. Callers reach the object through .gameObject or
    /// .transform.
    /// </summary>
    static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0) where T : Component
    {
        return Obj(name, parent, x, y, z).AddComponent<T>();
    }

    /// <summary>
    /// The text defaults to empty. Player.Show skips empty texts, so a label built this way stays
    /// out of the printout until game code writes into it.
    /// </summary>
    static tk2dTextMesh Text(string name, Transform parent, float x, float y, string text = "")
    {
        tk2dTextMesh t = Add<tk2dTextMesh>(name, parent, x, y);
        t.text = text;
        return t;
    }

    /// <summary>A tk2d button that sends the method name to the target when tapped.</summary>
    static GameObject Button(string name, Transform parent, float x, float y, GameObject target, string method)
    {
        return Clickable(Obj(name, parent, x, y), target, method);
    }

    /// <summary>
    /// Adds the tap handler to an object that already exists. Player.Find looks buttons up by this
    /// object's name, so the name passed to Obj is what the "tap" command uses.
    /// </summary>
    static GameObject Clickable(GameObject go, GameObject target, string method)
    {
        tk2dUIItem item = go.AddComponent<tk2dUIItem>();
        item.sendMessageTarget = target;
        item.SendMessageOnClickMethodName = method;
        return go;
    }

    /// <summary>
    /// Returns the same object so calls can chain. Unity's FindObjectsOfType skips inactive
    /// objects, so Player neither lists nor taps anything hidden here until it is switched on.
    /// </summary>
    static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

    /// <summary>Sets a private [SerializeField] field, as the inspector does.</summary>
    static void Set(object target, string field, object value)
    {
        // Looks the field up on the runtime type of the target. GetField returns null when no
        // field matches, and then SetValue throws a NullReferenceException, so a misspelled field
        // name fails while the scene is being built.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Aircraft.crash passes Main's damagedPrefab and explodePrefab, both built through this, to
    /// Instantiate.
    /// </summary>
    static GameObject Prefab(GameObject go) { Scene.MakePrefab(go); return go; }

    /// <summary>
    /// Makes a mono clip at 44100 samples a second with no streaming. The sample count is the
    /// length times the rate, truncated. For example, 0.3 seconds gives 13230 samples and 120
    /// seconds gives 5,292,000.
    /// </summary>
    static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }

    static ParticleSystem Effect(string name, Transform parent) { return Obj(name, parent).AddComponent<ParticleSystem>(); }

    /// <summary>Builds the scene; Awake and OnEnable run when it is done, Start on the first frame.</summary>
    public static void Build(string advertsAddress)
    {
        // The lambda captures advertsAddress and passes it through to InHouseAds.xmlAddress.
        Scene.Load(() => BuildObjects(advertsAddress));
    }

    static void BuildObjects(string advertsAddress)
    {
        // Main is created first because every later part is stored in one of its fields.
        Main main = Add<Main>("Main", null);

        // Cameras: the 3D game camera and the tk2d UI camera, 100 pixels a unit on a 960x640 screen.
        main.gameCam = Add<Camera>("GameCamera", null, 0, 100, -50);
        // The boost effect is a child of the game camera, so it moves with the view. Emission
        // starts off. Aircraft.addBoost turns it on, and Aircraft.fly turns it off when the boost
        // timer runs out.
        main.boostEffect = Effect("BoostEffect", main.gameCam.transform);
        main.boostEffect.enableEmission = false;
        Camera uiCamera = Add<Camera>("UICamera", null, 0, 0, -10);
        uiCamera.orthographic = true;
        // An orthographic size is half the view's height in world units. At 100 pixels a unit, a
        // 640-pixel screen gives 3.2, so the UI spans y from -3.2 to 3.2 and x from -4.8 to 4.8 on
        // a 960-pixel width. That is why the positions below stay within about ±4.5 and ±3.
        uiCamera.orthographicSize = Screen.height / 200f;
        main.UICam = uiCamera.gameObject.AddComponent<tk2dCamera>();
        // Player.ScreenPoint maps positions through this camera to get the pixel coordinates it
        // prints and taps at.
        uiCamera.gameObject.AddComponent<tk2dUIManager>().uiCamera = uiCamera;
        Transform ui = Obj("UI", null).transform;

        // Sound.
        SoundHandler sound = main.soundHandler = Add<SoundHandler>("SoundHandler", null);
        // Both sources are children of the SoundHandler. Player.Show lists only playing sources
        // that have no parent and share their clip's name, so these two never appear in its sound
        // list; music is reported separately.
        sound.lowWind = Add<AudioSource>("LowWind", sound.transform);
        sound.musicSource = Add<AudioSource>("Music", sound.transform);
        // Each clip has only a name and a length in seconds. The name is what Player.Show prints.
        sound.engineExplode = Clip("engineExplode", 2);
        sound.aircraftExplode = Clip("aircraftExplode", 2);
        sound.missileLaunch = Clip("missileLaunch", 1);
        sound.impacts = new[] { Clip("impact", 1) };
        sound.announcement = Clip("announcement", 1);
        sound.lockBeep = Clip("lockBeep", 0.3f);
        sound.catNormal = Clip("catNormal", 1);
        sound.catScared = Clip("catScared", 1);
        sound.waterImpact = Clip("waterImpact", 2);
        sound.alarm = Clip("alarm", 0.3f);
        sound.landingGear = Clip("landingGear", 1);
        sound.touchDown = Clip("touchDown", 1);
        sound.gameNormalMusic = Clip("gameNormalMusic", 120);
        sound.gameDangerMusic = Clip("gameDangerMusic", 120);
        sound.menuMusic = Clip("menuMusic", 120);

        // Adverts.
        AVAdMob adMob = Add<AVAdMob>("AVAdMob", null);
        Set(adMob, "bannerID", "banner-unit");
        Set(adMob, "InterstitialID", "interstitial-unit");
        AVAdColony adColony = Add<AVAdColony>("AVAdColony", null);
        adColony.versionID = "1.0";
        adColony.appID = "app";
        adColony.zoneID = new[] { "zone-video" };
        Add<InHouseAds>("InHouseAds", null).xmlAddress = advertsAddress;
        // Placed at y 2.9, just under the top edge at 3.2.
        main.adverts = Obj("Adverts", ui, 0, 2.9f);
        DynamicAds ads = main.adverts.AddComponent<DynamicAds>();
        // The advert text starts empty, so it prints only once DynamicAds fills it.
        ads.advertText = Text("advert", main.adverts.transform, 0, 0);

        // Main menu with the more games page.
        MainMenu menu = main.mainMenu = Add<MainMenu>("MainMenu", ui);
        Text("title", menu.transform, 0, 1.5f, "Fighter Jet");
        // Play and More games send their messages to Main, not to the menu.
        Button("play", menu.transform, 0, 0, main.gameObject, "initGameMode");
        Button("moreGames", menu.transform, 0, -0.8f, main.gameObject, "initMoreGames");
        // The label is a child of its button, so it sits at the button's position. Taps go to the
        // button object "toggleMusic", while the printed label is named "music".
        menu.musicText = Text("music", Button("toggleMusic", menu.transform, -2, -2, menu.gameObject, "toggleMusic").transform, 0, 0);
        menu.sfxText = Text("sfx", Button("toggleSfx", menu.transform, 2, -2, menu.gameObject, "toggleSfx").transform, 0, 0);
        menu.ads = ads;
        // The more games page is a child of the menu, so it is hidden whenever the menu is. It
        // also starts hidden itself.
        MoreGamesPage more = main.moreGames = Add<MoreGamesPage>("MoreGames", menu.transform);
        Text("moreGamesTitle", more.transform, 0, 2, "More games");
        more.gamesText = Text("games", more.transform, 0, 0.5f);
        Button("close", more.transform, 0, -2.5f, more.gameObject, "close");
        Hidden(more.gameObject);

        // Game mode screen: three tiles unlocked by experience.
        gameModeScreen mode = main.gameMode = Add<gameModeScreen>("GameMode", ui);
        mode.flightPointText = Text("experience", mode.transform, 0, 2.5f);
        mode.holder = Obj("Tiles", mode.transform).transform;
        mode.prevBut = Button("prevPage", mode.transform, -4, 0, mode.gameObject, "prevPage");
        mode.nextBut = Button("nextPage", mode.transform, 4, 0, mode.gameObject, "nextPage");
        Button("back", mode.transform, -4, 2.5f, main.gameObject, "initMainMenu");
        // The tiles sit at x -3, 0 and 3 and carry modes 0, 1 and 2. The selectors array keeps
        // that same order.
        mode.commercialNormal = Tile("campaignTile", mode.holder, -3, 0, CampaignRequired);
        mode.commercialRandom = Tile("randomTile", mode.holder, 0, 1, RandomRequired);
        mode.commercialFree = Tile("freeFlightTile", mode.holder, 3, 2, FreeFlightRequired);
        mode.selectors = new[] { mode.commercialNormal, mode.commercialRandom, mode.commercialFree };

        // Level select.
        LevelSelect levels = main.levelSelect = Add<LevelSelect>("LevelSelect", ui);
        // The level button template is built at the scene root and marked as a prefab. It is not
        // placed under the holder.
        levels.levelObj = LevelButton();
        levels.holder = Obj("Levels", levels.transform).transform;
        levels.flightTimeTxt = Text("experience", levels.transform, 0, 2.5f);
        levels.gameModeTxt = Text("mode", levels.transform, 0, 2);
        levels.moreFlightObject = Button("moreFlights", levels.transform, 0, -2.5f, levels.gameObject, "rebuild");
        levels.prevBut = Button("prevPage", levels.transform, -4.3f, 0, levels.gameObject, "prevPage");
        levels.nextBut = Button("nextPage", levels.transform, 4.3f, 0, levels.gameObject, "nextPage");
        Button("changeMode", levels.transform, -3, -2.5f, levels.gameObject, "changeMode");
        Button("changeAircraft", levels.transform, 3, -2.5f, levels.gameObject, "changeAircraft");
        Button("freeFlight", levels.transform, 3, 2.5f, levels.gameObject, "freeFlight");
        Button("back", levels.transform, -4, 2.5f, main.gameObject, "initGameMode");

        // This must run before the pads and the screenshot setup, because both read
        // main.gameScreen.
        BuildGameScreen(main, ui);

        // Virtual pads.
        main.gamePad = Add<GamePad>("GamePad", main.gameScreen.transform);
        // Aircraft.fly steers from the right pad and reads the throttle lever from the left pad's
        // y. The pads start hidden with the rest of the GamePad.
        main.gamePad.leftPad = Pad("leftPad", main.gamePad.transform, -3.6f);
        main.gamePad.rightPad = Pad("rightPad", main.gamePad.transform, 3.6f);
        Hidden(main.gamePad.gameObject);

        ScreenShooter shooter = Add<ScreenShooter>("ScreenShooter", ui);
        Button("capture", shooter.transform, 4.5f, 3, shooter.gameObject, "capture");
        shooter.notIncluded = new[] { main.gamePad.gameObject, main.gameScreen.gameInterface };
        // The watermark text starts hidden, so Player.Show doesn't print it.
        shooter.forceIncluded = new[] { Hidden(Text("watermark", shooter.transform, 3.5f, -3, "Fighter Jet").gameObject) };

        // The world: home base with its runway, weather, sea, effects and the aircraft.
        AirportData home = main.homeBase = Add<AirportData>("HomeBase", null);
        home.locationName = "Home Base";
        // Aircraft.fly takes the anchor's height as the runway height and measures horizontal
        // distance to it for detection. The spawn point is 2 units higher. The jet's wheel point
        // is 2 units below its origin, so a jet placed at the spawn point has its wheels at 78,
        // exactly on the runway.
        home.anchor = Obj("Anchor", home.transform, 0, 78, 0).transform;
        home.spawnPos = Obj("SpawnPos", home.transform, 0, 80, 0).transform;
        // The home base is also in the landing list, so Aircraft.airportBelow can find it through
        // either path.
        main.gameScreen.airlinerLandings = new[] { home };

        main.weather = Add<Weather>("Weather", null);
        // Rain uses the legacy ParticleEmitter, which Player.Show reads through emit. Sand is a
        // ParticleSystem, read through enableEmission.
        main.weather.rain = Obj("Rain", main.weather.transform).AddComponent<ParticleEmitter>();
        main.weather.sand = Effect("Sand", main.weather.transform);

        // The height of 24 matches Aircraft's seaHeight. Player.Show averages the positions of all
        // Paralax tiles to report where the sea lies.
        main.sea = Prefab(Obj("SeaTile", null, 0, 24, 0)).AddComponent<Paralax>();
        main.damagedPrefab = Prefab(Effect("Damage", null).gameObject);
        main.explodePrefab = Prefab(Effect("Explosion", null).gameObject);
        main.explodeBigPrefab = Prefab(Effect("BigExplosion", null).gameObject);
        main.ring = Ring("BonusRing", null, 0, 0, 0);
        // Ring returns the component, so the prefab call takes its gameObject on a separate line.
        Prefab(main.ring.gameObject);
        main.enemy = EnemyJet();
        main.missile = Missile();
        main.gameScreen.jetFighter = Jet();
        // The main mission has no reward and an empty enemy list, so its description reads
        // "Destroy 0 enemy planes".
        main.gameScreen.missionMain = Mission("Mission", 0, 0, 0, new int[0]);
        main.enemyDownChat = new[] { "Enemy down!", "Splash one!", "Got him, nice shot pilot!" };

        // Only the jet campaign gets the tutorial as its first mission. The other three campaigns
        // get null and start with a combat mission.
        main.jetplaneMissions = Campaign("Jet", Tutorial());
        main.privatePlaneMissions = Campaign("Private", null);
        main.heliMissions = Campaign("Heli", null);
        main.antonovMissions = Campaign("Antonov", null);
    }

    /// <summary>
    /// Every tile sends "selected" to itself and uses the airliner type. The position's y is always
    /// 0.
    /// </summary>
    static gameModeSelector Tile(string name, Transform parent, float x, int mode, int required)
    {
        gameModeSelector tile = Add<gameModeSelector>(name, parent, x, 0);
        Clickable(tile.gameObject, tile.gameObject, "selected");
        tile.mode = mode;
        tile.aircraftType = Main.AIRLINER_TYPE;
        tile.flightTimeRequired = required;
        tile.icon = tile.gameObject.AddComponent<tk2dSprite>();
        tile.titleTxt = Text(name + "Title", tile.transform, 0, 0.8f);
        tile.gameModeTxt = Text(name + "Mode", tile.transform, 0, 0.4f);
        tile.unlocked = Obj("unlocked", tile.transform);
        tile.locked = Obj("locked", tile.transform);
        // The requirement text is a child of the locked object, so it hides and shows together
        // with it.
        tile.requireTxt = Text(name + "Require", tile.locked.transform, 0, -0.6f);
        return tile;
    }

    /// <summary>
    /// Taps on a level button send "startMission" to the button itself. Player finds it by the
    /// number in numText as well as by its object name.
    /// </summary>
    static LevelSelectObject LevelButton()
    {
        LevelSelectObject level = Add<LevelSelectObject>("level", null);
        Clickable(level.gameObject, level.gameObject, "startMission");
        level.bg = level.gameObject.AddComponent<tk2dSprite>();
        level.numText = Text("number", level.transform, 0, 0.8f);
        level.locked = Obj("locked", level.transform);
        level.requirementText = Text("required", level.locked.transform, 0, -0.4f);
        level.unlocked = Obj("unlocked", level.transform);
        level.destinationText = Text("destination", level.unlocked.transform, 0, 0.2f);
        level.rewardText = Text("reward", level.unlocked.transform, 0, -0.6f);
        level.completed = Obj("completed", level.transform);
        level.completed.AddComponent<tk2dSprite>();
        Prefab(level.gameObject);
        return level;
    }

    static VPad Pad(string name, Transform parent, float x)
    {
        // Every pad sits at y -2 and takes its x from the caller.
        VPad pad = Add<VPad>(name, parent, x, -2);
        // A 2 by 2 size gives bounds extents of 1. Player's "pad" command presses at the centre
        // plus X and Y times the extents, so "pad right 0.5 1" touches 0.5 right of and 1 above
        // the right pad's centre.
        pad.gameObject.AddComponent<Renderer>().size = new Vector3(2, 2, 0);
        pad.uiItem = pad.gameObject.AddComponent<tk2dUIItem>();
        // The handle sits at z -1, in front of the pad.
        pad.handle = Obj("handle", pad.transform, 0, 0, -1).transform;
        return pad;
    }

    static void BuildGameScreen(Main main, Transform ui)
    {
        // The game screen is built at the scene root, not under UI. Its object is the message
        // target for most in-game buttons.
        GameScreen game = main.gameScreen = Add<GameScreen>("GameScreen", null);
        GameObject screen = game.gameObject;
        game.daySky = new Material { name = "daySky" };
        game.nightSky = new Material { name = "nightSky" };
        game.sun = Add<Light>("Sun", game.transform, 0, 1000, 0);
        main.nightLightsOrigin = Obj("NightLights", game.transform);
        // The runway lights share the runway anchor's height of 78.
        Add<Light>("RunwayLights", main.nightLightsOrigin.transform, 0, 78, 0);
        // The rain point keeps its default weather type, and only the snow point sets one. Both
        // lie 3000 units from the origin with a range of 800.
        WeatherPoint rain = Add<WeatherPoint>("RainPoint", game.transform, 0, 0, 3000);
        rain.range = 800;
        WeatherPoint snow = Add<WeatherPoint>("SnowPoint", game.transform, 3000, 0, 0);
        snow.weatherType = Weather.SNOW;
        snow.range = 800;
        game.weatherPoints = new[] { rain, snow };

        Hud hud = game.HUD = Add<Hud>("HUD", game.transform);
        hud.groundLine = Obj("groundLine", hud.transform);
        hud.guideLine = Obj("guideLine", hud.transform);
        hud.warningDisplay = Obj("warningDisplay", hud.transform, 0, 1.5f);
        hud.warningTxt = Text("warning", hud.warningDisplay.transform, 0, 0);
        hud.crashWarning = Text("crashWarning", hud.transform, 0, 1, "PULL UP").gameObject;
        hud.marker = Add<tk2dSprite>("marker", hud.transform);
        hud.landingGearObject = Button("landingGear", hud.transform, -4.2f, 0.5f, screen, "landingGearToggle");
        hud.landingGearStateTxt = Text("gear", hud.landingGearObject.transform, 0, 0);
        hud.missileButton = Button("fireMissile", hud.transform, 4.2f, 0.5f, screen, "fireMissile");
        hud.missileText = Text("missile", hud.missileButton.transform, 0, 0);
        hud.airportHeightObject = Obj("airportHeight", hud.transform, 3.5f, 2.5f);
        hud.altitudeAirportTxt = Text("airportAltitude", hud.airportHeightObject.transform, 0, 0);
        hud.autoPilotBut = Button("autoPilot", hud.transform, 4.2f, -0.5f, screen, "toggleAutoPilot");
        // The text starts as "OFF", matching Aircraft.init, which resets the autopilot to off.
        // Aircraft.toggleAutopilot then writes ON or OFF.
        hud.autoPilotTxt = Text("autoPilotState", hud.autoPilotBut.transform, 0, 0, "OFF");
        hud.autoLand = Button("skipLanding", hud.transform, 0, -1.5f, screen, "skipLanding");
        hud.airportGuide = Obj("airportGuide", hud.transform, -1, 0).transform;
        hud.aircraftGuide = Obj("aircraftGuide", hud.transform, 1, 0).transform;
        hud.speedTxt = Text("speed", hud.transform, -3.5f, 2.5f);
        hud.altitudeTxt = Text("altitude", hud.transform, -2.5f, 2.5f);
        hud.catChatTxt = Text("chat", hud.transform, 0, 2.2f);
        hud.returnBase = Text("returnBase", hud.transform, 0, 0, "Return to base");
        hud.cameraTxt = Text("camera", hud.transform, 2.5f, 2.5f);
        // The lock marker is built at the root and marked as a prefab rather than kept under the
        // HUD. It is only referenced through hud.lockTarget.
        lockInterface marker = hud.lockTarget = Add<lockInterface>("lockMarker", null);
        marker.levelTxt = Text("rank", marker.transform, 0, 0.3f);
        marker.lockFar = Obj("lockFar", marker.transform);
        marker.distanceTxt = Text("distance", marker.lockFar.transform, 0, -0.3f);
        marker.lockClose = Obj("lockClose", marker.transform);
        Prefab(marker.gameObject);

        game.gameInterface = Obj("GameInterface", game.transform);
        Button("changeCamera", game.gameInterface.transform, 2.5f, 2.9f, screen, "changeCamera");
        Button("backToMenu", game.gameInterface.transform, -4.5f, 2.9f, screen, "backToMenu");

        game.failScreen = Obj("FailScreen", game.transform);
        Text("failTitle", game.failScreen.transform, 0, 1.5f, "Mission failed");
        Button("restart", game.failScreen.transform, -1.5f, -1, screen, "restart");
        // From the fail screen, restart goes to the game screen, but the menu button sends
        // initGameModeAdvert to Main.
        Button("menu", game.failScreen.transform, 1.5f, -1, main.gameObject, "initGameModeAdvert");

        SuccessScreen success = game.successScreen = Add<SuccessScreen>("SuccessScreen", game.transform);
        GameObject ok = success.gameObject;
        Text("successTitle", ok.transform, 0, 2, "Mission complete");
        success.totalTimeText = Text("total", ok.transform, 0, 1.2f);
        success.gainedTimeText = Text("earned", ok.transform, 0, 0.6f);
        success.requestText = Text("watchAdvert", ok.transform, 0, -0.2f);
        // The watch-advert text is itself the tap target. It sends addBonus to the success screen.
        Clickable(success.requestText.gameObject, ok, "addBonus");
        success.tryAgainButton = Button("tryAgain", ok.transform, -2, -1.5f, screen, "restart");
        success.nextLevelButton = Button("nextLevel", ok.transform, 2, -1.5f, main.gameObject, "nextLevel");
        Button("menu", ok.transform, 0, -2.5f, screen, "backToMenu");
        success.prompt = Obj("prompt", ok.transform);
        Text("promptText", success.prompt.transform, 0, -0.8f, "No advert available right now");
        Button("dismissPrompt", success.prompt.transform, 0, -1.3f, ok, "dismissPrompt");

        // The rate screen is nested in the success screen and holds four sub-screens. Each
        // sub-screen's buttons send their messages to the rate screen.
        rateScreen rate = success.RateScreen = Add<rateScreen>("RateScreen", ok.transform);
        GameObject r = rate.gameObject;
        rate.unlockScreen = Obj("UnlockScreen", r.transform);
        Text("unlockTitle", rate.unlockScreen.transform, 0, 1, "New mode unlocked!");
        rate.unlockText = Text("unlockedMode", rate.unlockScreen.transform, 0, 0.5f);
        rate.unlockIcon = rate.unlockScreen.AddComponent<tk2dSprite>();
        Button("ok", rate.unlockScreen.transform, 0, -0.5f, r, "initEnjoy");
        rate.enjoyScreen = Obj("EnjoyScreen", r.transform);
        Text("enjoyQuestion", rate.enjoyScreen.transform, 0, 1, "Enjoying the game?");
        Button("yes", rate.enjoyScreen.transform, -1, 0, r, "initRate");
        Button("no", rate.enjoyScreen.transform, 1, 0, r, "close");
        rate.doRateScreen = Obj("RateScreen", r.transform);
        Text("rateQuestion", rate.doRateScreen.transform, 0, 1, "Please rate the game");
        Button("rateNow", rate.doRateScreen.transform, -1, 0, r, "doRate");
        Button("notNow", rate.doRateScreen.transform, 1, 0, r, "close");
        rate.thanksScreen = Obj("ThanksScreen", r.transform);
        Text("thanks", rate.thanksScreen.transform, 0, 1, "Thank you!");
        Button("close", rate.thanksScreen.transform, 0, 0, r, "close");
        // The screens are hidden only after all their children exist. The success, fail and rate
        // screens, and all four rate sub-screens, start inactive.
        foreach (GameObject sub in new[] { rate.unlockScreen, rate.enjoyScreen, rate.doRateScreen, rate.thanksScreen, r, ok, game.failScreen }) Hidden(sub);
    }

    static bonusRing Ring(string name, Transform parent, float x, float y, float z)
    {
        bonusRing ring = Add<bonusRing>(name, parent, x, y, z);
        // As a trigger, the collider reports a pass without physically stopping the aircraft.
        Collider c = ring.gameObject.AddComponent<Collider>();
        c.isTrigger = true;
        c.radius = 30;
        return ring;
    }

    static enemyJet EnemyJet()
    {
        enemyJet enemy = Add<enemyJet>("EnemyJet", null);
        // The enemy jet is tagged "Enemy", but Aircraft.OnCollisionEnter reacts only to
        // "MissileEnemy". Touching an enemy jet does not crash the player.
        enemy.gameObject.tag = "Enemy";
        enemy.model = Obj("Model", enemy.transform).transform;
        enemy.smoke = Obj("Smoke", enemy.transform);
        enemy.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        enemy.gameObject.AddComponent<Collider>().radius = 3;
        // GetComponent returns the component on the same object that was passed to Prefab.
        return Prefab(enemy.gameObject).GetComponent<enemyJet>();
    }

    static missileHandler Missile()
    {
        missileHandler missile = Add<missileHandler>("Missile", null);
        // With gravity off, the missile keeps only the velocity that code gives it.
        missile.gameObject.AddComponent<Rigidbody>().useGravity = false;
        missile.gameObject.AddComponent<Collider>().radius = 2;
        return Prefab(missile.gameObject).GetComponent<missileHandler>();
    }

    static FighterJet Jet()
    {
        FighterJet jet = Add<FighterJet>("FighterJet", null);
        GameObject go = jet.gameObject;
        go.tag = "Player";
        Rigidbody body = go.AddComponent<Rigidbody>();
        // Aircraft.fly sets the velocity directly each step, and Aircraft.fall applies 9.81
        // itself, so Unity's gravity stays off.
        body.useGravity = false;
        go.AddComponent<Collider>().radius = 4;
        jet.engineSound = go.AddComponent<AudioSource>();
        jet.cameraAnchor = Obj("CameraAnchor", jet.transform, 0, 6, -25).transform;
        jet.lookAnchor = Obj("LookAnchor", jet.transform, 0, 3, 30).transform;
        jet.cockpitAnchor = Obj("CockpitAnchor", jet.transform, 0, 1.5f, 4).transform;
        jet.landingAnchor = Obj("LandingAnchor", jet.transform, 0, -1, -8).transform;
        jet.model = Obj("Model", jet.transform).transform;
        // The wheel point is 2 units below the jet's origin, and Aircraft.fly measures height
        // above ground from this point.
        jet.wheelPos = Obj("WheelPos", jet.transform, 0, -2, 0).transform;
        jet.airportDetectionRange = 300;
        // These are private fields, so they are set by reflection.
        Set(jet, "closeRotation", Quaternion.Euler(90, 0, 0));
        Set(jet, "openRotation", Quaternion.identity);
        // The wheels are children of the model, not of the jet root.
        Set(jet, "wheels", new[] { Obj("WheelFront", jet.model, 0, -1.5f, 4).transform, Obj("WheelLeft", jet.model, -2, -1.5f, -2).transform, Obj("WheelRight", jet.model, 2, -1.5f, -2).transform });
        jet.dustGroundA = Effect("DustA", jet.transform);
        jet.dustGroundB = Effect("DustB", jet.transform);
        jet.missileSlots = new[] { MissileSlot("MissileSlotLeft", jet.model, -3), MissileSlot("MissileSlotRight", jet.model, 3) };
        return Prefab(go).GetComponent<FighterJet>();
    }

    static missileAnchorHandler MissileSlot(string name, Transform parent, float x)
    {
        // Every slot sits 1 unit under the model, and the caller chooses the side with x.
        missileAnchorHandler slot = Add<missileAnchorHandler>(name, parent, x, -1, 0);
        slot.display = Obj("MissileModel", slot.transform);
        return slot;
    }

    static MissionObject Mission(string name, int reward, int weather, float timer, int[] enemies)
    {
        MissionObject mission = Add<MissionObject>(name, null);
        mission.flightReward = reward;
        mission.weather = weather;
        mission.timer = timer;
        // The enemy array is copied into a List. Its length also sets the count in the
        // description.
        mission.enemyAIList = new List<int>(enemies);
        mission.missionDesc = "Destroy " + enemies.Length + " enemy planes";
        return Prefab(mission.gameObject).GetComponent<MissionObject>();
    }

    /// <summary>Fifteen missions with more and better enemies each time; the first may be the tutorial.</summary>
    static MissionObject[] Campaign(string name, GameObject tutorial)
    {
        // Missions are numbered from 1 in their names, so index i is mission i + 1.
        MissionObject[] missions = new MissionObject[15];
        for (int i = 0; i < 15; i++)
        {
            // Mission i + 1 has i + 1 enemies, so the first has 1 and the fifteenth has 15. The
            // exception is a tutorial in slot 0, which has none.
            int[] enemies = new int[tutorial != null && i == 0 ? 0 : i + 1];
            // All enemies in a mission share one rank, 1 + i / 2 with integer division, capped at
            // enemyJet.LEGENDARY. Indexes 0 and 1 give rank 1, 2 and 3 give rank 2, and index 14
            // gives 8 unless the cap is lower.
            for (int e = 0; e < enemies.Length; e++) enemies[e] = Math.Min(enemyJet.LEGENDARY, 1 + i / 2);
            // The reward runs from 100 to 800, and the timer from 120 to 540. The weather index
            // cycles 0, 1, 2, 3.
            missions[i] = Mission(name + "Mission" + (i + 1), 100 + 50 * i, i % 4, 120 + 30 * i, enemies);
            // Each mission whose weather index is 3 is set at night: missions 4, 8 and 12.
            missions[i].isDay = i % 4 != 3;
            // The second mission has an emergency: once the sky is clear the engine fails within 20 seconds in the air.
            missions[i].emergencyTimer = i == 1 ? 20 : 0;
        }
        if (tutorial != null)
        {
            // The tutorial object and the "Training" description replace those of the first
            // mission, whose description would otherwise read "Destroy 0 enemy planes".
            missions[0].customObject = tutorial;
            missions[0].missionDesc = "Training";
        }
        return missions;
    }

    /// <summary>The training mission's extras: hints, a speed limit, a bonus ring and a gate that hides once passed.</summary>
    static GameObject Tutorial()
    {
        tutorialScript tutorial = Add<tutorialScript>("Tutorial", null);
        Transform t = tutorial.transform;
        // All five hints sit at the same spot, y -1 under the tutorial root.
        tutorial.takeOff = Text("hintTakeOff", t, 0, -1, "Throttle up with the left pad, pull up with the right").gameObject;
        tutorial.hideLanding = Text("hintGear", t, 0, -1, "Tap the gear button").gameObject;
        tutorial.climbUp = Text("hintClimb", t, 0, -1, "Climbing").gameObject;
        tutorial.fireMissile = Text("hintFire", t, 0, -1, "Tap fire when the drone is locked").gameObject;
        tutorial.landing = Text("hintLanding", t, 0, -1, "Land on the runway with the gear down").gameObject;
        speedLimiter limiter = tutorial.gameObject.AddComponent<speedLimiter>();
        limiter.speedFowardMax = 60;
        limiter.speedFowardMin = 30;
        // The ring and the gate lie on one line at x 50 and y 100, 300 and 600 units ahead. The
        // ring is kept only as a child, so it is part of the tutorial prefab.
        Ring("TutorialRing", t, 50, 100, 300);
        LevelEndHide gate = Add<LevelEndHide>("TutorialGate", t, 50, 100, 600);
        gate.gameObject.AddComponent<Collider>().isTrigger = true;
        // The gate's trigger has radius 40, wider than the ring's 30.
        gate.GetComponent<Collider>().radius = 40;
        return Prefab(tutorial.gameObject);
    }
}
