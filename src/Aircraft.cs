using UnityEngine;

/// <summary>
/// Aircraft.
/// The base of every plane the player flies: it flies from the two virtual pads, takes off from
/// and lands on a runway, crashes into the ground or the sea, and opens the success or fail screen.
/// Subclasses own Start and Update, so the base's work runs in FixedUpdate.
/// </summary>
public class Aircraft : MonoBehaviour {
	public const int NORMAL = 0;
	public const int FALLING = 1;
	public const int COMPLETE = 2;

	public const int AIRCRAFT_PROP = Main.PRIVATEPLANE_TYPE;
	public const int AIRCRAFT_AIRLINER = Main.AIRLINER_TYPE;
	public const int AIRCRAFT_CARGO = Main.CARGOPLANE_TYPE;
	public const int AIRCRAFT_JET = 4;

	/// <summary>
	/// The sea lies at the height Main lays its tiles at.
	/// </summary>
	private const float seaHeight = 24f;
	private const float turnRate = 60f;
	private const float maxBank = 45f;
	private const float touchDownSink = -10f;
	private const float crashAlertHeight = 60f;
	private const float fallTime = 2f;
	private const float boostTime = 2f;

	public Transform cameraAnchor;
	public Transform lookAnchor;
	public Transform cockpitAnchor;
	public Transform landingAnchor;
	public Transform model;
	public Transform wheelPos;
	public bool attachMode;
	public float shakeMagnitude = 0.5f;
	public float airportDetectionRange = 300f;
	public AudioSource engineSound;
	public float maxFowardSpeed = 80f;
	public float minFowardSpeed = 30f;
	public float maxUpSpeed = 25f;
	public float minUpSpeed = -30f;
	public float fuelTimeMax = 600f;

	public int state;
	public int aircraftType;
	public bool isLanded;
	public bool wheelDown;
	public bool fixedWheel;
	public bool isVotl;
	public bool inWater;
	public bool autoPilot;
	public float forceFoward;
	public float inDanger;
	public float missileDanger;
	public AirportData arrivingAirport;

	private float throttle;
	private float upSpeed;
	private float bank;
	private float fuelTimer;
	private float fallTimer;
	private float boostTimer;
	private bool engineOn;
	private bool missileWarning;

	/// <summary>
	/// Every mission starts on the runway: stopped, landed, with full fuel and the engine on.
	/// </summary>
	public void init(){
		state = NORMAL;
		isLanded = true;
		inWater = false;
		autoPilot = false;
		arrivingAirport = null;
		forceFoward = throttle = upSpeed = bank = 0;
		inDanger = missileDanger = boostTimer = 0;
		missileWarning = false;
		fuelTimer = fuelTimeMax;
		engineOn = true;
		rigidbody.velocity = Vector3.zero;
		engineSound.Play ();
		customInit ();
	}

	public virtual void customInit(){
	}

	public virtual void landingGearToggle(){
	}

	public virtual void forceWheelDown(){
		wheelDown = true;
		Main.instance.gameScreen.HUD.landingGearStateTxt.text = "ON";
	}

	public virtual void fireMissile(){
	}

	public virtual void customShowLandingDust(){
	}

	public virtual void customHideLandingDust(){
	}

	public virtual void customCrashGround(){
	}

	public void toggleAutopilot(){
		autoPilot = !autoPilot;
		if (autoPilot) {
			Main.instance.gameScreen.HUD.autoPilotTxt.text = "ON";
		} else {
			Main.instance.gameScreen.HUD.autoPilotTxt.text = "OFF";
		}
	}

	/// <summary>
	/// A short burst of extra speed, two seconds for each point.
	/// </summary>
	public void addBoost(int value){
		boostTimer += value * boostTime;
		Main.instance.boostEffect.enableEmission = true;
	}

	/// <summary>
	/// No more thrust: the aircraft glides and must land.
	/// </summary>
	public void engineFailed(){
		if (engineOn) {
			engineOn = false;
			engineSound.Stop ();
			Main.instance.gameScreen.HUD.updateWarning ("ENGINE FAILURE");
			Main.instance.gameScreen.HUD.updateCatChat ("Pilot!, The engine is gone! Glide down and land!", Hud.SCARED);
			Main.instance.soundHandler.playAudio (Main.instance.soundHandler.engineExplode, transform.position);
			Main.instance.soundHandler.playMusic (Main.instance.soundHandler.gameDangerMusic);
		}
	}

	void OnCollisionEnter(Collision collision){
		// Only an enemy missile hurts; the own missiles, wheels and the enemy jets don't count.
		if (state == NORMAL && collision.contacts[0].otherCollider.tag == "MissileEnemy") {
			crash (false, false);
		}
	}

	void FixedUpdate(){
		if (state == NORMAL) {
			fly ();
		} else if (state == FALLING) {
			fall ();
		}
	}

	/// <summary>
	/// The runway of an airport within detection range, or null over the sea.
	/// </summary>
	private AirportData airportBelow(){
		AirportData found = inRange (Main.instance.homeBase);
		foreach (AirportData airport in Main.instance.gameScreen.airlinerLandings) {
			if (found == null) {
				found = inRange (airport);
			}
		}
		return found;
	}

	private AirportData inRange(AirportData airport){
		Vector3 dist = transform.position - airport.anchor.position;
		dist.y = 0;
		if (dist.magnitude <= airportDetectionRange) {
			return airport;
		}
		return null;
	}

