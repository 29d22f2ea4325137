/*
 * Lazily created plain C# singleton holding game-wide values shared between scenes and scripts:
 * upgrade levels, track, car and mode choices, ad counters, gameplay flags and object references.
 * It is reached only through Instance, since the constructor is private. Its only behaviour writes
 * the remove-ads flag and starts a looping scale tween.
 */
using UnityEngine;

public class GameManager {

	private static GameManager instance;
	public bool isGameStart;
	public int LevelThreshold=100;
	/// <summary>
	/// Zoombie takes 5 per hit and shows the result on a slider, so from 50 ten hits reach 0.
	/// </summary>
	public int PlayerHealth=50;
	/// <summary>
	/// WhaleController adds one for each people-tagged object it touches.
	/// </summary>
	public int NumOfEnemiesHit;
	public bool isAttackPos=true;
	public int currentCamera;
	public Camera camera;
	public int NoPassenger=2;
	public float steerAngle;
	public int timerTime;
	
	public int Money;
	#region singleton
	private GameManager(){}
	public static GameManager Instance{
		get{
			if(instance==null){
				instance=new GameManager();
			}
			return instance;
		}
	}
	#endregion singleton

	#region FrequestionAppCalling

	public float FuelValue=250;
	public float WheelValue=250;
	public float EnginValue=250;
	public float ConstValue=25;
	public int mainMenuAdsCounter = 0;
	public int finalSceneAdsCounter = 0;
	/// <summary>
	/// SelectionScript.TrackBtnUp sets this and then loads scene currentLevel+1.
	/// </summary>
	public int currentLevel =2; 
	public int selectedTrack=1;
	public int selectedMode=2;
	public int numBoxes=0;
	public int SelSceneAdsCounter=0;
	public int numoflevel=1;
	public int pessngertobeactive=1;
	public int selectedCar=1;
	public bool isNextLevelLoaded;
	public bool IsFirstTime=true;
	public bool IsFirstTimeADMob;
	public bool helpEnable=true;
	public bool isTheifCaught;
	public bool ChangeVelocity;
	public int numofwhite=1;
	public int taximodel=1;
	public int Fuelrunning=250;
	public bool isbreakenable=true;
	public int controlls=1;
	public bool isReqProduct;
	public bool levelwin;
	public int speedcar=0;
	public int MapChange=1;
	public int dropdown=1;
	public int chartboostCounter=0;
	public bool isChartBoostEnable;
	public int Texturenum=2;
	#endregion FrequestionAppCalling

	#region individual GameManager
	private GameObject gameSound;
	public int score;
	public float levelprogress;
	public float Assinglevelprogress;
	public int addCounter=0;
	public bool restoreButtonClicked=false;
	/// <summary>
	/// Zoombie sets this true in Start and skips its Update while it stays true.
	/// </summary>
	public bool pauseStatus;
	public bool gameoverStatus;
	public bool startTimer;
	public bool countingStatus;
	public bool gameoverhitground;
	public int seconSceneAdsCounter=0;
	public int firstSceneAdsCounter=0;
	public int numofpessenger;
	public bool taskcomplete=false;
	public bool ispessangerloaded=false;
	public bool leveltrue;
	public bool pessengertrue;
	public bool left;
	public GameObject pessnger;
	public GameObject tutroil;
	public GameObject whitespot;
	public GameObject redspot;
	public GameObject pessngerinto;
	public bool right;
	#endregion individual GameManager

	// * to save setting in-app purchases
	public void remove_ads(){
		// Saved as int 1 under REMOVE_ADS through PlayerPrefsX; LockInApps writes false only on
		// first launch.
		PlayerPrefsX.SetBool (AppConstants.REMOVE_ADS, true);
	}

	#region animation
	public void ZoomInOutModifier(GameObject pGameObject, float pTime, float pScaleValueX, float pScaleValueY, float pScaleValueZ)
	{
		// With pingPong, iTween scales to the given values over pTime seconds, then back,
		// repeating.
		iTween.ScaleTo(pGameObject, iTween.Hash("x", pScaleValueX, "y", pScaleValueY, "z", pScaleValueZ,"time", pTime, "loopType", iTween.LoopType.pingPong));
	}
	#endregion animation
}
