/*
 * Runs A* search over integer grid coordinates, with the graph supplied by a neighbor callback
 * instead of stored here. Nodes compare for equality and hash by coordinates only, so the fresh
 * nodes the callback returns match entries already held in the open list, the closed list and
 * cameFrom. FindPath expands the lowest-f node and records each node's best predecessor, and
 * GetPath follows those links back from the goal.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AStarNode : IComparable<AStarNode>, IEquatable<AStarNode> {
	public int x,y,z;
	public float f, g, h;

	public AStarNode(int _x, int _y, int _z){
		x = _x;
		y = _y;
		z = _z;
		f = g = h = 0.0f;
	}

	public void SetDistanceAndUpdate(AStarNode node){
		h = DistanceTo (node);
		Update ();
	}

	/// <summary>
	/// Straight-line distance, with the squares summed as integers before the root: (0,0,0) to
	/// (3,4,0) gives 5.
	/// </summary>
	public float DistanceTo(AStarNode node){
		return Mathf.Sqrt((x - node.x) *( x- node.x) + (y - node.y) * (y - node.y) + (z - node.z) * (z - node.z));
	}

	public void Update(){
		f = g + h;
	}

	public override string ToString() {
		return "[ " + x + " "+ y + " "+ z +" ] f "+ f + " g "+ g + " h " + h; 
	}

	public bool Equals(AStarNode n){
		return (x == n.x && y == n.y && z == n.z);
	}

	public override int GetHashCode() {
		return (""+x +" "+ y +" "+ z).GetHashCode(); 
	}

	/// <summary>
	/// Orders by f only, so List.Sort puts the cheapest node first.
	/// </summary>
	public int CompareTo(AStarNode other){
		return f.CompareTo (other.f);
	}
}


public class AStar {
	public delegate List<AStarNode> GetNeighbors(AStarNode node);
	GetNeighbors getNeighbors;

	public AStar(GetNeighbors _getNeighbors){
		getNeighbors = _getNeighbors;
	}

	public bool FindPath(int x0, int y0, int z0 , int x1, int y1, int z1 , out List<AStarNode> list)
	{
		List<AStarNode> closedSet = new List<AStarNode>();
		List<AStarNode> openSet = new List<AStarNode>();
		Dictionary<AStarNode, AStarNode> cameFrom = new Dictionary<AStarNode, AStarNode>();

		AStarNode start = new AStarNode(x0, y0, z0);
		AStarNode goal = new AStarNode(x1, y1, z1);
		
		start.h = start.DistanceTo (goal);
		start.Update ();

		openSet.Add(start);
		while(openSet.Count > 0)
		{
			var current = openSet[0];
			// If start and goal are the same cell, the path is that one node.
			if(current.Equals(goal)){
				list = GetPath(cameFrom, goal);
				return true;
			}
			
			openSet.RemoveAt(0);
			closedSet.Add(current);
			closedSet.Sort();

			List<AStarNode> neighbors = getNeighbors(current);
			
			for (int i = 0; i < neighbors.Count; i++)
			{
				var neighbor = neighbors[i];
				if (closedSet.Contains(neighbor))
					continue;
				
				float distanceTo = current.g + current.DistanceTo(neighbor);
				bool isBetter = false;
				if (!openSet.Contains(neighbor)) 
				{
					openSet.Add(neighbor);
					neighbor.h = neighbor.DistanceTo(goal);
					isBetter = true;
				}
				else if (distanceTo < neighbor.g) 
				{
					isBetter = true;
				}
				
				if (isBetter) 
				{
					// Fetches the stored instance, which keeps its h, instead of the fresh node
					// from the callback, whose scores are zero.
					var n = openSet.Find(item => item.Equals(neighbor));
					n.g = distanceTo;
					n.Update();
					// Sorting after every score change keeps openSet[0] the lowest-f node for the
					// next pass.
					openSet.Sort();
					cameFrom[neighbor] = current;

				}
			}
		}
		
		//no path
		list = null; 
		return false;
	}

	/// <summary>
	/// Recurses back to the start, which has no entry, then appends on the way out, so the list
	/// runs from start to goal; links goal-&gt;(1,0,0)-&gt;start give [start, (1,0,0), goal].
	/// </summary>
	public List<AStarNode> GetPath(Dictionary<AStarNode, AStarNode> cameFrom, AStarNode current ){
		if (cameFrom.ContainsKey(current))
		{
			List<AStarNode> clist = GetPath(cameFrom, cameFrom[current]);
			clist.Add(current);
			return clist;
		}
		List<AStarNode> list = new List<AStarNode>();
		list.Add (current);
		return list;
	}
}
