/*
 * Shows a notice panel once flight time reaches a game mode's required time, clearing that mode's
 * showUnlocked flag so the notice is given only once. init checks three modes in turn; if several
 * qualify, all their flags are cleared but the text names the last. Sub-screens are swapped by
 * hiding all four and then showing one. Once the rated preference has been set by doRate,
 * initEnjoy closes the panel instead of asking.
 */
using UnityEngine;


public class rateScreen : MonoBehaviour {

	public GameObject unlockScreen;
	public GameObject enjoyScreen;
	public GameObject doRateScreen;
	public GameObject thanksScreen;

	public tk2dTextMesh unlockText;
	public tk2dSprite unlockIcon;

	void Start () {
	
	}

	public void init(){
		bool isAnyShown = false;
		if(Main.instance.gameMode.commercialNormal.showUnlocked && Main.instance.flightTime >= Main.instance.gameMode.commercialNormal.flightTimeRequired){
			Main.instance.gameMode.commercialNormal.showUnlocked = false;
			unlockIcon.SetSprite (24); 
			unlockText.text = "Campaign";
			isAnyShown = true;
		}
		if(Main.instance.gameMode.commercialFree.showUnlocked && Main.instance.flightTime >= Main.instance.gameMode.commercialFree.flightTimeRequired){
			Main.instance.gameMode.commercialFree.showUnlocked = false;
			unlockIcon.SetSprite (24); 
			unlockText.text = "Free Flight";
			isAnyShown = true;
		}
		if(Main.instance.gameMode.commercialRandom.showUnlocked && Main.instance.flightTime >= Main.instance.gameMode.commercialRandom.flightTimeRequired){
			Main.instance.gameMode.commercialRandom.showUnlocked = false;
			unlockIcon.SetSprite (24); 
			unlockText.text = "Random";
			isAnyShown = true;
		}
		if (isAnyShown) {
			this.gameObject.SetActive (true);
			initUnlock();
		}
	}



	void hideAll(){
		unlockScreen.SetActive (false);
		enjoyScreen.SetActive (false);
		doRateScreen.SetActive (false);
		thanksScreen.SetActive (false);
	}

	void initUnlock(){
		hideAll ();
		unlockScreen.SetActive (true);
	}

	void initEnjoy(){
		if (PlayerPrefs.GetInt ("rated", 0) == 0) {
			hideAll ();
			enjoyScreen.SetActive (true);
		} else {
			close (); 
		}
	}

	void initRate(){
		hideAll ();
		doRateScreen.SetActive (true);
	}

	void initThanks(){
		hideAll ();
		thanksScreen.SetActive (true);
	}

	void doRate(){
		initThanks ();
		// The rated flag is stored before the link opens, so later calls to initEnjoy skip the
		// prompt.
		PlayerPrefs.SetInt("rated", 1);
		Application.OpenURL ("market://details?id=com.example.flightgame");
	}

	void close(){
		this.gameObject.SetActive (false);
		hideAll ();
	}

	void Update () {
	
	}
}
