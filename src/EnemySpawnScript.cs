/*
 * Level-side spawner that reacts to the marker objects it collides with, chosen by their tag. At
 * Start it records the level data in ScoreTracker. On collision it spawns enemies from
 * DistanceSpawn and HelpBox markers, flips randomSpawn on ToggleRandomSpawn and flags the level
 * end on Finish, destroying each handled marker so it acts once. Update offers keyboard test
 * spawns of pickups.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySpawnScript : MonoBehaviour
{
    public GameObject powerupPrefab;
    public GameObject healthPrefab;
    public GameObject scorePrefab;
    public GameObject lifePrefab;
    public int level;
    public string nextLevel;
    public string currentLevel;
    private bool randomSpawn = true;

    // Use this for initialization
    void Start()
    {
        ScoreTracker.level = this.level;


        Debug.Log("CurrentMaxLevel: " + ScoreTracker.maxLevel);

        // Level 0 never touches the record. Otherwise maxLevel only rises, and each new value is
        // persisted under the "maxLevel" PlayerPrefs key.
        if (level != 0 && ScoreTracker.maxLevel < level)
        {
            ScoreTracker.maxLevel = level;
            Debug.Log("NewMaxLevel: " + ScoreTracker.maxLevel);
            PlayerPrefs.SetInt("maxLevel", ScoreTracker.maxLevel);
        }

        ScoreTracker.nextLevel = nextLevel;
        ScoreTracker.currentLevel = currentLevel;
    }

    // Update is called once per frame
    void Update()
    {
        //Used to Test Powerup at the position of this object.

        if (Input.GetKeyDown(KeyCode.V))
        {
            // Each test key spawns within 20 units either side in x of this object, and all four
            // keys reuse powerupPrefab's rotation.
            Instantiate(powerupPrefab, transform.position + new Vector3(Random.Range(-20f, 20f), 0, 0), powerupPrefab.transform.rotation);
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            Instantiate(scorePrefab, transform.position + new Vector3(Random.Range(-20f, 20f), 0, 0), powerupPrefab.transform.rotation);
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
            Instantiate(lifePrefab, transform.position + new Vector3(Random.Range(-20f, 20f), 0, 0), powerupPrefab.transform.rotation);
        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            Instantiate(healthPrefab, transform.position + new Vector3(Random.Range(-20f, 20f), 0, 0), powerupPrefab.transform.rotation);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag.Equals("DistanceSpawn"))
        {
            DistanceBasedSpawn spawn = other.gameObject.GetComponent<DistanceBasedSpawn>();
            if (spawn.spawnAtLocation)
            {
                foreach (var item in spawn.enemies)
                {
                    // The marker's x is added to this object's position rather than used as-is, so
                    // a marker at x 5 with this object at x 2 spawns at x 7. Every listed enemy is
                    // spawned.
                    Instantiate(item, transform.position + new Vector3(other.gameObject.transform.position.x, 0, 0), this.transform.rotation);
                }
            }
            else
            {
                // Only the first listed enemy is spawned on this path, at a random x.
                SpawnEnemies(spawn.enemies, false);
            }
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag.Equals("ToggleRandomSpawn"))
        {
            this.randomSpawn = !this.randomSpawn;
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag.Equals("HelpBox"))
        {
            DistanceBasedSpawn help = other.gameObject.GetComponent<DistanceBasedSpawn>();
            // Spawns the marker's first entry at a fixed world point, independent of this object's
            // position.
            Instantiate(help.enemies[0], new Vector3(0, 4f, 14), this.transform.rotation);
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag =="Finish"){
        	ScoreTracker.levelEndPrep = true;
            Destroy(other.gameObject);
        }
    }



    /// <summary>
    /// Needs a non-empty list, since enemies[0] is read. The narrower 18.9 range applies only to a
    /// prefab named EnemyStrafer when atRandom is true; every other case uses 23.9.
    /// </summary>
    private void SpawnEnemies(List<GameObject> enemies, bool atRandom)
    {
        GameObject current = enemies[0];

        if (current.name.Equals("EnemyStrafer")&&atRandom!=false)
        {
            Instantiate(current, transform.position + new Vector3(UnityEngine.Random.Range(-18.9f, 18.9f), 0, 0), this.transform.rotation);
        }
        else
        {
            Instantiate(current, transform.position + new Vector3(UnityEngine.Random.Range(-23.9f, 23.9f), 0, 0), this.transform.rotation);
        }
    }
}
