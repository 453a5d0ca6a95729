/*
 * Moves a CharacterController slowly upward and into its latest contact surface, drawing a small
 * axis frame at the contact point each frame.
 */
using UnityEngine;

public class test : MonoBehaviour {

    CharacterController controller;
    Vector3 contactPoint;
    public float coeffFriction = 0.1f;
    LineRenderer lineRenderer;
    
    
    Vector3 forward = -Vector3.right;
    Vector3 right = Vector3.forward;
    Vector3 up = Vector3.up;

	void Start () {
        controller = GetComponent<CharacterController>();
        controller.material.dynamicFriction = 0;
        controller.material.staticFriction = 0;
        controller.material.frictionCombine = PhysicMaterialCombine.Multiply;

        lineRenderer = gameObject.AddComponent<LineRenderer>();
        lineRenderer.material = new Material(Shader.Find("Particles/Additive"));

	}
	
	// Update is called once per frame
	void Update () {
        lineRenderer.SetVertexCount(6);
        
        
        lineRenderer.SetColors(Color.black, Color.green);
        lineRenderer.SetWidth(0.2f, 0.2f);
        lineRenderer.SetPosition(0, contactPoint);
        // forward points into the surface, so this point lies out along the surface normal.
        lineRenderer.SetPosition(1, contactPoint - forward);
        lineRenderer.SetPosition(2, contactPoint);
        lineRenderer.SetPosition(3, contactPoint + right);
        lineRenderer.SetPosition(4, contactPoint);
        lineRenderer.SetPosition(5, contactPoint + up);

        // Per second this is 0.3 along up plus coeffFriction into the surface. Before any contact,
        // forward is -x, up is +y and contactPoint is the origin.
        Vector3 move = (0.3f * up + coeffFriction * forward);
        controller.Move(move * Time.deltaTime);
        
	}

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Rebuilds the frame from the hit: forward goes into the surface, right is up × forward,
        // and up is recomputed to be perpendicular. On a flat floor (normal +y), right and up both
        // come out as zero.
        up = Vector3.up;
        forward = -hit.normal;
        right = Vector3.Cross(up, forward);
        up = Vector3.Cross(forward, right);
        contactPoint = hit.point;
    }
}
