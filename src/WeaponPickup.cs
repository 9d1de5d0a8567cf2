/*
 * Spins a pickup and, when a collider whose root is tagged Player or OtherPlayerCar enters, sends
 * WeaponPowerUp with this object to SimulatorManager, calls PickedUpWeapon on that root's
 * WeaponPlace child, and destroys itself 0.1 seconds later.
 */
using UnityEngine;
using System.Collections;

public class WeaponPickup : MonoBehaviour
{
	
	void Start ()
    {
        
	}
	
	void Update ()
    {
        // Turns 60 degrees per second about its own up axis; at 30 fps that is 2 degrees a frame.
        transform.RotateAround(transform.position, transform.up, Time.deltaTime * 60);
	}
    void OnTriggerEnter(Collider col)
    {
        if (col.transform.root.tag == "Player") //If player
        {
            // Disabling the collider stops repeat triggers during the destroy delay.
            GetComponent<Collider>().enabled = false;
            SimulatorManager.I.gameObject.SendMessage("WeaponPowerUp", gameObject, SendMessageOptions.DontRequireReceiver);
            col.transform.root.FindChild("WeaponPlace").SendMessage("PickedUpWeapon", SendMessageOptions.DontRequireReceiver);
            StartCoroutine(DestroyObjectDelayed());
        }
        if (col.transform.root.tag == "OtherPlayerCar")
        {
            GetComponent<Collider>().enabled = false;
            SimulatorManager.I.gameObject.SendMessage("WeaponPowerUp", gameObject, SendMessageOptions.DontRequireReceiver);
            col.transform.root.FindChild("WeaponPlace").SendMessage("PickedUpWeapon", SendMessageOptions.DontRequireReceiver);
            StartCoroutine(DestroyObjectDelayed());
        }
    }
    IEnumerator DestroyObjectDelayed()
    {
        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject);
    }
}
