/*
 * Controls one enemy. It runs along one of three waypoint routes, turns toward and fires at a
 * target, reacts to hits, and dies. Update starts the AttackPlayer coroutine when setAttack raises
 * autoattackplayerflag. It then walks the current waypoints while moveFlag is set and ends timed
 * pauses. doCommand picks what happens next: look around, switch off, or run or walk a random
 * route at a speed that depends on health. HitReaction and DeathAction read the dominant playing
 * clip into animName to choose which clip comes next.
 */
using UnityEngine;
using System.Collections;
using System;
public class TerrorBehaviour1 : MonoBehaviour
{
	bool isFirstTime, isHide;
	public int enemyLevel;
	
	private enum State
	{
		Idlle,
		Runawayable,
		Hidable,
		Agressive,
	}
	
	State currentState;		
	
	int currentPathType = 0;
	int currentPathNo = 0, currentcommandno = 0;
	Transform[] waypoints;
	int	waypointId  = 0;
	bool moveFlag = false;

	public string IdleactName;	
	
	
	public Transform[] attackwaypoints1, attackwaypoints2, attackwaypoints3;


	float tmpMoveSpeed = 0;
	float pauseT = 0;
	bool pauseFlag = false;
	float	setPauseTime;
	

	
	public bool autoattackplayerflag=false;
	
	
	public GameObject bullet;
	public Transform shotPos;
	public AudioSource shotAudio;
	
	public string shootStyle = "ShootForward";
	public float rotationSpeed = 5f;
	public float moveSpeed = 2f;
	public float rotInterpolation = 10f;

	public Transform target;

	public float shotRange = 100f;
	public float shotDelay = .5f;
	public float shootAccuracy = 1.5f;
	bool startaction;
	bool shotFlag = false;
	bool inRange = false;
	
	bool shotFirstTime;
	bool idleFirstTime;
	
	bool isHideEnabled;
	
	
	
	CharacterController characterCtrl;
	Transform myTransform;

	Vector3 direction;
	Vector3 forward;
	float speedModifier;
	int cnt;
	
	void Start ()
	{
		currentState = State.Idlle;

		// Clears a flag left ticked in the Inspector, so the enemy attacks only after setAttack is
		// called.
		if (autoattackplayerflag)
			autoattackplayerflag = false;
		
		characterCtrl = GetComponent<CharacterController> ();
		myTransform = transform;
		isFirstTime = true;
		isHideEnabled = true;
		shotFirstTime = false;
	
	}

                    

	public void setAttack ()
	{
		autoattackplayerflag = true;
	}
	
	void IdleAction (string IdleactName)
	{
		GetComponent<Animation> ().CrossFade (IdleactName);
		waypointId = 0;
		
		print (currentPathNo + ":" + currentPathType);
		
		// After 8 seconds, walking is switched on and currentPathType advances.
		StartCoroutine (CheckingAction ());
	}
	
	IEnumerator CheckingAction ()
	{
		yield return new WaitForSeconds(8f);
		moveFlag = true;
		currentPathType++;
	}

	public int getCurcommandNO ()
	{
		return currentcommandno;
	}
	
		
	public int getCurpathNO ()
	{
		return currentPathNo;
	}
	
	
	
	//for pause
	public  void SetPauseAnimation (float pauseTime)
	{
		// Freezes animation and movement for pauseTime seconds. moveSpeed is kept in tmpMoveSpeed,
		// and Update puts it back once the time has passed.
		pauseT = pauseTime;
		pauseFlag = true;
		setPauseTime = Time.time;
		GetComponent<Animation>().enabled = false;
		tmpMoveSpeed = moveSpeed;
		moveSpeed = 0;
	}
	
	void Update ()
	{
		if (autoattackplayerflag) {
			autoattackplayerflag = false;
			StartCoroutine ("AttackPlayer");
		}
		// Walks to each waypoint in turn, facing it, and stops after the last.
		if (moveFlag) {
			if (waypointId >= waypoints.Length) {
				moveFlag = false;
			} else {
				direction = waypoints [waypointId].position - myTransform.position;
				// Flattening y means height differences never stop the enemy from reaching a
				// waypoint. Within 0.1 units the next waypoint is taken.
				direction.y = 0;
				if (direction.magnitude < .1f) {
					waypointId++;
				} else {
					myTransform.rotation = Quaternion.LookRotation (direction);
					characterCtrl.Move (direction.normalized * moveSpeed * Time.deltaTime);
				}
			}
		}
		if (pauseFlag && Time.time - setPauseTime >= pauseT) {
			pauseFlag = false;
			GetComponent<Animation> ().enabled = true;
			moveSpeed = tmpMoveSpeed;
		}
	}
	
	

	
	IEnumerator ShotAnimChange ()
	{
		GetComponent<Animation>().Play("ShootForward");
		
		yield return new WaitForSeconds (.5f);
	}
	
