/*
 * Third-person player controller with two movement modes, running and wall climbing, plus arrow
 * shooting, a sword attack, life, and a pause, win and lose menu. Update only records mouse, jump
 * and Escape presses in flags, and FixedUpdate consumes them, builds moveDirection for the current
 * state and moves the CharacterController. OnControllerColliderHit switches between Run and Climb
 * and refreshes the contact frame (point, forward into the wall, right, up) that climbing uses; it
 * also records goal and exit contacts. OnGUI draws the HUD, or, while displayMenu is set, freezes
 * time and shows help, results and restart, next and quit buttons.
 */
using UnityEngine;

public class mainCharacterControl : MonoBehaviour {
	
	/// <summary>
	/// Run covers ground and airborne movement; Climb moves in the wall plane given by the contact
	/// frame.
	/// </summary>
	enum State { 
		Run,
		Climb
	};
	
	public float speed = 3.0f;
	public float speedStrafe = 4.0f;
	public float jumpSpeed = 5.0f;
	public float climbSpeed = 3.0f;
	/// <summary>
	/// Limits on a surface normal's y: a climb starts only for normal.y in (-0.05, 0.5], and
	/// climbEndLimit also caps upward climbing under overhangs and starts the roof timer.
	/// </summary>
	float climbStartLimit=0.5f;
	float climbEndLimit=-0.05f;
	/// <summary>
	/// Airborne seconds in Run; a climb needs more than 0.2 s in the air, so brushing a wall while
	/// walking does not grab it.
	/// </summary>
	float timeInAir=0;
	Vector3 moveDirection = Vector3.zero;
	State state=State.Run;
	Vector3 contactPoint;
	Vector3 contactForward;
	Vector3 contactRight;
	Vector3 contactUp;
	/// <summary>
	/// Seconds spent climbing on a downward-facing surface; past 0.5 s the character drops.
	/// </summary>
	float timeRoof=0;

	/// <summary>
	/// Stamina in seconds: drains 1 per second while climbing, refills 0.5 per second on the
	/// ground, clamped to [0, climbForceMax]; at 0 the character falls.
	/// </summary>
	float climbForce;
	float climbForceMax=20.0f;
	
	/// <summary>
	/// Crosshair height as a fraction from the top of the screen; the aim ray uses 1 - 0.4 because
	/// screen coordinates start at the bottom while GUI Rects start at the top.
	/// </summary>
	float targetHeightCoeff=0.4f;
	float weaponRange=50.0f;
	
	LineRenderer lineRenderer;
	GameObject[] goals;
	
	Animator animator;
	CharacterController controller;
	GameObject camera;
	
	bool goalOK=false;
	bool exitOK=false;
	bool displayMenu=false;
	int arrowNumber=5;
	int totalSeen=0;
	int nbSeeing=0;
	float timeStart=0;
	float timeGoal;
	float timeEnd=0;
	
	/// <summary>
	/// Press and release flags are set in Update and consumed in FixedUpdate, so a one-frame button
	/// event is kept until a physics step sees it.
	/// </summary>
	bool mouseLeftDown=false;
	bool mouseRightDown=false;
	bool mouseLeftUp=false;
	bool jumpDown=false;
	/// <summary>
	/// -1 means the target is unreachable and weaponRange means nothing was hit; OnGUI shows a
	/// distance only for values in between.
	/// </summary>
	float weaponDistance=0;
	
	float life;
	float lifeMax=10.0f;

