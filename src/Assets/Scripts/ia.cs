/*
 * Runs a guard as a state machine. Normal patrols waypoints, Alarmed faces the player and shoots,
 * Tracking runs to where the player was, Wondering waits, and Sleeping disables the guard. Each
 * Update first tests visibility with a short raycast and a view cone, then runs the current
 * state's branch, which may switch state through the Set...State methods. Those methods set the
 * NavMeshAgent and Animator together and depend on the references Start collects. OnGUI draws a
 * marker for the state.
 */
using UnityEngine;

public class ia : MonoBehaviour
{
	public float distanceMax = 3f;
	/// <summary>
	/// Compared with the absolute dot product between the sight direction and the right and up
	/// axes. Since sin 44.4° ≈ 0.7, the player can be about 44 degrees off forward.
	/// </summary>
	private float champHorizontal = 0.7f; // randians from front vector
    private float champVertical = 0.7f; // randians from front vector

    private GameObject player;

    private LineRenderer lineRenderer;

    /// <summary>
    /// Counts frames where seen turns true after being false on the previous frame, tracked through
    /// lastSeen.
    /// </summary>
    private int nbTimesSeen;
    private float timeSeen; // Time while the character is continuously seen
    private float timeNotSeen; // Time while the enemy track the character without being seen
    private bool seen; //Say if player is seen right now.
    private bool lastSeen;

    private float shootTimer;

    private State state;
    private int trackedTimes;

    public GameObject path;

    /// <summary>
    /// Filled by GetComponentsInChildren on the path root, which includes the root's own transform.
    /// </summary>
    private Transform[] transforms;
    private int index; //path index
    private int size; // path size

    public float speed = 1f;
    public float angularSpeed = 6f;

    private CharacterController controller;
    private Animator animator;
    private NavMeshAgent navMeshAgent;

    private Camera mainCamera;

    private enum State {
        Normal = 0,
        Alarmed = 1,
        Tracking = 2,
        Wondering = 3,
        Sleeping = 4,
    };

    //Used by the player for his mission
    public bool Seen()
    {
        return seen;
    }
    public int NbTimesSeen()
    {
        return nbTimesSeen;
    }

    //Set state methods
    private void SetNormalState()
    {
        // Heads for the waypoint at index, so a guard coming back from Wondering resumes where it
        // left off.
        state = State.Normal;

        //Set a destination to next path
        navMeshAgent.SetDestination(transforms[index].position);
        navMeshAgent.Resume();

        animator.SetBool("IsWalking", true);
        animator.SetBool("IsRunning", false);

        navMeshAgent.speed = speed;

        this.timeNotSeen = 0;
    }

    private void SetAlarmedState()
    {
        navMeshAgent.Stop();

        timeNotSeen = 0;
        state = State.Alarmed;

        animator.SetBool("IsWalking", false);
        animator.SetBool("IsRunning", false);
    }

    private void SetWonderingState()
    {
        navMeshAgent.Stop();

        state = State.Wondering;

        animator.SetBool("IsWalking", false);
        animator.SetBool("IsRunning", false);

        this.timeNotSeen = 0;
    }

    /// <summary>
    /// Public so arrows and sword contacts can call it. Update has no branch for Sleeping, so
    /// nothing in this class moves the guard out of this state.
    /// </summary>
    public void SetSleepingState()
    {
        navMeshAgent.Stop();

        this.navMeshAgent.enabled = false;
        this.controller.enabled = false;

        Debug.Log("dodooooo!");

        lineRenderer.enabled = false;

        state = State.Sleeping;

        animator.SetBool("IsSleeping", true);
        animator.SetBool("IsRunning", false);

        this.timeNotSeen = 0;
    }

    /// <summary>
    /// Runs at 2.5 to the player's position at this moment. trackedTimes counts arrivals so that
    /// Update allows one retarget.
    /// </summary>
    public void SetTrackingState()
    {
        state = State.Tracking;

        //track character as target
        trackedTimes = 0;
        navMeshAgent.SetDestination(player.transform.position);
        navMeshAgent.Resume();

        animator.SetBool("IsRunning",true);

        navMeshAgent.speed = 2.5f;
    }

