using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SpeedParkingManager : MonoBehaviour
{ // this script controls the speedParking level mechanics
    CheckpointManager checkM;

    // Use this for initialization
    void Start()
    {
    // Expects the CheckpointManager on the active level root, so SimulatorManager.Start must have
    // run first.
    checkM = ALRORIOSingleton<SimulatorManager>.I.currentActiveLevel.gameObject.GetComponent<CheckpointManager>();
    }

}
