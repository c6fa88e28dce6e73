using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the in-house adverts' titles, the next one at each refresh.
/// </summary>
public class DynamicAds : MonoBehaviour {
	public tk2dTextMesh advertText;

	int current;

	void Start(){
		refreshAdvert ();
	}

	public void refreshAdvert(){
		List<string> titles = InHouseAds.instance.titles;
		if (titles.Count == 0) {
			advertText.text = "";
		} else {
			advertText.text = titles[current % titles.Count];
			current++;
		}
	}
}
