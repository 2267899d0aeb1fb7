using UnityEngine;

/// <summary>
/// Pickup that shoots like an enemy; once hp falls below 10 it bursts and drops a power-up.
/// </summary>
public class ReplenishPowerUpBehavior : Enemy {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        checkEnemyHurtFlash();

        if (hp < 10)
        {
            checkHPOverride();
        }
	}
    void checkHPOverride()
    {
        Debug.Log("Overide");
        Instantiate(iceExplode, transform.position, Quaternion.identity);
        Instantiate(powerUpDrop, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
