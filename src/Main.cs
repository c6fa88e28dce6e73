/// <summary>
/// Main.
/// This class is where all of the top level control and communication between different scripts takes place.
/// Usually it manages to set up each level and mode of the game, one at a time into the game,
/// sorting out which parts of the game are displayed and which parts are hidden behind the scene.
/// </summary>
using UnityEngine;



/// <summary>
/// Other scripts reach this object through the static instance field, which Awake fills. Unity runs
/// every Awake in the loaded scene before any Start, so MainMenu.Start and MissionObject.Start can
/// read it.
/// </summary>
public class Main : MonoBehaviour {

    public static Main instance;
    /// <summary>
    /// Aircraft type codes passed to GameScreen.generateRandomMission; initMission uses
    /// CARGOPLANE_TYPE when it is given a null mission.
    /// </summary>
    public const int PRIVATEPLANE_TYPE = 0;
    public const int AIRLINER_TYPE = 1;
    public const int CARGOPLANE_TYPE = 2;
    public const int HELICOPTER_TYPE = 3;
    public GamePad gamePad;
	public MoreGamesPage moreGames;
	public gameModeScreen gameMode;
    public LevelSelect levelSelect;
    public GameScreen gameScreen;
    public MainMenu mainMenu;
    public enemyJet enemy;
    public missileHandler missile;
    public GameObject adverts;
    public SoundHandler soundHandler;
    public Camera gameCam;
    public tk2dCamera UICam;
    public Paralax sea;
    public Weather weather;

    /// <summary>
    /// this is the current active mission handler object that are loaded with all info required to run the current level that are selected.
    /// </summary>
    public MissionObject activeMission;
    public GameObject damagedPrefab;
    public GameObject explodePrefab;
    public GameObject explodeBigPrefab;
	public int flightTime = 0;
    public bonusRing ring;
    public ParticleSystem boostEffect;
    public AirportData homeBase;
    public MissionObject[] privatePlaneMissions;
    public MissionObject[] heliMissions;
    public MissionObject[] jetplaneMissions;
    public MissionObject[] antonovMissions;
    /// <summary>
    /// True until the first startGame, which builds the sea tiles once and then clears it; later
    /// missions reuse the same tiles.
    /// </summary>
    private bool initFirst = true;
    public int heliAdsCounter;
    public int completedAdsCounter;
    public int propellerAdsCounter;
    public int commercialAdsCounter;
    public int cargoAdsCounter;
    public string[] enemyDownChat;
    public int heliCompleted;
    public int privateCompleted;
    public int airlinerCompleted;
    public int cargoCompleted;
    public GameObject nightLightsOrigin;
    /// <summary>
    /// Restores the saved completion and ad counters, each defaulting to 0 when nothing has been
    /// stored yet, starts the ad services and then opens the main menu.
    /// </summary>
    void Start()
    {
        heliCompleted = PlayerPrefs.GetInt("heliCompleted", 0);
        privateCompleted = PlayerPrefs.GetInt("privateCompleted", 0);
        airlinerCompleted = PlayerPrefs.GetInt("airlinerCompleted", 0);
        cargoCompleted = PlayerPrefs.GetInt("cargoCompleted", 0);
		flightTime = PlayerPrefs.GetInt("flightTime", 0);
        heliAdsCounter = PlayerPrefs.GetInt("heliAdsCounter", 0);
        propellerAdsCounter = PlayerPrefs.GetInt("propellerAdsCounter", 0);
        commercialAdsCounter = PlayerPrefs.GetInt("commercialAdsCounter", 0);
        cargoAdsCounter = PlayerPrefs.GetInt("cargoAdsCounter", 0);

        InHouseAds.instance.GetXMLFromServer();
        AVAdMob.instance.init();
        AVAdColony.instance.initialize();

        initMainMenu();
    }
    public AirportData getAirportByID(int airportID)
    {
        return homeBase;
    }

    /// <summary>
    /// instance this object.
    /// </summary>
    void Awake()
    {
        instance = this;
    }
	
    void initMoreGames()
    {
        moreGames.init();
    }

   

    public void registerRandom()
    {
        levelSelect.updateCompleted();
    }

