/*
 * Steers a swimming player from UI controls. FixedUpdate turns it by the horizontal axis and sets
 * Rigidbody velocity along its facing from the vertical axis, faster during the short boost
 * RunPlayer starts and fixed during Jump. Update raises or lowers it while the up or down button
 * is held, within height bands. Touching a people-tagged object removes it, flashes blood and
 * counts a hit.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;
public class WhaleController : MonoBehaviour {

    const float runSeconds = 0.3f;
    private float currRunSeconds = runSeconds;
	public GameObject[] levelSets;
	public Transform[] playerStartPositions;
	public GameObject uiControlls;
	public GameObject pauseWin, exitWin, FailedWin;
	public UnityEngine.UI.Text scoreLabel;
	public AudioClip playerVoice;
	public AudioSource gameAudioSource;
	public AudioClip breakSound;

	public float forwardSpeed = 800f;
	public float forwardRunSpeed = 3000f;
	private float steer, spd;
	private bool jumpFlag, runFlag;
	public GameObject CongratWin, fadePlane;
	private Vector3 dir = new Vector3 (0, 0, 0);

	CharacterController charact;


	void Start ()
	{	
		charact = this.GetComponent<CharacterController> ();
		pos = this.transform.position;
	}

	void FixedUpdate ()
	{
		steer = CrossPlatformInputManager.GetAxis ("Horizontal");
		spd = CrossPlatformInputManager.GetAxis ("Vertical");
		this.transform.RotateAroundLocal (Vector3.up, Time.deltaTime * steer);

		// The first tick after RunPlayer switches to Slow Swim and nudges forward; later ticks
		// count down 0.3 s, then restore Medium Swim and end the boost.
		if (runFlag) {
			if (isSpeedEnable) {
				isSpeedEnable=false;
				this.GetComponent<Animation>().CrossFade("Slow Swim");
				this.transform.position += this.transform.forward * Time.deltaTime * 10f;
				Debug.Log ("forward speed");
			} else if (currRunSeconds > 0) {
				currRunSeconds -= Time.deltaTime;
			} else {
				this.GetComponent<Animation>().CrossFade("Medium Swim");
				runFlag = false;
				currRunSeconds = runSeconds;
			}
		}
		// A jump ignores the vertical axis, lunging at 800, or 3000 while boosted.
		if (jumpFlag) {
			Debug.Log ("forward speed jupmp");
			if (runFlag) {
				this.GetComponent<Rigidbody> ().velocity = this.transform.forward * forwardRunSpeed ;
			} else {
				this.GetComponent<Rigidbody> ().velocity = this.transform.forward * forwardSpeed ;
			}

		} else {
			// For spd 0.5 this gives 400, or 1500 boosted; pos copies the position so Update's
			// height changes keep x and z.
			if (runFlag) {
				this.GetComponent<Rigidbody> ().velocity = this.transform.forward * forwardRunSpeed * spd;
				pos = this.transform.position;
			} else {
				this.GetComponent<Rigidbody> ().velocity = this.transform.forward * forwardSpeed * spd;
				pos = this.transform.position;
			}

			// Splash turns on above 0.2 or below -0.1 and turns off only at exactly 0.
			if (spd > 0.2f || spd < -0.1f) {
				particleSplash.SetActive (true);
			}

			if (spd == 0) {
				particleSplash.SetActive (false);
			}

		}

	}

	bool isSpeedEnable;

	public GameObject clicksound;
	public GameObject obj;
	bool isUpHeld;
	bool isDownHeld;
	float yPosition;
	Vector3 pos;
	Vector3 tempPos;
	bool isonce=false;
	bool isSinkStopped;
	bool isRiseStopped;

	void Update(){

		// Rises 0.1 per frame while y is 1 to 14; at 13 or more, pos.y drops to 12 and rising
		// stops until down is pressed. From 12.95 this gives 13.05, then 12.
		if (isUpHeld) {
			if (this.transform.position.y >= 1) {
				if (this.transform.position.y <= 14) {
					if (this.transform.position.y >= 13 && !isRiseStopped) {
						pos.y = 12;
						isRiseStopped = true;
					} else if (!isRiseStopped) {
						pos.y += 0.1f;
					}


				}
			}
		}
		// Sinking mirrors it: within 1 to 16, at y 2 or less pos.y becomes 3 and sinking stops
		// until up is pressed.
		if (isDownHeld) {
			if (this.transform.position.y <= 16) {
				if (this.transform.position.y >= 1) {
					if (this.transform.position.y <= 2 && !isSinkStopped) {
						pos.y = 3;
						isSinkStopped = true;
					} else if (!isSinkStopped) {
						pos.y -= 0.1f;
					}
				}
			}
		
		}
		// pos is applied only while a button is held; otherwise a height of 14 or more just sets
		// pos.y to 13 for the next press.
		if (isUpHeld || isDownHeld) {
			isonce = false;
			this.transform.position = pos;
		} else if (this.transform.position.y >= 14) {
			pos.y = 13;
		}
	
	}



	public GameObject deadAnim,blood,particleSplash;
	public void RunPlayer ()
	{
		if (!this.GetComponent<Animation> ().IsPlaying ("Jump")) {
			runFlag = true;
			isSpeedEnable = true;
		}
	}
    //detect col

	void OnTriggerEnter(Collider col)
	{
		// Expects the touched object to have bl_MiniMapItem, and a scene object named 2DController
		// with an AudioSource.
		if (col.gameObject.tag == "people") { 
				col.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
			GameObject.Find("2DController").GetComponent<AudioSource>().Play();
				StartCoroutine (showBlood ());
			Destroy(col.gameObject);
			GameManager.Instance.NumOfEnemiesHit++;
		}

	}

	IEnumerator bite(){
		jumpFlag = true;
		this.GetComponent<Animation>().CrossFade("Bite");
		yield return new WaitForSeconds (0.8f);
		this.GetComponent<Animation> ().CrossFade ("Quick Swim");
	}

	IEnumerator showBlood(){
		blood.SetActive (true);
		yield return new WaitForSeconds (3);
		blood.SetActive (false);
		StopCoroutine (showBlood ());

	}

	public void Jump ()
	{
		if (!jumpFlag) {
			StartCoroutine (JumpAction ());
		}
	}

	IEnumerator JumpAction ()
	{
		jumpFlag = true;
		this.GetComponent<Animation>().CrossFade("Jump");
		yield return new WaitForSeconds (this.GetComponent<Animation> ().GetClip ("Jump").length);
		this.GetComponent<Animation>().CrossFade("Medium Swim");
		jumpFlag = false;
	}

	public void btnUPPressed(){
		isUpHeld = true;
		isSinkStopped = false;
	}

	public void btnUPRelease(){

			isUpHeld = false;

	}

	public void btnDownPressed(){
		isDownHeld = true;
		isRiseStopped = false;
	}

	public void btnDownRelease(){
		isDownHeld = false;
	}
}
