/*
 * Records whether one floor or wall slot is present, along with its type and model fields.
 */
using UnityEngine;

public class AtomicInfo {

	public bool enable;
	public int geometricType;
	public string assetModel;

	public AtomicInfo(){
		enable = false;
		geometricType = 0;
		assetModel = string.Empty;
	}
}
