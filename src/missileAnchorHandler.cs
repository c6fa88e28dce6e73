/*
 * fire launches a player missile toward the mission's target at the aircraft's current speed,
 * hides the display and starts a reload. Update then counts time, and after reloadTimer seconds (4
 * by default) it shows READY, re-shows the display and lets canFire return true.
 */
using UnityEngine;

public class missileAnchorHandler : MonoBehaviour {

	float timer;
	bool needReload;
	public GameObject display;
	float reloadTimer = 4;

	void Start () {
	
	}

	public void fire(){
		missileHandler miss = (missileHandler) Instantiate (Main.instance.missile, transform.position, transform.rotation);
		miss.init (Main.instance.activeMission.getTarget (), Main.instance.activeMission.aircraft.rigidbody.velocity.magnitude , 300, true);
		miss.turnSpeed = 90;
		display.SetActive (false);
		timer = 0;
		needReload = true;
	}

	public bool canFire(){
		return !needReload;
	}

	void Update () {

		if (needReload) {
			if (timer >= reloadTimer) {
				Main.instance.gameScreen.HUD.missileText.text = "READY";
				needReload = false;
				display.SetActive (true);
				timer = 0;
			} else {
				timer += Time.deltaTime;
			}
		}
	}
}
