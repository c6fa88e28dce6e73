/*
 * Holds the flight HUD's widgets and runs two timed behaviours. One is the announcer chat line,
 * which hides itself after a while; the other is the crash warning, which follows isCrashAlert.
 */
using UnityEngine;

public class Hud : MonoBehaviour {
	public const int NORMAL = 0;
	public const int SCARED = 1;
	public const int ANNOUNCE = 2;

	public GameObject groundLine, guideLine;
	public GameObject warningDisplay, crashWarning;
	public tk2dSprite marker;

	public GameObject landingGearObject;
	public GameObject missileButton;
	
	public GameObject airportHeightObject;
	public GameObject autoPilotBut;
	public GameObject autoLand;

	public lockInterface lockTarget;

	public Transform airportGuide;
	public Transform aircraftGuide;

	public tk2dTextMesh speedTxt;
	public tk2dTextMesh warningTxt;
	public tk2dTextMesh altitudeTxt;
	public tk2dTextMesh altitudeAirportTxt;
	public tk2dTextMesh landingGearStateTxt;

	public tk2dTextMesh catChatTxt;

	public tk2dTextMesh autoPilotTxt;
	public tk2dTextMesh missileText;

	public tk2dTextMesh returnBase;

	public tk2dTextMesh cameraTxt;

	public bool isCrashAlert;
	private bool currentCrashState;
	private float catTimer;
	// Use this for initialization
	void Start () {
	
	}

	public void init(){
		catChatTxt.gameObject.SetActive (false);
		warningDisplay.SetActive (false);

		// Both flags are cleared together, so Update sees no change and the warning stays hidden.
		currentCrashState = isCrashAlert = false;

		crashWarning.SetActive(false);
	}

	public void updateCatChat(string txt, int state){
		// Each message sets a five-second timer, and a new message is accepted only below four. A
		// message therefore stays at least one second before another can replace it.
		if (catTimer < 4) {
			catChatTxt.text = txt;
			catChatTxt.gameObject.SetActive (true);
			catTimer = 5;
			Main.instance.soundHandler.playAudio(Main.instance.soundHandler.announcement, Vector3.zero);
		}
	}

	public void updateWarning(string txt){
		warningTxt.text = txt;
		
		warningDisplay.SetActive (true);
	}

	// Update is called once per frame
	void Update () {
		if (catTimer > 0) {
			catTimer -= Time.deltaTime;

			if (catTimer <= 0){
				catChatTxt.gameObject.SetActive (false);
			}
		}

		// The warning object is switched only when the flag changes, not every frame.
		if (currentCrashState != isCrashAlert) {
			currentCrashState = isCrashAlert;
			crashWarning.SetActive(currentCrashState);
		}
	}
}
