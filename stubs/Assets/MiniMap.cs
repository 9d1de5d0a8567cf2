// Stand-in for the minimap asset: the objects shown on the map.
using UnityEngine;
using System.Collections.Generic;

public class MiniMap : MonoBehaviour {
	public List<GameObject> blips = new List<GameObject>();

	public void RegisterNewMiniMapBlip(GameObject target) {
		blips.Add(target);
	}
}
