/*
 * In war mode, keeps spawning weapon pickups at the bomb spawn positions of the sibling
 * PowerUpManagerVoxel, up to maxWarPickups at once. A position counts as free when it has no
 * children, and each pickup is parented to its position, so it stays occupied until the pickup is
 * destroyed. WeaponPowerUp, sent by a collected pickup, lowers the counter and rebuilds the
 * free-position list.
 */
using UnityEngine;

public class WeaponPowerUpManager : MonoBehaviour
{
    public bool isWarEnabled;
    public GameObject weaponPickup;
    public Transform[] weapons;
    public int currentWarPickups;
    PowerUpManagerVoxel pumv;

    [Header("War Mode")]
    public int spawnDelay = 5;
    public int maxWarPickups = 6;

    void Start()
    {
        pumv = gameObject.GetComponent<PowerUpManagerVoxel>();

        // GetInt returns 0 for a missing key, so war mode stays off unless the stored value is
        // exactly 1.
        int wm = PlayerPrefs.GetInt(VehicleList.Instance.getPrefsPrefix() + "WarMode");

        if (wm == 1)
        {
            isWarEnabled = true;
            pumv.useBombs = false;
            // First spawn after 6 seconds, then every spawnDelay/3 seconds; the float divisor
            // keeps the default 5 at about 1.67 s rather than 1.
            InvokeRepeating("GenerateWarPickups", 6f, spawnDelay/3f);
        }
    }

    void GenerateWarPickups()
    {
        if (currentWarPickups >= maxWarPickups)
        {
            return;
        }
        if (currentWarPickups == maxWarPickups)
        {
            currentWarPickups = maxWarPickups;
        }

        int availableSpawns = 0;
        int activeSpawns = 0;
        foreach (Transform t in pumv.bombSpawnPositions)
        {
            if (t.childCount == 0)
            {
                availableSpawns++;
            }
            if (t.childCount>0)
            {
                activeSpawns++;
            }
        }

        // This also stops spawning once occupied positions reach the cap, whatever the counter
        // says, or when no position is free.
        if (activeSpawns >= maxWarPickups || availableSpawns == 0)
        {
            return;
        }

        weapons = new Transform[availableSpawns];

        int i = 0;
        foreach (Transform t in pumv.bombSpawnPositions)
        {
            if (t.childCount == 0)
            {
                weapons[i] = t;
                i++;
            }
        }
        int index = Random.Range(0, weapons.Length);

        int rand = Random.Range(0, weapons.Length);
        GameObject go = (GameObject)Instantiate(weaponPickup, weapons[rand].transform.position, weapons[rand].transform.rotation);
        go.transform.parent = weapons[rand].transform;
        currentWarPickups++;
    }

    public void WeaponPowerUp(GameObject g)
    {
        // The pickup's Destroy is still pending here, so its position keeps a child and is left
        // out of the rebuilt list.
        currentWarPickups--;
        if (currentWarPickups < 0)
        {
            currentWarPickups = 0;
        }

        int availableSpawns = 0;
        foreach (Transform t in pumv.bombSpawnPositions)
        {
            if (t.childCount == 0)
            {
                availableSpawns++;
            }
        }

        weapons = new Transform[availableSpawns];

        int i = 0;
        foreach (Transform t in pumv.bombSpawnPositions)
        {
            if (t.childCount == 0)
            {
                weapons[i] = t;
                i++;
            }
        }
    } 
}
