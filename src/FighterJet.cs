/*
 * Fighter aircraft that swings its wheels by setting each wheel's local rotation between a closed
 * and an open quaternion over half a second. Toggling arms deployTimer, and Update interpolates
 * the wheels. When the timer ends, Update commits wheelDown and reports it on the HUD. The class
 * also fires the first ready missile slot while airborne and widens the back camera's field of
 * view near top speed.
 */
using UnityEngine;

public class FighterJet : Aircraft {
	private const float deployDuration = 0.5f;

	public AudioSource landingGearSound;
	public ParticleSystem dustGroundA, dustGroundB;

	public missileAnchorHandler[] missileSlots;

	[SerializeField]
	private Quaternion closeRotation;
	[SerializeField]
	private Quaternion openRotation;

	[SerializeField]
	private Transform[] wheels;

	private float deployTimer;
	private bool targetWheelDown;

	private float speedShake;

	private void Start(){
		aircraftType = Main.AIRLINER_TYPE;
		// This is the threshold for the field-of-view effect: 85 percent of maxFowardSpeed.
		speedShake = maxFowardSpeed * 0.85f;
	}

	public override void customInit (){
		landingGearSound = Main.instance.soundHandler.setAudioSource(Main.instance.soundHandler.landingGear, gameObject);
		landingGearSound.playOnAwake = false;
		landingGearSound.maxDistance = 100f;
		landingGearSound.rolloffMode = AudioRolloffMode.Linear;

		fixedWheel = false;

		if (isLanded) {
			setWheelRotations(openRotation);
			wheelDown = true;
		} else {
			setWheelRotations(closeRotation);
			wheelDown = false;
		}

		targetWheelDown = wheelDown;

		if (wheelDown) {
			Main.instance.gameScreen.HUD.landingGearStateTxt.text = "ON";
		} else {
			Main.instance.gameScreen.HUD.landingGearStateTxt.text = "OFF";
		}

		Main.instance.gameCam.fieldOfView = 60;

		Main.instance.gameScreen.HUD.landingGearStateTxt.color = Color.green;

		updateMissileText ();

		base.customInit ();
	}

	public override void forceWheelDown (){
		// Keeps the pending target in step with the forced state, so the next toggle raises the
		// gear.
		targetWheelDown = true;
		base.forceWheelDown ();
	}

	public void updateMissileText(){
		// The text reads EMPTY unless at least one slot reports it can fire.
		Main.instance.gameScreen.HUD.missileText.text = "EMPTY";

		for (int i = 0; i < missileSlots.Length; i++) {
			if (missileSlots[i].canFire ()) {
				Main.instance.gameScreen.HUD.missileText.text = "READY";
				break;
			}
		}
	}

	public override void fireMissile (){
		if (!isLanded) {
			for (int i = 0; i < missileSlots.Length; i++) {
				// Only the first ready slot fires per call, and the HUD text is refreshed
				// afterwards.
				if (missileSlots[i].canFire ()) {
					missileSlots[i].fire ();
					break;
				}
			}

			updateMissileText ();
		}
	}

	private void setWheelRotations(Quaternion rot){
		foreach (Transform item in wheels) {
			item.localRotation = rot;
		}
	}

	// Update is called once per frame
	void Update (){
		if (deployTimer > 0) {
			deployTimer -= Time.deltaTime;

			if (targetWheelDown) {
				// The deploy timer counts down from deployDuration, so the lerp covers the whole arc.
				setWheelRotations(Quaternion.Lerp (openRotation, closeRotation, deployTimer / deployDuration));
			} else {
				setWheelRotations (Quaternion.Lerp (closeRotation, openRotation, deployTimer / deployDuration));
			}

			if (deployTimer <= 0) {
				wheelDown = targetWheelDown;

				if (wheelDown) {
					Main.instance.gameScreen.HUD.updateCatChat("Landing gear down! Ready to land pilot!", Hud.NORMAL);
				} else {
					Main.instance.gameScreen.HUD.updateCatChat("Landing gear up!", Hud.NORMAL);
				}

				if (wheelDown) {
					Main.instance.gameScreen.HUD.landingGearStateTxt.text = "ON";
				} else {
					Main.instance.gameScreen.HUD.landingGearStateTxt.text = "OFF";
				}
			}

			Main.instance.activeMission.forceWheelTimer = 0.3f;
		} else if (!isLanded && wheelDown) {
			Main.instance.activeMission.forceWheelTimer = 0.1f;
		}

		if (Main.instance.gameScreen.cameraMode == GameScreen.BACK_CAMERA) {
			if (forceFoward >= speedShake) {
				// The view widens to 80 at 5 degrees per second, taking four seconds from 60, and
				// narrows back at 20 per second. Other camera modes snap to 60.
				Main.instance.gameCam.fieldOfView = Mathf.MoveTowards (Main.instance.gameCam.fieldOfView, 80, Time.deltaTime * 5);
			} else {
				Main.instance.gameCam.fieldOfView = Mathf.MoveTowards (Main.instance.gameCam.fieldOfView, 60, Time.deltaTime * 20);
			}
		} else {
			Main.instance.gameCam.fieldOfView = 60;
		}
	}

	public override void customShowLandingDust ()
	{
		if (inWater) {
		} else {
			dustGroundA.enableEmission = true;
			dustGroundB.enableEmission = true;
		}
		base.customShowLandingDust ();
	}
	
	public override void customHideLandingDust (){
		dustGroundA.enableEmission = false;
		dustGroundB.enableEmission = false;
		base.customHideLandingDust ();
	}

	public override void landingGearToggle (){
		if (!isLanded && state == NORMAL) {
			targetWheelDown = !targetWheelDown;

			if (targetWheelDown) {
				// Subtracting from the duration reverses a swing from its current pose. Toggled
				// with 0.3 left of a lowering swing, the wheels sit 60 percent toward closed; the
				// new timer of 0.2 gives the raising lerp 0.4 toward open, which is the same pose.
				// From rest the timer becomes the full 0.5.
				deployTimer = deployDuration - deployTimer;
			} else {
				deployTimer = deployDuration - deployTimer;
			}

			landingGearSound.Play();

			base.landingGearToggle ();
		}
	}
}
