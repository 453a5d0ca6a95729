/*
 * Flies at the velocity its shooter puts in v0. On a qualifying trigger contact it removes itself,
 * then either deals 1 damage to the player or puts a guard to sleep.
 */
using UnityEngine;

public class arrow : MonoBehaviour
{
    public Vector3 v0;
    private Vector3 speed;
    public GameObject origin;

    void Start()
    {
        rigidbody.velocity = v0;
    }

    void OnTriggerEnter(Collider other)
    {
        // Contacts with the shooter itself and with the PlayerHelpers layer are ignored.
        if(other.gameObject != origin && other.gameObject.layer != LayerMask.NameToLayer("PlayerHelpers"))
        {
            Destroy(rigidbody);
            Destroy(collider);
            DestroyObject(gameObject);
            if(other.gameObject.tag == "Player")
            {
                other.gameObject.GetComponent<mainCharacterControl>().Damage(1);
            }
            else
            {
                ia guard = other.gameObject.GetComponent<ia>();

                if(guard)
                {
                    guard.SetSleepingState();
                }
            }
        }
    }

    void FixedUpdate()
    {
    }
}