	private void fly(){
		float dt = Time.deltaTime;
		Hud hud = Main.instance.gameScreen.HUD;
		AirportData airport = airportBelow ();
		float groundHeight = seaHeight;
		if (airport != null) {
			groundHeight = airport.anchor.position.y;
		}
		float wheelHeight = wheelPos.position.y - groundHeight;

		if (!isLanded && wheelHeight <= 0) {
			if (airport != null && wheelDown && upSpeed >= touchDownSink) {
				touchDown (airport);
			} else {
				crash (airport != null, airport == null);
				return;
			}
		}
		if (isLanded) {
			if (airport == null) {
				// Rolled off the runway into the sea.
				crash (false, true);
				return;
			}
			// The wheels stay on the runway while it rolls.
			transform.position = transform.position + Vector3.down * wheelHeight;
			wheelHeight = 0;
			arrivingAirport = airport;
		}

		Vector2 steer = Main.instance.gamePad.rightPad.GetPosition ();
		float lever = Main.instance.gamePad.leftPad.GetPosition ().y;
		if (autoPilot) {
			// The autopilot flies straight and level and ignores the pads.
			steer = Vector2.zero;
			lever = 0;
		}

		if (engineOn) {
			throttle = Mathf.Clamp01 (throttle + lever * dt);
		} else {
			throttle = 0;
		}

		float targetSpeed = maxFowardSpeed * throttle;
		if (!isLanded) {
			targetSpeed = Mathf.Lerp (minFowardSpeed, maxFowardSpeed, throttle);
		}
		if (boostTimer > 0) {
			boostTimer -= dt;
			targetSpeed = maxFowardSpeed * 1.5f;
			if (boostTimer <= 0) {
				Main.instance.boostEffect.enableEmission = false;
			}
		}
		// Speeds up or brakes at a quarter of the top speed each second.
		forceFoward = Mathf.MoveTowards (forceFoward, targetSpeed, maxFowardSpeed * 0.25f * dt);

		float climb = steer.y * maxUpSpeed;
		if (steer.y < 0) {
			climb = -steer.y * minUpSpeed;
		}
		if (!engineOn) {
			// Without thrust it can only glide down.
			climb = Mathf.Min (climb, minUpSpeed * 0.25f);
		}
		if (isLanded) {
			if (steer.y > 0 && (isVotl || forceFoward >= minFowardSpeed)) {
				isLanded = false;
				arrivingAirport = null;
				customHideLandingDust ();
			} else {
				climb = 0;
			}
		}
		upSpeed = Mathf.MoveTowards (upSpeed, climb, maxUpSpeed * dt);

		// Gear down turns at half the rate.
		float turn = steer.x * turnRate;
		if (wheelDown) {
			turn *= 0.5f;
		}
		transform.rotation = Quaternion.Euler (0, transform.eulerAngles.y + turn * dt, 0);
		bank = Mathf.MoveTowards (bank, -steer.x * maxBank, maxBank * 2 * dt);
		model.localRotation = Quaternion.Euler (-Mathf.Atan2 (upSpeed, Mathf.Max (forceFoward, 1)) * Mathf.Rad2Deg, 0, bank);

		rigidbody.velocity = transform.forward * forceFoward + Vector3.up * upSpeed;

		if (engineOn && !isLanded) {
			fuelTimer -= dt;
			if (fuelTimer <= 0) {
				engineFailed ();
			}
		}

		// Low and sinking fast.
		hud.isCrashAlert = !isLanded && wheelHeight < crashAlertHeight && upSpeed < minUpSpeed * 0.5f;
		if (hud.isCrashAlert) {
			inDanger = 0.1f;
		}

		if (missileDanger > 0) {
			missileDanger -= dt;
			missileWarning = true;
			inDanger = 0.1f;
			hud.updateWarning ("MISSILE WARNING");
		} else if (missileWarning) {
			missileWarning = false;
			if (engineOn) {
				hud.warningDisplay.SetActive (false);
			} else {
				hud.updateWarning ("ENGINE FAILURE");
			}
		}

		// Stopped on the mission's target airport once the mission has one.
		MissionObject mission = Main.instance.activeMission;
		if (isLanded && forceFoward <= 0 && !mission.freeFlight && arrivingAirport == mission.targetAirport) {
			state = COMPLETE;
			rigidbody.velocity = Vector3.zero;
			engineSound.Stop ();
			Main.instance.gameScreen.setupSuccessScreen ();
		}
	}

	private void touchDown(AirportData airport){
		isLanded = true;
		arrivingAirport = airport;
		throttle = 0;
		upSpeed = 0;
		Main.instance.soundHandler.playAudio (Main.instance.soundHandler.touchDown, transform.position);
		customShowLandingDust ();
	}

	/// <summary>
	/// Falls for a short while, then the fail screen opens.
	/// </summary>
	private void crash(bool onGround, bool intoSea){
		state = FALLING;
		fallTimer = fallTime;
		engineSound.Stop ();
		Main.instance.gameScreen.HUD.isCrashAlert = false;
		GameObject effect;
		if (intoSea) {
			inWater = true;
			Main.instance.soundHandler.playAudio (Main.instance.soundHandler.waterImpact, transform.position);
			effect = (GameObject)Instantiate (Main.instance.damagedPrefab);
		} else {
			if (onGround) {
				customCrashGround ();
			}
			effect = (GameObject)Instantiate (Main.instance.explodePrefab);
		}
		effect.transform.position = transform.position;
		Destroy (effect, fallTime);
		Main.instance.soundHandler.playAudio (Main.instance.soundHandler.aircraftExplode, transform.position);
	}

	private void fall(){
		Vector3 velocity = rigidbody.velocity;
		if (inWater || isLanded || wheelPos.position.y <= seaHeight) {
			velocity = Vector3.zero;
		} else {
			velocity.y -= 9.81f * Time.deltaTime;
		}
		rigidbody.velocity = velocity;

		if (fallTimer > 0) {
			fallTimer -= Time.deltaTime;
			if (fallTimer <= 0) {
				Main.instance.gameScreen.setupFailScreen ();
			}
		}
	}
}
