/*
 * Results screen for a completed mission. init() awards the mission's experience, saves it, and
 * updates campaign progress. Update then counts the displayed total up to the new value each
 * frame. An optional advert adds 25% more: addBonus() starts a three-second window in which Update
 * tries to show the video every frame. If the video plays, the extra is added and saved; if time
 * runs out, a prompt is shown instead.
 */
using UnityEngine;

public class SuccessScreen : MonoBehaviour {
    public tk2dTextMesh totalTimeText;
    public tk2dTextMesh gainedTimeText;
    public tk2dTextMesh requestText;
    public rateScreen RateScreen;

    public GameObject tryAgainButton;
    public GameObject nextLevelButton;
    public GameObject prompt;

    /// <summary>
    /// currentBonus is the displayed total; it climbs by add each frame until it reaches
    /// targetBonus.
    /// </summary>
    int currentBonus;
    int targetBonus;
    int add;

	// Use this for initialization
	void Start () {
	}

    bool canAddBonus = true;
    public void init()
    {
        gameObject.SetActive(true);

        canAddBonus = true;

        checkingAdvert = false;
        checkAdvTimer = 0;

        currentBonus = Main.instance.flightTime;
        targetBonus = Main.instance.flightTime + Main.instance.activeMission.flightReward;
        // With a reward of 1000 the step is ceil(5) + 1 = 6 per frame, so the counter takes about
        // 167 frames. The +1 keeps the step at least 1 when the reward is 0.
        add = Mathf.CeilToInt(Main.instance.activeMission.flightReward * 0.005f) + 1;
        totalTimeText.text = "Total: " + currentBonus + " Experience";
        gainedTimeText.text = "You earned: " + Main.instance.activeMission.flightReward + " Experience";
        // The full reward is stored at once, before the count-up animation finishes.
        Main.instance.flightTime = targetBonus;
        tryAgainButton.SetActive(true);
        nextLevelButton.SetActive(true);
        RateScreen.gameObject.SetActive(false);
        checkRate();
        prompt.SetActive(false);
        requestText.gameObject.SetActive(true);
        requestText.text = "Watch Advert for extra 25%?";

        if (!Main.instance.levelSelect.isCampaign)
        {
            Main.instance.registerRandom();
        }

        switch (Main.instance.activeMission.aircraft.aircraftType)
        {
            case Aircraft.AIRCRAFT_JET:
                break;
            case Aircraft.AIRCRAFT_AIRLINER:
                // Progress only advances when the selected level is the next uncompleted one.
                // Replaying an earlier level gives experience but does not raise the completed
                // count.
                if (Main.instance.levelSelect.isCampaign && Main.instance.levelSelect.levelSelected == Main.instance.airlinerCompleted)
                {
                    Main.instance.airlinerCompleted++;
                    PlayerPrefs.SetInt("airlinerCompleted", Main.instance.airlinerCompleted);
                    Main.instance.levelSelect.updateCompleted();
                }
                break;
            case Aircraft.AIRCRAFT_CARGO:
                if (Main.instance.levelSelect.isCampaign && Main.instance.levelSelect.levelSelected == Main.instance.cargoCompleted)
                {
                    Main.instance.cargoCompleted++;
                    PlayerPrefs.SetInt("cargoCompleted", Main.instance.cargoCompleted);
                    Main.instance.levelSelect.updateCompleted();
                }
                break;
            case Aircraft.AIRCRAFT_PROP:
                break;
        }

        Main.instance.mainMenu.ads.refreshAdvert();
               
        Main.instance.adverts.SetActive(true);

        PlayerPrefs.SetInt("flightTime", Main.instance.flightTime);
        PlayerPrefs.Save();
    }

    void addBonus()
    {
        // canAddBonus is cleared once an advert has paid out, so the bonus can be earned only once
        // per init().
        if (canAddBonus)
        {
            tryAgainButton.SetActive(false);
            nextLevelButton.SetActive(false);

            checkingAdvert = canAddBonus;

            requestText.text = "Requesting advert...";

            // The advert is retried each frame for up to 3 seconds of game time.
            checkAdvTimer = 3;
        }
    }

    void dismissPrompt()
    {
        tryAgainButton.SetActive(true);
        nextLevelButton.SetActive(true);

        requestText.text = "Watch Advert for extra 25%?";

        prompt.SetActive(false);
    }

    void checkRate()
    {
        RateScreen.init();
    }

    bool checkingAdvert;
    float checkAdvTimer;

	// Update is called once per frame
	void Update () {
        // Runs every frame even after the target is reached; Min holds the display at targetBonus.
        currentBonus = Mathf.Min(currentBonus + add, targetBonus);
        totalTimeText.text = "Total: " + currentBonus + " Experience";

        if (checkingAdvert)
        {
            // If the window runs out with no video shown, the buttons stay hidden and the prompt
            // appears.
            if (checkAdvTimer <= 0)
            {
                tryAgainButton.SetActive(false);
                nextLevelButton.SetActive(false);
                prompt.SetActive(true);
                checkingAdvert = false;
            }
            else
            {
                if (AVAdColony.showVideoV4VC(false, AVAdColony.instance.zoneID[0]))
                {
                    checkingAdvert = false;
                    canAddBonus = false;

                    // The extra is 25% rounded up: a reward of 150 gives 38, which is added to
                    // both the target and the saved experience.
                    int gained = Mathf.CeilToInt(Main.instance.activeMission.flightReward * 0.25f);
                    targetBonus += gained;
                    Main.instance.flightTime = targetBonus;
                    PlayerPrefs.SetInt("flightTime", Main.instance.flightTime);
                    PlayerPrefs.Save();
                    // Rate screen initialisation runs again after the extra reward, as it did in
                    // init().
                    checkRate();
                    gainedTimeText.text += "\n25% Extra +" + gained;
                    tryAgainButton.SetActive(true);
                    nextLevelButton.SetActive(true);
                    requestText.gameObject.SetActive(false);
                }

                checkAdvTimer -= Time.deltaTime;

            }

        }
	}
}
