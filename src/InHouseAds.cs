using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Reads the list of in-house adverts from the advert server's XML. Singleton set in Awake, like
/// AVAdMob.
/// </summary>
public class InHouseAds : MonoBehaviour {
	public static InHouseAds instance;

	/// <summary>
	/// Where the advert XML is read from: an address, a file URL or a file path.
	/// </summary>
	public string xmlAddress;

	public List<string> titles = new List<string>();

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// Each advert element gives a title. A failed read is logged and leaves the list empty.
	/// </summary>
	public void GetXMLFromServer(){
		titles.Clear ();
		try {
			XmlDocument doc = new XmlDocument();
			doc.Load (xmlAddress);
			foreach (XmlElement advert in doc.GetElementsByTagName("advert")) {
				titles.Add (advert.GetAttribute ("title"));
			}
		} catch (System.Exception e) {
			titles.Clear ();
			Debug.Log ("In-house adverts not read: " + e.Message);
		}
	}
}
