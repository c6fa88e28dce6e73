/*
 * Airliner whose landing gear is animated by one legacy clip, with time zero as gear down and the
 * clip end as gear up. Toggling plays the clip in the needed direction and starts a timer of one
 * clip length. When the timer expires, Update freezes the clip on the end pose, sets wheelDown,
 * and posts the HUD text and chat line.
 */
using UnityEngine;
using System.Collections;

public class Jetplane : Aircraft {
	public GameObject animObject;

	public AudioSource landingGearSound;
	public ParticleSystem dustGroundA, dustGroundB;

	private float closeState, deployTimer;
	private bool targetWheelDown;

	private void Start(){
		aircraftType = Main.AIRLINER_TYPE;
	}
	
	public override void customInit (){
		landingGearSound = Main.instance.soundHandler.setAudioSource(Main.instance.soundHandler.landingGear, gameObject);
		landingGearSound.playOnAwake = false;
		landingGearSound.maxDistance = 100f;
		landingGearSound.rolloffMode = AudioRolloffMode.Linear;

		fixedWheel = false;
		
		animObject.animation["Base Stack"].speed = 0;
		// The clip length serves both as the gear-up pose time and as the deploy duration.
		closeState = animObject.animation.clip.length;
		
		// An aircraft that starts on the ground has its gear down; one that starts airborne has it
		// up.
		if (isLanded) {
			animObject.animation["Base Stack"].time = 0;
			wheelDown = true;
		} else {
			animObject.animation["Base Stack"].time = closeState;
			wheelDown = false;
		}
		
		targetWheelDown = wheelDown;
		
		if (wheelDown) {
			Main.instance.gameScreen.HUD.landingGearStateTxt.text = "ON";
		} else {
			Main.instance.gameScreen.HUD.landingGearStateTxt.text = "OFF";
		}
		
		Main.instance.gameScreen.HUD.landingGearStateTxt.color = Color.green;
		
		animObject.animation.Play ();
		
		base.customInit ();
	}
	
	// Update is called once per frame
	void Update (){
		if (deployTimer > 0) {
			deployTimer -= Time.deltaTime;
			
			if (deployTimer <= 0) {
				wheelDown = targetWheelDown;
				
				animObject.animation["Base Stack"].speed = 0;
				
				if (wheelDown) {
					animObject.animation["Base Stack"].time = 0;
					Main.instance.gameScreen.HUD.updateCatChat("Landing gear down! Ready to land pilot!", Hud.NORMAL);
				} else {
					animObject.animation["Base Stack"].time = closeState;
					Main.instance.gameScreen.HUD.updateCatChat("Landing gear up!", Hud.NORMAL);
				}
				
				if (wheelDown) {
					Main.instance.gameScreen.HUD.landingGearStateTxt.text = "ON";
				} else {
					Main.instance.gameScreen.HUD.landingGearStateTxt.text = "OFF";
				}
			}
			
			// This is refreshed every frame during a gear change, and at 0.1 every frame while
			// airborne with the gear down.
			Main.instance.activeMission.forceWheelTimer = 0.3f;
		} else if (!isLanded && wheelDown) {
			Main.instance.activeMission.forceWheelTimer = 0.1f;
		}
	}
	
	public override void customShowLandingDust (){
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
		// Toggles are ignored on the ground or outside the NORMAL state.
		if (!isLanded && state == NORMAL) {
			targetWheelDown = !targetWheelDown;
			
			if (targetWheelDown) {
				// Lowering plays the clip backward from the up pose, and raising plays it forward
				// from the down pose. A toggle mid-motion restarts from the end pose.
				deployTimer = closeState;
				animObject.animation["Base Stack"].speed = -1;
				animObject.animation["Base Stack"].time = closeState;
			} else {
				deployTimer = closeState;
				animObject.animation["Base Stack"].speed = 1;
				animObject.animation["Base Stack"].time = 0;
			}
			
			landingGearSound.Play();
			
			animObject.animation.Play ();
			
			base.landingGearToggle ();
		}
	}
}