    void Start()
    {
        this.mainCamera = Camera.mainCamera;

        if(player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }

        lineRenderer = gameObject.AddComponent<LineRenderer>();
        lineRenderer.material = new Material(Shader.Find("Particles/Alpha Blended"));

        controller = GetComponent<CharacterController>();
        this.animator = GetComponentInChildren<Animator>();
        index = 0;

        navMeshAgent = GetComponent<NavMeshAgent>();

        // With no path assigned, finds the nearest collider tagged Path within 5 units. dist
        // starts at 25, the squared radius, because sqrMagnitude is what gets compared.
        if(path == null)
        {
            Collider[] hitColliders = Physics.OverlapSphere(transform.position, 5);
            GameObject closestPath = null;
            float dist = 5*5;
            Vector3 pos = transform.position;
            foreach (Collider c in hitColliders )
            {
                if (c.tag == "Path")
                {
                    Vector3 diff = c.transform.position - pos;
                    float distSqr = diff.sqrMagnitude;
                    if (distSqr < dist)
                    {
                        closestPath = c.gameObject;
                        dist = distSqr;
                    }
                }
            }

            if(closestPath)
            {
                // Uses the tagged object's root as the path, and sets index to the tagged object's
                // place in the same child order used below.
                path = closestPath.transform.root.gameObject;

                Transform[] transforms = path.GetComponentsInChildren<Transform>();
                int p = 0;
                foreach (var t in transforms)
                {
                    if(t.gameObject == closestPath)
                    {
                        index = p;
                    }
                    p++;
                }
            }
        }

        if(path != null)
        {
            transforms = path.GetComponentsInChildren<Transform>();

            size = transforms.Length;

            //teleport AI
            transform.position = transforms[index].position;

            // The guard is placed on its starting waypoint and sent to the next one, wrapping so
            // the first waypoint follows the last.
            navMeshAgent.SetDestination(transforms[(index+1)%size].position);
        }
        else
        {
            // With no path at all, a simplePath prefab at the guard's own pose becomes the only
            // waypoint, so in Normal state the guard stands still and turns to that rotation.
            GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/Utils/simplePath"), transform.position, transform.rotation);

            Transform t = obj.transform;
            transforms = new Transform[1];
            transforms[0] = t;
            size = transforms.Length;
        }

        SetNormalState();
    }

    void ShootTowards(Vector3 target, Vector3 weaponPosition)
    {
        Vector3 vec = target - weaponPosition;
        vec.Normalize();

        // Speed is 30 along the unit direction, and origin lets the arrow ignore the guard that
        // fired it.
        GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/arrowRoot"), weaponPosition, Quaternion.identity);
        obj.transform.LookAt(target);
        obj.GetComponent<arrow>().v0 = vec * 30;
        obj.GetComponent<arrow>().origin = this.gameObject;
    }

    void FixedUpdate()
    {

    }

    void Update()
    {
        //update the can or not see the player.

        if(state != State.Sleeping) //Sleepers can't see anymore
        {
            RaycastHit hit;
            // The eye sits a full bounds height above the collider center.
            Vector3 origin = transform.collider.bounds.center + new Vector3(0, 2 * transform.collider.bounds.extents.y, 0);// origin at eyes level
            Vector3 targetOffset = player.transform.collider.bounds.center;
            Vector3 dir = targetOffset - origin;
            float distance = dir.magnitude;

            seen = false;
            // The ray skips layer 2, Unity's built-in Ignore Raycast layer, and layer 9, and
            // reaches only distanceMax (3 by default).
            LayerMask layerMask = ((1 << 2) | (1 << 9));
            if (Physics.Raycast(origin, dir, out hit, distanceMax, ~layerMask))
            {
                dir.Normalize();

                // Seen only if the first hit is the player, the player is in front (positive
                // forward dot), and within the right and up limits.
                seen = (Mathf.Abs(Vector3.Dot(dir, transform.right)) < champHorizontal && Mathf.Abs(Vector3.Dot(dir, transform.up)) < champVertical && Vector3.Dot(dir, transform.forward) > 0 && (hit.collider.gameObject == player));
            }

            if(seen)
            {
                if(!lastSeen)
                {
                    nbTimesSeen++;
                }


                // Counts continuous sight and goes back to 0 on any frame without it, so short
                // glimpses never raise the alarm.
                timeSeen += Time.deltaTime;
                if(timeSeen < 1 && state == State.Normal)
                {
                    // In Normal state, during the first second of sight, draws a line that fades
                    // from green to red; at timeSeen 0.5 it is halfway.
                    Color color = Color.Lerp(Color.green, Color.red, timeSeen);
                    lineRenderer.enabled = true;
                    lineRenderer.SetVertexCount(2);
                    lineRenderer.SetColors(color, color);
                    lineRenderer.SetWidth(0.1f, 0.1f);
                    lineRenderer.SetPosition(0, origin);
                    lineRenderer.SetPosition(1, origin + distance * dir);
                }
                else
                {
                    lineRenderer.enabled = false;
                }
            }
            else
            {
                timeSeen = 0;
                lineRenderer.enabled = false;
            }

            lastSeen = seen;
        }

        if(state == State.Normal) //NORMAL
        {
            // Within 0.2 of the waypoint, index advances with wraparound, so size 4 and index 3
            // gives 0. With a single waypoint the guard stops and turns to face its rotation.
            if(navMeshAgent.remainingDistance < 0.2f)
            {
                if(size>1)
                {
                    index = (index+1)%size;

                    navMeshAgent.SetDestination(transforms[index].position);
                }
                else
                {
                    navMeshAgent.Stop();

                    //Still rotating the instance on its destination point
                    transform.rotation = Quaternion.Slerp(transform.rotation, transforms[index].rotation, Time.deltaTime/0.2f);

                    animator.SetBool("IsWalking", false);
                }
            }

            // More than one second of continuous sight raises the alarm.
            if(timeSeen > 1) //Spotted
            {
                SetAlarmedState();
            }
        }
        else if(state == State.Alarmed) //ALARMED
        {
            if(seen)
            {
                // Turns only around the vertical axis by keeping the guard's own height.
                transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));

            }
            else
            {
                SetTrackingState();
            }