	IEnumerator IdleAnimChange ()
	{
	    GetComponent<Animation> ().CrossFade ("LookAround2");
		yield return new WaitForEndOfFrame ();
	}
	
	IEnumerator ShotAction ()
	{
		// Sets the shot cooldown between shotDelay and shotDelay + 2 seconds, which is 0.5 to 2.5
		// by default.
		yield return new WaitForSeconds (UnityEngine.Random.Range (shotDelay, shotDelay + 2f));
		shotFlag = false;
	}
	
	IEnumerator AttackPlayer ()
	{
		shootcount = 0;
		while (target != null) {
			// Uses the enemy's own height for the target point, so the enemy turns only around its
			// vertical axis.
			Vector3 vt = new Vector3 (target.position.x, myTransform.position.y, target.position.z);				
			
			
			myTransform.rotation = Quaternion.Slerp (myTransform.rotation,
                                     Quaternion.LookRotation (vt - myTransform.position), rotInterpolation * Time.deltaTime);
			
			
			
			distance = Vector3.Distance (target.position, myTransform.position);
			
			// The shooting and idle clips are started only once on each change between in range
			// and out of range, not every step.
			if (distance < shotRange) {
				if (!shotFirstTime) {
					StartCoroutine (ShotAnimChange ());
					shotFirstTime = true;
				}
				inRange = true;
				idleFirstTime = false;
			} else {
				if (!idleFirstTime) {
					StartCoroutine (IdleAnimChange ());
					
					idleFirstTime = true;
				}
				
				shotFirstTime = false;
				inRange = false;
			}
			
			
			if (inRange) {
				if (!shotFlag && target) {
					
					// Counts one shot each time the cooldown has cleared.
					shootcount++;
				
		
					// Random.Range with ints excludes the upper bound, so the limit is 4 or 5.
					// Enemies above level 1 therefore give up after their 5th or 6th shot and run
					// off through doCommand(0). Level 1 enemies keep attacking while a target
					// exists.
					if (shootcount > UnityEngine.Random.Range (4, 6) && enemyLevel > 1 ) {
						StopCoroutine ("AttackPlayer");
						GetComponent<Animation>().CrossFade ("ShootForward");
						Debug.Log ("Bullets limit reached !");
						doCommand (0);
					}
					StartCoroutine (ShotAction ());			
					shotFlag = true;
				} 
			}
			yield return new WaitForFixedUpdate ();
		}
	}
	
	public void doCommand (int command)
	{
		waypointId = 0;
		
		GetComponent<Animation> ().Stop ();			
		
		// Command 4 looks around. Command 5 switches the enemy off. Any other value runs or walks
		// a route.
		if (command == 4) {
			StartCoroutine (LookingAround ());
		} else
		if (command == 5) {
			GetComponent<Animation>().enabled = false;
			moveFlag = false;
			enabled = false;
		} else {			
		
		
			int pathno = UnityEngine.Random.Range (0, 3);
			SetWaypoints (pathno);	
								
				// Draws 0 to 9, so 8 of 10 draws run at speed 3 and the rest walk at 1.5. An enemy
				// with hp under 100 always uses InjuryRun at speed 2.
				int choice = UnityEngine.Random.Range (0, 10);
				if (choice < 8) {
				if (transform.GetComponent<Status> ().hp < 100) {
					GetComponent<Animation>().CrossFade ("InjuryRun");
					moveSpeed = 2;
				}
				else
				{					
					GetComponent<Animation>().CrossFade ("Run2");
					moveSpeed = 3;
				}
					
				} else 
				{
				if (transform.GetComponent<Status> ().hp < 100) {
					GetComponent<Animation>().CrossFade ("InjuryRun");
					moveSpeed = 2;
				}
				else
				{
					GetComponent<Animation>().CrossFade ("Walking2");
					moveSpeed = 1.5f;
				}
				}
			
			
			
			moveFlag = true;
		}
	}
	
	public void SetWaypoints (int pathNo)
	{
		// Any other pathNo leaves waypoints unchanged.
		switch (pathNo) {
		case 0:
			waypoints = attackwaypoints1;				
			break;
			
			
		case 1:
			waypoints = attackwaypoints2;
			break;
			
			
			
		case 2:
			waypoints = attackwaypoints3;
			break;
			
		default:
			break;
		}
	}
	
	
	
