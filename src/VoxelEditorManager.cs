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

	/// <summary>
	/// The editable vehicles, in the showroom's car index order.
	/// </summary>
	public GameObject[] vehicles;
	public Volume editedVolume;

	/// <summary>
	/// EditorMenuHelper stores the index without the prefs prefix.
	/// </summary>
	void Start () {
		int index = PlayerPrefs.GetInt("editingVehicleIndex");
		GameObject vehicle = (GameObject)Instantiate(vehicles[index], transform.position, transform.rotation);
		editedVolume = vehicle.GetComponentInChildren<Volume>();
	}
}
