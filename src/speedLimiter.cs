/*
 * Copies the forward and vertical speed limits onto the active mission's aircraft once one exists,
 * then disables itself so Update stops; until then it retries every frame.
 */
using UnityEngine;

public class speedLimiter : MonoBehaviour {

	public float speedFowardMax = 50;
	public float speedFowardMin = 40;
	public float speedUpMax = 20;
	public float speedUpMin = -20;

	void Start () {
	
	}
	
	void Update () {
		if (Main.instance.activeMission != null && Main.instance.activeMission.aircraft != null) {
			Main.instance.activeMission.aircraft.maxFowardSpeed = speedFowardMax;
			Main.instance.activeMission.aircraft.minFowardSpeed = speedFowardMin;
			Main.instance.activeMission.aircraft.maxUpSpeed = speedUpMax;
			Main.instance.activeMission.aircraft.minUpSpeed = speedUpMin;
			this.enabled = false;
		}
	}
}
