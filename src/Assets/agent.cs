using UnityEngine;

public class agent : MonoBehaviour {

	public Transform dest;
	// Use this for initialization
	void Start () {
		// Destination is read once at start; later moves of dest aren't followed.
		GetComponent<NavMeshAgent>().destination = dest.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
