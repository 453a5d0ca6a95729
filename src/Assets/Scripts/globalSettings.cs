using UnityEngine;

public class globalSettings : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Screen.lockCursor = true;
		// This forces normal game speed whatever value timeScale held before.
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
