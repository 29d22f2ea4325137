/*
 * On first launch, when IS_FIRST_TIME is absent or false, writes default PlayerPrefs values:
 * remove-ads off, one unlocked track, locked tyres, 250 fuel and 0 money.
 */
using UnityEngine;

public class LockInApps : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (!PlayerPrefsX.GetBool (AppConstants.IS_FIRST_TIME, false)) {
			PlayerPrefsX.SetBool (AppConstants.IS_FIRST_TIME, true);
			PlayerPrefsX.SetBool (AppConstants.REMOVE_ADS, false);
			PlayerPrefs.SetInt(AppConstants.RATING_DIALOG,0);
			PlayerPrefs.SetInt (AppConstants.TRACK_COUNTER_STRING, 1);
			PlayerPrefs.SetString (AppConstants.THIRD_TYRE, "False");
			PlayerPrefs.SetString (AppConstants.FOTH_TYRE, "False");
			PlayerPrefs.SetFloat(AppConstants.Fuelvalue,250f);
			PlayerPrefs.SetFloat(AppConstants.Moneyprefix,0);
		}
	}
}
