/*
 * Builds charge from hits and, once charge reaches chargeThreshold, fires chained lightning at
 * WeaponSelection objects on each frame the shot timer allows. Each hop picks the nearest
 * unvisited one within lightningRange of the previous point, spawns a bullet there and a bolt
 * between the two points. If none is near on the first hop, the bullet lands at a random spot
 * beside the rod.
 */
using UnityEngine;
using System.Collections;

public class LightningRod : BossEnemy {
    public GameObject lightbolt;
    public GameObject bullet;
    public int charge;
    public int chargeThreshold;
    private int burstCt;
    private int burstLimit = 4;
    private bool burstbegin;
    private float shootTimer;
    public float shootDelay = 0.1f;
    public float lightningRange = 20f;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        checkEnemyHurtFlash();

        shootTimer += Time.deltaTime;

        // projectileType is consumed here: each frame that reads 1 adds one charge and clears it.
        if (projectileType == 1) {
            projectileType = 0; 
            charge += 1;
        }

        if (charge >= chargeThreshold){
            FullyCharged();
        }
    }

    void FullyCharged()
    {
        Transform myPos = transform;

        WeaponSelection[] guns = FindObjectsOfType(typeof(WeaponSelection)) as WeaponSelection[];
        Debug.Log(FindObjectsOfType(typeof(WeaponSelection)));
        ArrayList visited = new ArrayList();

        Transform closest = null;

        Transform prev = myPos;
        // Read once, so every hop in this call fires if the timer was ready at the start.
        bool fire = shootTimer >= shootDelay;

        // Allows at most one hop when there are no WeaponSelection objects, and two otherwise.
        for (int i = 0, maxTraversal = 1 + Mathf.Min(guns.Length, 1); i < maxTraversal; i++)
        {
            float distance = 10000f;
            closest = null;
            for (int j = 0; j < guns.Length; j++)
            {
                float thisdist = Vector3.Distance(prev.position, guns[j].transform.position);
                if (thisdist < distance && thisdist < lightningRange && guns[j].transform != prev && !visited.Contains(guns[j].transform))
                {
                    distance = thisdist;
                    Debug.Log(guns[j]);
                    closest = guns[j].transform;
                }
            }
            Debug.Log(distance);
            GameObject firingTarget = null;
            if(closest == null)
            {
                Debug.Log("nothing close");
                if (prev == myPos && fire)
                {
                    //first iteration
                    Debug.Log("chainshot==guns");
                    // Offsets x and z by -5 to 5 around the rod.
                    firingTarget = (GameObject)Instantiate(bullet, new Vector3(myPos.position.x + Random.Range(-5f, 5f), myPos.position.y, myPos.position.z + Random.Range(-5f, 5f)), Quaternion.identity);
                }
            }
            else
            {
                Debug.Log("visit closest position");
                visited.Add(closest);
                if (fire)
                    firingTarget = (GameObject)Instantiate(bullet, closest.position, Quaternion.identity);
            }

            if (fire && firingTarget != null)
            {
                shootTimer = 0;
                // Each firing hop costs 2 charge, so two targets in range mean two hops and 4
                // charge. A single target means one hop, because the second hop finds nothing and
                // breaks.
                charge -= 2;
                GameObject l = (GameObject)Instantiate(lightbolt, myPos.position, Quaternion.identity);
                LightningBolt lb = l.GetComponent<LightningBolt>();
                lb.setPoints(prev, firingTarget.transform, 2);
                if (i == 0)
                {
                    lb.audio.Play();
                }
            }
            prev = closest;
            if (prev == null)
            {
                break;
            }
        }

        burstCt--;
        if (burstCt == 0)
        {
            shootTimer = shootDelay * 4f;
        }
    }
}
