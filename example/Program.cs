// The start: registers the layers, prefabs and texture, builds the scenes in code as Unity would have loaded them,
// then runs the stand-in engine's loop on the input lines read from standard input.
using System;
using UnityEngine;

/// <summary>
/// Builds the game's content in code: Main first calls Register, then gives Level and House to
/// Engine.Run as scenes 0 and 1, which Application.LoadLevel can switch between. Register fills
/// LayerMask.names and Resources.assets once. Each scene method rebuilds its objects every time the
/// engine loads it. Make, Box, Waypoint and Guard are the shared helpers that place, tag, give
/// colliders to and attach scripts to those objects.
/// </summary>
public static class Program {
	public static void Main() {
		Register();
		Engine.Run(Console.In, Level, House);
	}

	/// <summary>
	/// Must run before Engine.Run, because the Load that Run starts with clears Engine.objects; the
	/// objects built here then stay only in Resources.assets, outside the scene.
	/// </summary>
	public static void Register() {
		LayerMask.names["Player"] = 8;
		LayerMask.names["PlayerHelpers"] = 9;

		GameObject arrowRoot = Make("arrowRoot", null, 0, 0, 0);
		arrowRoot.AddComponent<Rigidbody>();
		Box(arrowRoot, 0.3f, 0.3f, 0.3f).isTrigger = true;
		arrowRoot.AddComponent<arrow>();
		Resources.assets["Prefabs/arrowRoot"] = arrowRoot;

		GameObject cubeCollider = Make("cubeCollider", null, 0, 0, 0);
		// Layer 9 is the number registered as "PlayerHelpers" above, and the player below is given
		// 8, "Player".
		cubeCollider.layer = 9;
		Box(cubeCollider, 0.5f, 0.5f, 0.5f).isTrigger = true;
		cubeCollider.AddComponent<manageContacts>();
		Resources.assets["Prefabs/cubeCollider"] = cubeCollider;

		Resources.assets["Prefabs/Utils/simplePath"] = Make("simplePath", null, 0, 0, 0);
		for (int i = 1; i <= 8; i++) {
			GameObject sol = Make("sol" + i, null, 0, 0, 0);
			Box(sol, 2, 0.2f, 2);
			Resources.assets["Prefabs/sol" + i] = sol;
		}
		Resources.assets["Textures/planches"] = new Texture2D();
	}

	// Scene 0: the level.
	public static void Level() {
		// A ground 1 thick centred at y -0.5 has its top at y 0, where the player, guards and
		// waypoints stand.
		Box(Make("Sol", null, 0, -0.5f, 0), 100, 1, 100);
		GameObject settings = Make("Reglages", null, 0, 0, 0);
		settings.AddComponent<globalSettings>();
		settings.AddComponent<NavMeshManager>();

		GameObject player = Make("Player", "Player", 0, 0, 0);
		player.layer = 8;
		player.AddComponent<CharacterController>();
		player.AddComponent<mainCharacterControl>();
		Transform bone = Make("perso", null, 0, 0, 0).transform;
		bone.parent = player.transform;
		bone.gameObject.AddComponent<Animator>().clips["IsSlaying"] = "009_sword1";
		// Each name is parented under the previous one, so hand_r ends up as
		// perso/Armature/root/spine1/spine2/shoulder_r/upperArm_r/lowerArm_r/hand_r below the
		// player and is then placed at (0.2, 1.3, 0.6).
		foreach (string name in "Armature root spine1 spine2 shoulder_r upperArm_r lowerArm_r hand_r".Split(' ')) {
			Transform child = Make(name, null, 0, 0, 0).transform;
			child.parent = bone;
			bone = child;
		}
		bone.position = new Vector3(0.2f, 1.3f, 0.6f);

		GameObject camera = Make("Main Camera", "MainCamera", 0, 0, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<mouseCameraControl>();
		camera.AddComponent<ColorEffect>().power = 0.5f;

		Box(Make("Tresor", "Goal", 5, 0.5f, 5), 1, 1, 1).gameObject.AddComponent<goal>();
		GameObject exit = Box(Make("Sortie", "Exit", 5, 0.5f, -5), 1, 1, 1).gameObject;
		// Centred at y 1 with height 2, the wall's top is at y 2, the height a climb ends on.
		GameObject wall = Box(Make("Mur", "Climbable", -5, 1, 0), 1, 2, 6).gameObject;
		wall.AddComponent<Renderer>();
		wall.AddComponent<changeMaterial>();

		// Chemin and its three children mark the corners of a 4 by 4 square: (20,0), (24,0),
		// (24,4) and (20,4).
		GameObject path = Waypoint("Chemin", null, 20, 0);
		Waypoint("Point1", path, 24, 0);
		Waypoint("Point2", path, 24, 4);
		Waypoint("Point3", path, 20, 4);
		// Garde1 at (21,1) faces +x with yaw 90; Garde2 at (0,20) faces -z with yaw 180, toward
		// the player's start at the origin.
		Guard("Garde1", 21, 1, 90);
		Guard("Garde2", 0, 20, 180);

		GameObject walker = Make("Agent", null, 10, 0, -10);
		walker.AddComponent<NavMeshAgent>();
		walker.AddComponent<agent>().dest = exit.transform;

		GameObject tester = Make("test", null, -4, 0, 2.5f);
		tester.AddComponent<CharacterController>();
		tester.AddComponent<test>();
	}

	// Scene 1: the generated house.
	public static void House() {
		GameObject house = Make("Maison", null, 0, 0, 0);
		house.AddComponent<levelGenerator>();
		house.AddComponent<globalSettings>();
	}

	static GameObject Make(string name, string tag, float x, float y, float z) {
		GameObject o = new GameObject(name);
		// A null tag keeps "Untagged", and Engine.Run prints only tagged root objects when it
		// ends.
		o.tag = tag ?? o.tag;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static BoxCollider Box(GameObject o, float x, float y, float z) {
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		return box;
	}

	static GameObject Waypoint(string name, GameObject path, float x, float z) {
		GameObject point = Make(name, "Path", x, 0, z);
		// 2 is Unity's index for the Ignore Raycast layer.
		point.layer = 2;
		point.transform.parent = path ? path.transform : null;
		Box(point, 0.5f, 0.5f, 0.5f).isTrigger = true;
		point.AddComponent<drawGizmo>();
		return point;
	}

	static void Guard(string name, float x, float z, float yaw) {
		GameObject guard = Make(name, "Guard", x, 0, z);
		guard.transform.rotation = Quaternion.Euler(0, yaw, 0);
		guard.AddComponent<CharacterController>();
		guard.AddComponent<NavMeshAgent>();
		guard.AddComponent<ia>().distanceMax = 8;
		// The body is created at the guard's spot, and setting the parent keeps world position, so
		// it sits at local (0,0,0) under the guard.
		Make("corps", null, x, 0, z).AddComponent<Animator>().transform.parent = guard.transform;
	}
}
