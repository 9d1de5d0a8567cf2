/*
 * Forwards a super boost request to the PlayerHandler on the player object, but only while the
 * GameManager reports a game in progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class NitroUp : MonoBehaviour {

    public float fov;
    public float fovCache;
    public Camera mainCamera;
    public float speed = 100f;

	void Start () 
    {
    }
    public void DoSuperBoost()
    {
        if (ALRORIOSingleton<GameManager>.I.inGame)
        {
            ALRORIOSingleton<GameManager>.I.playerObject.GetComponent<PlayerHandler>().DoSuperBoost();
        }
    }
}
