using UnityEngine;

public class RemoveAdPrefab : MonoBehaviour {
	private static RemoveAdPrefab instance = null;
	public static RemoveAdPrefab Instance{
		get {
			// Made on first use and kept across scene loads, so it is never null.
			if (instance == null) {
				instance = new GameObject ("RemoveAdPrefab").AddComponent<RemoveAdPrefab> ();
			}
			return instance;
		}
	}

	public int SceneCounter;

	void Awake(){
		DontDestroyOnLoad (this.gameObject);
	}
}
