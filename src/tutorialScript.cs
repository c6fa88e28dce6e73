/*
 * Runs a scripted training flight as a state machine advanced in FixedUpdate: take off, raise the
 * gear, climb, shoot a practice drone, then land. Each state watches the active mission's
 * aircraft, shows one hint object after hideAll, posts a chat line and moves on when its condition
 * holds. In states 1 and 2 the script sets the aircraft's height itself. The touch pad stays
 * hidden from takeoff until the drone is gone, and the drone is held in formation ahead of the
 * jet.
 */
using UnityEngine;

public class tutorialScript : MonoBehaviour {

	Aircraft jet;

	public GameObject takeOff;
	public GameObject hideLanding;
	public GameObject climbUp;
	public GameObject fireMissile;
	public GameObject landing;

	enemyJet tutorialJet;
	/// <summary>
	/// States run 0 through 5; state 5 has no branch, so nothing further happens.
	/// </summary>
	int tutorialState = 0;
	float sin = 0;
	/// <summary>
	/// State 2 must climb for these seconds, in addition to passing 150, before the drone appears.
	/// </summary>
	float timer = 5;
	/// <summary>
	/// The drone starts 10 behind the jet and is drawn out to 145 ahead at 45 per second, which
	/// takes about 3.4 seconds.
	/// </summary>
	float dummyFowardDistance = -10;
	float dummyUpDistance = 7;
	/// <summary>
	/// Seconds during which state 3 keeps forceShake at 0.3.
	/// </summary>
	float shakeTime = 1;

	float landingTimer = 1;

	void Start () {
		hideAll ();
		Main.instance.gameScreen.HUD.updateCatChat ("Start training exercise, Take off Pilot!", Hud.NORMAL);
		takeOff.SetActive (true);
		// Hide missile button
		Main.instance.gameScreen.HUD.missileButton.SetActive (false);
	}

	void hideAll(){
		takeOff.SetActive (false);
		hideLanding.SetActive (false);
		climbUp.SetActive (false);
		fireMissile.SetActive (false);
		landing.SetActive (false);
	}

	void FixedUpdate () {
		jet = Main.instance.activeMission.aircraft;
		if (jet != null) {
			if (tutorialState == 0) {
				if(jet.isLanded){
					// Still on ground -> Tell take off
					takeOff.SetActive(true);
				} else {
					// Take off complete
					tutorialState = 1;

					//disable tap controll
					Main.instance.gamePad.gameObject.SetActive(false);
					Main.instance.gamePad.leftPad.forceReset ();
					Main.instance.gamePad.rightPad.forceReset ();
					hideAll ();
					Main.instance.gameScreen.HUD.updateCatChat ("Good job!, now close the landing gear", Hud.NORMAL);
					hideLanding.SetActive(true);
				}
			} else if (tutorialState == 1) {
				// climb plane
				Vector3 pos = jet.transform.position;
				// The jet is raised at 1 unit per second toward 150 while the script waits for the
				// gear to be retracted.
				pos.y = Mathf.MoveTowards(pos.y, 150, Time.deltaTime);
				jet.transform.position = pos;

				// wait for plane to go up
				if(!jet.wheelDown ){
					Main.instance.gameScreen.HUD.landingGearObject.SetActive(false);
					hideAll ();
					Main.instance.gameScreen.HUD.updateCatChat ("Plane are more manuverable with landing gear closed", Hud.NORMAL);
					climbUp.SetActive(true);
					tutorialState = 2;
				}

			} else if (tutorialState == 2) {
				// climb plane
				Vector3 pos = jet.transform.position;
				// MoveTowards stops at 151, so pos.y > 150 can become true; the 5-second timer
				// must also have run out.
				pos.y = Mathf.MoveTowards(pos.y, 151, Time.deltaTime*40);
				jet.transform.position = pos;
				timer -= Time.deltaTime;

				// wait for plane to go up
				if(pos.y > 150 && timer < 0 ){
					hideAll ();
					fireMissile.SetActive (true);
					Main.instance.gameScreen.HUD.missileButton.SetActive (true);
					Main.instance.gameScreen.HUD.updateCatChat ("Now try to fire a missile and destroy the drone!", Hud.NORMAL);

					// Spawn practice
					tutorialJet = Main.instance.activeMission.addEnemy(enemyJet.DUMB);
					tutorialJet.transform.position = jet.transform.position + jet.transform.forward*dummyFowardDistance + Vector3.up*dummyUpDistance;
					tutorialJet.transform.rotation = jet.transform.rotation;
					tutorialState = 3;
				}

			} else if (tutorialState == 3 ) {
				// A destroyed drone compares equal to null under Unity's overloaded ==, which ends
				// the exercise.
				if(tutorialJet == null){
					tutorialState = 4;
					hideAll ();
					landing.SetActive(true);
					Main.instance.gameScreen.HUD.updateCatChat ("Good job! return to base, You can land manually or just skip it", Hud.NORMAL);
					// Show tap controll
				
					Main.instance.gamePad.gameObject.SetActive(true);
					Main.instance.gameScreen.HUD.landingGearObject.SetActive(true);
				} else {
					if(shakeTime > 0){
						Main.instance.activeMission.forceShake = 0.3f; 
						shakeTime -= Time.deltaTime;
					}
					dummyFowardDistance = Mathf.MoveTowards(dummyFowardDistance, 145, Time.deltaTime*45);
					// The height eases toward 10 plus a sine of amplitude 2, so the drone bobs
					// between 8 and 12 above the jet.
					dummyUpDistance = Mathf.MoveTowards(dummyUpDistance, 10 + Mathf.Sin(sin)*2, Time.deltaTime*8);
					sin += Time.deltaTime;
					tutorialJet.transform.position = jet.transform.position + jet.transform.forward*dummyFowardDistance + Vector3.up*dummyUpDistance;
				}

			} else if (tutorialState == 4) {
				if(jet.isLanded){
					// Still on ground -> go to last step
					hideAll ();
					Main.instance.gameScreen.HUD.updateCatChat ("Good job training is over!", Hud.NORMAL);
					tutorialState = 5;
				} else {
					// While the jet is airborne, one of three reminders is posted every 4 seconds,
					// with chances of 0.3, 0.3 and 0.4; the first comes after 1 second.
					if(landingTimer <= 0){
						float rand = Random.value;
						if(rand<0.3f){
							Main.instance.gameScreen.HUD.updateCatChat ("Good job! return to base, You can land manually or just skip it", Hud.NORMAL);
						} else if(rand <0.6f){
							Main.instance.gameScreen.HUD.updateCatChat ("Good job! return to base, Don't forget to slowdown upon approach", Hud.NORMAL);
						} else {
							Main.instance.gameScreen.HUD.updateCatChat ("Good job! return to base, Don't forget to drop down the landing gear", Hud.NORMAL);
						}
						landingTimer = 4;
					} else {
						landingTimer -= Time.deltaTime;
					}
				}
			}
	}
}
}
