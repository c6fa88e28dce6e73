using UnityEngine;

/// <summary>
/// The page that lists the in-house games, opened from the main menu.
/// </summary>
public class MoreGamesPage : MonoBehaviour {
	public tk2dTextMesh gamesText;

	public void init(){
		gameObject.SetActive (true);
		gamesText.text = string.Join ("\n", InHouseAds.instance.titles.ToArray ());
	}

	void close(){
		gameObject.SetActive (false);
	}
}
