/*
 * Vertical-takeoff aircraft with fixed gear that is always down; it spins its rotors every frame
 * until it crashes into the ground.
 */
using UnityEngine;

public class Helicopter : Aircraft {
	public Transform topRotor;
	public Transform sideRotor;

	private bool updateRotors = true;

	private void Start(){
		isVotl = true;
		fixedWheel = wheelDown = true;
		aircraftType = Main.HELICOPTER_TYPE;
	}
	void Update () {
		if (updateRotors) {
			// The top rotor turns 600 degrees per second plus ten per unit of speed.
			topRotor.Rotate(Vector3.up * (rigidbody.velocity.magnitude * 10 + 600) * Time.deltaTime);
			sideRotor.Rotate(Vector3.right * 600 * Time.deltaTime);
		}
	}

	public override void customCrashGround (){
		updateRotors = false;
		base.customCrashGround ();
	}
}