	/// <summary>
	/// Recounts on each call how many Guard-tagged objects report Seen() and the sum of their
	/// NbTimesSeen(), and sets goalOK once any goal has reachedGoal; needs goals from Start.
	/// </summary>
	void GetGUIInfo(){
		GameObject[] guards;
		guards = GameObject.FindGameObjectsWithTag("Guard");
		nbSeeing = 0;
		totalSeen = 0;
		foreach(GameObject guard in guards)
		{
			if(guard.GetComponent<ia>().Seen())
				nbSeeing++;
			totalSeen += guard.GetComponent<ia>().NbTimesSeen();
		}
		int goalNb = 0;
		foreach(GameObject goal in goals)
		{
			if(goal.GetComponent<goal>().reachedGoal)
				goalNb++;
		}
		goalOK = goalNb>0;
	}
	/// <summary>
	/// Clamps at exactly 0, e.g. life 1.5 hit by 2 gives 0, which the death checks rely on.
	/// </summary>
	public void Damage(float damage){
		life -= damage;
		if(life <= 0)
			life = 0;
	}
	// Use this for initialization
	void Start () {
		controller = GetComponent<CharacterController>();
		animator = GetComponentInChildren<Animator>();
		camera = GameObject.FindGameObjectWithTag("MainCamera");
		camera.GetComponent<mouseCameraControl>().EnableFreeLook();
		goals = GameObject.FindGameObjectsWithTag("Goal");
		climbForce = climbForceMax;
		life = lifeMax;
		lineRenderer = gameObject.AddComponent<LineRenderer>();
		lineRenderer.material = new Material( Shader.Find("Particles/Additive") );
		lineRenderer.enabled=false;
		timeStart = Time.time;
		
		//Add colider for the right hand
		Transform handJntRight =
			transform.Find("perso/Armature/root/spine1/spine2/shoulder_r/upperArm_r/lowerArm_r/hand_r");
		// Puts a collider prefab at the right hand bone and parents it so it follows the
		// animation; the bone path must match the model hierarchy.
		GameObject rightHandCollider = Instantiate ( Resources.Load("Prefabs/cubeCollider"),
					handJntRight.position, Quaternion.identity) as GameObject;
		rightHandCollider.transform.parent = handJntRight;
		
	}
	
	/// <summary>
	/// Both state setters reset timeInAir and timeRoof so the new state starts with fresh timers,
	/// and keep the animator's IsClimbing in step with state.
	/// </summary>
	void SetRunState() {
		state=State.Run;
		animator.SetBool("IsClimbing", false);
		timeInAir=0.0f;
		timeRoof=0.0f;
		Debug.Log("Run");
	}
	
	void SetClimbingState() {
		state=State.Climb;
		animator.SetBool("IsClimbing", true);
		timeInAir=0.0f;
		timeRoof=0.0f;
		Debug.Log("Climb");
	}
	
	/// <summary>
	/// Builds a perpendicular frame from a hit. Forward points into the surface; up starts as world
	/// up unless the surface faces mostly up (normal.y &gt;= 0.7, nearly parallel to forward), then
	/// uses the character's forward. Right = up x forward and up is recomputed as forward x right.
	/// Example: normal (1,0,0) gives forward (-1,0,0), right (0,0,1), up (0,1,0).
	/// </summary>
	void ComputeContactFrame(Vector3 point,Vector3 normal) {
		if (normal.y < 0.7)
			contactUp = Vector3.up;
		else
			contactUp = transform.forward;
		contactForward = -normal;
		contactRight = Vector3.Cross(contactUp,contactForward);
		contactUp = Vector3.Cross(contactForward,contactRight);
		contactPoint = point;
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
		//Mouse buttons : DOWN => UP
		if(Input.GetMouseButtonDown(0))
			mouseLeftDown=true;
		if(Input.GetMouseButtonUp(0))
			mouseLeftUp=true;
		if(Input.GetMouseButtonDown(1))
			mouseRightDown=true;
		// The right button is a held state, set on press and cleared on release.
		if(Input.GetMouseButtonUp(1))
			mouseRightDown=false;
		// jumpDown stays set until the next FixedUpdate clears it.
		if(Input.GetKeyDown(KeyCode.Space))
			jumpDown=true;
		
		// Escape toggles the menu only while alive, so the death screen stays up.
		if ( Input.GetKeyDown(KeyCode.Escape) && life>0)
		{
			displayMenu = !displayMenu;
			
		}
		
	}
	
