using UnityEngine;

public class drawGizmo : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDrawGizmos() {
		Gizmos.color = Color.yellow;
		// Drawn in the editor even when unselected; radius 0.25 world units.
		Gizmos.DrawWireSphere(transform.position, 0.25f);
	}
}
