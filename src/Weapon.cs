using UnityEngine;

public abstract class Weapon : MonoBehaviour{
	
	/// <summary>
	/// Indexes into the guns array passed to checkFire and fire.
	/// </summary>
	protected enum Gun {Front = 0, Left = 1, Right = 2};
	public static Vector3 normalizerVector = new Vector3(1, 0, 1);
	public GameObject bullet;
	public GameObject chargeBullet;
	
	protected int upgradeLevel = 0;
	
	//charge shot thing
	protected bool charging;
	protected ChargeShot charginShot;
	
	protected float chargeCD;
	

	/**
	 * Whenever a weapon powerup is collected, upgrade (up to level 2).
	 */
	public void upgradeWeapon(){
		// Capped at 2, matching the three cases weapons handle.
		if(upgradeLevel < 2)
		upgradeLevel ++;
	}
	
	/*Death*/
	public void resetWeapon(){
		upgradeLevel = 0;
	}
	
	/**
	 * Called from Firing, and fires the weapon.
	 */
	public abstract void checkFire(Transform[] guns);
	
	public abstract string getName();
	
	public int getUpgradeLevel(){
		return upgradeLevel;
	}
	//shoots effect (in general the bullet itself
	protected abstract void fire(Transform[] guns);

	public abstract void update();

	public void releaseCharge(){
		// Starts a 0.2s cooldown only if none is running, so repeat calls don't extend it.
		if(chargeCD <= 0){
			chargeCD = 0.2f;
		}
		charging = false;
		charginShot = null;
	}
	
	public void clearCharge(){
		// Only a shot still charging is destroyed; a launched one is left to fly.
		if(charginShot != null && charginShot.charging){
			Destroy(charginShot.gameObject);
		}
	}
}
