/*
 * On start, activates only the level saved as selected. When staticCombine is set, it
 * static-batches every direct child of that level's child named Objects under customStaticRoot.
 */
using UnityEngine;

using UnityEngine.Advertisements;
using UnityEngine.UI;

public class SimulatorManager : ALRORIOSingleton<SimulatorManager> {
	public string currentLevelName;
	public GameObject currentActiveLevel;
	GameObject objects;
	Transform objectsT;
	Transform[] staticObjectsT;
	GameObject[] staticObjects;
	public GameObject customStaticRoot;
	public bool staticCombine;
	void Start () {
	// The level is chosen by matching an object name saved in PlayerPrefs; if nothing matches,
	// currentActiveLevel stays null and static combining is skipped.
	currentLevelName = PlayerPrefs.GetString(VehicleList.Instance.getPrefsPrefix() + "SelectedLevelGameObjectName");
		foreach(GameObject lvl in ALRORIOSingleton<SimpleLevelManager>.I.levels)
		{
			if(lvl.gameObject.name == currentLevelName)
			{
				lvl.gameObject.SetActive(true);
				currentActiveLevel = lvl.gameObject;
			}
			else	
			lvl.gameObject.SetActive(false);
		}
		if(staticCombine && currentActiveLevel != null)
		{
			foreach(Transform o in currentActiveLevel.transform)
			{
				// If several children are named Objects, the last one wins.
				if(o.name == "Objects")
				{
					objects = o.gameObject;
					objectsT = o;
				}
			}
		// Both arrays are sized from the child count, so the loop below fills each slot exactly
		// once.
		int chCount = objectsT.childCount;
		staticObjectsT = new Transform[chCount];
		staticObjects = new GameObject[chCount];
		int index = 0;
		foreach(Transform x in objects.transform)
		{
		staticObjectsT[index] = x.transform;
		staticObjects[index] = staticObjectsT[index].gameObject;
		index++;
		}
		// StaticBatchingUtility.Combine merges these objects for static batching, with
		// customStaticRoot as the batch root.
		StaticBatchingUtility.Combine(staticObjects, customStaticRoot);
			}
  	}
}
