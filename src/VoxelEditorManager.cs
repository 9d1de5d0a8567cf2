using UnityEngine;
using PicaVoxel;

/// <summary>
/// The voxel editor scene: places the vehicle chosen in the menu and keeps the current click action.
/// </summary>
public class VoxelEditorManager : MonoBehaviour {

	public enum ClickAction {
		Add,
		Remove
	}

	public ClickAction activeClickAction;

	public Volume editedVolume;

	/// <summary>
	/// Places the player car the showroom showed; EditorMenuHelper stores its index without the prefs prefix.
	/// </summary>
	void Start () {
		int index = PlayerPrefs.GetInt("editingVehicleIndex");
		GameObject vehicle = (GameObject)Instantiate(VehicleList.Instance.playerCars[index], transform.position, transform.rotation);
		editedVolume = vehicle.GetComponentInChildren<Volume>();
	}
}
