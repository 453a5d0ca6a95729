/*
 * Each test drives whole game runs through Program.Main and Engine.Run, then checks the captured
 * console output and the objects left in Engine.objects. Run swaps Console.In and Console.Out, so
 * the input lines are fed in and the output is collected. Engine, Time, Resources and Console are
 * static and shared, so the assembly attribute turns off parallel tests. Each Run starts afresh:
 * Register rebuilds the prefabs, and Engine.Run resets time and keys and loads scene 0. The
 * level-generation tests at the end use Level and AStar directly, without the engine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the start's own scenes through the engine loop, as a user would with input lines.
public class GameTests {
	/// <summary>
	/// Main reads its input lines through Engine.Run from Console.In, so setting In before the call
	/// feeds them; Debug.Log and each changed GUI line land in output.
	/// </summary>
	static string Run(string input) {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Console.SetIn(new StringReader(input));
		Program.Main();
		return output.ToString();
	}

	/// <summary>
	/// Returns the first object with that name, or null; after Run this is whatever the last loaded
	/// scene left.
	/// </summary>
	static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }

	static Vector3 Position(string name) { return Find(name).transform.position; }

	// The marks over the guards in the HUD, each time they change: - for none.
	static string GuardMarks(string output) {
		List<string> marks = new List<string>();
		foreach (string line in output.Split('\n'))
			if (line.StartsWith("GUI: Objectif"))
				marks.Add(line.EndsWith("Aide") ? "-" : line.Substring(line.LastIndexOf('|') + 2));
		return string.Join(" ", marks);
	}

	[Fact]
	public void HudAtStartAndEscapeOpensTheHelpMenuAndStopsTime() {
		// The run is five idle frames, one frame with Escape held, then one frame with it
		// released.
		string output = Run("5\n1 Escape\n1\n");
		Assert.Contains("GUI: Objectif : Cherche le tresor | Force | Fleches 5 | Vie | Echap Menu/Aide", output);
		Assert.Contains("[Recommencer] | [Quitter] | Aide | QSDZ: se deplacer (par rapport a la camera)", output);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void RecommencerReloadsTheLevelAndQuitterEndsTheRun() {
		Run("50 Vertical=1\n1 Escape\n1\n1 click=Recommencer\n5\n");
		// After 50 forward frames the menu's Recommencer reloads scene 0, so the player is rebuilt
		// at z 0 and time runs again.
		Assert.Equal(0, Position("Player").z, 1);
		Assert.Equal(1, Time.timeScale);
		// Quitter sets the quit flag, so the 100 forward frames that follow never run and the
		// player stays at z 0.
		Run("1 Escape\n1\n1 click=Quitter\n100 Vertical=1\n");
		Assert.Equal(0, Position("Player").z, 1);
	}

	[Fact]
	public void PlayerRunsAtFourMetresASecondAndJumpsThenLands() {
		Run("50 Vertical=1\n");
		// 50 frames of 0.02 s make 1 s, so running at 4 m/s ends at z 4.
		Assert.Equal(4, Position("Player").z, 1);
		Run("5\n1 Jump\n10\n");
		Assert.True(Position("Player").y > 0.5f);
		Run("5\n1 Jump\n60\n");
		Assert.True(Find("Player").GetComponent<CharacterController>().isGrounded);
		Assert.Equal(0, Position("Player").y, 2);
	}

	[Fact]
	public void JumpingAtTheWallClimbsItToStandOnTop() {
		string output = Run("25 Horizontal=-1\n1 Horizontal=-1 Jump\n30 Horizontal=-1\n15 Vertical=1\n");
		Assert.True(output.IndexOf("Climb") < output.IndexOf("Run"));
		// The wall is 2 high and its bottom is at y 0, so standing on top means y 2.
		Assert.Equal(2, Position("Player").y, 1);
		// The field is private, so it is read by reflection.
		object force = typeof(mainCharacterControl).GetField("climbForce", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Find("Player").GetComponent<mainCharacterControl>());
		Assert.InRange((float)force, 19, 19.95f);
	}

	[Fact]
	public void NoClimbFromTheGround() {
		Assert.DoesNotContain("Climb\n", Run("80 Horizontal=-1\n40 Vertical=1\n"));
	}

	[Fact]
	public void MouseTurnsTheCameraAndThePlayerRunsAlongItsForward() {
		Run("1 Mouse_X=30\n50 Vertical=1\n");
		// After one frame of mouse X movement, running forward goes along +x instead of +z: 50
		// frames give x 4 and z 0.
		Assert.Equal(4, Position("Player").x, 1);
		Assert.Equal(0, Position("Player").z, 1);
	}

	[Fact]
	public void AimShowsTheDistanceAndTheArrowPutsTheGuardToSleep() {
		// Holding Mouse0 for 30 frames aims, and the frame without it shoots, so the arrow count
		// drops from 5 to 4; the clone must be gone once it has hit.
		string output = Run("125 Vertical=1\n30 Mouse0\n1\n20\n");
		Assert.Contains("| 9.5 m", output);
		Assert.Contains("Fleches 4", output);
		Assert.Contains("dodooooo!", output);
		Assert.Contains("Vie | Echap Menu/Aide | Z", output);
		Assert.Null(Find("arrowRoot(Clone)"));
	}

	[Fact]
	public void AimBlockedInFrontOfTheTargetIsInatteignable() {
		Assert.Contains("| Inatteignable", Run("1 Mouse_X=-30\n80 Vertical=1\n10 Mouse0\n"));
	}

	[Fact]
	public void NoArrowIsShotWithoutArrows() {
		// Six rounds of two aiming frames and a release, with five arrows: five shots are counted
		// in the output, and the sixth round finds "Fleches 0".
		string output = Run(string.Concat(System.Linq.Enumerable.Repeat("2 Mouse0\n1\n", 6)));
		Assert.Contains("Fleches 0", output);
		Assert.Equal(5, output.Split("w2t").Length - 1);
	}

	[Fact]
	public void TreasureThenExitWinsAndCountsTheTimesSeenThenNextLevelIsTheHouse() {
		string output = Run("160 Vertical=1\n160 Vertical=-1\n95 Horizontal=1 Vertical=-1\n120 Vertical=1\n120 Vertical=-1\n1\n1 click=Niveau_Suivant\n1\n");
		Assert.True(output.IndexOf("GoOOO") < output.IndexOf("Finish!"));
		Assert.Contains("Tresor trouve! Va vers la sortie bleue", output);
		Assert.Contains("GUI: Bravo | Fini en 0 mn 12 s | Tresor trouve en 0 mn 10 s | Vu 1 fois | [Recommencer] | [Niveau Suivant]", output);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Screen.lockCursor);
		// After the house loads, the floor tiles and the Cube path of the generated level are
		// checked; the path runs from (1,1,1) to (19,1,19).
		Assert.Equal(100, Engine.objects.FindAll(o => o.name.StartsWith("sol")).Count);
		List<GameObject> path = Engine.objects.FindAll(o => o.name == "Cube");
		Assert.True(path.Count >= 19);
		Assert.Equal(new Vector3(1, 1, 1), path[0].transform.position);
		Assert.Equal(new Vector3(19, 1, 19), path[path.Count - 1].transform.position);
	}

	[Fact]
	public void GuardsPatrolTheClosestPathOrStandOnTheirPoint() {
		Run("300\n");
		// Point1 and Point2 lie on x 24, so Garde1 ends on that edge of the square.
		Assert.InRange(Position("Garde1").x, 23.7f, 24.1f);
		Assert.InRange(Position("Garde1").z, 1.5f, 2.5f);
		Assert.Equal(new Vector3(0, 0, 20), Position("Garde2"));
		Assert.NotNull(Find("simplePath(Clone)"));
		// The lambda scene builds the level and then moves Garde1 to (22,0,2) before the first
		// frame; the guard still ends on the x 24 edge.
		Engine.Run(new StringReader("300\n"), () => { Program.Level(); Find("Garde1").transform.position = new Vector3(22, 0, 2); });
		Assert.InRange(Position("Garde1").x, 23.7f, 24.1f);
	}

	[Fact]
	public void GuardSeesThePlayerIsAlarmedTracksWondersAndGoesBackToNormal() {
		Run("155 Vertical=1\n");
		LineRenderer sight = Find("Garde2").GetComponent<LineRenderer>();
		Assert.True(sight.enabled);
		// The end of the sight line follows the player's z.
		Assert.Equal(Position("Player").z, sight.positions[1].z, 1);

		// The marks read: none, alarmed, tracking, wondering, none again.
		Assert.Equal("- ! V ? -", GuardMarks(Run("163 Vertical=1\n75\n450 Vertical=-1\n300\n")));
	}

	[Fact]
	public void GuardSeeingThePlayerAgainWhileTrackingOrWonderingIsAlarmed() {
		Assert.Equal("- ! V !", GuardMarks(Run("163 Vertical=1\n75\n200 Vertical=-1\n400\n")));
		Assert.Equal("- ! V ? !", GuardMarks(Run("163 Vertical=1\n75\n450 Vertical=-1\n190 Vertical=1\n60\n")));
	}

	[Fact]
	public void GuardArrowsTakeThePlayersLifeUntilEchec() {
		Assert.Contains("GUI: Echec ! | [Recommencer]", Run("163 Vertical=1\n700\n"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void SwordBlowPutsATouchedGuardToSleepOnlyWhileTheClipPlays() {
		Assert.Contains("dodooooo!", Run("240 Vertical=1\n5 Mouse1\n5\n"));
		// Swinging first and walking up afterwards must not put the guard to sleep, because the
		// clip is over by then.
		Assert.DoesNotContain("dodooooo!", Run("5 Mouse1\n5\n240 Vertical=1\n10\n"));
	}

	[Fact]
	public void SceneComponentsEffectTextureAgentContactFrameGizmos() {
		Run("200\n");
		Material effect = Engine.screen.material;
		Assert.Equal(0.5f, effect.properties["_Power"]);
		Assert.True(effect.properties.ContainsKey("_Color") && effect.properties.ContainsKey("_ColorTex"));
		Assert.Same(Resources.Load("Textures/planches"), Find("Mur").GetComponent<Renderer>().material.properties["_MainTex"]);
		Assert.Equal(Position("Sortie"), Position("Agent"));
		Vector3[] frame = Find("test").GetComponent<LineRenderer>().positions;
		// The test object stands at x -4, and its frame starts half a unit lower at -4.5 and runs
		// one unit along +x.
		Assert.Equal(-4.5f, frame[0].x, 2);
		Assert.Equal(new Vector3(1, 0, 0), frame[1] - frame[0]);
		// There are four spheres, one for each object with drawGizmo: Chemin and the three points.
		// Index 1 is Point1 because gizmos are drawn in creation order.
		Assert.Equal(4, Gizmos.wireSpheres.Count);
		Assert.Equal((Color.yellow, Position("Point1"), 0.25f), Gizmos.wireSpheres[1]);
	}

	[Fact]
	public void ChangeMaterialLogsWithoutTheTexture() {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Program.Register();
		// Removing the texture after Register but before the run leaves changeMaterial nothing to
		// load.
		Resources.assets.Remove("Textures/planches");
		Engine.Run(new StringReader("1\n"), Program.Level, Program.House);
		Assert.Contains("Pb Texture!", output.ToString());
	}

	[Fact]
	public void EveryRoomOfAGeneratedHouseIsReachable() {
		// Ten rounds: each time, every cell of floor 0 must be reachable from (0,0,0).
		for (int i = 0; i < 10; i++) {
			new Level(10, 4, 10).Generate();
			Level l = new Level(10, 4, 10);
			l.GenerateSimpleHouse(10, 10, 4);
			l.CleanWalls();
			List<AStarNode> path;
			for (int x = 0; x < 10; x++)
				for (int z = 0; z < 10; z++)
					Assert.True(new AStar(l.GetNeighbors).FindPath(0, 0, 0, x, 0, z, out path));
		}
	}

	[Fact]
	public void CleanWallsKeepsOneWallAndAWallOnEitherSideBlocks() {
		// Two cells side by side, where walls[1] of the first and walls[2] of the second face each
		// other.
		Level l = new Level(2, 1, 1);
		l.CreateFloor(0, 0, 2, 1);
		l.Cells[0, 0, 0].walls[1].enable = l.Cells[1, 0, 0].walls[2].enable = true;
		l.CleanWalls();
		Assert.True(l.Cells[0, 0, 0].walls[1].enable);
		Assert.False(l.Cells[1, 0, 0].walls[2].enable);
		// Either wall alone is enough to block the step between the two cells.
		Assert.Empty(l.GetNeighbors(new AStarNode(0, 0, 0)));
		l.Cells[0, 0, 0].walls[1].enable = false;
		Assert.Single(l.GetNeighbors(new AStarNode(0, 0, 0)));
		l.Cells[1, 0, 0].walls[2].enable = true;
		Assert.Empty(l.GetNeighbors(new AStarNode(0, 0, 0)));
	}

	[Fact]
	public void FindPathGoesAroundAWallOrFindsNone() {
		Level l = new Level(3, 1, 3);
		l.CreateFloor(0, 0, 3, 3);
		l.Cells[0, 0, 0].walls[1].enable = true;
		List<AStarNode> path;
		// A 3 by 3 floor with the direct step blocked, so the 5-node path goes around it, each
		// node a neighbour of the one before it.
		Assert.True(new AStar(l.GetNeighbors).FindPath(0, 0, 0, 2, 0, 0, out path));
		Assert.Equal(5, path.Count);
		for (int i = 1; i < path.Count; i++)
			Assert.Contains(path[i], l.GetNeighbors(path[i - 1]));
		l.Cells[0, 0, 0].walls[0].enable = true;
		// Closing walls[0] as well leaves no route, and FindPath then returns false with a null
		// path.
		Assert.False(new AStar(l.GetNeighbors).FindPath(0, 0, 0, 2, 0, 0, out path));
		Assert.Null(path);
	}
}
