using UnityEngine;

public class LevelEndHide : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Any collider entering plays the announcement and hides this object for good.
	/// </summary>
	void OnTriggerEnter(Collider other){
		Main.instance.soundHandler.playAudio(Main.instance.soundHandler.announcement, Vector3.zero);
		gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		// The object also hides as soon as the aircraft leaves the NORMAL state.
		if (Main.instance.activeMission.aircraft.state != Aircraft.NORMAL) {
			gameObject.SetActive(false);
		}
	}
}
