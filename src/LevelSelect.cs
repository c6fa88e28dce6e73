/*
 * Builds the level-select grid under holder from either the campaign missions for the chosen
 * aircraft type or fifteen random missions. It pages through the grid by sliding holder ten units
 * per page. rebuild resets paging and recreates the selectors, and init refreshes their lock state
 * against current experience, so mode and aircraft changes call both in that order. nextLevel
 * moves on to the following selector after a mission.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class LevelSelect : MonoBehaviour {
	public LevelSelectObject levelObj;
	public Transform holder;

	public bool isCampaign;

	public tk2dTextMesh flightTimeTxt;

	public tk2dTextMesh gameModeTxt;

	public GameObject moreFlightObject;

	public int addRequirement;

	public int currentPage;

	public int levelSelected;

	public GameObject prevBut, nextBut;

	private List <LevelSelectObject> levelSelectors = new List<LevelSelectObject>();

	public int aircraftMode = Main.PRIVATEPLANE_TYPE;
	/// <summary>
	/// This is the last page index: five pages of three selectors hold fifteen levels.
	/// </summary>
	private int numPage = 4;

	private Vector3 holderPos;

	void Start () {
	
	}

	public void rebuild(){
		currentPage = 0;
		prevBut.SetActive (false);
		nextBut.SetActive (true);

		holderPos = Vector3.zero;

		holderPos.x = -10 * currentPage;

		holder.transform.position = holderPos;

		if (isCampaign) {
			gameModeTxt.text = "Campaign";
		} else {
			gameModeTxt.text = "Random";
		}

		moreFlightObject.SetActive (!isCampaign);

		buildPage ();
	}

	public void init(){
		gameObject.SetActive (true);

		flightTimeTxt.text = Main.instance.flightTime.ToString() + " Experience";

		for (int i = 0; i < levelSelectors.Count; i ++) {
			levelSelectors[i].init();
		}
	}
	
	private void buildPage(){
		float start = -4;

		// Old selectors are destroyed before new ones are made, so the list holds only the current
		// set.
		while (levelSelectors.Count > 0) {
			Destroy (levelSelectors[0].gameObject);
			levelSelectors.RemoveAt(0);
		}
		if (isCampaign) {
			int numComplete = 0;
			MissionObject[] selectLevel;

			switch (aircraftMode){
				case Main.AIRLINER_TYPE:
					numComplete = Main.instance.airlinerCompleted;
					selectLevel = Main.instance.jetplaneMissions;
					break;
				case Main.CARGOPLANE_TYPE:
					numComplete = Main.instance.cargoCompleted;
					selectLevel = Main.instance.antonovMissions;
					break;
				case Main.HELICOPTER_TYPE:
					numComplete = Main.instance.heliCompleted;
					selectLevel = Main.instance.heliMissions;
					break;
				default:
					numComplete = Main.instance.privateCompleted;
					selectLevel = Main.instance.privatePlaneMissions;
					break;
			}

			// Requirements are cumulative: each level needs the previous level's requirement plus
			// the previous reward. A first requirement of 0 with rewards of 100 and 200 makes the
			// next two levels need 100 and 300. The values are written into the shared mission
			// objects.
			int currentFlightRequirement = selectLevel[0].flightRequirement;

			for (int i = 0; i < selectLevel.Length; i++) {
				LevelSelectObject level = createLevelSelect(i, selectLevel[i]);
				level.mission.flightRequirement = currentFlightRequirement;
				level.numText.text = "" + (1 + i);
				level.completed.SetActive(i < numComplete);

				currentFlightRequirement += level.mission.flightReward;

				// Positions come in groups of three with a one-unit gap. Indices 0, 1, 2 sit at
				// -3, 0, 3, and indices 3, 4, 5 at 7, 10, 13, so each group starts ten units after
				// the previous one, matching one page.
				if ( i% 3 == 0) {
					start ++;
				}

				float newPos = start + (i * 3);

				level.transform.localPosition = new Vector3(newPos, 0);
			}
		} else {
			for (int i = 0; i < 15; i ++) {
				LevelSelectObject level = createLevelSelect(i, null);
				level.completed.SetActive(false);
			}

			// Random missions are sorted by ascending reward and then renumbered, so Queue matches
			// list position.
			levelSelectors.Sort (levelSorter);

			for (int i = 0; i < 15; i ++) {
				LevelSelectObject level = levelSelectors[i];
				level.Queue = i;

				// Random.Range(0, 2) returns 0 or 1. The first level therefore never gets the
				// extra requirement, the second sometimes does, and all later ones always do; init
				// then refreshes the lock text.
				if (i > Random.Range (0, 2)) {
					level.mission.flightRequirement += addRequirement;

					level.init();
				}

				level.numText.text = "" + (1 + i);

				if (i % 3 == 0) {
					start ++;
				}
				
				float newPos = start + (i * 3);
				
				level.transform.localPosition = new Vector3(newPos, 0);
			}
		}
	}


	public void updateCompleted(){
		if (isCampaign) {
			int numComplete = 0;
			
			switch (aircraftMode){
				case Main.AIRLINER_TYPE:
				numComplete = Main.instance.airlinerCompleted;
				break;
				case Main.CARGOPLANE_TYPE:
				numComplete = Main.instance.cargoCompleted;
				break;
				case Main.HELICOPTER_TYPE:
				numComplete = Main.instance.heliCompleted;
				break;
				default:
				numComplete = Main.instance.privateCompleted;
				break;
			}
			
			for (int i = 0; i < 15; i ++) {
				levelSelectors[i].completed.SetActive(i < numComplete);
			}
		} else {
			// Random mode marks only the level just played.
			levelSelectors[levelSelected].completed.SetActive(true);
		}
	}


	private int levelSorter(LevelSelectObject a, LevelSelectObject b){
		return a.mission.flightReward.CompareTo (b.mission.flightReward);
	}

	private LevelSelectObject createLevelSelect(int queue, MissionObject data ){
		LevelSelectObject level = (LevelSelectObject)Instantiate(levelObj);

		if (data == null) {
			level.initRandom(aircraftMode);
		} else {
			level.mission = data;

			level.init();
		}

		level.Queue = queue;
		
		level.transform.parent = holder;

		levelSelectors.Add (level);

		return level;
	}

	private void prevPage(){
		if (currentPage > 0) {
			currentPage --;

			holderPos.x = -10 * currentPage;
			nextBut.SetActive (true);
			if (currentPage == 0){
				prevBut.SetActive (false);
			} 
		}
	}

	private void nextPage(){
		if (currentPage < numPage) {
			currentPage ++;

			holderPos.x = -10 * currentPage;
			prevBut.SetActive (true);
			if (currentPage == numPage){
				nextBut.SetActive (false);
			} 
		}
	}

	private void changeMode(){
		isCampaign = !isCampaign;

		rebuild ();
		init ();
	}

	private void changeAircraft(){
		// Wraps the aircraft mode into the range 0 to 3.
		aircraftMode = (aircraftMode + 1) % 4;
		
		rebuild ();
		init();
	}

	private void freeFlight(){
		Main.instance.freeFlightMission (aircraftMode);
	}

	public void nextLevel(){
		// After the last selector, campaign mode returns to the menu and random mode generates a
		// fresh set. Otherwise the next level starts only if startMission finds it unlocked.
		if (levelSelected + 1 >= levelSelectors.Count) {
			if (isCampaign) {
				Main.instance.initLevelSelect ();
			} else {
				Main.instance.initRandomMission (aircraftMode);
			}
		} else {
			levelSelected ++;
			levelSelectors [levelSelected].init ();
			levelSelectors [levelSelected].startMission ();
		}
	}

	// Update is called once per frame
	void Update () {
		// Eases the holder toward the page target every frame, so page changes animate.
		holder.position = Vector3.Lerp (holder.position, holderPos, 5 * Time.deltaTime);
	}
}
