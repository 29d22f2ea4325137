/*
 * Moves forward one unit every frame and, starting at one second, turns every three seconds to
 * face a random entry of points.
 */
using UnityEngine;

public class attack : MonoBehaviour {
	
	public Transform[] points;
	public Vector3 target;
	int count;

	void Start()
	{
		
		InvokeRepeating ("PickRandomTarget", 1, 3);
	}

	void Update()
	{
		transform.Translate(0,0, 1f);
	}

	public void PickRandomTarget()
	{
		target = points [Random.Range (0, points.Length)].transform.position;
		transform.LookAt (target);
		count++;
		if (count > 2) {
			count = 0;
		}
	}
}
