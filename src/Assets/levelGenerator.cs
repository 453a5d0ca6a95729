/*
 * At startup builds a 10x4x10 level split by BSP to depth 4 and spawns its floors. It then marks
 * the A* path from (0,0,0) to (9,0,9) with cubes placed one unit above the floor tiles.
 */
using UnityEngine;
using System.Collections.Generic;

public class levelGenerator : MonoBehaviour {

	private void TracePath(List<AStarNode> list){
		foreach (AStarNode n in list) {
			GameObject prim = GameObject.CreatePrimitive(PrimitiveType.Cube);
			prim.transform.position = new Vector3(n.x*2+1, n.y*2+1, n.z*2+1);
		}
	}

	void Init(){
		//setting
		int xsize = 10;
		int zsize = 10;
		int levels = 4;
		Level l = new Level(xsize, 4, zsize);
		l.GenerateSimpleHouse(xsize,zsize,levels);
		l.CleanWalls ();
		l.CreateGameObjects ();
		List<AStarNode> path;
		if (new AStar(l.GetNeighbors).FindPath(0, 0, 0, xsize-1, 0, zsize-1, out path))
			TracePath(path);
	}

	void Start () {
		Init ();
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
