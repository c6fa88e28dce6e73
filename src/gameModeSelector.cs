/*
 * One tile in the game mode menu. It shows its mode name and the experience it needs. init()
 * compares the player's experience to the requirement and shows the locked or unlocked view. When
 * selected while unlocked, it starts a free flight or sets up and rebuilds the level select for
 * its aircraft type.
 */
using UnityEngine;

public class gameModeSelector : MonoBehaviour {
    
    public int flightTimeRequired;
    public int aircraftType;
    public int mode;

    public tk2dSprite icon;
    public tk2dTextMesh gameModeTxt;
    public tk2dTextMesh titleTxt;
    public tk2dTextMesh requireTxt;

    public GameObject locked;
    public GameObject unlocked;

    bool isUnlocked;
    public bool showUnlocked = true;
	

	// Use this for initialization
	void Start () {
        // The title is the same for every tile whatever aircraftType holds. Mode numbers other
        // than 0, 1 or 2 leave the mode text as set in the scene.
        titleTxt.text = "Fighter Jet";
        if (mode == 0)
        {
            gameModeTxt.text = "Campaign";
        }
        else if (mode == 1)
        {
            gameModeTxt.text = "Random";
        }
        else if(mode == 2)
        {
            gameModeTxt.text = "Free Flight";
        }

        requireTxt.text = "Require\n" + flightTimeRequired + " Experience";
	}

    public void init()
    {
        // Both views are hidden first so exactly one is visible after the check.
        locked.SetActive(false);
        unlocked.SetActive(false);
        // Meeting the requirement exactly unlocks the tile: 500 experience unlocks a tile that
        // needs 500.
        if(Main.instance.flightTime >= flightTimeRequired)
        {
            isUnlocked = true;
            // showUnlocked is cleared on unlock but is never set back to true here when the tile
            // is locked.
            showUnlocked = false;
            icon.color = Color.white;
            unlocked.SetActive(true);
        }
        else
        {
            isUnlocked = false;
            icon.color = Color.black;
            locked.SetActive(true);
        }
    }

    void selected()
    {
        // A locked tile ignores selection.
        if (isUnlocked)
        {
            if(mode == 2)
            {
                Main.instance.freeFlightMission(aircraftType);
            }
            else
            {
                Main.instance.levelSelect.aircraftMode = aircraftType;
                // Any mode other than 2 reaches this branch; only mode 0 is treated as campaign.
                Main.instance.levelSelect.isCampaign = mode == 0;
                // The level list always reopens on its first page, with this tile's requirement
                // passed along before the rebuild.
                Main.instance.levelSelect.currentPage = 0;
                Main.instance.levelSelect.addRequirement = flightTimeRequired;
                Main.instance.levelSelect.rebuild();
                Main.instance.initLevelSelectAdvert();
            }
        }
    }

	
	// Update is called once per frame
	void Update () {
	}
}
