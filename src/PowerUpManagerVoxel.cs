/*
 * Keeps a capped number of powerup, health, bomb and coin pickups in the arena. Each enabled kind
 * has its own repeating timer that looks for spawn points with no children and instantiates a
 * random prefab under one of them. A count per kind rises on each spawn and falls when a taken
 * pickup calls the matching public method, which frees a slot for a later tick. Spawn points are
 * the children of one parent transform per kind, and a point counts as occupied while a pickup is
 * parented under it.
 */
using UnityEngine;

/* PUMANAGER POWERUP MANAGER

Responsible for spawning in, and managing the number of powerups, health bots, and bombs.
 */
public class PowerUpManagerVoxel : MonoBehaviour {

    /// <summary>
    /// Repeat interval in seconds for every spawn timer; it is read once in Start, so changing it
    /// later does not affect timers already running.
    /// </summary>
    public int spawnDelay;
    public GameObject powerUpLabel;
    VoxelArenaManager vam;

    [Header("PowerUp Variables")]
    public bool usePowerups = true;
    public int currentPowerups;
    public int maxPowerups = 2;
    public Transform powerPositions;
    public Transform[] powerPosition;
    public GameObject[] powerUps;

    [Header("Health Variables")]
    public bool useHealth = true;
    public int currentHealth;
    public int maxHealth = 1;
    public Transform healthPositions;
    public Transform[] healthPosition;
    public GameObject[] healths;

    [Header("Bomb Variables")]
    public bool useBombs = true;
    public int currentBombs;
    public int maxBombs = 3;
    public Transform bombSpawnPositions;
    public Transform[] bombSpawnPosition;
    public GameObject[] bombs;

    [Header("Coin Variables")]
    public bool useCoins = false;
    public int currentCoins;
    public int maxCoins = 3;
    public Transform coinSpawnPositions;
    public Transform[] coinSpawnPosition;
    public GameObject[] coins;

  
	
 	void Start () 
    {
        if (usePowerups)
        {
            // InvokeRepeating finds the method by its name string, so renaming any Generate method
            // means changing its string here too; each timer first fires after five seconds.
            InvokeRepeating("GeneratePowerUps", 5f, spawnDelay);
        }
        if (useBombs)
        {
            InvokeRepeating("GenerateBombs", 5f, spawnDelay);
        }
        if (useCoins)
        {
            // useCoins defaults to false, so the coin timer starts only when it is switched on in
            // the Inspector.
            InvokeRepeating("GenerateCoins", 5f, spawnDelay);
        }
        if (useHealth)
        {
            InvokeRepeating("GenerateHealth", 5f, spawnDelay);
        }

        // The timers first fire five seconds after this line runs, so vam is set before any pickup
        // exists; it is used only by the boost and repair callbacks.
        vam = GetComponent<VoxelArenaManager>();
	}
  
    /// <summary>
    /// Spawns at most one powerup per tick and returns at once while currentPowerups has reached
    /// maxPowerups.
    /// </summary>
    void GeneratePowerUps()
    {
        //only run this code if we dont have max powerups

        if (currentPowerups >= maxPowerups)
        {
            return;
        }

        if(currentPowerups == maxPowerups)
        {
            currentPowerups = maxPowerups;
        }

        //Find all open powerups spawn points

        powerPosition = new Transform[powerPositions.childCount - currentPowerups];
        // powerPosition was just sized to childCount minus currentPowerups; for example, five
        // points with two pickups placed give three entries. j counts the empty points found and
        // ends as the number of filled entries.
        int j = 0;
        foreach (Transform child in powerPositions)
        {
            if (child.childCount == 0)
            {
                powerPosition[j] = child;
                j++;
            }


        }
        

        //Randomly select one

        if (j == 0) return;
        // Random.Range with int arguments excludes its upper bound, so prefabIndex runs from 0 to
        // powerUps.Length - 1 and pointIndex from 0 to j - 1.
        int prefabIndex = Random.Range(0, powerUps.Length);
        int pointIndex = Random.Range(0, j);
        GameObject go = (GameObject)Instantiate(powerUps[prefabIndex], powerPosition[pointIndex].transform.position, powerPosition[pointIndex].transform.rotation);

        // Parenting the pickup under its point is what makes the next scan treat that point as
        // occupied, until the pickup leaves it.
        go.transform.parent = powerPosition[pointIndex].transform;

        //Set powerup

        currentPowerups++;
    }
    /// <summary>
    /// Called when a powerup is taken: frees one powerup slot, then has the arena manager update
    /// the player's boost.
    /// </summary>
    public void BoostPowerUp(GameObject g)
    {
        currentPowerups--;
        vam.UpdatePlayerBoost();
    }

