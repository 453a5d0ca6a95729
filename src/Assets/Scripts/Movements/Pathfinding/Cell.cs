/*
 * Each grid cell has one floor slot, one wall slot per Compass value below Size (six in all), all
 * disabled at first, and a room id.
 */
using UnityEngine;

enum Compass { N, E, W, S, NESW, NWSE, Size};

enum Rooms { Kitchen, Bed, Bath, Living, Library, Stock, Size};
enum GeometricType { Door, Size};

public class Cell {
	public AtomicInfo floor;
	public AtomicInfo[] walls;

	public int id;

	public Cell(){
		id = 0;
		floor = new AtomicInfo ();
		walls = new AtomicInfo[(int)Compass.Size];
		for (int i=0; i<(int)Compass.Size; ++i) {
			walls[i] = new AtomicInfo();
		}
	}
}
