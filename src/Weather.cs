/*
 * Weather effect that follows the game camera. initWeather switches the rain emitter or the shared
 * sand particles on according to a mode constant. SNOW and SAND both use the sand particles and
 * make the mission shake the camera each frame. CLEAR stops the effect from following the camera.
 */
using UnityEngine;

public class Weather : MonoBehaviour {

    public const int CLEAR = 0;
    public const int RAIN = 1;
    public const int SNOW = 2;
    public const int SAND = 3;
    public ParticleEmitter rain;
    public ParticleSystem sand;

    bool weatherEnabled;

	// Use this for initialization
	void Start () {
	}

    bool forceShake;

    /// <summary>
    /// Every mode starts from this state. A mode number that is not one of the constants leaves
    /// both effects off but still following the camera.
    /// </summary>
    void resetWeather()
    {
        rain.emit = false;
        sand.enableEmission = false;
        weatherEnabled = true;
        forceShake = false;
    }

    public void initWeather(int weatherMode)
    {
        resetWeather();
        switch (weatherMode)
        {
            case RAIN:
                rain.emit = true;
                break;

            case SNOW:
            case SAND:
                forceShake = true;
                sand.enableEmission = true;
                break;

            case CLEAR:
                weatherEnabled = false;
                break;
        }
    }

	// Update is called once per frame
	void Update () {
        if (weatherEnabled)
        {
            // Keeps the particles 10 units in front of the camera, so they stay in view wherever
            // the player flies.
            transform.position = Main.instance.gameCam.transform.position + Main.instance.gameCam.transform.forward * 10;
            if (forceShake)
            {
                // The shake value is set to 1 every frame while the mode shakes, so it never has a
                // chance to decay.
                Main.instance.activeMission.forceShake = 1;
            }
        }
	}
}
