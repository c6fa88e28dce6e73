using UnityEngine;
using System;

/// <summary>
/// To handle each ADColony delegate method callback
/// </summary>
public class AVAdColony:MonoBehaviour{
	public string versionID;
	public string appID;
	public string[] zoneID;

	public static AVAdColony instance;

	// a flag indicate we have a video in queue
	private static bool videoOnQueue = false;
	
	// a flag indicate we an ad is available
	public static bool adAvailable = false;
	
	private string lastCallBack;

	// UNITY METHODS
	void Start()
	{
		
	}

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Configures AdColony with the serialized version, app and zone IDs, then routes its callbacks
	/// to this instance's handlers.
	/// </summary>
	public void initialize(){
		AdColony.Configure(
			versionID, // Arbitrary app version.
			appID, // AdColony app ID.
			zoneID); // AdColony zone ID.
		
		AdColony.OnVideoStarted = OnVideoStarted;
		
		AdColony.OnVideoFinished = OnVideoFinished;
		
		AdColony.OnV4VCResult = OnV4VCResult;
		
		AdColony.OnVideoFinishedWithInfo = OnVideoFinishedWithInfo;
		
		AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
		
		// lastCallBack starts null, and appending to null yields just the new text. It is only
		// ever appended to, so it grows for the object's lifetime.
		this.lastCallBack += "Initialized\n";
	}
	
	/// <summary>
	/// With no rewarded ad ready in the zone, this marks a video as queued and returns false.
	/// Otherwise it clears both flags and returns ShowV4VC's result.
	/// </summary>
	public static bool showVideoV4VC(bool popUp, string _zoneID)
	{
		if (AdColony.IsV4VCAvailable (_zoneID))
		{
			videoOnQueue = false;
			adAvailable = false;
			return AdColony.ShowV4VC(popUp, _zoneID);
		}
		else
		{
			videoOnQueue = true;
			return false;
		}
	}

	/// <summary>
	/// Unlike showVideoV4VC, an unavailable ad leaves videoOnQueue as it was. True means the ad was
	/// requested, not that it finished.
	/// </summary>
	public static bool showVideoAdvert(string zoneID)
	{
		if (AdColony.IsVideoAvailable (zoneID))
		{
			AdColony.ShowVideoAd(zoneID);
			videoOnQueue = false;
			adAvailable = false;
			return true;
		}
		return false;
	}

	public static event Action videoStartedCallback;
	//Send and listen for delegates
	public void OnVideoStarted()
	{
		// Raising an event with no subscribers would throw, hence the null check.
		if (videoStartedCallback != null)
		{
			videoStartedCallback();
		}
		
		this.lastCallBack += "OnVideoStarted\n";
		
		UnityEngine.Debug.Log ("On Video Started");
	}

	public static event Action<bool> videoFinishedCallback;
	//Send and listen for delegates
	public void OnVideoFinished(bool adWasShown)
	{
		if (videoFinishedCallback != null)
		{
			videoFinishedCallback(adWasShown);
		}
		
		lastCallBack += "OnVideoFinished " + adWasShown + "\n";
		UnityEngine.Debug.Log ("On Video Finished, and Ad was shown: " + adWasShown);
	}

	/// <summary>
	/// Raises the video finished with info event.
	/// </summary>
	/// <param name='ad'>
	/// Ad returned after playing video
	/// </param>
	public void OnVideoFinishedWithInfo(AdColonyAd ad)
	{
		UnityEngine.Debug.Log ("On Video Finished With Info, ad Played: " + ad.toString());
		
		lastCallBack = lastCallBack + "OnVideoFinishedInfo " + ad.toString() + "\n";
		
		if (ad.iapEnabled)
    	{
        	UnityEngine.Debug.Log ("Calling Notify IAP Complete");
        	AdColony.notifyIAPComplete("ProductID", "TransactionID", null, 0.00);
        	UnityEngine.Debug.Log ("Notified of IAP Complete");
        }
	}

	public static event Action<bool,string,int> videoOnV4VCResultCallback;
	//Send and listen for delegates
	public void OnV4VCResult(bool success, string name, int amount)
	{
		if (videoOnV4VCResultCallback != null)
		{
			videoOnV4VCResultCallback(success,name,amount);
		}
		
		lastCallBack += "OnV4VC " + success + "\n";
		if (success)
		{
			UnityEngine.Debug.Log ("V4VC SUCCESS: name = " + name + ", amount = " + amount);
		}
		else
		{
			UnityEngine.Debug.LogWarning("V4VC FAILED!");
		}
	}

	public static event Action<bool,string> videoAdAvailabilityChangeCallback;
	// Called when an ad becomes available or unavailable
	public void OnAdAvailabilityChange(bool avail, string zoneId)
	{
		// Set before listeners run so they see the new value. A single flag covers every zone, so
		// the latest change wins.
		adAvailable = avail;
		
		if (videoAdAvailabilityChangeCallback != null)
		{
			videoAdAvailabilityChangeCallback(avail,zoneId);
		}

		lastCallBack += "OnAdAvailabilityChange " + avail + " zone id:" + zoneId + "\n";
		
		UnityEngine.Debug.Log("Ad Availability Changed to available=" + avail + " In zone: " + zoneId);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
