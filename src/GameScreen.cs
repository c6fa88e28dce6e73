/*
 * Controls the in-flight screen by switching between the HUD, fail and success panels. It forwards
 * gear, autopilot and missile commands to the active mission's aircraft and cycles the three
 * camera modes. It also builds random missions by cloning the missionMain template and pricing
 * each one from its enemy list.
 */
using UnityEngine;

public class GameScreen : MonoBehaviour {
	public const int BACK_CAMERA = 0;
	public const int COCKPIT_CAMERA = 1;
	public const int LANDING_CAMERA = 2;

	public int cameraMode;

	public MissionObject missionMain;

	public FighterJet jetFighter;

	public Material daySky, nightSky;
	public Light sun;


	public Hud HUD;

	public GameObject gameInterface, failScreen;
	public SuccessScreen successScreen;

	public AirportData[] airlinerLandings;

	public WeatherPoint[] weatherPoints;

	void Start(){
		// Collected once at start from every active WeatherPoint in the scene.
		weatherPoints = FindObjectsOfType<WeatherPoint>();
	}

	public void restart(){
		Main.instance.soundHandler.playMusic( Main.instance.soundHandler.gameNormalMusic);
		Main.instance.activeMission.restart ();
	}

	public void setupGameScreen(){
		// Each setup method hides all panels first, so only its own screen ends up showing.
		hideAll ();
		Main.instance.adverts.SetActive(false);
		updateCameraText ();
		HUD.gameObject.SetActive (true);
		gameInterface.SetActive (true);

		// Both virtual pads are force-reset whenever the flight screen is set up.
		Main.instance.gamePad.leftPad.forceReset ();
		Main.instance.gamePad.rightPad.forceReset ();
	}

	public void setupFailScreen(){
		hideAll ();

		Main.instance.mainMenu.ads.refreshAdvert ();
		Main.instance.adverts.SetActive(true);

		failScreen.SetActive (true);
	}

	public void setupSuccessScreen(){
		hideAll ();
		Main.instance.soundHandler.playMusic (Main.instance.soundHandler.menuMusic);
		successScreen.init ();
	}

	private void hideAll(){
		HUD.gameObject.SetActive (false);

		gameInterface.SetActive (false);
		failScreen.SetActive (false);
		successScreen.gameObject.SetActive (false);
	}

	private void landingGearToggle(){
		Main.instance.activeMission.aircraft.landingGearToggle ();
	}
	
	private void toggleAutoPilot(){
		Main.instance.activeMission.aircraft.toggleAutopilot ();
	}

	private void fireMissile(){
		Main.instance.activeMission.aircraft.fireMissile ();
	}

	private void changeCamera(){
		// Cycles Back, Cockpit, Landing, then wraps back to Back.
		cameraMode = (cameraMode + 1) % 3;
		updateCameraText ();
	}

	private void backToMenu(){
		if (Main.instance.activeMission.freeFlight) {
			Main.instance.initGameMode();
		} else {
			Main.instance.initLevelSelect ();
		}
	}

	private void skipLanding(){
		Main.instance.activeMission.aircraft.forceWheelDown ();
		// Forces the gear down, then places the aircraft at the target airport's spawn point with
		// its heading.
		Main.instance.activeMission.aircraft.transform.rotation = Main.instance.activeMission.targetAirport.spawnPos.rotation;
		Main.instance.activeMission.aircraft.transform.position = Main.instance.activeMission.targetAirport.spawnPos.position;
	}

	private void updateCameraText(){
		switch (cameraMode) {
			case BACK_CAMERA:
			HUD.cameraTxt.text = "Back";
			break;
			case COCKPIT_CAMERA:
			HUD.cameraTxt.text = "Cockpit";
			break;
			case LANDING_CAMERA:
			HUD.cameraTxt.text = "Landing";
			break;
		}
	}

	public MissionObject generateRandomMission(int aircraftType){
		MissionObject newMission = (MissionObject)Instantiate(missionMain);

		newMission.spawnAirport = newMission.targetAirport = Main.instance.homeBase;

		// Integer Random.Range excludes the maximum, giving 1 to 14 enemies. Each enemy type is 1
		// to 3, or 1 to 5 on a 15 percent roll.
		int numOfEnemies = Random.Range (1, 15);

		newMission.flightReward = numOfEnemies * 50;

		for (; numOfEnemies > 0; numOfEnemies --){
			int enemyType = Random.Range(1, 4);

			if (Random.value < 0.15f) {
				enemyType = Random.Range (1, 6);
			}

			// Each enemy adds ten times its type squared. Two enemies of types 1 and 3 give 100 +
			// 10 + 90 = 200 reward and a requirement of 500.
			newMission.flightReward += Mathf.FloorToInt(Mathf.Pow(enemyType, 2) * 10);

			newMission.enemyAIList.Add (enemyType);
		}

		newMission.isDay = Random.value < 0.5f;

		newMission.flightRequirement = (int)(newMission.flightReward * 2.5f);

		newMission.timer = 0;

		newMission.spawnAirportID = Main.instance.homeBase.airportID;
		newMission.targetAirportID = Main.instance.homeBase.airportID;

		// Random missions always use sand weather and start and end at home base.
		newMission.weather = Weather.SAND;

		newMission.missionDesc = "Destroy " + newMission.enemyAIList.Count + " enemy plane";


		return newMission;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
