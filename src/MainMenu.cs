/*
 * Shows the main menu and keeps its music and sound effect labels in step with SoundHandler's
 * volumes. A volume counts as on only at exactly 1, and toggling flips it between 0 and 1.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

    public tk2dTextMesh musicText;
    public tk2dTextMesh sfxText;
    public DynamicAds ads;
    bool first = true;
    void Start()
    {

        updateMusicDisplay();
        updateSfxDisplay();
	}

    /// <summary>
    /// The first showing skips the advert refresh, and each later return to the menu refreshes it.
    /// </summary>
    public void init()
    {
        if (first) {
            first = false;
        } else {
            ads.refreshAdvert();
        }
        gameObject.SetActive(true);
    }

    void updateMusicDisplay()
    {
        if (Main.instance.soundHandler.musicVol == 1) {
            musicText.text = "Music: ON";
        } else {
            musicText.text = "Music: OFF";
        }
        
        // Each display update also pushes the volume to the music source; the sfx version does the
        // same for the low wind source.
        Main.instance.soundHandler.musicSource.volume = Main.instance.soundHandler.musicVol;
    }

    void updateSfxDisplay()
    {
        if (Main.instance.soundHandler.sfxVol == 1) {
            sfxText.text = "SFX: ON";
        } else {
            sfxText.text = "SFX: OFF";
		}
        Main.instance.soundHandler.lowWind.volume = Main.instance.soundHandler.sfxVol;
    }

    void toggleMusic() {
        if (Main.instance.soundHandler.musicVol == 0) {
            Main.instance.soundHandler.musicVol = 1;
        } else {
            Main.instance.soundHandler.musicVol = 0;
        }
        updateMusicDisplay();
    }

    void toggleSfx() {
        if (Main.instance.soundHandler.sfxVol == 0) {
            Main.instance.soundHandler.sfxVol = 1;
        } else {
            Main.instance.soundHandler.sfxVol = 0;
		}
        updateSfxDisplay();
    } 
	
	// Update is called once per frame
	void Update () {
	
	}
}