    /// <summary>
    /// Every screen switch follows the same order: end the running mission so that its aircraft,
    /// enemies and own object are destroyed, hide all screens, then show the wanted one. Only this
    /// menu turns the adverts object back on, which hideAll switches off.
    /// </summary>
    public void initMainMenu()
    {
        if (activeMission != null)
        {
            activeMission.end();
        }
        hideAll();
        soundHandler.playMusic(soundHandler.menuMusic);
        mainMenu.init();
        adverts.SetActive(true);
    }

    public void initLevelSelectAdvert()
    {
        // The interstitial is requested before the screen switch; initGameModeAdvert does the same
        // for the game mode screen.
        AVAdMob.instance.showInterstitial();
        initLevelSelect();
    }

    public void initLevelSelect()
    {
        if (activeMission != null)
        {
            activeMission.end();
        }
        hideAll();
        soundHandler.playMusic(soundHandler.menuMusic);
        levelSelect.init();
    }

    public void initGameModeAdvert()
    {
        AVAdMob.instance.showInterstitial();
        initGameMode();
    }

    public void initGameMode()
    {
        if (activeMission != null)
        {
            activeMission.end();
        }
        hideAll();
        soundHandler.playMusic(soundHandler.menuMusic);
        gameMode.init();
    }


    void nextLevel()
    {
        levelSelect.nextLevel();
    }

    /// <summary>
    /// A non-null mission is a template that gets cloned with Instantiate. The end call on a later
    /// switch therefore destroys only the clone, and the template stays usable for replays.
    /// </summary>
    public void initMission(MissionObject missionTarget)
    {
        if (activeMission != null)
        {
            activeMission.end();
        }
        // A null mission means a random cargo plane mission is generated.
        if (missionTarget == null)
        {
            activeMission = gameScreen.generateRandomMission(CARGOPLANE_TYPE);
        }
        else
        {
            activeMission = (MissionObject)Instantiate(missionTarget);
        }
        startGame();
    }

    public void initRandomMission(int aircraftID)
    {
        if (activeMission != null)
        {
            activeMission.end();
        }
        activeMission = gameScreen.generateRandomMission(aircraftID);
        startGame();
    }

    /// <summary>
    /// Starts a generated mission stripped down for free flight: no reward, clear weather and a
    /// null target airport, which MissionObject.init reads as free flight and answers with an
    /// endless enemy wave.
    /// </summary>
    public void freeFlightMission(int aircraftMode)
    {
        if (activeMission != null)
        {
            activeMission.end();
        }
        activeMission = gameScreen.generateRandomMission(aircraftMode);
        // Stored into float timers, int.MaxValue keeps the fuel and emergency countdowns from ever
        // reaching zero in practice.
        activeMission.timer = activeMission.emergencyTimer = int.MaxValue;
        activeMission.flightReward = 0;
        activeMission.weather = Weather.CLEAR;
        activeMission.missionDesc = "Free Flight";
        activeMission.targetAirport = null;
        startGame();
    }

    /// <summary>
    /// hideAll also deactivates the game screen, so it must run before the game screen is switched
    /// back on. The mission is initialised last, once its screen objects are active.
    /// </summary>
    void startGame()
    {
        hideAll();
        soundHandler.playMusic(soundHandler.gameNormalMusic);
        gameScreen.gameObject.SetActive(true);
        if (initFirst)
        {
            Vector3 gameCamPos = gameCam.transform.position;
            // Lays a 3 by 3 grid of sea tiles spaced Paralax.size apart, starting at the camera
            // and extending along +x and +z. With the camera at x 0, z 0 and a size of 2000, the
            // tiles sit at 0, 2000 and 4000 on each axis, at height 24. Parenting them to the game
            // screen hides them with it.
            for (int x = 0; x < 3; x++ )
            {
                for (int y = 0; y < 3; y++)
                {
                    Paralax seaObj = (Paralax)Instantiate(sea);
                    seaObj.transform.position = new Vector3(gameCamPos.x + x * Paralax.size, 24, gameCamPos.z + y * Paralax.size);
                    seaObj.transform.parent = gameScreen.transform;
                }
            }
            initFirst = false;
        }
        activeMission.init();
    }

    void hideAll()
    {
        // The next screen always starts from a field of view of 60, whatever value was set before.
        gameCam.fieldOfView = 60;
        mainMenu.gameObject.SetActive(false);
		gameMode.gameObject.SetActive(false);
        levelSelect.gameObject.SetActive(false);
        gameScreen.gameObject.SetActive(false);
        adverts.SetActive(false);
        
    }

	void Update () {
	
	}
}
