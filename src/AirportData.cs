/*
 * Derives four approach waypoints for an airport at startup. They are laid out along the spawn
 * point's forward direction and scaled by the distance between the spawn point and the anchor.
 */
using UnityEngine;

public class AirportData : MonoBehaviour {
	public Transform spawnPos;
	public Transform anchor;

	public string locationName;
	public int difficulty;

	public int airportID;

	public Vector3 land;
	public Vector3 drop;
	public Vector3 align;
	public Vector3 pos;

	public float landAdded;
	public float dropAdded;
	public float alignAdded;
	public float posAdded;

	public float posDistance = 10f;

	private void Start(){
		gameObject.isStatic = true;

	
		// With distance 10 and posDistance 10, land sits 20 ahead of spawn, drop 50 further and
		// 7.5 up, align 70 further and 40 up, and pos 100 beyond align. The Added fields then
		// shift each height. A zero distance stacks drop, align and pos 20 units above spawn.
		Vector3 diff = spawnPos.position - anchor.position;
		float distance = diff.magnitude;

		if (distance > 0) {
			land = spawnPos.position + spawnPos.forward * distance * 2;
			drop = land + spawnPos.forward * distance * 5 + Vector3.up * (distance * 0.75f);
			align = drop + spawnPos.forward * distance * 7 + Vector3.up * distance * 4;
			pos = align + spawnPos.forward * distance * posDistance;

			land.y += landAdded;
			drop.y += dropAdded;
			align.y += alignAdded;
			pos.y += posAdded;
		} else {
			land = spawnPos.position;
			drop = land + Vector3.up * 20f;
			pos = align = drop;
		}
	}



	void OnDrawGizmos() {
	}
	// Update is called once per frame
	void Update () {
		
	}
}