	public void DeadAction ()
	{
		StartCoroutine (DeathAction ());
	}

	float distance;
	string animName;

	int shootcount;
	IEnumerator DeathAction ()
	{
		
		moveFlag = false;					
		// Disables the controller and every child collider, so a dead enemy takes no further hits
		// or movement.
		GetComponent<CharacterController> ().enabled = false;
		
		foreach (Collider col in GetComponentsInChildren<Collider> ()) {
			col.enabled = false;
		}
		
		foreach (AnimationState s in GetComponent<Animation>())
		{
			if (s.enabled && s.weight > .6f)
			{
				animName = s.name;
			}
		}


		yield return new WaitForSeconds (.5f);			
		// Stops AttackPlayer and any other running coroutine on this component before the Death
		// clip plays on the first child.
		StopAllCoroutines ();
		Debug.Log ("animation player");

		transform.GetChild(0).GetComponent<Animation>().CrossFade ("Death");
		if (GetComponent<SWS.splineMove> () != null)
		{
			GetComponent<SWS.splineMove>().Stop();
		}
		
		GetComponent<Animation>().enabled = false;
		enabled = false;			
	}

	float moveSpd;
	public void HittedAction ()
	{			
		StartCoroutine (HitReaction ());
	}
	
	IEnumerator HitReaction ()
	{
		// The clip with weight above 0.6 is treated as the current action.
		foreach (AnimationState s in GetComponent<Animation>()) {
			if (s.enabled && s.weight > .6f) {
				animName = s.name;
			}
		}
	
		moveSpd = moveSpeed;
		if (animName == "SitdownLookAround" || animName == "Fishing" || animName == "IdleFishing" || animName == "IdleSitdownOnce" || animName == "Standup" || animName == "StandupSlowly") {
			GetComponent<Animation> ().CrossFade ("HittedSitdown");
			moveSpeed = 0;
		} else if (animName == "ShootStand" || animName == "ShootPos" || animName == "ShootForward") {
			// Random.Range(1, 3) returns 1 or 2, so each shooting hit reaction has a half chance.
			if (UnityEngine.Random.Range (1, 3) == 1) {					
				GetComponent<Animation> ().CrossFade ("HittedShootPos");
			} else {					
				GetComponent<Animation> ().CrossFade ("HittedStand");
			}

			moveSpeed = 0;
		} else {				
			GetComponent<Animation> ().CrossFade ("HittedStand");
			moveSpeed = 0;
		}
		
		// Waits for the length of the HittedShootPos clip minus 0.1 seconds, whichever reaction
		// clip was played.
		yield return new WaitForSeconds (GetComponent<Animation> ().GetClip ("HittedShootPos").length - .1f);
		
		// An enemy that was moving resumes as InjuryRun at speed 2. The else branch is reached
		// only when moveSpd was 0, so the previous clip resumes and the speed stays 0.
		if (animName == "Run" || animName == "Run2" || animName == "Walking" || animName == "Walking2" || animName == "InjuryRun" || moveSpd != 0) {
			GetComponent<Animation> ().CrossFade ("InjuryRun");
			moveSpeed = 2;
		} else {
			GetComponent<Animation> ().CrossFade (animName);
		}
	}
	
	public int getcurPathtype ()
	{
		return currentPathType;
	}	
	
	IEnumerator LookingAround ()
	{
		yield return new WaitForSeconds (.2f);
		moveFlag = false;
		// SitdownLookAround covers two of the four choices, so it plays half the time. The other
		// two clips play a quarter of the time each.
		int choice = UnityEngine.Random.Range (0, 4);
		if (choice == 0) {
			GetComponent<Animation> ().CrossFade ("LookAround2");
		} else if (choice == 1) {
			GetComponent<Animation> ().CrossFade ("SitdownLookAround");
		} else if (choice == 2) {
			GetComponent<Animation> ().CrossFade ("SitdownLookAround");
		} else {
			GetComponent<Animation> ().CrossFade ("IdleSitdownOnce");
		}
		
		yield return new WaitForSeconds (UnityEngine.Random.Range (2f, 3f));
	}

	public UnityEngine.UI.Slider slider;
	public GameObject blood;
	IEnumerator showBlood()
	{			
		// Shows the blood overlay for 0.5 seconds and sets the slider to the player's current
		// health.
		blood.SetActive (true);
		slider.value = GameManager.Instance.PlayerHealth;
		yield return new WaitForSeconds (0.5f);
		blood.SetActive (false);
		Debug.Log ("Show Blood false");
		yield return new WaitForSeconds (0.5f);
	}
		
}