	/// <summary>
	/// Each physics step computes moveDirection for the state, keeps only yaw, moves the
	/// controller, then handles the sword animation, aiming, arrow release and death.
	/// </summary>
	void FixedUpdate() {
		if(state==State.Run) {
			animator.SetFloat("InputVertical",Input.GetAxis("Vertical"));
			animator.SetFloat("InputHorizontal",Input.GetAxis("Horizontal"));
				
			// On the ground, horizontal velocity is rebuilt from input and vertical starts at 0 or
			// jumpSpeed; in the air only the vertical part carries over, so gravity keeps adding
			// to it.
			if(controller.isGrounded) {
				moveDirection = new Vector3(0,0,0);
				if (Input.GetButton("Jump")) {
					moveDirection.y = jumpSpeed;
				}
				climbForce += 0.5f*Time.deltaTime;
				if (climbForce > climbForceMax)
					climbForce = climbForceMax;
			}
			else
				moveDirection = new Vector3(0,moveDirection.y,0);
			
			// Camera axes are flattened to the ground plane and renormalized, so looking up or
			// down does not slow walking.
			Vector3 camForward = camera.transform.forward;
			Vector3 forward = new Vector3(camForward.x, 0, camForward.z);
			forward.Normalize();
			Vector3 camRight = camera.transform.right;
			Vector3 right = new Vector3(camRight.x, 0, camRight.z);
			right.Normalize();
			Vector3 dir = Input.GetAxis("Vertical") * forward + Input.GetAxis("Horizontal") * right;
				
			// Keeps diagonals from being faster: both axes at 1 give length 1.41, cut to 1.
			if(dir.sqrMagnitude > 1)
				dir.Normalize();
			animator.SetFloat("Speed",4.0f*dir.magnitude);
			moveDirection += 4.0f*dir;
			moveDirection += Physics.gravity*Time.deltaTime;
			
			// Normalized only for facing; a zero input stays zero, so the 0.1 test skips turning
			// without input.
			dir.Normalize();

			if(dir.magnitude > 0.1){
				Vector3 oldF = transform.forward;
				// For a nearly opposite request (dot < -0.9), blending would pass near zero
				// length, so the old forward is first skewed sideways by 0.3 to pick a turn side.
				if(Vector3.Dot(transform.forward, dir) < -0.9)
				{
					oldF = new Vector3(oldF.x + 0.3f*oldF.z, oldF.y, oldF.z - 0.3f*oldF.x);
					oldF.Normalize();
				}
				// Each step turns 30% of the way toward the input direction.
				Vector3 newF = (dir - oldF)*0.3f + oldF;
				newF.Normalize();
				transform.LookAt(transform.position + newF);
			}
				
			if(!controller.isGrounded)
				timeInAir+=Time.deltaTime;
			else
				timeInAir=0.0f;
			
		}
		else if(state==State.Climb) {			
			climbForce -= Time.deltaTime;
			if (climbForce < 0.0f)
				climbForce = 0;
			Vector3 forward = transform.forward;
			// Facing eases 20% per step toward the wall's inward direction.
			forward = forward + (contactForward-forward)*0.2f;
			forward.Normalize();
			transform.LookAt(transform.position + forward);
			float vAxis=Input.GetAxis("Vertical");
			// Under an overhang (forward along up below -0.05), upward input is cancelled.
			if(Vector3.Dot(contactUp,transform.forward) < climbEndLimit && vAxis > 0){
				Debug.Log("too strong!!!");
				vAxis=0;
			}
			
			//Adjust climb speed
			Vector3 bottom = controller.collider.bounds.center;
			// Side rays 0.1 left and right and three center rays (straight and two diagonals)
			// probe the wall within radius + 0.5.
			float dR = 0.1f;
			float dF = 0.5f;
			RaycastHit hitInfoL, hitInfoR, hitInfoCornerR, hitInfoCornerL;
			bool hitR = Physics.Raycast(bottom+dR*transform.right, contactForward, out hitInfoR, controller.radius + dF);
			bool hitL = Physics.Raycast(bottom-dR*transform.right, contactForward, out hitInfoL, controller.radius + dF);
			bool hit = Physics.Raycast(bottom, contactForward, controller.radius + dF);
			bool hitCornerR = Physics.Raycast(bottom, contactForward-transform.right, out hitInfoCornerR, controller.radius + dF);
			bool hitCornerL = Physics.Raycast(bottom, contactForward+transform.right, out hitInfoCornerL, controller.radius + dF);	
		
			// contactForward.y > 0.05 means the surface normal points down, as on a ceiling.
			if(contactForward.y > -climbEndLimit)
				timeRoof+=Time.deltaTime;
			else
				timeRoof=0;
			
			
			// && binds tighter than ||, so the no-wall test applies only with downward input; roof
			// time and empty stamina end the climb on their own.
			if(!hit && !hitCornerL && !hitCornerR && vAxis < 0 || timeRoof > 0.5f || climbForce <= 0f) 
			{
				if(timeRoof > 0.5f)
					Debug.Log("Fall! Timeroof cause");
				else if (climbForce <= 0f)
					Debug.Log("Fall! Force 0");
				else
					Debug.Log("Fall! no wall down");
				SetRunState();
			}
			// Motion lies in the wall plane: horizontal input along contactRight, vertical along
			// contactUp, at climbSpeed; this also runs on the step that called SetRunState.
			moveDirection = climbSpeed*Input.GetAxis("Horizontal")*contactRight + climbSpeed*vAxis*contactUp;
			animator.SetFloat("InputVertical",vAxis);
			animator.SetFloat("InputHorizontal",Input.GetAxis("Horizontal"));
			animator.SetFloat("Speed",moveDirection.magnitude);
			
			Vector2 dir = Input.GetAxis("Horizontal")*Vector2.right+vAxis*Vector2.up;
			dir.Normalize();
			animator.SetFloat("Direction",dir.x);
			
			// Its component along contactForward, plus 0.1, is the distance beyond which a side
			// ray counts as the wall moving away.
			Vector3 upDir = -Mathf.Sign(contactUp.y)*transform.up*(controller.height - controller.radius) + 
				 		contactForward*controller.radius;
			float wallDistForward = Vector3.Dot(contactForward, upDir)+0.1f;
			
			float wallDist = (contactPoint-controller.collider.bounds.center).magnitude;
			float wallDistMax = 0.5f;
			// Pushes into the wall at climbSpeed, once when climbing up a wall or down an overhang
			// and twice more when a side ray misses or lands beyond wallDistForward.
			Vector3 forceTop = climbSpeed*1.0f*contactForward;
			
			if(vAxis > 0 && contactForward.y <= 0 ||
			   vAxis < 0 && contactForward.y >= 0)
			{
				Debug.Log("forward V" + Time.time);
				moveDirection += forceTop;
			}
			if(!hitL || !hitR || hitInfoL.distance > wallDistForward || hitInfoR.distance > wallDistForward)
			{
				Debug.Log("forward H" + Time.time);
				moveDirection += 2.0f*forceTop;
			}

			//jump
			if(jumpDown || Input.GetKeyDown(KeyCode.Space))			
			{
				// Jumping always ends the climb; with down held (vAxis < -0.2) it adds jumpSpeed
				// along contactUp and 3 units/s away from the wall.
				SetRunState();
				if(vAxis < -0.2)
					moveDirection += jumpSpeed*contactUp - 3.0f*contactForward;
				
			}
			
			// The five points trace the frame's right, outward and up axes from contactPoint; the
			// renderer stays disabled.
			lineRenderer.enabled = false;
			lineRenderer.SetVertexCount(5);
			lineRenderer.SetColors(Color.red, Color.green);
			lineRenderer.SetWidth(0.2f,0.2f);
			lineRenderer.SetPosition(0,contactPoint+contactRight);
			lineRenderer.SetPosition(1,contactPoint);
			lineRenderer.SetPosition(2,contactPoint-contactForward);
			lineRenderer.SetPosition(3,contactPoint);
			lineRenderer.SetPosition(4,contactPoint+contactUp);
		}
		// Clears the jump flag so one press gives at most one climb jump.
		jumpDown=false;
		//Set rotation to be only on y axis (no x no z)
		Vector3 rot = transform.rotation.eulerAngles;
		// Keeps only yaw so LookAt toward tilted wall directions cannot pitch or roll the
		// character.
		Quaternion qRot = Quaternion.Euler(0, rot.y, 0);
		transform.rotation = qRot;

		//Move character
	    controller.Move(moveDirection*Time.deltaTime);
		
		//attack animation
		if(mouseRightDown){
			animator.SetBool("IsSlaying",true);
		}else{
			bool isEnd = false;
			// After release, IsSlaying is cleared only once layer 0 plays the sword clip, so a
			// short click still starts the swing.
			foreach(AnimationInfo anim in animator.GetCurrentAnimationClipState(0))
			{
				if(anim.clip.name == "009_sword1"){
					isEnd = true;
				}
			}
			if(isEnd)
				animator.SetBool("IsSlaying",false);
		}
		
		//Shoot arrow
		if(mouseLeftDown){
			// The crosshair ray finds what is aimed at; a second ray from near the top of the
			// controller checks the arrow can reach the same point.
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width/2, Screen.height*(1-targetHeightCoeff), 0));
			Vector3 rayBase = transform.position 
				+ new Vector3(0.0f, controller.height-controller.radius*0.5f, 0.0f);
			Vector3 target = Vector3.zero;
			// Both rays ignore layers 8 and 9.
			LayerMask excludeGuardLayer = (1<<8) | (1<<9);
			RaycastHit hit;
			lineRenderer.enabled = false;
			weaponDistance = -1.0f;
			// Adds the camera-to-target distance so the crosshair ray reaches about weaponRange
			// past the character.
			if(Physics.Raycast(ray,out hit, weaponRange + camera.GetComponent<mouseCameraControl>().DistanceToTarget() + 1.0f , ~excludeGuardLayer))
			{
				target = hit.point - rayBase;
				target.Normalize();
				Vector3 pt1 = hit.point;
				
				if(Physics.Raycast(rayBase, target ,out hit, weaponRange, ~excludeGuardLayer)){
					Vector3 pt0 = hit.point;
					weaponDistance = hit.distance;

					// If the shot from rayBase stops more than 0.05 from the crosshair point, the
					// line is blocked and the target is unreachable.
					if((pt1 - pt0).magnitude > 0.05f)
						weaponDistance = -1.0f;
				}
				else {
					weaponDistance = weaponRange;
				}
			}
			else
			{
				// With nothing under the crosshair, the arrow aims at the point weaponRange along
				// the camera ray.
				target = ray.origin + ray.direction*weaponRange - rayBase;
				target.Normalize();
				
				weaponDistance = weaponRange;
			}
			// Fires on release and resets both flags for the next aim; arrow velocity is the unit
			// aim direction times 30.
			if(mouseLeftUp){
				mouseLeftDown = false;
				mouseLeftUp = false;
				if(arrowNumber > 0 && target != Vector3.zero){
					GameObject arrowObj = (GameObject) Instantiate (Resources.Load("Prefabs/arrowRoot"), rayBase, Quaternion.identity);
					arrowObj.transform.LookAt(rayBase + target);
					Debug.Log("w2t " + target);
					arrowObj.GetComponent<arrow>().v0 = target*30;
					arrowObj.GetComponent<arrow>().origin = gameObject;
					arrowNumber--;
				}
			}
		}else{
			lineRenderer.enabled = false;
		}
		// Death freezes time and forces the menu.
		if(life <= 0){
			life = 0;
			displayMenu = true;
			Time.timeScale = 0.0f;
		}
	}

	/// <summary>
	/// Enters Climb on a Climbable hit after more than 0.2 s airborne: a vertical wall (normal.y 0)
	/// qualifies, a 45-degree slope (normal.y about 0.71) does not.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit) {
		if(state==State.Run)
			if(hit.gameObject.tag=="Climbable")
				if(timeInAir > 0.2f) /* in air in climbablezone*/
					if(hit.normal.y <= climbStartLimit)
						if(hit.normal.y > climbEndLimit)
							SetClimbingState();
		// Each hit while climbing refreshes the contact frame, including the hit that just started
		// the climb.
		if(state==State.Climb) 
			ComputeContactFrame(hit.point,hit.normal);
		
		// A short ray down from just ahead of center tests for ground; a climb ends on a walkable
		// Climbable top (normal.y > 0.5) with ground beneath.
		bool standing= Physics.Raycast((controller.collider.bounds.center+0.1f*transform.forward), -transform.up, controller.height/2 + 0.15f);
		if(state==State.Climb)
			if(hit.gameObject.tag=="Climbable")
				if(hit.normal.y > climbStartLimit)
					if(standing)
						SetRunState();
		if (hit.gameObject.tag == "Guard"){
			Debug.Log("contact guard!");
		}
		
		if (hit.gameObject.tag == "Goal"){
			Debug.Log("GoOOOOOOOOOOOOOOOooooooaAAAAAAAALLLll");
			// timeGoal is set only when that goal is first reached.
			if(!hit.gameObject.GetComponent<goal>().reachedGoal)
				timeGoal = Time.time;
			hit.gameObject.GetComponent<goal>().reachedGoal = true;
		}
		// The exit counts only after a goal is reached; timeEnd is set once, since the menu then
		// stays open.
		if (hit.gameObject.tag == "Exit" && goalOK){
			Debug.Log("Finish!");
			if(!displayMenu)
				timeEnd = Time.time;
			displayMenu = true;
			exitOK = true;
			Time.timeScale = 0;
		}
	}
	
	void OnTriggerEnter(Collider other) {
	    if (other.gameObject.tag == "Guard"){
			Debug.Log("contact guard!");
		}
	}
	

	//Draw GUI
	void OnGUI () {
		// OnGUI can run several times per frame and also drives timeScale: 1 while playing, 0 in
		// the menu, so closing the menu resumes time.
		if(!displayMenu){
			Time.timeScale = 1.0f;
			GetGUIInfo();
			
			//Draw Force
			GUI.Box(new Rect(10, 10, 150, 180), string.Empty);
			if (!goalOK)
				GUI.Label(new Rect(20, 10, 130, 60), "Objectif : Cherche le tresor");
			else
				GUI.Label(new Rect(20, 10, 130, 60), "Tresor trouve! Va vers la sortie bleue");
			
			GUI.Label(new Rect(20, 70, 150, 30), "Force");
			// Bars scale to 90 px, e.g. life 5 of 10 gives 45 px.
			GUI.Box(new Rect(60, 74, 90*climbForce/climbForceMax, 12), string.Empty);
			
			GUI.Label(new Rect(20, 100, 130, 30), "Fleches " + arrowNumber);
			
			GUI.Label(new Rect(20, 130, 150, 30), "Vie");
			GUI.Box(new Rect(60, 134, 90*life/lifeMax, 12), string.Empty);
			
			GUI.Label(new Rect(20, 160, 150, 30), "Echap Menu/Aide");
			
			//Draw target
			if(mouseLeftDown){
				GUIStyle blackStyle = new GUIStyle(GUI.skin.GetStyle("Label"));
				blackStyle.normal.textColor = Color.black;
				
				GUIStyle redStyle = new GUIStyle(GUI.skin.GetStyle("Label"));
				redStyle.normal.textColor = Color.red;
				
				// Drawn at the same height the aim ray uses.
				GUI.Box(new Rect(Screen.width/2-7, Screen.height*targetHeightCoeff-7, 14, 14), string.Empty);
				// No label appears when weaponDistance equals weaponRange.
				if(weaponDistance < 0)
					GUI.Label(new Rect(Screen.width/2-7+20, Screen.height*targetHeightCoeff-10, 90, 20), "Inatteignable", redStyle);
				else if (weaponDistance < weaponRange)
					GUI.Label(new Rect(Screen.width/2-7+20, Screen.height*targetHeightCoeff-10, 70, 20), string.Format("{0:0.0}", weaponDistance)+" m", blackStyle);
					
			}
		}
		else
		//Pause or win
		{
			Time.timeScale = 0.0f;
			Screen.lockCursor = false;
			
			float mx = Screen.width/2;
			float my = Screen.height/2;
			
			// Whole seconds split into minutes and seconds, e.g. 135 gives 2 mn 15 s.
			int totalTime = (int)(timeEnd - timeStart);
			int goalTime = (int)(timeGoal - timeStart);
			
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
			if(goalOK && exitOK)
			{
				GUI.Label(new Rect(mx-100, my-200, 200, 30), "Bravo");
				GUI.Label(new Rect(mx-100, my-130, 200, 30), "Fini en " + totalTime/60 + " mn " + totalTime%60 + " s");
				GUI.Label(new Rect(mx-100, my-100, 200, 30), "Tresor trouve en " + goalTime/60 + " mn " + goalTime%60 + " s");
				GUI.Label(new Rect(mx-100, my-70, 200, 30), "Vu " + totalSeen + " fois");
			}
			else if(life == 0){
				GUI.Label(new Rect(mx-100, my-200, 200, 30), "Echec !");
			}
			if (GUI.Button(new Rect(mx-100, my-40, 200, 40), "Recommencer")) {
				Screen.lockCursor = true;
				Application.LoadLevel (Application.loadedLevel);
			}
			
			if(goalOK && exitOK && GUI.Button(new Rect(mx-100, my+20, 200, 40),"Niveau Suivant")) {
				Screen.lockCursor = true;
				// Wraps after the last level, e.g. level 2 of 3 loads level 0.
				Application.LoadLevel ((Application.loadedLevel+1)%Application.levelCount);
			}
			
			if (GUI.Button(new Rect(mx-100, my+80, 200, 40),"Quitter")) {
				Application.Quit();
				
			}
			GUI.Label(new Rect(10, 10, 300, 30), "Aide");
			GUI.Label(new Rect(10, 70, 300, 30), "QSDZ: se deplacer (par rapport a la camera)");
			GUI.Label(new Rect(10, 100, 300, 30), "Souris: bouger la camera");
			GUI.Label(new Rect(10, 130, 300, 30), "Clic gauche: viser et tirer une fleche somnifere");
			GUI.Label(new Rect(10, 160, 300, 30), "Clic droit: assomer");
			GUI.Label(new Rect(10, 190, 300, 30), "Echap: afficher/quitter ce menu");
			
			

		}
	
	}
	
	
}