            // shootTimer is not reset on entering Alarmed, so it can carry time from an earlier
            // alarm. Each time it passes 1 it restarts, and it fires only if the player is seen,
            // aiming 1.2 units above both positions.
            shootTimer += Time.deltaTime;
            if(shootTimer > 1)
            {
                shootTimer = 0;
                if(seen)
                {
                    ShootTowards(player.transform.position+1.2f*Vector3.up, transform.position+1.2f*Vector3.up);
                }
            }
        }
        else if(state == State.Tracking) //TRACKING
        {
            if(seen)
            {
                SetAlarmedState();
            }

            // The first arrival retargets the player's current position. The second gives up and
            // starts wondering.
            if(navMeshAgent.remainingDistance < 0.2f)
            {
                trackedTimes++;
                if(trackedTimes < 2)
                {
                    //keep track the character
                    navMeshAgent.SetDestination(player.transform.position);
                }
                else
                {
                    SetWonderingState();
                }
            }
        }
        else if(state == State.Wondering) //Wondering
        {
            if(seen)
            {
                SetAlarmedState();
            }
            else
            {
                // Five seconds without sight send the guard back to patrol.
                timeNotSeen += Time.deltaTime;
                if(timeNotSeen > 5)
                {
                    SetNormalState();
                }
            }
        }
    }

	void OnGUI() {
        // Markers are drawn only when the guard is in front of the camera, because
        // WorldToScreenPoint also projects points behind it.
        bool renderStates = (Vector3.Dot(mainCamera.transform.forward, transform.position - mainCamera.transform.position) > 0);

        if(state == State.Alarmed) //ALARMED
        {
            if(renderStates)
            {
                Vector2 pos = mainCamera.WorldToScreenPoint(transform.position+new Vector3(0,2,0));
                // GUI y runs down from the top while screen y runs up from the bottom, hence
                // Screen.height - pos.y.
                GUI.Label(new Rect(pos.x, Screen.height-pos.y, 30, 30), "!");
            }
        }

        if(state == State.Tracking) //TRACKING
        {
            if(renderStates)
            {
                Vector2 pos = mainCamera.WorldToScreenPoint(transform.position+new Vector3(0,2,0));
                GUI.Label(new Rect(pos.x, Screen.height-pos.y, 30, 30), "V");
            }
        }

        if(state == State.Wondering)
        {
            if(renderStates)
            {
                Vector2 pos = mainCamera.WorldToScreenPoint(transform.position+new Vector3(0,2,0));
                GUI.Label(new Rect(pos.x, Screen.height-pos.y, 30, 30), "?");
            }
        }

        if (state == State.Sleeping)
        {
            if (renderStates)
            {
                // Whole seconds modulo 3 add 0 to 2 lowercase letters, cycling through Z, Zz and
                // Zzz.
                int T = (int)Time.time % 3;
                string str = "Z";
                for (int i = 0; i < T; i++)
                {
                    str += "z";
                }
                Vector2 pos = mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 1, 0));
                GUI.Label( new Rect(pos.x, Screen.height - pos.y, 30, 30), str);
            }
        }
    }
}
