/*
 * Asks a native proxy for the device's advertising ID, then parses the later "id|flag" string
 * reply in OnAdvertisingIdLoaded and passes the result to ActionAdvertisingIdLoaded subscribers.
 */
using System;
using UnityEngine;
using SA.Common.Models;


public class GooglePlayUtils : SA.Pattern.Singleton<GooglePlayUtils> {


	/// <summary>
	/// The empty default delegate lets the event be raised with no subscribers.
	/// </summary>
	public static Action<GP_AdvertisingIdLoadResult> ActionAdvertisingIdLoaded = delegate {};
		
	//--------------------------------------
	// MONO METHODS
	//--------------------------------------


	void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	//--------------------------------------
	// PUBLIC METHODS
	//--------------------------------------


	public void GetAdvertisingId() {
		AN_GooglePlayUtilsProxy.GetAdvertisingId();
	}



	//--------------------------------------
	// EVENTS
	//--------------------------------------


	private void OnAdvertisingIdLoaded(string data) {
		var values = data.Split(new string[] {"|"}, StringSplitOptions.None);

		var advertisingId = values[0];
		// Convert.ToBoolean accepts "true"/"false" in any case and throws on other text.
		var isLimitAdTrackingEnabled = Convert.ToBoolean(values[1]);

		GP_AdvertisingIdLoadResult result;
		// "abc|true" gives success with id "abc"; "|false" gives a failed result and drops the
		// flag.
		if (advertisingId != null && advertisingId.Length > 0) {
			result = new GP_AdvertisingIdLoadResult(true);
			result.id = advertisingId;
			result.isLimitAdTrackingEnabled = isLimitAdTrackingEnabled;
		} else {
			result = new GP_AdvertisingIdLoadResult(false);
		}

		ActionAdvertisingIdLoaded(result);
	}
	

}
