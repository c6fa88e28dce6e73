/*
 * Enemy fighter driven by a skill level. setAI sets speed, turn rates, health and whether it
 * fires, and Start adds a HUD lock marker labelled by that level. Each physics step it steers
 * behind and above the player and flies forward. It fires missiles when the player is close and
 * ahead, and updates its HUD marker, which shows a lock when the jet is near the screen centre.
 * When shot down it either explodes at once or falls smoking for two seconds first.
 */
using UnityEngine;

public class enemyJet : MonoBehaviour
{
    public const int DUMB = 0;
    public const int EVADE = 1;
    public const int BASIC = 2;
    public const int OK = 3;
    public const int GOOD = 4;
    public const int ELITE = 5;
    public const int LEGENDARY = 6;

    lockInterface lockObject;
    public bool isLocked;
    public Transform model;

    void Awake () {
        // Integer Range gives 30 to 99. DUMB sets this to 0 and EVADE keeps it; the other levels
        // replace it.
        speed = Random.Range(30, 100);
    }

	// Use this for initialization
	void Start () {
        smoke.SetActive(false);
	    lockObject = (lockInterface)Instantiate(Main.instance.gameScreen.HUD.lockTarget);
        lockObject.transform.parent = Main.instance.gameScreen.HUD.transform;
        // Start reads AI for the label and fire delay, so setAI must be called before the first
        // frame for these to match the level.
        switch (AI)
        {
            case DUMB:
                lockObject.levelTxt.text = "DUMMY";
                break;
            case EVADE:
                lockObject.levelTxt.text = "TRAINEE";
                break;
            case BASIC:
                lockObject.levelTxt.text = "LIEUTENANT";
                break;
            case OK:
                // fireRateMax is the delay in seconds between shots; unlisted levels keep the
                // default of 5.5.
                fireRateMax = 4f;
                lockObject.levelTxt.text = "CAPTAIN";
                break;
            case GOOD:
                lockObject.levelTxt.text = "MAJOR";
                fireRateMax = 3.5f;
                break;
            case ELITE:
                lockObject.levelTxt.text = "ELITE";
                fireRateMax = 3f;
                break;
            case LEGENDARY:
                lockObject.levelTxt.text = "LEGENDARY";
                fireRateMax = 2f;
                break;

        }
	}

    public int health = 1;

    void OnDrawGizmos()
    {
    }
    public bool canFire = true;
    public float turnSpeed = 90;
    public float missileTurnSpeed = 70;
    float deathTimer = 2f;

    public void destroy()
    {
        // The HUD marker is a separate object under the HUD, so it is destroyed along with the
        // jet.
        Destroy(lockObject.gameObject);
        Destroy(gameObject);
    }
	
    public GameObject smoke;
    float lockedTimer;
    float speed;
    float fireRate;
    float fireRateMax = 5.5f;
    int AI = 0;

    /// <summary>
    /// EVADE only turns off firing and keeps the default turn rates and its random speed.
    /// </summary>
    public void setAI(int AI)
    {
        this.AI = AI;
        switch (AI)
        {
            case DUMB://DUMMY
                canFire = false;
                turnSpeed = 0;
                speed = 0;
                break;

            case EVADE://TRAINEE
                canFire = false;
                break;

            case BASIC://LIEUTENANT
                turnSpeed = 15;
                missileTurnSpeed = 10;
                speed = Random.Range(40, 60);
                break;

            case OK://CAPTAIN
                turnSpeed = 35;
                missileTurnSpeed = 20;
                speed = Random.Range(40, 80);
                break;

            case GOOD://MAJOR
                turnSpeed = 45;
                missileTurnSpeed = 30;
                speed = Random.Range(60, 80);
                break;

            case ELITE://ELITE
                health = 2;
                turnSpeed = 60;
                missileTurnSpeed = 45;
                speed = Random.Range(80, 100);
                break;

            case LEGENDARY://LEGENDARY
                health = 3;
                turnSpeed = 70;
                missileTurnSpeed = 60;
                speed = Random.Range(100, 130);
                break;
        }
    }

    void OnCollisionEnter(Collision collision)
    {

        string tag = collision.contacts[0].otherCollider.tag;
        // Collisions with colliders tagged MissileEnemy cost no health.
        if (tag == "MissileEnemy")
        {
        }
        else
        {
            health--;
            // The shot-down logic runs only when health reaches exactly 0. Later hits push it
            // negative and are not counted again.
            if (health == 0)
            {
                Main.instance.gameScreen.HUD.updateCatChat(Main.instance.enemyDownChat[Random.Range(0, Main.instance.enemyDownChat.Length)], Hud.NORMAL);
                isLocked = false;
                Main.instance.activeMission.enemyDestroyed();

                // Half of kills explode at once. The rest hide the marker, show smoke and fall
                // through the death branch of FixedUpdate.
                if (Random.value > 0.5f)
                {
                    explode();
                    destroy();
                }
                else
                {
                    lockObject.gameObject.SetActive(false);
                    smoke.SetActive(true);
                }
            }
            else
            {
                smoke.SetActive(true);
            }
        }
    }

