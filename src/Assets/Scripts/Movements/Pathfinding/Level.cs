/*
 * Holds a 3D grid of cells and lays out a house on its y = 0 layer. Rooms are rectangles of
 * enabled floors with wall flags on their borders, and doors are made by clearing a matching pair
 * of flags. Generate scatters random rectangles and GenerateSimpleHouse splits the area
 * recursively. CleanWalls then keeps one flag per shared edge, GetNeighbors turns the flags into
 * walkable moves for AStar, and CreateGameObjects spawns floor prefabs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Level {
	Cell[,,] cells;
	int[] size;

	public Level(int _x, int _y, int _z){
		size = new int[] {_x, _y, _z};
		cells = new Cell[_x, _y,_z];
		for (int i=0; i<size[0]; ++i) {
			for(int j=0; j<size[1] ; ++j) {
				for (int k=0; k<size[2]; ++k) {
					cells[i,j,k] = new Cell();
				}
			}
		}
	}

	public int[] Size { get{ return size;} }
	public Cell[,,] Cells { get { return cells; } }

	//Public
	public void Generate(){
		Generate (size [0], size [1], size [2]);
	}

	public void Generate(int sizeX, int sizeY, int sizeZ){
		// The integer Range excludes its upper bound, so this makes 1 to 9 rectangles, each 2 to
		// min(9, size) wide, and x0 is picked so that x0 + width never exceeds the grid size.
		int r = UnityEngine.Random.Range (1, 10);
		for (int i=0; i<r; ++i) {
			int x = UnityEngine.Random.Range(2,Math.Min(10, sizeX+1));
			int z = UnityEngine.Random.Range(2,Math.Min(10, sizeZ+1));
			int x0= UnityEngine.Random.Range(0,Math.Min(20, sizeX-x+1));
			int z0= UnityEngine.Random.Range(0,Math.Min(20, sizeZ-z+1));

			CreateFloor(x0, z0, x, z);
			CreateWalls(x0, z0, x, z);
		}
	}


	public void CreateFloor(int x0, int z0, int sizeX, int sizeZ){
		CreateFloor (x0, z0, sizeX, sizeZ, 0);
	}

	public void CreateFloor(int x0, int z0, int sizeX, int sizeZ, int id){
		for (int i=x0; i<x0+ sizeX; ++i) {
			for (int j=z0; j<z0 + sizeZ; ++j) {
				cells [i, 0, j].floor.enable = true;
				cells [i, 0, j].id = id;
			}
		}
	}

	/// <summary>
	/// Walls go on the border cells: S on the first z row, N on the last, W on the first x column,
	/// E on the last. GetNeighbors reads E as facing +x and N as facing +z.
	/// </summary>
	public void CreateWalls(int x0, int z0, int sizeX, int sizeZ){

		for (int i=x0; i< x0+sizeX; ++i) {
			cells [i, 0, z0].walls [(int)Compass.S].enable = true;
			cells [i, 0, z0 + sizeZ-1].walls [(int)Compass.N].enable = true;
		}

		for(int j=z0; j<z0+ sizeZ; ++j){
			cells [x0, 0, j].walls [(int)Compass.W].enable = true;
			cells [x0 + sizeX-1 , 0, j].walls [(int)Compass.E].enable = true;
		}
	}

	public void GenerateSimpleHouse(int sizeX, int sizeZ, int levels){
		int nb = 0;
		GenerateBSPRooms (0, 0, sizeX, sizeZ, levels, ref nb);
	}

	/// <summary>
	/// When it is positive, this floors the rectangle with id nb, walls it, and splits it into two
	/// halves joined by one door. The children then overwrite the parent's floor id.
	/// </summary>
	public void GenerateBSPRooms(int x0, int z0, int sizeX, int sizeZ, int it, ref int nb){
		if (it > 0) {
			int minSize = 2;
			int minThick = 2;

			CreateFloor (x0, z0, sizeX, sizeZ, nb);
			CreateWalls (x0, z0, sizeX, sizeZ);
			++nb;

			// Each part must keep at least 2 cells, so a side of at least 4 is needed to cut it;
			// with sizeZ = 10, randZ is 2..8.
			bool fCutZ = minThick < sizeZ - minThick +1;
			bool fCutX = minSize < sizeX - minSize + 1;
			bool fCutV = fCutZ && fCutX;

			int randZ = UnityEngine.Random.Range(minThick, sizeZ - minThick +1);
			int randX = UnityEngine.Random.Range(minSize, sizeX - minSize +1);

			//hack
			float vZ = Mathf.Min( (float)randX/sizeZ , (float)sizeZ/randX );
			float vX = Mathf.Min ((float)randZ / sizeX, (float)sizeX / randZ);
			// Each ratio is 1 or less and grows as the two values get closer. When both cuts are
			// possible and vX is larger, the Z branch runs. The two branch conditions never hold
			// together.
			bool cutX = vX > vZ; 

			if(fCutZ && !fCutX || fCutV && cutX){
				//cut in Z
				GenerateBSPRooms(x0, z0, sizeX, randZ, it -1, ref nb);
				GenerateBSPRooms(x0, z0 + randZ, sizeX, sizeZ - randZ, it-1, ref nb);

				// Both halves put a wall on their side of the cut, so the door clears the S flag
				// on one side and the N flag on the other.
				int xDoor = UnityEngine.Random.Range(0, sizeX);
				cells[x0 + xDoor, 0, z0 + randZ].walls [(int)Compass.S].enable = false;
				cells[x0 + xDoor, 0, z0 + randZ-1].walls [(int)Compass.N].enable = false;
			}
			if(fCutX && !fCutZ || fCutV && !cutX){
				//cut in X
				GenerateBSPRooms(x0, z0, randX, sizeZ, it-1, ref nb);
				GenerateBSPRooms(x0 + randX, z0, sizeX - randX, sizeZ, it-1, ref nb);
				int zDoor = UnityEngine.Random.Range(0, sizeZ);
				cells[x0 + randX, 0, z0 + zDoor].walls [(int)Compass.W].enable = false;
				cells[x0 + randX -1, 0, z0 + zDoor].walls [(int)Compass.E].enable = false;
			}
		}
	}

	/// <summary>
	/// An E wall at x-1 drops this cell's W wall, and an N wall below drops this cell's S wall.
	/// Moves stay blocked because GetNeighbors checks both sides.
	/// </summary>
	public void CleanWalls(){
		for (int x=0; x<size[0]; ++x) {
			for(int z=0; z<size[2] ; ++z) {
				if(x>0 && cells[x-1,0,z].walls[(int)Compass.E].enable){
					cells[x,0,z].walls[(int)Compass.W].enable = false;
				}
				if(z>0 && cells[x,0,z-1].walls[(int)Compass.N].enable){
					cells[x,0,z].walls[(int)Compass.S].enable = false;
				}
			}
		}
	}

	/// <summary>
	/// Checks the four horizontal moves on the node's own layer. Each move needs an enabled floor
	/// on the target and no wall on either facing side.
	/// </summary>
	public List<AStarNode> GetNeighbors(AStarNode n){
		List<AStarNode> res = new List<AStarNode>();
		if (n.x - 1 >= 0 && Cells [n.x - 1, n.y, n.z].floor.enable && !Cells [n.x - 1, n.y, n.z].walls [(int)Compass.E].enable && !Cells [n.x, n.y, n.z].walls [(int)Compass.W].enable)
			res.Add (new AStarNode (n.x - 1, n.y, n.z));
		if (n.x + 1 < Size [0] && Cells [n.x + 1, n.y, n.z].floor.enable && !Cells [n.x + 1, n.y, n.z].walls [(int)Compass.W].enable && !Cells [n.x, n.y, n.z].walls [(int)Compass.E].enable)
			res.Add (new AStarNode (n.x + 1, n.y, n.z));
		if (n.z - 1 >= 0 && Cells [n.x, n.y, n.z - 1].floor.enable && !Cells [n.x, n.y, n.z - 1].walls [(int)Compass.N].enable && !Cells [n.x, n.y, n.z].walls [(int)Compass.S].enable)
			res.Add (new AStarNode (n.x, n.y, n.z - 1));
		if (n.z + 1 < Size [2] && Cells [n.x, n.y, n.z + 1].floor.enable && !Cells [n.x, n.y, n.z + 1].walls [(int)Compass.S].enable && !Cells [n.x, n.y, n.z].walls [(int)Compass.N].enable)
			res.Add (new AStarNode (n.x, n.y, n.z + 1));

		return res;
	}

	public void CreateGameObjects(){
		List<GameObject> sols = new List<GameObject>();
		sols.Add((GameObject)Resources.Load("Prefabs/sol1"));
		sols.Add((GameObject)Resources.Load("Prefabs/sol2"));
		sols.Add((GameObject)Resources.Load("Prefabs/sol3"));
		sols.Add((GameObject)Resources.Load("Prefabs/sol4"));
		sols.Add((GameObject)Resources.Load("Prefabs/sol5"));
		sols.Add((GameObject)Resources.Load("Prefabs/sol6"));
		sols.Add((GameObject)Resources.Load("Prefabs/sol7"));
		sols.Add((GameObject)Resources.Load("Prefabs/sol8"));

		List<GameObject> objectsWall = new List<GameObject>();
		objectsWall.Add ((GameObject)Resources.Load ("Prefabs/murFin"));

		List<GameObject> objectsCorniche = new List<GameObject>();
		objectsCorniche.Add ((GameObject)Resources.Load ("Prefabs/corniche"));


		for (int x=0; x< size[0]; ++x) {
			for (int y=0; y< size[1]; ++y) {
				for (int z=0; z< size[2]; ++z) {
					// Cells are 2 units wide, so cell (x,y,z) is placed at (2x+1, 2y, 2z+1) with
					// one of the eight floor prefabs picked at random.
					if (cells[x,y,z].floor.enable){
						int id = UnityEngine.Random.Range(0, sols.Count);
						UnityEngine.Object.Instantiate(sols[id], new Vector3(x*2+1, y*2, z*2+1), sols[id].transform.rotation);
					}
				}
			}
		}
	}
}
