/*
 * One selectable level tile. It compares current experience with its mission's requirement, shows
 * the locked or unlocked face, and starts the mission when unlocked.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectObject : MonoBehaviour {
	public MissionObject mission;
	public GameObject locked, unlocked, completed;

	public tk2dSprite bg;

	public tk2dTextMesh requirementText, destinationText, rewardText, numText;

	public int Queue;

	private bool isRandom;

	private bool isUnlocked;

	// Use this for initialization
	void Start () {
	
	}

	public void init(){
		locked.SetActive (false);
		unlocked.SetActive (false);
		// Unlocking is inclusive: experience equal to the requirement is enough.
		if (Main.instance.flightTime >= mission.flightRequirement) {
			isUnlocked = true;
			unlocked.SetActive (true);

			if (isRandom) {
			} else {
				// Campaign missions resolve their airports from their IDs, and only while those
				// airports are still unset.
				if (mission.spawnAirport == null){
					mission.spawnAirport = Main.instance.getAirportByID(mission.spawnAirportID);
				}

				if (mission.targetAirport == null){
					mission.targetAirport = Main.instance.getAirportByID(mission.targetAirportID);
				}

				rewardText.text += "Mission:\n" + mission.missionDesc;
			}

			destinationText.text = "Mission:\n" + mission.missionDesc;
			rewardText.text = "Rewards:\n" + mission.flightReward + " Experience";
		} else {
			isUnlocked = false;
			locked.SetActive (true);

			requirementText.text = "Required:\n" + mission.flightRequirement + " Experience";
		}
	}

	public void initRandom (int aircraftType){
		mission = Main.instance.gameScreen.generateRandomMission (aircraftType);
		// Parenting the random mission under the tile means it is destroyed along with the tile.
		mission.transform.parent = transform;
		
		isRandom = true;
		
		init ();
	}

	public void startMission(){
		if (isUnlocked) {
			// Stores this tile's position so that LevelSelect.nextLevel can continue from it.
			Main.instance.levelSelect.levelSelected = Queue;

			Main.instance.initMission (mission);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