    void explode()
    {
        GameObject explosion = (GameObject)Instantiate(Main.instance.explodeBigPrefab);
        explosion.transform.position = transform.position;
        // The camera shakes only when the explosion is within 100 units of it.
        if ((transform.position - Main.instance.gameCam.transform.position).magnitude < 100)
        {
            Main.instance.activeMission.forceShake = 0.5f;
        }
        Destroy(explosion, 1);
    }

    void FixedUpdate()
    {
        if (health > 0)
        {

            // The target is 5 units behind and 5 above the player, never below height 120, so the
            // jet trails the player.
            Vector3 endPos = Main.instance.activeMission.aircraft.transform.position - Main.instance.activeMission.aircraft.transform.forward * 5 + Vector3.up * 5;
            endPos.y = Mathf.Max(120, endPos.y);
            Vector3 dir = endPos - transform.position;
            Quaternion lookRot = Quaternion.LookRotation(dir);

            // Turns at most turnSpeed degrees a second toward the target; a speed of 0 keeps its
            // heading.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, lookRot, turnSpeed * Time.deltaTime);

            transform.position = transform.position + transform.forward * speed * Time.deltaTime;

            

            Vector3 dist = Main.instance.activeMission.aircraft.transform.position - transform.position;

            Vector3 pos = Main.instance.gameCam.WorldToScreenPoint(transform.position);
            // Screen coordinates are moved to be centred on the middle of the screen, then scaled
            // into HUD units for the marker.
            pos.x = (pos.x - Screen.width / 2) / MissionObject.m_fDivX / 100f;
            pos.y = (pos.y - Screen.height / 2) / MissionObject.m_fDivY / 100f;
            // A negative z means the jet is behind the camera. The marker is sent far off screen
            // and any lock is dropped.
            if (pos.z < 0)
            {
                pos.x = -1000;
                lockedTimer = 0;
            }
            else
            {
                pos.z = 0;
                if (dist.magnitude < 600)
                {
                    if (canFire && fireRate <= 0)
                    {
                        Vector3 relative = transform.InverseTransformPoint(Main.instance.activeMission.aircraft.transform.position);
                        // Fires only when the player is ahead and within 50 units sideways and
                        // vertically of the jet's nose, and the reload delay has run out.
                        if (relative.z > 0 && Mathf.Abs(relative.x) < 50 && Mathf.Abs(relative.y) < 50)
                        {
                            missileHandler m = (missileHandler)Instantiate(Main.instance.missile, transform.position, transform.rotation);
                            m.init(Main.instance.activeMission.aircraft.transform, speed, 140, false);
                            m.turnSpeed = missileTurnSpeed;
                            fireRate = fireRateMax;
                        }
                    }

                    // A lock needs the jet within 1.5 HUD units of the screen centre and within
                    // 600 units of the player.
                    if (pos.magnitude <= 1.5f)
                    {
                        // The beep plays only when going from unlocked to locked, not every frame
                        // while held.
                        if (lockedTimer <= 0)
                        {
                            Main.instance.soundHandler.playAudio(Main.instance.soundHandler.lockBeep, Vector3.zero);
                        }
                        lockedTimer = 1;
                    }
                }
            }

            fireRate -= Time.deltaTime;
            lockObject.transform.position = pos;

            if (lockedTimer > 0)
            {
                lockObject.lockClose.SetActive(true);
                lockObject.lockFar.SetActive(false);
                isLocked = true;
                // Decaying at 2 per second keeps the lock for half a second after the jet leaves
                // the centre area.
                lockedTimer -= Time.deltaTime * 2;
            }
            else
            {
                isLocked = false;
                lockObject.lockClose.SetActive(false);
                lockObject.lockFar.SetActive(true);
                // The distance readout is updated only while not locked.
                lockObject.distanceTxt.text = Mathf.RoundToInt(dist.magnitude).ToString();
            }
        }
        else
        {
            if (deathTimer <= 0)
            {
                explode();
                destroy();
            }
            else
            {
                // While dying it keeps its speed, sinks 3 units a second and spins the model 190
                // degrees a second until deathTimer runs out.
                transform.position = transform.position + (transform.forward * speed + Vector3.down * 3) * Time.deltaTime;

                model.Rotate(model.right * 190*Time.deltaTime);

                deathTimer -= Time.deltaTime;
            }

        }
    }
}