    /// <summary>
    /// Same slot scan and random spawn as GeneratePowerUps, over bombSpawnPositions and capped at
    /// maxBombs.
    /// </summary>
    void GenerateBombs()
    {
        if (currentBombs >= maxBombs)
        {
            return;
        }

        if (currentBombs == maxBombs)
        {
            currentBombs = maxBombs;
        }

        //Find all open powerups spawn points

        bombSpawnPosition = new Transform[bombSpawnPositions.childCount - currentBombs];
        int j = 0;
        foreach (Transform child in bombSpawnPositions)
        {
            if (child.childCount == 0)
            {
                bombSpawnPosition[j] = child;
                j++;
            }
        }


        //Randomly spawn one

        if (j == 0) return;
        int prefabIndex = Random.Range(0, bombs.Length);
        int pointIndex = Random.Range(0, j);
        GameObject go = (GameObject)Instantiate(bombs[prefabIndex], bombSpawnPosition[pointIndex].transform.position, bombSpawnPosition[pointIndex].transform.rotation);

        go.transform.parent = bombSpawnPosition[pointIndex].transform;

        //Set powerup

        currentBombs++;
  }
    /// <summary>
    /// Frees a bomb slot for a later tick; unlike the boost and repair callbacks, it does not call
    /// the arena manager.
    /// </summary>
    public void BombPowerUp(GameObject g)
    {
        currentBombs--;
    }

    /// <summary>
    /// Same slot scan and random spawn as GeneratePowerUps, over healthPositions and capped at
    /// maxHealth, which defaults to one pickup at a time.
    /// </summary>
    void GenerateHealth()
    {
        if (currentHealth >= maxHealth)
        {
            return;
        }

        if (currentHealth == maxHealth)
        {
            currentHealth = maxHealth;
        }

        //Find all open powerups spawn points

        healthPosition = new Transform[healthPositions.childCount - currentHealth];
        int j = 0;
        foreach (Transform child in healthPositions)
        {
            if (child.childCount == 0)
            {
                healthPosition[j] = child;
                j++;
            }
        }


        //Randomly select one

        if (j == 0) return;
        int prefabIndex = Random.Range(0, healths.Length);
        int pointIndex = Random.Range(0, j);
        GameObject go = (GameObject)Instantiate(healths[prefabIndex], healthPosition[pointIndex].transform.position, healthPosition[pointIndex].transform.rotation);

        go.transform.parent = healthPosition[pointIndex].transform;

        //Set powerup

        currentHealth++;

    }
    /// <summary>
    /// Called when a health pickup is taken: frees its slot, then has the arena manager update the
    /// player's health.
    /// </summary>
    public void RepairPowerUp(GameObject g)
    {
        currentHealth--;
        vam.UpdatePlayerHealth();
    }

    /// <summary>
    /// Same as GeneratePowerUps, but for coins, limited to maxCoins.
    /// </summary>
    void GenerateCoins()
    {
        if (currentCoins >= maxCoins)
        {
            return;
        }

        coinSpawnPosition = new Transform[coinSpawnPositions.childCount - currentCoins];
        int j = 0;
        foreach (Transform child in coinSpawnPositions)
        {
            if (child.childCount == 0)
            {
                coinSpawnPosition[j] = child;
                j++;
            }
        }

        // When every coin point is occupied, nothing spawns and currentCoins stays unchanged.
        if (j == 0) return;
        int prefabIndex = Random.Range(0, coins.Length);
        int pointIndex = Random.Range(0, j);
        GameObject go = (GameObject)Instantiate(coins[prefabIndex], coinSpawnPosition[pointIndex].transform.position, coinSpawnPosition[pointIndex].transform.rotation);

        go.transform.parent = coinSpawnPosition[pointIndex].transform;

        currentCoins++;
    }
    /// <summary>
    /// Sent by a taken coin; lowers the coin count so that another coin can spawn.
    /// </summary>
    public void CoinCollected(GameObject g)
    {
        currentCoins--;
    }
}
