/*
 * Local weather zone. After init() it is enabled with probability chance. While enabled it checks
 * about every 5 seconds whether the player's aircraft is within range horizontally. Inside range
 * it applies its weather; when the aircraft leaves, it clears the weather unless the mission's own
 * weather is the same type.
 */
using UnityEngine;

public class WeatherPoint : MonoBehaviour {

    float delay;
    bool currentActive;
    public int weatherType = Weather.RAIN;
    public float chance = 1;
    public float range = 100;

	// Use this for initialization
	void Start () {
	}

    public void init()
    {
        // Turns this component's Update on or off; a chance of 0.3 enables the zone in about 30%
        // of calls.
        enabled = Random.value < chance;
        // A random first delay of 0 to 5 seconds staggers the checks so zones do not all test on
        // the same frame.
        delay = Random.value * 5;
        currentActive = false;
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, range);
    }
    // Update is called once per frame
    void Update () {
        if (delay <= 0)
        {
            Vector3 dist = transform.position - Main.instance.activeMission.aircraft.transform.position;
            // Height is ignored, so range is a vertical cylinder around the point, not a sphere.
            dist.y = 0;
            if (dist.magnitude <= range)
            {
                // Weather is applied again on every check while inside, which also resets the
                // weather object's state each time.
                Main.instance.weather.initWeather(weatherType);
                currentActive = true;
            }
            else
            {
                if (currentActive)
                {
                    // Leaving a zone whose type matches the mission weather leaves that weather
                    // running.
                    if (Main.instance.activeMission.weather != weatherType)//not main weather
                    {
                        Main.instance.weather.initWeather(Weather.CLEAR);
                    }
                    currentActive = false;
                }

                
            }
            delay = 5f;
        }
        else
        {
            delay -= Time.deltaTime;
        }
	}
}
