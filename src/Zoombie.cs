/*
 * Enemy that, while GameManager.pauseStatus is false, faces the object named Player and walks
 * toward it at 2 units per second. A forward raycast of 3 units that hits PlayerHurt costs 5
 * health, plays the attack animation and sound, and stops its walk; showBlood re-arms the hit
 * after one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Zoombie : MonoBehaviour {

	private int zoombieState;
	RaycastHit hit;
	private GameObject player;
	public GameObject blood;
	private GameObject bloodPrefab;
	private bool isTextureEnabled;
	private bool isZoombieReached;
	public Slider slider;

	private int playerEnergy ;
	// Use this for initialization
	void Start () {
		zoombieState=0;
		Debug.Log (this.gameObject.transform.GetChild (0).name);
		player=GameObject.Find("Player");
		playerEnergy = 50;

		// Sets the shared pause flag, so Update does nothing until pauseStatus is false again.
		GameManager.Instance.pauseStatus = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameManager.Instance.pauseStatus) {
			this.gameObject.transform.LookAt (player.transform);

			if (zoombieState == 0) {
				this.transform.Translate (0, 0, 2.0f * Time.deltaTime);
			}

			//ray showing when near player attack
			if (Physics.Raycast (transform.position, transform.TransformDirection (Vector3.forward), out hit, 3)) {
				Debug.DrawLine (transform.position, hit.point, Color.blue);

				if (hit.collider.gameObject.name == "PlayerHurt" && !isZoombieReached) {
					Debug.Log ("Player detected..!");
					GameManager.Instance.PlayerHealth = GameManager.Instance.PlayerHealth - 5;
					// The coroutine runs to its first yield right away, so the slider shows the
					// health after this hit.
					StartCoroutine (showBlood ());
					this.gameObject.transform.GetChild (0).GetComponent<Animation> ().Play ("attack1");
					// State 1 ends the forward walk; nothing in this class sets it back to 0.
					zoombieState = 1;
					isZoombieReached = true;
					GameObject.Find ("Zombieattack").GetComponent<AudioSource> ().Play ();
				}
			} else {
				Debug.Log ("Nothing detected ..!");
				isTextureEnabled = false;

			}
		}
	}


	private IEnumerator showBlood()
	{

		blood.SetActive (true);
		slider.value = GameManager.Instance.PlayerHealth;
		yield return new WaitForSeconds (0.5f);
		blood.SetActive (false);


		yield return new WaitForSeconds (0.5f);
		// Re-arms the hit one second after it, so a player who stays in range loses 5 health per
		// second.
		isZoombieReached = false;
	}
}
