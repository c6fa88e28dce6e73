/*
 * Collectible ring. setup() scales it and lifts it above the highest ground under its centre and
 * both sides. A trigger hit awards a boost and flight bonus once, then hides the ring. init()
 * makes it collectable again.
 */
using UnityEngine;

public class bonusRing : MonoBehaviour
{
    public int value = 1;

	// Use this for initialization
	void Start () {
	}
    bool canPick = true;

    void OnTriggerEnter(Collider other)
    {
        // canPick stops a second award before the ring is hidden. Any collider entering the
        // trigger counts.
        if (canPick)
        {
            Main.instance.soundHandler.playAudio(Main.instance.soundHandler.announcement, Vector3.zero);
            Main.instance.activeMission.aircraft.addBoost(1);
            Main.instance.activeMission.flightBonus += value;
            canPick = false;
        }
        // The ring is hidden even when it has already been picked.
        gameObject.SetActive(false);
    }

    public void setup(float scale, int _value)
    {
        value = _value;
        transform.localScale = Vector3.one * scale;

        Vector3 left = transform.position - transform.right * scale;
        Vector3 center = transform.position;
        Vector3 right = transform.position + transform.right * scale;
        
        // The three probe points start at height 1000 and cast straight down for 1000 units.
        center.y = left.y = right.y = 1000;

        float leftHeight = checkRaycast(left, Vector3.down, 1000);
        float rightHeight = checkRaycast(right, Vector3.down, 1000);
        float centerHeight = checkRaycast(center, Vector3.down, 1000);

        // The highest of the three hits is used, so ground under either side of a wide ring is
        // cleared too.
        float finalHeight = Mathf.Max(new float[] { leftHeight, rightHeight, centerHeight });

        if (finalHeight >= 1000)
        {
            
        }
        else
        {
            // With scale 10 and hits at 50, 80 and 60, the ring is placed at 80 + 20 = 100.
            center.y = finalHeight + scale * 2;
            transform.position = center;
        }
    }

    float checkRaycast(Vector3 start, Vector3 direction, float distance)
    {
        RaycastHit hit;
        if (Physics.Raycast(start, direction, out hit, distance))
        {
            return hit.point.y;
        }
        // A miss reads as height 0. If all three miss, the ring sits at 2 × scale.
        return 0;
    }

    public void init()
    {
        canPick = true;
        gameObject.SetActive(true);
    }

    void OnDrawGizmos()
    {
    }

	// Update is called once per frame
	void Update () {
	}
}
