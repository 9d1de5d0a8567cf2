/*
 * Moves a remote opponent's vehicle toward its last reported pose each physics step, and teleports
 * it to the opponent's last checkpoint when GameManager flags a respawn. _destinationPos,
 * _destinationRot and playerSpeed are read every step and written here only in Start, where they
 * take the current pose. updatePositionOnce makes FixedUpdate start the respawn coroutine once;
 * the coroutine clears both that flag and opponentRespawning, after which smoothing resumes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class s_Waypoints_MP : MonoBehaviour
{
	[Header ("Vector Data")]
	public Vector3 _startPos;
	public Vector3 _destinationPos;
	public Quaternion _startRot;
	public Quaternion _destinationRot;
	public float _lastUpdateTime;
    public Vector3 playerSpeed;
	
    public EVP.VehicleMultiplayerInput vmi;

    public bool updatePositionOnce;

    void Start()
	{
        _startPos = transform.position;
        _startRot = transform.rotation;
		_destinationPos = transform.position;
        _destinationRot = transform.rotation;

        vmi = GetComponent<EVP.VehicleMultiplayerInput>();
	}
    
	void FixedUpdate()
	{
        // Nothing moves until the game is running and the start has fired.
        if (!GameManager.I.inGame || !GameManager.I.firedStartOnce)
        {
            return;
        }
        if (!GameManager.I.opponentRespawning)
        {
            // Leads the target by an eighth of playerSpeed: a speed of (0, 0, 20) shifts it 2.5
            // units along z.
            Vector3 targetPos = _destinationPos + playerSpeed * 0.25f / 2;
            // Lerp with smoothDeltaTime as the fraction closes part of the remaining gap each
            // step, about 2% at 0.02 s; rotation uses four times that.
            transform.position = Vector3.Lerp(transform.position, targetPos, Time.smoothDeltaTime);
            transform.rotation = Quaternion.Lerp(transform.rotation, _destinationRot, Time.smoothDeltaTime * 4f);
        }
        else
        {
            // Without this flag a new coroutine would start every fixed step while
            // opponentRespawning stays true during the 0.125 s wait.
            if (!updatePositionOnce)
            {
                StartCoroutine(ResetUpdateBool());
                updatePositionOnce = true;
            }
        }
	}
    IEnumerator ResetUpdateBool()
    {
        // Unless overrideMultiplayer is set, the spawn is shifted 2.5 units along world z, forward
        // with spawnAtOffset and back without it: a checkpoint at z = 50 gives 52.5 or 47.5.
        if (!GameManager.I.overrideMultiplayer)
        {
            if (SceneVehicleSpawner.Instance.spawnAtOffset)
            {
                transform.position = new Vector3(
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].position.x,
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].position.y,
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].position.z + 2.5f);
                // Rotation is copied component by component, so it matches the checkpoint exactly.
                transform.rotation = new Quaternion(
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].rotation.x,
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].rotation.y,
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].rotation.z,
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].rotation.w);
            }
            else
            {
                transform.position = new Vector3(
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].position.x,
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].position.y,
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].position.z - 2.5f);
                transform.rotation = new Quaternion(
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].rotation.x,
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].rotation.y,
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].rotation.z,
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].rotation.w);
            }
        }
        else
        {
            transform.position = SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].position;
            transform.rotation = new Quaternion(
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].rotation.x,
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].rotation.y,
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].rotation.z,
                    SimulatorManager.I.currentActiveLevel.GetComponent<CheckpointManager>().checkpoints[GameManager.I.lastOpponentCheckpointIndex].rotation.w);
        }
        
        // Zeroing both velocities keeps the rigidbody from carrying its pre-teleport motion into
        // the new spot.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        // For 0.125 s after the teleport, FixedUpdate stays in its respawn branch and does not
        // smooth the car; then both flags clear so smoothing and later respawns work again.
        yield return new WaitForSeconds(0.125f);
        GameManager.I.opponentRespawning = false;
        updatePositionOnce = false;
    }
}
