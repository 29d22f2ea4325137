/*
 * PlayerPrefs key names and in-app product IDs shared by the other scripts; every member is const
 * or static, so no instance is needed.
 */
using UnityEngine;

public class AppConstants : MonoBehaviour {

	/// <summary>
	/// Its one entry is the same string as REMOVE_ADS; unlike the consts, it is a mutable static
	/// array.
	/// </summary>
	public static  string[] productList=new string[]{"cts_unlock_remove_ads"};

	public const string KEY = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
	//base 64 encoded RSA public key

	public const string IS_FIRST_TIME = "isFirstTime";
	public const string RATING_DIALOG = "rating_dialog";
	public const string REMOVE_ADS = "cts_unlock_remove_ads"; 
	public const string TRACK_COUNTER_STRING="trackcounter";
	public const string Moneyprefix="Money";
	public const string Fuelvalue="Fuelvalue";
	public const string WheelValue="WheelValue";
	public const string EnginValue="EnginValue";
	/// <summary>
	/// Same string as REMOVE_ADS, so changing that constant changes this one too.
	/// </summary>
	public const string requestDataString = REMOVE_ADS;

	public const string BUY_200_COINS = "buy_200_coins";
	public const string BUY_300_COINS = "buy_300_coins";
	public const string BUY_500_COINS = "buy_500_coins";
	public const string BUY_1000_COINS = "buy_1000_coins";
	public const string BUY_THIRD_TYRE = "BUY_THIRD_TYRE";
	public const string BUY_FOTH_TYRE = "BUY_FOTH_TYRE";
	public const string THIRD_TYRE = "THIRD_TYR";
	public const string FOTH_TYRE = "FOTH_TYRE";
	public const string SECONDCAR = "SECONDCAR";
	public const string THIRDCAR = "THIRDCAR";

}
