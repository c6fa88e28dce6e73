/*
 * Moves a missile each physics step along its facing, at a speed climbing toward a cap and with a
 * downward drift easing toward a target drop. It explodes when its life runs out or when it
 * touches anything not on its own side. init must run first: a null target doubles the cap and
 * leaves the missile unguided, otherwise it turns toward the target after a short delay. The side
 * is stored as a tag, so contacts with friendly craft and missiles are ignored.
 */
using UnityEngine;

public class missileHandler : MonoBehaviour {

	float speed;
	float drop = 5;
	float maxSpeed = 300;
	float life = 6;
	float delay = 0.8f;
	public float turnSpeed = 60;
	bool isHoming;
	Transform target;
	public bool isPlayer;
	float dropTarget;

	void Start () {
	
	}

	public void init(Transform target, float initSpeed, float maxSpeed, bool isPlayer){
		// The speed starts 2 below the launch speed.
		speed = initSpeed-2;
		if (target == null) {
						maxSpeed *= 2;
						dropTarget = 0.3f;
						
				} else {
						this.target = target;
						this.isHoming = true;
				}
		this.maxSpeed = maxSpeed;
		this.isPlayer = isPlayer;
		Main.instance.soundHandler.playAudio (Main.instance.soundHandler.missileLaunch, this.transform.position);
		if (isPlayer) {
			dropTarget = 0;
			this.gameObject.tag = "MissilePlayer";
		} else {
			// About three in ten enemy missiles get a random drop between -0.5 and 0.5, and every
			// enemy missile lives 4.6 seconds instead of 6.
			if(Random.value < 0.3f){
				dropTarget = Random.value-0.5f;
			}else{
				dropTarget = 0;
			}
			life = 4.6f;
			this.gameObject.tag = "MissileEnemy";
		}
	}

	void OnCollisionEnter(Collision collision) {
		// Only the first contact point decides; a player missile ignores Player, Wheel and its own
		// side's missiles, and an enemy missile ignores Enemy and MissileEnemy.
		string t = collision.contacts [0].otherCollider.tag;
		if ((isPlayer && t == "Player") || (isPlayer && t == "Wheel") || (isPlayer && t == "MissilePlayer") || (!isPlayer && t == "Enemy") || (!isPlayer && t == "MissileEnemy")) {

				} else {
						// Explode
						explode ();
				}
	}

	void explode(){
		Main.instance.soundHandler.playAudio (Main.instance.soundHandler.aircraftExplode, this.transform.position);
		GameObject boom = (GameObject)Instantiate (Main.instance.explodeBigPrefab);
		boom.transform.position = this.transform.position;
		float dist = (this.transform.position-Main.instance.gameCam.transform.position).magnitude;
		if(dist < 800){
			Main.instance.activeMission.forceShake = 0.5f;
		}
		Destroy (boom, 1);
		Destroy (this.gameObject);
		// Destroy waits for the frame's end; inactive, the missile takes no further fixed steps.
		this.gameObject.SetActive (false);
	}

	void OnDrawGizmos(){
		if (isHoming && target != null) {
						Gizmos.color = Color.red;
						Gizmos.DrawLine (target.position, this.transform.position);
				}
	}
	
	void FixedUpdate () {
		if (life <= 0) {
			explode();
		} else {
			if(isHoming){
				if(delay <= 0){
					if(target == null){
						isHoming = false;
					} else {
						Vector3 targDir = (target.position - this.transform.position);
						Quaternion targetRotation = Quaternion.LookRotation(targDir);
						this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation, targetRotation, turnSpeed*Time.deltaTime);
						if(!isPlayer) {
							// The aircraft's missileDanger is set to 0.3 on each fixed step in
							// which an enemy missile is steering.
							Main.instance.activeMission.aircraft.missileDanger = 0.3f;
						}
					}
				} else {
					delay -= Time.deltaTime;
				}
			}
			this.transform.position += (transform.forward * speed + Vector3.down*drop)*Time.deltaTime;
			// These rates apply per fixed step, not per second: with the default drop of 5 and a
			// dropTarget of 0, drop goes 5, 3.3, 1.6, then 0 after three steps.
			speed = Mathf.MoveTowards(speed, maxSpeed, 5.4f);
			drop = Mathf.MoveTowards(drop, dropTarget, 1.7f);
			life -= Time.deltaTime;
		}

	}

	void Update () {
	
	}
}
