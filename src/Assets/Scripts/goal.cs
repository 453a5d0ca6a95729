using UnityEngine;

/// <summary>
/// This holds a flag only; nothing in this class reads or writes reachedGoal.
/// </summary>
public class goal : MonoBehaviour {

    public bool reachedGoal;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
