/*
 * A propeller aircraft that always has its wheels down. Each frame it spins the propeller and sets
 * the engine volume from airspeed. It also adds a ground dust effect to the landing dust that the
 * base class handles.
 */
using UnityEngine;

public class PropellerPlane : Aircraft {

    public Transform propeller;
    public ParticleSystem dustGround;

	// Use this for initialization
	void Start () {
        // Both wheel flags start true, so the gear is down and fixed from the first frame.
        fixedWheel = wheelDown = true;
        aircraftType = AIRCRAFT_PROP;
	}
	
	// Update is called once per frame
	void Update () {
        // The spin is in degrees per frame, not per second: 20 units of speed gives 40 degrees a
        // frame, and any speed of 30 or more hits the 60 degree cap.
        propeller.Rotate(Vector3.back * Mathf.Min(60, rigidbody.velocity.magnitude * 2));
        // Volume rises in step with speed until it reaches minFowardSpeed, then stays at full,
        // scaled by the global effects volume.
        engineSound.volume = Mathf.Clamp01(rigidbody.velocity.magnitude / minFowardSpeed) * Main.instance.soundHandler.sfxVol;
	}

    public override void customShowLandingDust()
    {
        // Ground dust is only turned on when the plane is not in water; the base effect still runs
        // either way.
        if (!inWater)
        {
            dustGround.enableEmission = true;
        }
        base.customShowLandingDust();
    }

    public override void customHideLandingDust()
    {
        // Hiding turns the dust off whether or not the plane is in water, so it cannot be left on.
        dustGround.enableEmission = false;
        base.customHideLandingDust();
    }
}
