using UnityEngine;

public class Status : MonoBehaviour {

	// Full health is 100; below 100 the enemy counts as injured.
	public int hp = 100;
}
