/*
 * Shows one random child weapon on pickup. Start caches every child in hierarchy order;
 * PickedUpWeapon hides all children, then activates one cached weapon chosen uniformly.
 */
using UnityEngine;
using System.Collections;

public class VehicleWeaponManager : MonoBehaviour
{
    public Transform[] weaponList;
    public int randomIndex;
    public bool isActive;
	
	void Start ()
    {
        weaponList = new Transform[this.transform.childCount];
        int i = 0;
        foreach (Transform child in transform)
        {
            weaponList[i] = child;
            i += 1;
        }
	}
    public void PickedUpWeapon()
    {
        int activeObjects = 0;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeInHierarchy)
            {
                activeObjects++;
            }
            child.gameObject.SetActive(false);
        }
        // Integer Range excludes the maximum, so with three children the index is 0, 1 or 2; at
        // least one child is needed.
        randomIndex = Random.Range(0, weaponList.Length);
        weaponList[randomIndex].gameObject.SetActive(true);
    }
    IEnumerator ResetState()
    {
        yield return new WaitForSeconds(5);
        isActive = false;
    }
}
